/*
 * Builds the file descriptor for the PushBody message from an embedded base64 descriptor. It binds
 * that descriptor to the PushBody type, its parser and its nine property names, which
 * Google.Protobuf's reflection then uses.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace Dallerel.Protobuf.ExcelAddIn.Person {

  /// <summary>Holder for reflection information generated from PbPushBody.proto</summary>
  public static partial class PbPushBodyReflection {
    #region Descriptor
    /// <summary>File descriptor for PbPushBody.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before the first access to any static member, so Descriptor never returns the
    /// unset field to outside callers.
    /// </summary>
    static PbPushBodyReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChBQYlB1c2hCb2R5LnByb3RvIrgBCghQdXNoQm9keRIOCgZzZWNfaWQYASAD",
            "KAkSDAoEZmxhZxgCIAMoBRISCgppbnQzMl9kYXRhGAMgAygFEhMKC3NpbnQz",
            "Ml9kYXRhGAQgAygREhIKCmludDY0X2RhdGEYBSADKAMSEwoLc2ludDY0X2Rh",
            "dGEYBiADKBISEgoKZmxvYXRfZGF0YRgHIAMoAhITCgtkb3VibGVfZGF0YRgI",
            "IAMoARITCgtzdHJpbmdfZGF0YRgJIAMoCUIlqgIiU3VudGltZS5Qcm90b2J1",
            "Zi5FeGNlbEFkZEluLlBlcnNvbmIGcHJvdG8z"));
      // No dependency descriptors are passed. The property names pair with the descriptor's fields
      // by position, so their order must match the message definition.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Dallerel.Protobuf.ExcelAddIn.Person.PushBody), global::Dallerel.Protobuf.ExcelAddIn.Person.PushBody.Parser, new[]{ "SecId", "Flag", "Int32Data", "Sint32Data", "Int64Data", "Sint64Data", "FloatData", "DoubleData", "StringData" }, null, null, null)
          }));
    }
    #endregion
  }
}
#endregion Designer generated code
