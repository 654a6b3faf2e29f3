/*
 * Supplies Constituent's message parser, which starts each parse from a new empty Constituent, and
 * one codec for each of its six repeated fields. A codec reads and writes every element of its
 * list under one fixed tag.
 */
using pb = global::Google.Protobuf;
namespace Com.Dallerel.Plugin.Proto {

/// <summary>
/// Constituent's parser and the codecs of its repeated fields: strings length-delimited, int32
/// lists packed.
/// </summary>
public sealed partial class Constituent {
  private static readonly pb::MessageParser<Constituent> _parser = new pb::MessageParser<Constituent>(() => new Constituent());

  /// <summary>
  /// A tag is the field number shifted left three bits plus the wire type. So 10 is field 1 with
  /// type 2 (length-delimited), and 18, 26, 34, 42 and 50 are fields 2 to 6, also type 2. Each
  /// int32 list is therefore written packed into one length-delimited run.
  /// </summary>
  private static readonly pb::FieldCodec<string> _repeated_secCode_codec = pb::FieldCodec.ForString(10);
  private static readonly pb::FieldCodec<int> _repeated_secType_codec = pb::FieldCodec.ForInt32(18);
  private static readonly pb::FieldCodec<string> _repeated_stockCode_codec = pb::FieldCodec.ForString(26);
  private static readonly pb::FieldCodec<int> _repeated_startDate_codec = pb::FieldCodec.ForInt32(34);
  private static readonly pb::FieldCodec<int> _repeated_endDate_codec = pb::FieldCodec.ForInt32(42);
  private static readonly pb::FieldCodec<int> _repeated_status_codec = pb::FieldCodec.ForInt32(50);
}

}
