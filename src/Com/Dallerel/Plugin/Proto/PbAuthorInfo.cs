/*
 * Defines AuthorInfo, a protobuf message, and the reflection class that registers its descriptor
 * with Google.Protobuf. The message holds five repeated lists (author ids, author names, organ
 * ids, IsCore values and statuses) plus two single values, IsFull and Timestamp.
 * PbAuthorInfoReflection turns the embedded descriptor bytes into a FileDescriptor once, and
 * AuthorInfo.Descriptor reads its only message type back out. Parsing starts at Parser, which
 * makes an empty message and feeds the input to MergeFrom. Writing goes through CalculateSize and
 * WriteTo, which must agree byte for byte, and tags the class does not know are kept in
 * _unknownFields and written back after the known fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Com.Dallerel.Plugin.Proto {

/// <summary>
/// The static constructor runs before the first read of Descriptor, so callers going through this
/// property always see the built descriptor.
/// </summary>
public static class PbAuthorInfoReflection {

  #region Descriptor
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// Builds the descriptor from the embedded bytes with no dependency files; the property name list
  /// is matched against the fields those bytes declare, so adding a field means changing both
  /// together.
  /// </summary>
  static PbAuthorInfoReflection() {
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "ChJQYkF1dGhvckluZm8ucHJvdG8SGGNvbS5zdW50aW1lLnBsdWdpbi5wcm90",
          "byKLAQoKQXV0aG9ySW5mbxIRCglhdXRob3JfaWQYASADKAUSEwoLYXV0aG9y",
          "X25hbWUYAiADKAkSEAoIb3JnYW5faWQYAyADKAUSDwoHaXNfY29yZRgEIAMo",
          "BRIPCgdpc19mdWxsGAUgASgFEhEKCXRpbWVzdGFtcBgGIAEoAxIOCgZzdGF0",
          "dXMYByADKAViBnByb3RvMw=="));
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dallerel.Plugin.Proto.AuthorInfo), global::Com.Dallerel.Plugin.Proto.AuthorInfo.Parser, new[]{ "AuthorId", "AuthorName", "OrganId", "IsCore", "IsFull", "Timestamp", "Status" }, null, null, null)
        }));
  }
  #endregion

}
#region Messages
/// <summary>
/// Repeated fields are read-only references to collections that callers edit in place; IsFull and
/// Timestamp follow proto3 rules, where 0 means unset, so a zero is never written and never
/// overwrites another value on merge.
/// </summary>
public sealed class AuthorInfo : pb::IMessage<AuthorInfo> {
  /// <summary>
  /// One shared parser; its factory gives each parse a fresh empty AuthorInfo to merge into.
  /// </summary>
  private static readonly pb::MessageParser<AuthorInfo> _parser = new pb::MessageParser<AuthorInfo>(() => new AuthorInfo());
  /// <summary>
  /// Null until an unrecognised tag is read or merged in; every method that touches it checks for
  /// null first.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<AuthorInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 0 is right because the reflection class registers exactly one message type.
    get { return global::Com.Dallerel.Plugin.Proto.PbAuthorInfoReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public const int AuthorIdFieldNumber = 1;
  /// <summary>
  /// Tag 10 is (1 &lt;&lt; 3) | 2, field 1 with the length-delimited wire type, so the ints are
  /// written as one packed block: a tag, a length, then the varints.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_authorId_codec
      = pb::FieldCodec.ForInt32(10);
  private readonly pbc::RepeatedField<int> authorId_ = new pbc::RepeatedField<int>();

  public const int AuthorNameFieldNumber = 2;
  /// <summary>
  /// Strings can only be length-delimited, so tag 18 is (2 &lt;&lt; 3) | 2 and each name gets its
  /// own tag rather than a packed block.
  /// </summary>
  private static readonly pb::FieldCodec<string> _repeated_authorName_codec
      = pb::FieldCodec.ForString(18);
  private readonly pbc::RepeatedField<string> authorName_ = new pbc::RepeatedField<string>();

  public const int OrganIdFieldNumber = 3;
  private static readonly pb::FieldCodec<int> _repeated_organId_codec
      = pb::FieldCodec.ForInt32(26);
  private readonly pbc::RepeatedField<int> organId_ = new pbc::RepeatedField<int>();

  public const int IsCoreFieldNumber = 4;
  private static readonly pb::FieldCodec<int> _repeated_isCore_codec
      = pb::FieldCodec.ForInt32(34);
  private readonly pbc::RepeatedField<int> isCore_ = new pbc::RepeatedField<int>();

  public const int IsFullFieldNumber = 5;
  /// <summary>
  /// A plain int rather than a list; it is emitted only when non-zero.
  /// </summary>
  private int isFull_;

  public const int TimestampFieldNumber = 6;
  private long timestamp_;

  public const int StatusFieldNumber = 7;
  private static readonly pb::FieldCodec<int> _repeated_status_codec
      = pb::FieldCodec.ForInt32(58);
  private readonly pbc::RepeatedField<int> status_ = new pbc::RepeatedField<int>();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AuthorInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AuthorInfo(AuthorInfo other) : this() {
    authorId_ = other.authorId_.Clone();
    authorName_ = other.authorName_.Clone();
    organId_ = other.organId_.Clone();
    isCore_ = other.isCore_.Clone();
    isFull_ = other.isFull_;
    timestamp_ = other.timestamp_;
    status_ = other.status_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AuthorInfo Clone() {
    return new AuthorInfo(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> AuthorId { get { return authorId_; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<string> AuthorName { get { return authorName_; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> OrganId { get { return organId_; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> IsCore { get { return isCore_; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int IsFull {
    get { return isFull_; }
    set {
      isFull_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long Timestamp {
    get { return timestamp_; }
    set {
      timestamp_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> Status { get { return status_; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as AuthorInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(AuthorInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Repeated fields compare element by element in order, so lists [1, 2] and [2, 1] are unequal.
    if(!authorId_.Equals(other.authorId_)) return false;
    if(!authorName_.Equals(other.authorName_)) return false;
    if(!organId_.Equals(other.organId_)) return false;
    if(!isCore_.Equals(other.isCore_)) return false;
    if (IsFull != other.IsFull) return false;
    if (Timestamp != other.Timestamp) return false;
    if(!status_.Equals(other.status_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // XORs the parts together; zero scalars are skipped, matching the way they are left off the
    // wire.
    int hash = 1;
    hash ^= authorId_.GetHashCode();
    hash ^= authorName_.GetHashCode();
    hash ^= organId_.GetHashCode();
    hash ^= isCore_.GetHashCode();
    if (IsFull != 0) hash ^= IsFull.GetHashCode();
    if (Timestamp != 0L) hash ^= Timestamp.GetHashCode();
    hash ^= status_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    authorId_.WriteTo(output, _repeated_authorId_codec);
    authorName_.WriteTo(output, _repeated_authorName_codec);
    organId_.WriteTo(output, _repeated_organId_codec);
    isCore_.WriteTo(output, _repeated_isCore_codec);
    // Tag 40 is (5 << 3) | 0, field 5 as a varint; nothing is written for IsFull when it is 0.
    if (IsFull != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(IsFull);
    }
    // Tag 48 is (6 << 3) | 0; a zero Timestamp is left out the same way.
    if (Timestamp != 0L) {
      output.WriteRawTag(48);
      output.WriteInt64(Timestamp);
    }
    // status_ is field 7, so it comes after the two scalars to keep the fields in number order.
    status_.WriteTo(output, _repeated_status_codec);
    // Unknown fields are appended after every known field.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Counts exactly the bytes WriteTo will emit; each present scalar adds one tag byte (40 and 48
    // are under 128, so their keys fit in one varint byte) plus its varint length, so IsFull = 300
    // adds 1 + 2 = 3 bytes and a negative IsFull adds 1 + 10.
    int size = 0;
    size += authorId_.CalculateSize(_repeated_authorId_codec);
    size += authorName_.CalculateSize(_repeated_authorName_codec);
    size += organId_.CalculateSize(_repeated_organId_codec);
    size += isCore_.CalculateSize(_repeated_isCore_codec);
    if (IsFull != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(IsFull);
    }
    if (Timestamp != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(Timestamp);
    }
    size += status_.CalculateSize(_repeated_status_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(AuthorInfo other) {
    // A null source is ignored.
    if (other == null) {
      return;
    }
    // Lists are appended, not replaced, so merging the same message twice doubles each list.
    authorId_.Add(other.authorId_);
    authorName_.Add(other.authorName_);
    organId_.Add(other.organId_);
    isCore_.Add(other.isCore_);
    // Scalars copy only when the source value is non-zero, so a merge can never reset IsFull or
    // Timestamp to 0.
    if (other.IsFull != 0) {
      IsFull = other.IsFull;
    }
    if (other.Timestamp != 0L) {
      Timestamp = other.Timestamp;
    }
    status_.Add(other.status_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 once the input is used up, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Keeps any tag not listed below, including a known field number that arrives with
          // another wire type, so it survives a later WriteTo.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        // Both forms of field 1 are accepted: packed (10, wire type 2) and one value per tag (8,
        // wire type 0); either appends to authorId_.
        case 10:
        case 8: {
          authorId_.AddEntriesFrom(input, _repeated_authorId_codec);
          break;
        }
        // Names have only the length-delimited form, so field 2 has one tag.
        case 18: {
          authorName_.AddEntriesFrom(input, _repeated_authorName_codec);
          break;
        }
        case 26:
        case 24: {
          organId_.AddEntriesFrom(input, _repeated_organId_codec);
          break;
        }
        case 34:
        case 32: {
          isCore_.AddEntriesFrom(input, _repeated_isCore_codec);
          break;
        }
        case 40: {
          // A repeated tag 40 overwrites the earlier value, so the last one read wins.
          IsFull = input.ReadInt32();
          break;
        }
        case 48: {
          Timestamp = input.ReadInt64();
          break;
        }
        // Field 7 likewise accepts packed 58 and unpacked 56, both appending to status_.
        case 58:
        case 56: {
          status_.AddEntriesFrom(input, _repeated_status_codec);
          break;
        }
      }
    }
  }

}

#endregion

}

#endregion Designer generated code
