/*
 * A named List of ReqData that adds nothing to List.
 */
using System.Collections.Generic;

namespace PriroTra.protoSrc
{
    public class ReqDataList : List<ReqData>
    {
    }
}
