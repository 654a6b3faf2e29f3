/*
 * Plain settings holders: PermissionInfo carries the per-request limits read by
 * Common.CheckOutOfPermissionRange, and ParamsInfo describes one parameter with its type, format,
 * range and default.
 */
using System;


namespace PriroTra
{
    public class PermissionInfo
    {
        public int MaxSingleCodes { get; set; }
        public int MaxSingleIndexs { get; set; }
        public int MaxSingleData { get; set; }

        /// <summary>
        /// All three limits start at -1, the same value CheckOutOfPermissionRange uses for an
        /// unspecified count.
        /// </summary>
        public PermissionInfo()
        {
            MaxSingleCodes = -1;
            MaxSingleIndexs = -1;
            MaxSingleData = -1;
        }


    }

    public class ParamsInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Ename { get; set; }

        public int Type { get; set; }

        public int Format { get; set; }

        public string Range { get; set; }

        public int DefaultType { get; set; }

        public string DefaultValue { get; set; }

        public int IsHide { get; set; }

        public string Description { get; set; }

        public int Status { get; set; }

        /// <summary>
        /// The initializer runs for both constructors, so IsLocal is true unless changed
        /// afterwards.
        /// </summary>
        public bool IsLocal { get; set; } = true;

        public ParamsInfo(int id, string name, string ename, int type, int format, string range, int defaultType, string defaultValue,
            int ishide, string des, int status)
        {
            Id = id;
            Name = name;
            Ename = ename;
            Type = type;
            Format = format;
            Range = range;
            DefaultType = defaultType;
            DefaultValue = defaultValue;
            IsHide = ishide;
            Description = des;
            Status = status;

        }

        /// <summary>
        /// Marks an unset parameter with Id and DefaultType of -1 and zeroes the other numbers; the
        /// string properties stay null.
        /// </summary>
        public ParamsInfo()
        {
            Id = -1;
            Type = 0;
            Format = 0;
            DefaultType = -1;
            IsHide = 0;
            Status = 0;
        }
    }

    
}
