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
                case 101:
                    return "股票";
                case 102:
                    return "指数";
                case 202:
                    return "申万一级行业";
                case 203:
                    return "申万二级行业";
                case 205:
                    return "GICS一级行业";
                case 206:
                    return "GICS二级行业";
                default:
                    return "";
            }
        }
    }
}
