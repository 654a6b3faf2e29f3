/*
 * Defines the SecurityInfo protobuf message, with six repeated fields (sec_code, sec_type,
 * sec_status, name, status, spell) and two scalars (is_full, timestamp). Its descriptor is message
 * type 0 of PbSecurityInfoReflection's file descriptor. Serialization runs through WriteTo and
 * CalculateSize, which must agree on every byte. Parsing runs through MergeFrom(CodedInputStream),
 * which accepts both packed and unpacked forms of the integer lists and keeps unknown fields so
 * they are written back. Equality, hashing and merging all treat a zero scalar as unset, matching
 * how WriteTo omits it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Com.Dallerel.Plugin.Proto {

  #region Messages
  public sealed class SecurityInfo : pb::IMessage<SecurityInfo> {
    /// <summary>
    /// Collects fields with unrecognised tags so they survive a parse-and-write cycle; it stays
    /// null until one is read.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SecurityInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looked up on each access from the reflection holder, so it relies on that holder having
      // registered SecurityInfo as its first message type.
      get { return global::Com.Dallerel.Plugin.Proto.PbSecurityInfoReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SecurityInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SecurityInfo(SecurityInfo other) : this() {
      secCode_ = other.secCode_.Clone();
      secType_ = other.secType_.Clone();
      secStatus_ = other.secStatus_.Clone();
      name_ = other.name_.Clone();
      status_ = other.status_.Clone();
      spell_ = other.spell_.Clone();
      isFull_ = other.isFull_;
      timestamp_ = other.timestamp_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SecurityInfo Clone() {
      return new SecurityInfo(this);
    }

    /// <summary>Field number for the "sec_code" field.</summary>
    public const int SecCodeFieldNumber = 1;
    /// <summary>
    /// Tag 10 = field 1 &lt;&lt; 3 | wire type 2; each code string is written under its own tag.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_secCode_codec
        = pb::FieldCodec.ForString(10);
    private readonly pbc::RepeatedField<string> secCode_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> SecCode {
      get { return secCode_; }
    }

    /// <summary>Field number for the "sec_type" field.</summary>
    public const int SecTypeFieldNumber = 2;
    /// <summary>
    /// Tag 18 = 2 &lt;&lt; 3 | 2, so sec_type values go out as one packed block.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_secType_codec
        = pb::FieldCodec.ForInt32(18);
    private readonly pbc::RepeatedField<int> secType_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> SecType {
      get { return secType_; }
    }

    /// <summary>Field number for the "sec_status" field.</summary>
    public const int SecStatusFieldNumber = 3;
    /// <summary>
    /// Tag 26 = 3 &lt;&lt; 3 | 2, packed the same way as sec_type.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_secStatus_codec
        = pb::FieldCodec.ForInt32(26);
    private readonly pbc::RepeatedField<int> secStatus_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> SecStatus {
      get { return secStatus_; }
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 4;
    /// <summary>
    /// Tag 34 = 4 &lt;&lt; 3 | 2, with one tag per string.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_name_codec
        = pb::FieldCodec.ForString(34);
    private readonly pbc::RepeatedField<string> name_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> Name {
      get { return name_; }
    }

    /// <summary>Field number for the "status" field.</summary>
    public const int StatusFieldNumber = 5;
    /// <summary>
    /// Tag 42 = 5 &lt;&lt; 3 | 2, packed.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_status_codec
        = pb::FieldCodec.ForInt32(42);
    private readonly pbc::RepeatedField<int> status_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> Status {
      get { return status_; }
    }

    /// <summary>Field number for the "spell" field.</summary>
    public const int SpellFieldNumber = 6;
    /// <summary>
    /// Tag 50 = 6 &lt;&lt; 3 | 2, with one tag per string.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_spell_codec
        = pb::FieldCodec.ForString(50);
    private readonly pbc::RepeatedField<string> spell_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> Spell {
      get { return spell_; }
    }

    /// <summary>Field number for the "is_full" field.</summary>
    public const int IsFullFieldNumber = 7;
    /// <summary>
    /// Stored as an int rather than a bool; any nonzero value counts as set.
    /// </summary>
    private int isFull_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int IsFull {
      get { return isFull_; }
      set {
        isFull_ = value;
      }
    }

    /// <summary>Field number for the "timestamp" field.</summary>
    public const int TimestampFieldNumber = 8;
    /// <summary>
    /// Zero is never written, so after a round trip a zero timestamp cannot be told apart from one
    /// that was never set.
    /// </summary>
    private long timestamp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Timestamp {
      get { return timestamp_; }
      set {
        timestamp_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SecurityInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SecurityInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The six lists compare element by element in order, so the same entries in a different
      // order make the messages unequal.
      if(!secCode_.Equals(other.secCode_)) return false;
      if(!secType_.Equals(other.secType_)) return false;
      if(!secStatus_.Equals(other.secStatus_)) return false;
      if(!name_.Equals(other.name_)) return false;
      if(!status_.Equals(other.status_)) return false;
      if(!spell_.Equals(other.spell_)) return false;
      if (IsFull != other.IsFull) return false;
      if (Timestamp != other.Timestamp) return false;
      // Two messages with no unknown fields both hold null here, and object.Equals(null, null) is
      // true, so they compare equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      hash ^= secCode_.GetHashCode();
      hash ^= secType_.GetHashCode();
      hash ^= secStatus_.GetHashCode();
      hash ^= name_.GetHashCode();
      hash ^= status_.GetHashCode();
      hash ^= spell_.GetHashCode();
      // Zero scalars are left out, mirroring their omission from the wire format.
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
      // Written in field-number order, and empty lists emit nothing.
      secCode_.WriteTo(output, _repeated_secCode_codec);
      secType_.WriteTo(output, _repeated_secType_codec);
      secStatus_.WriteTo(output, _repeated_secStatus_codec);
      name_.WriteTo(output, _repeated_name_codec);
      status_.WriteTo(output, _repeated_status_codec);
      spell_.WriteTo(output, _repeated_spell_codec);
      if (IsFull != 0) {
        // 56 = field 7 << 3 | wire type 0; for example, IsFull 1 is written as the bytes 0x38
        // 0x01.
        output.WriteRawTag(56);
        output.WriteInt32(IsFull);
      }
      if (Timestamp != 0L) {
        // 64 = field 8 << 3 | wire type 0.
        output.WriteRawTag(64);
        output.WriteInt64(Timestamp);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += secCode_.CalculateSize(_repeated_secCode_codec);
      size += secType_.CalculateSize(_repeated_secType_codec);
      size += secStatus_.CalculateSize(_repeated_secStatus_codec);
      size += name_.CalculateSize(_repeated_name_codec);
      size += status_.CalculateSize(_repeated_status_codec);
      size += spell_.CalculateSize(_repeated_spell_codec);
      if (IsFull != 0) {
        // One tag byte plus the varint length: 56 and 64 are both below 128, so each tag needs a
        // single byte.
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
    public void MergeFrom(SecurityInfo other) {
      if (other == null) {
        return;
      }
      // Lists are appended, not replaced: merging a status list of [3] into [1] gives [1, 3].
      secCode_.Add(other.secCode_);
      secType_.Add(other.secType_);
      secStatus_.Add(other.secStatus_);
      name_.Add(other.name_);
      status_.Add(other.status_);
      spell_.Add(other.spell_);
      // A zero in other leaves the current value in place, so merging cannot reset IsFull or
      // Timestamp to zero.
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
      // A zero tag signals the end of the input.
      while ((tag = input.ReadTag()) != 0) {
      #pragma warning disable 0162
        switch(tag) {
          default:
            // Unknown tags are kept so that WriteTo can emit them again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // Only the length-delimited tag is accepted, because strings cannot be packed; name (34)
          // and spell (50) below follow the same rule.
          case 10: {
            secCode_.AddEntriesFrom(input, _repeated_secCode_codec);
            break;
          }
          // 16 = 2 << 3 | 0 is a single unpacked sec_type value and 18 is the packed block;
          // AddEntriesFrom reads whichever arrives.
          case 18:
          case 16: {
            secType_.AddEntriesFrom(input, _repeated_secType_codec);
            break;
          }
          case 26:
          // 24 is a single unpacked sec_status value and 26 is the packed block.
          case 24: {
            secStatus_.AddEntriesFrom(input, _repeated_secStatus_codec);
            break;
          }
          case 34: {
            name_.AddEntriesFrom(input, _repeated_name_codec);
            break;
          }
          case 42:
          // Tags are per message, so 40 here is status as a single varint, while 42 is its packed
          // form.
          case 40: {
            status_.AddEntriesFrom(input, _repeated_status_codec);
            break;
          }
          case 50: {
            spell_.AddEntriesFrom(input, _repeated_spell_codec);
            break;
          }
          case 56: {
            // A repeated occurrence overwrites the earlier one, so the last value read wins.
            IsFull = input.ReadInt32();
            break;
          }
          case 64: {
            Timestamp = input.ReadInt64();
            break;
          }
        }
      }
      #pragma warning restore 0162
    }

    /// <summary>
    /// Creates the empty instance that the parser fills through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<SecurityInfo> _parser = new pb::MessageParser<SecurityInfo>(() => new SecurityInfo());
  }

  #endregion

}

#endregion Designer generated code
