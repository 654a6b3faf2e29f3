/*
 * Defines Constituent, a protobuf message, with a reflection class that registers its descriptor
 * with Google.Protobuf. The message carries six parallel repeated lists (SecCode and StockCode
 * strings and SecType, StartDate, EndDate and Status ints) plus single IsFull and Timestamp
 * values. PbConstituentReflection builds the FileDescriptor once from embedded bytes, and
 * Constituent.Descriptor reads its one message type back. MergeFrom reads fields tag by tag from a
 * CodedInputStream, while CalculateSize and WriteTo apply the same codecs and zero checks so the
 * size they report matches the bytes written. Tags not recognised are kept in _unknownFields and
 * written after the known fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Com.Dallerel.Plugin.Proto {

/// <summary>
/// The static constructor runs before the first read of Descriptor, so this property never hands
/// out an unbuilt descriptor.
/// </summary>
public static class PbConstituentReflection {

  #region Descriptor
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// Builds the descriptor from the embedded bytes with no dependency files; the eight property
  /// names are matched against the fields in those bytes, so adding a field means changing both.
  /// </summary>
  static PbConstituentReflection() {
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "ChNQYkNvbnN0aXR1ZW50LnByb3RvEhhjb20uc3VudGltZS5wbHVnaW4ucHJv",
          "dG8inwEKC0NvbnN0aXR1ZW50EhAKCHNlY19jb2RlGAEgAygJEhAKCHNlY190",
          "eXBlGAIgAygFEhIKCnN0b2NrX2NvZGUYAyADKAkSEgoKc3RhcnRfZGF0ZRgE",
          "IAMoBRIQCghlbmRfZGF0ZRgFIAMoBRIOCgZzdGF0dXMYBiADKAUSDwoHaXNf",
          "ZnVsbBgHIAEoBRIRCgl0aW1lc3RhbXAYCCABKANiBnByb3RvMw=="));
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dallerel.Plugin.Proto.Constituent), global::Com.Dallerel.Plugin.Proto.Constituent.Parser, new[]{ "SecCode", "SecType", "StockCode", "StartDate", "EndDate", "Status", "IsFull", "Timestamp" }, null, null, null)
        }));
  }
  #endregion

}
#region Messages
public sealed partial class Constituent : pb::IMessage<Constituent> {
  /// <summary>
  /// Null until an unrecognised tag is read or merged; every method checks for null before using
  /// it.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<Constituent> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 0 holds because only one message type is registered here.
    get { return global::Com.Dallerel.Plugin.Proto.PbConstituentReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public const int SecCodeFieldNumber = 1;
  /// <summary>
  /// Each list is a get-only collection that callers edit in place; a copy gets its own lists
  /// through the copy constructor.
  /// </summary>
  private readonly pbc::RepeatedField<string> secCode_ = new pbc::RepeatedField<string>();

  public const int SecTypeFieldNumber = 2;
  private readonly pbc::RepeatedField<int> secType_ = new pbc::RepeatedField<int>();

  public const int StockCodeFieldNumber = 3;
  private readonly pbc::RepeatedField<string> stockCode_ = new pbc::RepeatedField<string>();

  public const int StartDateFieldNumber = 4;
  private readonly pbc::RepeatedField<int> startDate_ = new pbc::RepeatedField<int>();

  public const int EndDateFieldNumber = 5;
  private readonly pbc::RepeatedField<int> endDate_ = new pbc::RepeatedField<int>();

  public const int StatusFieldNumber = 6;
  private readonly pbc::RepeatedField<int> status_ = new pbc::RepeatedField<int>();

  public const int IsFullFieldNumber = 7;
  /// <summary>
  /// Single int, emitted only when non-zero under proto3 rules, where 0 means unset.
  /// </summary>
  private int isFull_;

  public const int TimestampFieldNumber = 8;
  private long timestamp_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Constituent() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Constituent(Constituent other) : this() {
    secCode_ = other.secCode_.Clone();
    secType_ = other.secType_.Clone();
    stockCode_ = other.stockCode_.Clone();
    startDate_ = other.startDate_.Clone();
    endDate_ = other.endDate_.Clone();
    status_ = other.status_.Clone();
    isFull_ = other.isFull_;
    timestamp_ = other.timestamp_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Constituent Clone() {
    return new Constituent(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<string> SecCode { get { return secCode_; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> SecType { get { return secType_; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<string> StockCode { get { return stockCode_; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> StartDate { get { return startDate_; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> EndDate { get { return endDate_; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> Status { get { return status_; } }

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
  public override bool Equals(object other) {
    return Equals(other as Constituent);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(Constituent other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Lists compare element by element in order, so the same codes in another order make two
    // messages unequal.
    if(!secCode_.Equals(other.secCode_)) return false;
    if(!secType_.Equals(other.secType_)) return false;
    if(!stockCode_.Equals(other.stockCode_)) return false;
    if(!startDate_.Equals(other.startDate_)) return false;
    if(!endDate_.Equals(other.endDate_)) return false;
    if(!status_.Equals(other.status_)) return false;
    if (IsFull != other.IsFull) return false;
    if (Timestamp != other.Timestamp) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // XORs the parts together; zero scalars add nothing, matching their absence on the wire.
    int hash = 1;
    hash ^= secCode_.GetHashCode();
    hash ^= secType_.GetHashCode();
    hash ^= stockCode_.GetHashCode();
    hash ^= startDate_.GetHashCode();
    hash ^= endDate_.GetHashCode();
    hash ^= status_.GetHashCode();
    if (IsFull != 0) hash ^= IsFull.GetHashCode();
    if (Timestamp != 0L) hash ^= Timestamp.GetHashCode();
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
    // Lists are written in field-number order 1 to 6, then the scalars 7 and 8, then unknown
    // fields.
    secCode_.WriteTo(output, _repeated_secCode_codec);
    secType_.WriteTo(output, _repeated_secType_codec);
    stockCode_.WriteTo(output, _repeated_stockCode_codec);
    startDate_.WriteTo(output, _repeated_startDate_codec);
    endDate_.WriteTo(output, _repeated_endDate_codec);
    status_.WriteTo(output, _repeated_status_codec);
    // Tag 56 is (7 << 3) | 0, field 7 as a varint; IsFull 0 writes nothing.
    if (IsFull != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(IsFull);
    }
    // Tag 64 is (8 << 3) | 0; a zero Timestamp is skipped.
    if (Timestamp != 0L) {
      output.WriteRawTag(64);
      output.WriteInt64(Timestamp);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must match WriteTo exactly; both scalar tags are under 128, so each present scalar costs one
    // tag byte plus its varint, e.g. IsFull = 1 adds 2 bytes and a negative IsFull adds 11.
    int size = 0;
    size += secCode_.CalculateSize(_repeated_secCode_codec);
    size += secType_.CalculateSize(_repeated_secType_codec);
    size += stockCode_.CalculateSize(_repeated_stockCode_codec);
    size += startDate_.CalculateSize(_repeated_startDate_codec);
    size += endDate_.CalculateSize(_repeated_endDate_codec);
    size += status_.CalculateSize(_repeated_status_codec);
    if (IsFull != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(IsFull);
    }
    if (Timestamp != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(Timestamp);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(Constituent other) {
    // A null source is ignored.
    if (other == null) {
      return;
    }
    // Lists are appended, not replaced, so merging one message twice duplicates every entry.
    secCode_.Add(other.secCode_);
    secType_.Add(other.secType_);
    stockCode_.Add(other.stockCode_);
    startDate_.Add(other.startDate_);
    endDate_.Add(other.endDate_);
    status_.Add(other.status_);
    // Scalars copy only when non-zero, so a merge never resets IsFull or Timestamp to 0.
    if (other.IsFull != 0) {
      IsFull = other.IsFull;
    }
    if (other.Timestamp != 0L) {
      Timestamp = other.Timestamp;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Tags not matched below, including a known field with an unlisted wire type, are kept
          // so WriteTo can emit them again.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        // SecCode is a string list, so field 1 only arrives length-delimited: 10 = (1 << 3) | 2.
        case 10: {
          secCode_.AddEntriesFrom(input, _repeated_secCode_codec);
          break;
        }
        // Int list field 2 is accepted packed (18) or as one varint per tag (16 = (2 << 3) | 0).
        case 18:
        case 16: {
          secType_.AddEntriesFrom(input, _repeated_secType_codec);
          break;
        }
        // StockCode is a string list as well, so field 3 has only tag 26.
        case 26: {
          stockCode_.AddEntriesFrom(input, _repeated_stockCode_codec);
          break;
        }
        // StartDate, EndDate and Status below follow the same packed and unpacked pairs for fields
        // 4, 5 and 6.
        case 34:
        case 32: {
          startDate_.AddEntriesFrom(input, _repeated_startDate_codec);
          break;
        }
        case 42:
        case 40: {
          endDate_.AddEntriesFrom(input, _repeated_endDate_codec);
          break;
        }
        case 50:
        case 48: {
          status_.AddEntriesFrom(input, _repeated_status_codec);
          break;
        }
        // A repeated tag 56 overwrites the earlier value, so the last one read wins.
        case 56: {
          IsFull = input.ReadInt32();
          break;
        }
        case 64: {
          Timestamp = input.ReadInt64();
          break;
        }
      }
    }
  }

}

#endregion

}

#endregion Designer generated code
