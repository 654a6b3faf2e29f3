/*
 * Pairs a level string with an IndexInfo for search results; equality and hash use only Info.Id,
 * so the same indicator found at different levels counts once in a set or Distinct, which keeps
 * the first.
 */
using System;

namespace PriroTra
{
    public class IndexSearchRes : IEquatable<IndexSearchRes>
    {
        public string Level { get; set; }
        public IndexInfo Info { get; set; }

        public IndexSearchRes(string level, IndexInfo info)
        {
            Level = level;
            this.Info = info;
        }

        public bool Equals(IndexSearchRes other)
        {
            return Info.Id == other.Info.Id;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            IndexSearchRes p = obj as IndexSearchRes;
            if (p == null)
            {
                return false;
            }

            return Equals(p);
        }

        public override int GetHashCode()
        {
            return Info.Id.GetHashCode();
        }
    }

   
}
