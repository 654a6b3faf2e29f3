/*
 * Bundles an array with a row flag and an offset, all set by the constructor; the class has no
 * logic.
 */
using System;

namespace PriroTra
{
    public class ExcelPutValue
    {
        public Array Array { get; set; }

        public bool IsRow { get; set; }

        public int Offset { get; set; }

        public ExcelPutValue(Array array, bool isRow, int offset)
        {
            Array = array;
            IsRow = isRow;
            Offset = offset;
        }

    }
}
