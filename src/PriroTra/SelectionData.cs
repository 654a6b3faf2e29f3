/*
 * Holds one selection row as two code and name pairs, compared by all four strings, with
 * SelectionDataCompare ordering rows by Code alone.
 */
using System;
using System.Collections.Generic;

namespace PriroTra
{
    /// <summary>
    /// 存放选股数据，代码、证券简称(指数国证可选)
    /// </summary>
    public class SelectionData :IEquatable<SelectionData>
    {

        public string Code { get; set; }
        public string Name { get; set; } = "";

        /// <summary>
        /// Name and Code2 default to empty while Name2 defaults to null, so a row whose Name2 is
        /// null differs from one whose Name2 is empty in Equals, though GetHashCode treats both as
        /// empty.
        /// </summary>
        public string Code2 { get; set; } = "";
        public string Name2 { get; set; }

        public SelectionData(string code)
        {
            Code = code;
        }

        public SelectionData()
        {

        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            SelectionData p = obj as SelectionData;
            if (p == null)
            {
                return false;
            }

            return Equals(p);
        }

        public bool Equals(SelectionData other)
        {
            return Code == other.Code && Name == other.Name
                && Code2 == other.Code2 && Name2 == other.Name2;
        }

        public override int GetHashCode()
        {
            return (Code ?? "").GetHashCode() ^ (Name ?? "").GetHashCode()
                ^ (Code2 ?? "").GetHashCode() ^ (Name2 ?? "").GetHashCode();
        }
    }

    public class SelectionDataCompare : IComparer<SelectionData>
    {
        /// <summary>
        /// Orders by Code with string.Compare; rows with the same Code compare as 0 even when
        /// Equals says they differ.
        /// </summary>
        public int Compare(SelectionData x, SelectionData y)
        {
            return string.Compare(x.Code, y.Code);
        }
    }
}
