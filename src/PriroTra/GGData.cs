/*
 * Declares an internal GGData class whose only member is an empty public constructor.
 */
using System.IO.Compression;

using Newtonsoft.Json;

using PriroTra.protoSrc;
using static PriroTra.protoSrc.ReqDataList;
using static PriroTra.Common;



namespace PriroTra
{
    class GGData
    {

        public GGData()
        {

        }



    }

}
