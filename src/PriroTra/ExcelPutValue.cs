using System;

namespace PriroTra
{
    public class ExcelPutValue
    {
        public Array Array { get; set; }

        public bool IsRow { get; set; }

        public int Offset { get; set; }

        public ExcelPutValue(Array a ,bool isRow, int o)
        {
            Array = a;
            IsRow = isRow;
            Offset = o;
        }

    }
}
