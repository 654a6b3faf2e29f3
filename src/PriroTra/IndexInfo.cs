/*
 * Plain data holders for an indicator, a level of the indicator hierarchy, an organisation and a
 * researcher. Each constructor copies its arguments one by one into properties of the same
 * meaning, and every property stays settable afterwards.
 */
using System.Collections.Generic;

namespace PriroTra
{
    /// <summary>
    /// 指标信息
    /// </summary>
    public class IndexInfo
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Ename { get; set; }
        /// <summary>
        /// Holds the list passed to the constructor, not a copy, so the caller's later changes to
        /// it show here.
        /// </summary>
        public List<string> ParamList { get; set; }
        public string Unit { get; set; }
        public long ParentId { get; set; }
        public double Order { get; set; }
        public int IsValid { get; set; }
        public string PbType { get; set; }
        public int Decimal { get; set; }
        public string Description { get; set; }
        public string FunctionName { get; set; }
        /// <summary>
        /// Not set by the constructor; it starts empty for each instance and is filled afterwards.
        /// </summary>
        public Dictionary<string, object> RangeDic { get; set; } = new Dictionary<string, object>();

        /// <summary>
        /// The dec argument is stored in the Decimal property, and functionName in FunctionName.
        /// </summary>
        public IndexInfo(long id, string name, string ename, List<string> paramList, string unit, long parentId, double order, int isValid,
            string pbType, int dec, string description, string functionName)
        {
            Id = id;
            Name = name;
            Ename = ename;
            // The caller's list reference is kept, and a null is kept as null.
            ParamList = paramList;
            Unit = unit;
            ParentId = parentId;
            Order = order;
            IsValid = isValid;
            PbType = pbType;
            Decimal = dec;
            Description = description;
            FunctionName = functionName;
        }
    }

    /// <summary>
    /// 指标分级
    /// </summary>
    public class IndexLevel
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public long ParentId { get; set; }
        public int SecurityType { get; set; }
        public string FunctionType { get; set; }
        public double Order { get; set; }
        public int Level { get; set; }
        public int IsValid { get; set; }

        /// <summary>
        /// Arguments map to properties in the order given; securityType, functionType and level are
        /// held only by this class.
        /// </summary>
        public IndexLevel(long id, string name, long parentId, int securityType, string functionType, double order, int level, int isValid)
        {
            Id = id;
            Name = name;
            ParentId = parentId;
            SecurityType = securityType;
            FunctionType = functionType;
            Order = order;
            Level = level;
            IsValid = isValid;
        }
    }

    /// <summary>
    /// 机构
    /// </summary>
    public class OrganData
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Type { get; set; }
        public int IsConForecast { get; set; }

        /// <summary>
        /// IsConForecast is stored as an int exactly as given.
        /// </summary>
        public OrganData(int id, string name, int type, int isConForecast)
        {
            Id = id;
            Name = name;
            Type = type;
            IsConForecast = isConForecast;
        }
    }

    /// <summary>
    /// 研究员
    /// </summary>
    public class ResearcherInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int OrganId { get; set; }
        public int IsCore { get; set; }

        /// <summary>
        /// OrganId holds an organisation id as given; it is not checked against any OrganData.
        /// </summary>
        public ResearcherInfo(int id, string name, int organId, int isCore)
        {
            Id = id;
            Name = name;
            OrganId = organId;
            IsCore = isCore;
        }
    }
}
