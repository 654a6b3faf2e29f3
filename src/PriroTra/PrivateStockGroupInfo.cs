/*
 * One watch-list group: its codes, id and name. Defaults are an empty list, id -1 and an empty
 * name, so a group built without arguments has usable values.
 */
using System.Collections.Generic;

namespace PriroTra
{
    /// <summary>
    /// 自选股分组信息
    /// </summary>
    public class PrivateStockGroupInfo
    {
        public List<string> Codes { get; set; } = new List<string>();
        public int GroupId { get; set; }= -1;
        public string GroupName { get; set; } = "";

        public PrivateStockGroupInfo(List<string> codes, int id, string name)
        {
            Codes = codes;
            GroupId = id;
            GroupName = name;
        }

        public PrivateStockGroupInfo()
        {
        }

    }
}
