/*
 * Builds the protobuf file descriptor for the SecurityInfo message once, in a static constructor
 * that runs before Descriptor is first read. It decodes a serialized schema and ties the generated
 * SecurityInfo class and its parser to that message. The descriptor depends on no other schema
 * file.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pbr = global::Google.Protobuf.Reflection;
namespace Com.Dallerel.Plugin.Proto {

/// <summary>
/// Holds the parsed schema for SecurityInfo, built once on first use.
/// </summary>
public static class PbSecurityInfoReflection {

  #region Descriptor
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  /// <summary>
  /// Set only by the static constructor, so Descriptor never returns it unset.
  /// </summary>
  private static pbr::FileDescriptor descriptor;

  static PbSecurityInfoReflection() {
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "ChRQYlNlY3VyaXR5SW5mby5wcm90bxIZY29tLmRhbGxlcmVsLnBsdWdpbi5w",
          "cm90byKXAQoMU2VjdXJpdHlJbmZvEhAKCHNlY19jb2RlGAEgAygJEhAKCHNl",
          "Y190eXBlGAIgAygFEhIKCnNlY19zdGF0dXMYAyADKAUSDAoEbmFtZRgEIAMo",
          "CRIOCgZzdGF0dXMYBSADKAUSDQoFc3BlbGwYBiADKAkSDwoHaXNfZnVsbBgH",
          "IAEoBRIRCgl0aW1lc3RhbXAYCCABKANCHKoCGUNvbS5EYWxsZXJlbC5QbHVn",
          "aW4uUHJvdG9iBnByb3RvMw=="));
    // One property name per field, in the schema's field order. The three trailing nulls give the
    // message no oneofs, nested enums or nested messages.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dallerel.Plugin.Proto.SecurityInfo), global::Com.Dallerel.Plugin.Proto.SecurityInfo.Parser, new[]{ "SecCode", "SecType", "SecStatus", "Name", "Status", "Spell", "IsFull", "Timestamp" }, null, null, null)
        }));
  }
  #endregion

}

}

#endregion Designer generated code
