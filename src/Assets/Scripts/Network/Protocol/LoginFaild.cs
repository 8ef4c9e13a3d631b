/*
 * Defines the LoginFaild protobuf message, whose only field is Code (field number 1), an ErrorCode
 * enum. WriteTo, CalculateSize and MergeFrom(CodedInputStream) follow the same rule: a zero code,
 * which is AccountOrPasswardNotMatch, is the default and is not written, so a message holding it
 * serializes to zero bytes. Parsing goes through the static Parser, which builds an empty instance
 * and merges the input into it. The message's reflection data is found by position in
 * LoginReflection's file descriptor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Assets.Scripts.Network.Protocol {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  public sealed class LoginFaild : pb::IMessage<LoginFaild> {
            /// <summary>
            /// The factory lambda gives every parse its own new instance to merge into.
            /// </summary>
            private static readonly pb::MessageParser<LoginFaild> _parser = new pb::MessageParser<LoginFaild>(() => new LoginFaild());
        public const int CodeFieldNumber = 1;
        private global::Assets.Scripts.Network.Protocol.LoginFaild.Types.ErrorCode code_ = 0;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LoginFaild> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looked up by position, so this is the seventh message type in LoginReflection's
      // descriptor.
      get { return global::Assets.Scripts.Network.Protocol.LoginReflection.Descriptor.MessageTypes[6]; }
    }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LoginFaild() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LoginFaild(LoginFaild other) : this() {
      code_ = other.code_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LoginFaild Clone() {
      return new LoginFaild(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Assets.Scripts.Network.Protocol.LoginFaild.Types.ErrorCode Code {
      get { return code_; }
      set {
        code_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as LoginFaild);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(LoginFaild other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Code is the only field, so two messages with the same code are equal.
      if (Code != other.Code) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A zero code leaves the hash at 1, so every default instance hashes alike.
      if (Code != 0) hash ^= Code.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Code != 0) {
        // Tag 8 is field number 1 shifted left three bits, with wire type 0 (varint).
        output.WriteRawTag(8);
        output.WriteEnum((int) Code);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Code != 0) {
        // One byte for the tag plus the varint length of the value; for example, InnerError (3)
        // gives 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Code);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(LoginFaild other) {
      if (other == null) {
        return;
      }
      // A zero code cannot be told apart from an unset one, so merging it keeps the current value.
      if (other.Code != 0) {
        Code = other.Code;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown fields are skipped and not kept, so they are lost if the message is written
            // again.
            input.SkipLastField();
            break;
          case 8: {
            // The cast is not range-checked, so a number outside ErrorCode is stored as it is.
            code_ = (global::Assets.Scripts.Network.Protocol.LoginFaild.Types.ErrorCode) input.ReadEnum();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the LoginFaild message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static partial class Types {
      public enum ErrorCode {
        [pbr::OriginalName("AccountOrPasswardNotMatch")] AccountOrPasswardNotMatch = 0,
        [pbr::OriginalName("AccIDInvalid")] AccIdinvalid = 1,
        [pbr::OriginalName("LoginRepeat")] LoginRepeat = 2,
        [pbr::OriginalName("InnerError")] InnerError = 3,
      }

    }
    #endregion

  }

}

#endregion Designer generated code
