/*
 * Maps a numeric security type to its Chinese display name by comparing it with the KeySpiritType
 * enum values.
 */
using KeySpiritType = PriroTra.protoSrc.ConfigData.KeySpiritType;

namespace PriroTra
{
    /// <summary>
    /// 证券类型名称, by the SecType numbers of the security table.
    /// </summary>
    public static class SecTypeName
    {
        public static string GetSecTypeName(int type)
        {
            switch (type)
            {
                case (int)KeySpiritType.StockCode:
                    return "股票";
                case (int)KeySpiritType.StockIndex:
                    return "指数";
                case (int)KeySpiritType.IndustrySw1:
                    return "申万一级行业";
                case (int)KeySpiritType.IndextrySw2:
                    return "申万二级行业";
                case (int)KeySpiritType.Gics1:
                    return "GICS一级行业";
                case (int)KeySpiritType.Gics2:
                    return "GICS二级行业";
                default:
                    // Any type not listed gives an empty name.
                    return "";
            }
        }
    }
}
