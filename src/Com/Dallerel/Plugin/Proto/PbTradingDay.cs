/*
 * Defines the TradingDay protobuf message and the reflection holder that builds its file
 * descriptor. The holder's static constructor turns an embedded base64 descriptor into a
 * FileDescriptor and binds it to the TradingDay type, its parser and its property names;
 * TradingDay.Descriptor then reads that back as message type 0. TradingDay keeps three repeated
 * fields (date, is_tradingday, exchange) and two scalars (is_full, timestamp). WriteTo and
 * CalculateSize must agree byte for byte. MergeFrom(CodedInputStream) reads what WriteTo writes
 * and keeps any unrecognised fields so that they are written back out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Com.Dallerel.Plugin.Proto {

  /// <summary>Holder for reflection information generated from PbTradingDay.proto</summary>
  public static partial class PbTradingDayReflection {
    #region Descriptor
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before the first access to any static member, so callers outside this class never
    /// see the descriptor field while it is still null.
    /// </summary>
    static PbTradingDayReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChJQYlRyYWRpbmdEYXkucHJvdG8SGGNvbS5zdW50aW1lLnBsdWdpbi5wcm90",
            "byJnCgpUcmFkaW5nRGF5EgwKBGRhdGUYASADKAUSFQoNaXNfdHJhZGluZ2Rh",
            "eRgCIAMoBRIQCghleGNoYW5nZRgDIAMoCRIPCgdpc19mdWxsGAQgASgFEhEK",
            "CXRpbWVzdGFtcBgFIAEoA2IGcHJvdG8z"));
      // The empty array means the descriptor depends on no other .proto file. The property names
      // are paired with the descriptor's fields by position, so reordering one without the other
      // mismatches them.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dallerel.Plugin.Proto.TradingDay), global::Com.Dallerel.Plugin.Proto.TradingDay.Parser, new[]{ "Date", "IsTradingday", "Exchange", "IsFull", "Timestamp" }, null, null, null)
          }));
    }
    #endregion
  }
  #region Messages
  /// <summary>
  /// Proto3 message: a scalar at zero counts as unset and is neither written, hashed nor merged.
  /// Repeated fields are read-only references that are always present, and callers edit their
  /// contents in place.
  /// </summary>
  public sealed class TradingDay : pb::IMessage<TradingDay> {
    /// <summary>
    /// Holds fields whose tags this class does not recognise, so they survive a parse and rewrite;
    /// it stays null until one is seen.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TradingDay> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 because TradingDay is the only message type registered by PbTradingDayReflection's
      // static constructor.
      get { return global::Com.Dallerel.Plugin.Proto.PbTradingDayReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TradingDay() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TradingDay(TradingDay other) : this() {
      date_ = other.date_.Clone();
      isTradingday_ = other.isTradingday_.Clone();
      exchange_ = other.exchange_.Clone();
      isFull_ = other.isFull_;
      timestamp_ = other.timestamp_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TradingDay Clone() {
      return new TradingDay(this);
    }

    /// <summary>Field number for the "date" field.</summary>
    public const int DateFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 with wire type 2 (1 &lt;&lt; 3 | 2), so date values are written as one
    /// packed, length-delimited block.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_date_codec
        = pb::FieldCodec.ForInt32(10);
    private readonly pbc::RepeatedField<int> date_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> Date {
      get { return date_; }
    }

    /// <summary>Field number for the "is_tradingday" field.</summary>
    public const int IsTradingdayFieldNumber = 2;
    /// <summary>
    /// Tag 18 = 2 &lt;&lt; 3 | 2, so these values are packed the same way as date.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_isTradingday_codec
        = pb::FieldCodec.ForInt32(18);
    private readonly pbc::RepeatedField<int> isTradingday_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> IsTradingday {
      get { return isTradingday_; }
    }

    /// <summary>Field number for the "exchange" field.</summary>
    public const int ExchangeFieldNumber = 3;
    /// <summary>
    /// Tag 26 = 3 &lt;&lt; 3 | 2; strings are length-delimited and have no packed form, so each
    /// element gets its own tag.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_exchange_codec
        = pb::FieldCodec.ForString(26);
    private readonly pbc::RepeatedField<string> exchange_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> Exchange {
      get { return exchange_; }
    }

    /// <summary>Field number for the "is_full" field.</summary>
    public const int IsFullFieldNumber = 4;
    /// <summary>
    /// Stored as a plain int rather than a bool; WriteTo, CalculateSize and MergeFrom treat any
    /// nonzero value as set.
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
    public const int TimestampFieldNumber = 5;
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
      return Equals(other as TradingDay);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TradingDay other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares lengths and then elements in order, so two lists holding
      // the same values in a different order are unequal.
      if(!date_.Equals(other.date_)) return false;
      if(!isTradingday_.Equals(other.isTradingday_)) return false;
      if(!exchange_.Equals(other.exchange_)) return false;
      if (IsFull != other.IsFull) return false;
      if (Timestamp != other.Timestamp) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      hash ^= date_.GetHashCode();
      hash ^= isTradingday_.GetHashCode();
      hash ^= exchange_.GetHashCode();
      // Zero scalars are skipped to match their omission on the wire, which keeps the hash
      // consistent with Equals for messages that round-trip.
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
      // Fields are written in field-number order, and a repeated field writes nothing when it is
      // empty.
      date_.WriteTo(output, _repeated_date_codec);
      isTradingday_.WriteTo(output, _repeated_isTradingday_codec);
      exchange_.WriteTo(output, _repeated_exchange_codec);
      if (IsFull != 0) {
        // 32 = field 4 << 3 | wire type 0 (varint); for example, IsFull 1 is written as the bytes
        // 0x20 0x01.
        output.WriteRawTag(32);
        output.WriteInt32(IsFull);
      }
      if (Timestamp != 0L) {
        // 40 = field 5 << 3 | wire type 0 (varint).
        output.WriteRawTag(40);
        output.WriteInt64(Timestamp);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += date_.CalculateSize(_repeated_date_codec);
      size += isTradingday_.CalculateSize(_repeated_isTradingday_codec);
      size += exchange_.CalculateSize(_repeated_exchange_codec);
      if (IsFull != 0) {
        // The leading 1 is the tag byte: 32 and 40 are below 128 and fit in a single varint byte.
        // This sum must match exactly what WriteTo emits.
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
    public void MergeFrom(TradingDay other) {
      if (other == null) {
        return;
      }
      // Repeated fields append rather than replace: merging a date list of [1] into [2] gives [2,
      // 1].
      date_.Add(other.date_);
      isTradingday_.Add(other.isTradingday_);
      exchange_.Add(other.exchange_);
      // A zero in other cannot clear a value here: with IsFull 1 and other.IsFull 0, IsFull stays
      // 1.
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
      #pragma warning disable 0162
        switch(tag) {
          default:
            // Unrecognised tags are stored rather than dropped, so WriteTo emits them again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // Both forms of field 1 are accepted: tag 10 is the packed block and tag 8 (1 << 3 | 0)
          // is a single unpacked varint. AddEntriesFrom reads whichever form arrives.
          case 10:
          case 8: {
            date_.AddEntriesFrom(input, _repeated_date_codec);
            break;
          }
          case 18:
          case 16: {
            isTradingday_.AddEntriesFrom(input, _repeated_isTradingday_codec);
            break;
          }
          // Only tag 26 is handled, because strings have no packed form.
          case 26: {
            exchange_.AddEntriesFrom(input, _repeated_exchange_codec);
            break;
          }
          case 32: {
            // If the same tag appears twice, the later read overwrites the earlier value, so the
            // last one wins.
            IsFull = input.ReadInt32();
            break;
          }
          case 40: {
            Timestamp = input.ReadInt64();
            break;
          }
        }
      }
      #pragma warning restore 0162
    }

    /// <summary>
    /// Factory for the empty instances that the parser then fills through
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<TradingDay> _parser = new pb::MessageParser<TradingDay>(() => new TradingDay());
  }

  #endregion

}

#endregion Designer generated code
