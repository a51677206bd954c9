/*
 * Holds a numbered coefficient whose value is clamped to the range −1,000,000 to 1,000,000 on
 * every assignment. It prints as "K" followed by its index, or as a dash when the index is zero or
 * negative.
 */
using System;
using System.Collections.Generic;

namespace SolviTec.Performanse
{
    [Serializable]
    public class Koeficijent
    {
        public Int16 index { get; set; }
        private decimal _value;
        public decimal value
        {
            get { return _value; }
            set { _value = CheckAndCorrect(index, value); }
        }

        private static HashSet<Int16> pIndices = new HashSet<Int16> {1, 2, 3, 4, 11, 12, 13, 14};

        public override string ToString()
        {
            return index > 0 ? "K" + index.ToString() : "-";
        }

        private decimal CheckAndCorrect(Int16 index, decimal val)
        {
            // Out-of-range values are clamped rather than rejected: 2,500,000 is stored as
            // 1,000,000 and −3 stays −3. The index argument plays no part in the result.
            if (val < -1000000) val = -1000000;
            else if (val > 1000000) val = 1000000;
            return val;
        }
    }
}
