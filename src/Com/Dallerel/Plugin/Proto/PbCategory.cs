/*
 * Defines Category, a protobuf message, together with the reflection class that registers its
 * descriptor with Google.Protobuf. The message is made of eight parallel repeated lists (ids,
 * names, parent ids, security types, function types, orders, levels and IsValid values) followed
 * by the single values IsFull and Timestamp. PbCategoryReflection builds the FileDescriptor once
 * from embedded bytes, and Category.Descriptor reads its one message type from it. Parser creates
 * an empty Category and hands the input to MergeFrom, while CalculateSize and WriteTo produce
 * output in field-number order and must stay in step. Any tag the class does not recognise is held
 * in _unknownFields and written back out after the known fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Com.Dallerel.Plugin.Proto {

/// <summary>
/// The static constructor runs before the first read of Descriptor, so it never returns an unbuilt
/// value through this property.
/// </summary>
public static class PbCategoryReflection {

  #region Descriptor
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// Builds the descriptor from the embedded bytes with no dependency files; the ten property names
  /// are matched against the fields those bytes declare, so adding a field means changing both
  /// together.
  /// </summary>
  static PbCategoryReflection() {
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "ChBQYkNhdGVnb3J5LnByb3RvEhhjb20uc3VudGltZS5wbHVnaW4ucHJvdG8i",
          "uQEKCENhdGVnb3J5EgoKAmlkGAEgAygDEgwKBG5hbWUYAiADKAkSEQoJcGFy",
          "ZW50X2lkGAMgAygDEhUKDXNlY3VyaXR5X3R5cGUYBCADKAUSFQoNZnVuY3Rp",
          "b25fdHlwZRgFIAMoCRINCgVvcmRlchgGIAMoARINCgVsZXZlbBgHIAMoBRIQ",
          "Cghpc192YWxpZBgIIAMoBRIPCgdpc19mdWxsGAkgASgFEhEKCXRpbWVzdGFt",
          "cBgKIAEoA2IGcHJvdG8z"));
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dallerel.Plugin.Proto.Category), global::Com.Dallerel.Plugin.Proto.Category.Parser, new[]{ "Id", "Name", "ParentId", "SecurityType", "FunctionType", "Order", "Level", "IsValid", "IsFull", "Timestamp" }, null, null, null)
        }));
  }
  #endregion

}
#region Messages
/// <summary>
/// Every list is exposed as a get-only collection that callers fill or clear in place; IsFull and
/// Timestamp follow proto3 rules, where 0 counts as unset and is neither written nor copied on
/// merge.
/// </summary>
public sealed class Category : pb::IMessage<Category> {
  /// <summary>
  /// One shared parser; its factory gives each parse a fresh empty Category to merge into.
  /// </summary>
  private static readonly pb::MessageParser<Category> _parser = new pb::MessageParser<Category>(() => new Category());
  /// <summary>
  /// Null until an unrecognised tag is read or merged; each method checks for null before using it.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<Category> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 0 holds because exactly one message type is registered.
    get { return global::Com.Dallerel.Plugin.Proto.PbCategoryReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public const int IdFieldNumber = 1;
  /// <summary>
  /// Tag 10 is (1 &lt;&lt; 3) | 2, field 1 length-delimited, so ids go out as a packed block of
  /// varints.
  /// </summary>
  private static readonly pb::FieldCodec<long> _repeated_id_codec
      = pb::FieldCodec.ForInt64(10);
  private readonly pbc::RepeatedField<long> id_ = new pbc::RepeatedField<long>();

  public const int NameFieldNumber = 2;
  /// <summary>
  /// Strings allow only the length-delimited form, so tag 18 = (2 &lt;&lt; 3) | 2 writes one tagged
  /// entry per name.
  /// </summary>
  private static readonly pb::FieldCodec<string> _repeated_name_codec
      = pb::FieldCodec.ForString(18);
  private readonly pbc::RepeatedField<string> name_ = new pbc::RepeatedField<string>();

  public const int ParentIdFieldNumber = 3;
  private static readonly pb::FieldCodec<long> _repeated_parentId_codec
      = pb::FieldCodec.ForInt64(26);
  private readonly pbc::RepeatedField<long> parentId_ = new pbc::RepeatedField<long>();

  public const int SecurityTypeFieldNumber = 4;
  private static readonly pb::FieldCodec<int> _repeated_securityType_codec
      = pb::FieldCodec.ForInt32(34);
  private readonly pbc::RepeatedField<int> securityType_ = new pbc::RepeatedField<int>();

  public const int FunctionTypeFieldNumber = 5;
  private static readonly pb::FieldCodec<string> _repeated_functionType_codec
      = pb::FieldCodec.ForString(42);
  private readonly pbc::RepeatedField<string> functionType_ = new pbc::RepeatedField<string>();

  public const int OrderFieldNumber = 6;
  /// <summary>
  /// Tag 50 = (6 &lt;&lt; 3) | 2 packs the doubles; each takes a fixed 8 bytes, so three orders
  /// cost 1 tag byte + 1 length byte + 24 = 26 bytes.
  /// </summary>
  private static readonly pb::FieldCodec<double> _repeated_order_codec
      = pb::FieldCodec.ForDouble(50);
  private readonly pbc::RepeatedField<double> order_ = new pbc::RepeatedField<double>();

  public const int LevelFieldNumber = 7;
  private static readonly pb::FieldCodec<int> _repeated_level_codec
      = pb::FieldCodec.ForInt32(58);
  private readonly pbc::RepeatedField<int> level_ = new pbc::RepeatedField<int>();

  public const int IsValidFieldNumber = 8;
  private static readonly pb::FieldCodec<int> _repeated_isValid_codec
      = pb::FieldCodec.ForInt32(66);
  private readonly pbc::RepeatedField<int> isValid_ = new pbc::RepeatedField<int>();

  public const int IsFullFieldNumber = 9;
  /// <summary>
  /// Single int, written only when non-zero.
  /// </summary>
  private int isFull_;

  public const int TimestampFieldNumber = 10;
  private long timestamp_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Category() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Category(Category other) : this() {
    id_ = other.id_.Clone();
    name_ = other.name_.Clone();
    parentId_ = other.parentId_.Clone();
    securityType_ = other.securityType_.Clone();
    functionType_ = other.functionType_.Clone();
    order_ = other.order_.Clone();
    level_ = other.level_.Clone();
    isValid_ = other.isValid_.Clone();
    isFull_ = other.isFull_;
    timestamp_ = other.timestamp_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Category Clone() {
    return new Category(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<long> Id { get { return id_; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<string> Name { get { return name_; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<long> ParentId { get { return parentId_; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> SecurityType { get { return securityType_; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<string> FunctionType { get { return functionType_; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<double> Order { get { return order_; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> Level { get { return level_; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> IsValid { get { return isValid_; } }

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
    return Equals(other as Category);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(Category other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Each list compares element by element in order, so the same ids in a different order make
    // the messages unequal.
    if(!id_.Equals(other.id_)) return false;
    if(!name_.Equals(other.name_)) return false;
    if(!parentId_.Equals(other.parentId_)) return false;
    if(!securityType_.Equals(other.securityType_)) return false;
    if(!functionType_.Equals(other.functionType_)) return false;
    if(!order_.Equals(other.order_)) return false;
    if(!level_.Equals(other.level_)) return false;
    if(!isValid_.Equals(other.isValid_)) return false;
    if (IsFull != other.IsFull) return false;
    if (Timestamp != other.Timestamp) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // XORs each part into the hash; zero scalars are skipped, in step with WriteTo leaving them
    // out.
    int hash = 1;
    hash ^= id_.GetHashCode();
    hash ^= name_.GetHashCode();
    hash ^= parentId_.GetHashCode();
    hash ^= securityType_.GetHashCode();
    hash ^= functionType_.GetHashCode();
    hash ^= order_.GetHashCode();
    hash ^= level_.GetHashCode();
    hash ^= isValid_.GetHashCode();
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
    // Writes lists and scalars in field-number order, 1 through 10, followed by unknown fields.
    id_.WriteTo(output, _repeated_id_codec);
    name_.WriteTo(output, _repeated_name_codec);
    parentId_.WriteTo(output, _repeated_parentId_codec);
    securityType_.WriteTo(output, _repeated_securityType_codec);
    functionType_.WriteTo(output, _repeated_functionType_codec);
    order_.WriteTo(output, _repeated_order_codec);
    level_.WriteTo(output, _repeated_level_codec);
    isValid_.WriteTo(output, _repeated_isValid_codec);
    // Tag 72 is (9 << 3) | 0, field 9 as a varint; nothing is written when IsFull is 0.
    if (IsFull != 0) {
      output.WriteRawTag(72);
      output.WriteInt32(IsFull);
    }
    // Tag 80 is (10 << 3) | 0; a zero Timestamp is left out the same way.
    if (Timestamp != 0L) {
      output.WriteRawTag(80);
      output.WriteInt64(Timestamp);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must match WriteTo byte for byte; 72 and 80 are both under 128, so each present scalar costs
    // one tag byte plus its varint size, e.g. Timestamp = 1000 adds 1 + 2 = 3 bytes, and a
    // negative value adds 1 + 10.
    int size = 0;
    size += id_.CalculateSize(_repeated_id_codec);
    size += name_.CalculateSize(_repeated_name_codec);
    size += parentId_.CalculateSize(_repeated_parentId_codec);
    size += securityType_.CalculateSize(_repeated_securityType_codec);
    size += functionType_.CalculateSize(_repeated_functionType_codec);
    size += order_.CalculateSize(_repeated_order_codec);
    size += level_.CalculateSize(_repeated_level_codec);
    size += isValid_.CalculateSize(_repeated_isValid_codec);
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
  public void MergeFrom(Category other) {
    // A null source is ignored.
    if (other == null) {
      return;
    }
    // Each list is appended to, not replaced, so merging one message twice leaves every entry in
    // the list twice.
    id_.Add(other.id_);
    name_.Add(other.name_);
    parentId_.Add(other.parentId_);
    securityType_.Add(other.securityType_);
    functionType_.Add(other.functionType_);
    order_.Add(other.order_);
    level_.Add(other.level_);
    isValid_.Add(other.isValid_);
    // Scalars copy only when non-zero, so merging cannot clear IsFull or Timestamp back to 0.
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
    // ReadTag returns 0 when the input runs out, ending the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Keeps every tag not matched below, including a known field number with a wire type not
          // listed, so WriteTo can emit it again.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        // Field 1 is accepted packed (10) or as one varint per tag (8); both append to id_.
        case 10:
        case 8: {
          id_.AddEntriesFrom(input, _repeated_id_codec);
          break;
        }
        // Names come only length-delimited, so field 2 has one tag.
        case 18: {
          name_.AddEntriesFrom(input, _repeated_name_codec);
          break;
        }
        case 26:
        case 24: {
          parentId_.AddEntriesFrom(input, _repeated_parentId_codec);
          break;
        }
        case 34:
        case 32: {
          securityType_.AddEntriesFrom(input, _repeated_securityType_codec);
          break;
        }
        // Function types are strings too, so field 5 only has tag 42 = (5 << 3) | 2.
        case 42: {
          functionType_.AddEntriesFrom(input, _repeated_functionType_codec);
          break;
        }
        // Order is a double, so its unpacked form uses the 64-bit fixed wire type, 49 = (6 << 3) |
        // 1, while 50 is the packed block.
        case 50:
        case 49: {
          order_.AddEntriesFrom(input, _repeated_order_codec);
          break;
        }
        // Level and IsValid below follow the same packed and unpacked pairs for fields 7 and 8.
        case 58:
        case 56: {
          level_.AddEntriesFrom(input, _repeated_level_codec);
          break;
        }
        case 66:
        case 64: {
          isValid_.AddEntriesFrom(input, _repeated_isValid_codec);
          break;
        }
        // If tag 72 appears more than once, the last value read wins.
        case 72: {
          IsFull = input.ReadInt32();
          break;
        }
        case 80: {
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
