#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pbr = global::Google.Protobuf.Reflection;
namespace Assets.Scripts.Network.Protocol {

  /// <summary>Holder for reflection information of Login.proto.</summary>
  public static partial class LoginReflection {

    #region Descriptor
    /// <summary>File descriptor for Login.proto.</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static LoginReflection() {
      // Serialized FileDescriptorProto (proto3, package Assets.Scripts.Network.Protocol). Messages
      // 0-5 (Unnamed0..Unnamed5) stand as empty messages: no code names them, only their places
      // count, so LoginFaild is message 6, with field 1 "code" of its nested enum ErrorCode.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CgtMb2dpbi5wcm90bxIfQXNzZXRzLlNjcmlwdHMuTmV0d29yay5Qcm90b2NvbCIK",
            "CghVbm5hbWVkMCIKCghVbm5hbWVkMSIKCghVbm5hbWVkMiIKCghVbm5hbWVkMyIK",
            "CghVbm5hbWVkNCIKCghVbm5hbWVkNSK2AQoKTG9naW5GYWlsZBJJCgRjb2RlGAEg",
            "ASgOMjUuQXNzZXRzLlNjcmlwdHMuTmV0d29yay5Qcm90b2NvbC5Mb2dpbkZhaWxk",
            "LkVycm9yQ29kZVIEY29kZSJdCglFcnJvckNvZGUSHQoZQWNjb3VudE9yUGFzc3dh",
            "cmROb3RNYXRjaBAAEhAKDEFjY0lESW52YWxpZBABEg8KC0xvZ2luUmVwZWF0EAIS",
            "DgoKSW5uZXJFcnJvchADYgZwcm90bzM="));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            null, null, null, null, null, null,
            new pbr::GeneratedClrTypeInfo(typeof(global::Assets.Scripts.Network.Protocol.LoginFaild), global::Assets.Scripts.Network.Protocol.LoginFaild.Parser, new[]{ "Code" }, null, new[]{ typeof(global::Assets.Scripts.Network.Protocol.LoginFaild.Types.ErrorCode) }, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
