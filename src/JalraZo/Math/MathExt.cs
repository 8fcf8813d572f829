/*
 * Computes least common multiples of two or more integers, folding lists and arrays pairwise
 * through the two-value LCM, which divides by the GCD before multiplying.
 */
using System;
using System.Collections.Generic;

namespace JalraZo.Math
{
    public static class MathExt
    {
        public static int LCM(List<int> list)
        {
            // Fold from the first element: 4, 6, 10 gives LCM(4,6)=12, then LCM(12,10)=60; an
            // empty list throws on the index.
            int lcm = list[0];
            for (int i = 1; i < list.Count; lcm = LCM(lcm, list[i++])) ;
            return lcm;
        }

        public static int LCM(int[] array)
        {
            int lcm = array[0];
            for (int i = 1; i < array.Length; lcm = LCM(lcm, array[i++])) ;
            return lcm;
        }

        public static int LCM(int value1, int value2)
        {
            try
            {
                value1 = System.Math.Abs(value1);
                value2 = System.Math.Abs(value2);

                // Dividing first keeps the product small: for 4 and 6 the GCD is 2, so 2 * 6 = 12;
                // a zero input makes GCD throw ArgumentOutOfRangeException, and an overflowing
                // result throws OverflowException.
                value1 = value1 / GCD(value1, value2);

                return checked(value1 * value2);
            }
            catch
            {
                throw;
            }
        }

        private static int GCD(int value1, int value2)
        {
            int remainder = 1;

            try
            {
                if (value1 == 0 || value2 == 0)
                {
                    throw new ArgumentOutOfRangeException();
                }

                value1 = System.Math.Abs(value1);
                value2 = System.Math.Abs(value2);

                if (value1 == value2)
                {
                    return value1;
                }

                if (value1 > value2 && value1 % value2 == 0)
                {
                    // value1 is a multiple of value2
                    return (value2);
                }
                if (value2 > value1 && value2 % value1 == 0)
                {
                    // value2 is a multiple of value1
                    return (value1);
                }

                while (value2 != 0)
                {
                    // remainder keeps the last non-zero divisor: 12 and 18 step to (18,12),
                    // (12,6), (6,0), returning 6.
                    remainder = value2;
                    value2 = value1 % value2;
                    value1 = remainder;
                }

                return remainder;
            }
            catch
            {
                throw;
            }
        }
    }
}
