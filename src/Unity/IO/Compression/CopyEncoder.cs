using System;
using Unity.IO.Compression;

namespace Unity.IO.Compression {
	class CopyEncoder {
		// This should always be 5 bytes long 1(for header) + 2(for len) + 2(for complement of len)
		const int PaddingSize = 5;
		const int MaxUncompressedBlockSize = 65536; // including 5 bytes of header

		public CopyEncoder() {}

		public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal) {
			var len = 0;

			if (input != null) {
				// Leaves room for the 5-byte header plus any bits still pending, so the block fits
				// in the output.
				len = Math.Min(input.Count, output.FreeBytes - PaddingSize - output.BitsInBuffer);

				// A stored block length is 16 bits, so data is capped at 65536 - 5 = 65531 bytes.
				if (len > MaxUncompressedBlockSize - PaddingSize) {
					len = MaxUncompressedBlockSize - PaddingSize;
				}
			}

			// Output header..
			if (isFinal) {
				// Three header bits: bit 0 is the final-block flag, then block type 00 for stored.
				output.WriteBits(3, 1);
			}
			else {
				output.WriteBits(3, 0);
			}

			output.FlushBits(); // Align on byte boundary
			// Null input still writes an empty stored block with length 0.
			WriteLenNLen((ushort)len, output);

			// Output len bytes from inputbuffer..
			if (input != null && len > 0) {
				output.WriteBytes(input.Buffer, input.StartIndex, len);
				input.ConsumeBytes(len);
			}
		}

		void WriteLenNLen(ushort len, OutputBuffer output) {
			output.WriteUInt16(len);
			// The one's complement follows the length; for len 5 it is 0xFFFA.
			var complen = (ushort)~len;
			output.WriteUInt16(complen);
		}
	}
}
