/*
 * Holds a code with its type, status, name and spelling; equality and hash use Code alone, so two
 * records with the same code but different names or status are equal and a set keeps the first
 * added.
 */
using System;

namespace PriroTra
{
    /// <summary>
    /// 存代码拼音简称
    /// </summary>
    public class StockCodeInfo : IEquatable<StockCodeInfo>
    {
        public string Code { get; set; }

        public int Type { get; set; }

        public int Status { get; set; }

        public string Name { get; set; }

        public string Spell { get; set; }

        public StockCodeInfo(string code, int type, int status, string name, string spell)
        {
            Code = code;
            Type = type;
            Status = status;
            Name = name;
            Spell = spell;
        }

        public bool Equals(StockCodeInfo other)
        {
            return Code == other.Code;
        }

        public override bool Equals(object obj)
        {
            if(obj == null)
            {
                return false;
            }

            StockCodeInfo p = obj as StockCodeInfo;
            if(p == null)
            {
                return false;
            }

            return Equals(p);
        }

        public override int GetHashCode()
        {
            // The hash comes from Code, matching Equals, so Code should not change while the
            // object sits in a hash set or dictionary.
            return Code.GetHashCode();
        }

    }
}
