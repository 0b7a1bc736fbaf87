using System;
using System.Collections;
using System.Collections.Concurrent;
using Csrs.Common.StructuralObjects;



namespace Csrs.NonRuleCalculationsModule
{
    /// <summary>
    /// Maps each range to the formula stored at its lower bound. Max is ignored, so a range reaches
    /// up to the next lower bound.
    /// </summary>
    public class RangeExpressionTable<Tkey, Texpression>
    {
        private ConcurrentDecisionTable<Tkey, Texpression> m_dict;
        private ArrayList m_keyArrayList;


        public RangeExpressionTable()
        {
            m_dict = new ConcurrentDecisionTable<Tkey, Texpression>();
            m_keyArrayList = new ArrayList();
        }

        /// <summary>
        /// BinarySearch in LookUp needs m_keyArrayList sorted, so ranges must be added in ascending
        /// order of min. A repeated min keeps its first formula.
        /// </summary>
        public void SetRange(Tkey min, Tkey max, Texpression formula)
        {

            m_dict.TryAdd(min, formula);
            m_keyArrayList.Add(min);
        }

        public Texpression LookUp(Tkey value)
        {
            Texpression formula = default(Texpression);

            // With mins 0, 10 and 20, looking up 15 returns ~2, and ~~2 - 1 = 1 picks 10. Looking
            // up -5 gives -1 and falls back to the first entry. On an empty table the index
            // becomes 0 and the list access throws.
            int cnt = m_keyArrayList.BinarySearch(value);
            if (cnt < 0)
            {
                // value does not exist in the list. So we will try to get closest match (rounding towards zero).
                cnt = (~cnt) - 1;
            }
            if (cnt == -1)
            {
                // value is below the smallest key, so the first entry is used.
                cnt = 0;
            }

            if (cnt >= 0)
            {
                Tkey key = (Tkey)m_keyArrayList[cnt];
                if (m_dict.ContainsKey(key))
                {
                    formula = m_dict[key];
                }
                else
                {
                    Console.WriteLine("ERROR: Key {0}, Not Found in m_dict ", key);

                }
            }
            return formula;
        }

        // Other forms the rule formulas call: the first four add a range, the last three look one up.
        public void Add(Tkey min, Tkey max, Texpression formula) => SetRange(min, max, formula);
        public void AddExpression(Tkey min, Tkey max, Texpression formula) => SetRange(min, max, formula);
        public void AddRange(Tkey min, Tkey max, Texpression formula) => SetRange(min, max, formula);
        public void AddRangeValueToTable(Tkey min, Tkey max, Texpression formula) => SetRange(min, max, formula);
        public void addRangeExpression(Tkey min, Tkey max, Texpression formula) => SetRange(min, max, formula);
        public Texpression this[Tkey value] => LookUp(value);
        public Texpression GetValueForKey(Tkey value) => LookUp(value);
        public Texpression retreive(Tkey value) => LookUp(value);
        // The values the selector picks with the table's lookup (the n2 table reads one).
        public System.Collections.Generic.IEnumerable<Texpression> GetValuesByIndex(Func<Func<Tkey, Texpression>, Texpression> selector) { yield return selector(LookUp); }
    }



    /// <summary>
    /// Each entry's bounds are computed on every lookup, from c1 and c2.
    /// </summary>
    public class RangeExpressionTable<Tmin, Tmax, Texpression1>
    {
        /// <summary>
        /// Equality and hash use only the two bound delegates; FslExpression is not compared.
        /// </summary>
        public struct MinMaxPairDelegate : IEquatable<MinMaxPairDelegate>
        {
            public MinimumFormula MinFormula;
            public MaximumFormula MaxFormula;
            public Texpression1 FslExpression;

            public bool Equals(MinMaxPairDelegate other)
            {
                // In the case of delegates, comparison is weird when it comes to multicast delegates: 
                // if both a and b are an instance of the same multicast delegate type, then 'a == b' will be equal to true 
                // when all the delegates in both a and b are equal and in the same order.
                if (this.MinFormula != other.MinFormula)
                    return false;
                if (this.MaxFormula != other.MaxFormula)
                    return false;
                return true;
            }

            public override int GetHashCode()
            {
                return (this.MinFormula.GetHashCode() ^ this.MaxFormula.GetHashCode());
            }


            public static bool operator ==(MinMaxPairDelegate point1, MinMaxPairDelegate point2)
            {
                return point1.Equals(point2);
            }

            public static bool operator !=(MinMaxPairDelegate point1, MinMaxPairDelegate point2)
            {
                return (point1.Equals(point2) == false);
            }

            public override bool Equals(object obj)
            {
                if (obj is MinMaxPairDelegate)
                    return Equals((MinMaxPairDelegate)obj);
                return false;
            }
        }

        public delegate double MinimumFormula(double c1);

        public delegate double MaximumFormula(double c2);

        private ArrayList m_formulaList;

        public RangeExpressionTable()
        {
            m_formulaList = new ArrayList();
        }


        public void SetRange(MinimumFormula min, MaximumFormula max, Texpression1 formula)
        {
            MinMaxPairDelegate minmax;
            minmax.MinFormula = min;
            minmax.MaxFormula = max;
            minmax.FslExpression = formula;
            m_formulaList.Add(minmax);
        }

        public void AddExpression(MinimumFormula min, MaximumFormula max, Texpression1 formula)
        {
            SetRange(min, max, formula);
        }

        /// <summary>
        /// Every entry is tested and the last one with lower &lt; fxl &lt;= upper wins. With no
        /// match the default of Texpression1 is returned. Example: bounds (0, 10] then (5, 20] with
        /// fxl 8 give the second formula.
        /// </summary>
        public Texpression1 LookUp(double fxl, double c1, double c2)
        {
            double upper;
            double lower;
            Texpression1 formula = default(Texpression1);
            foreach (MinMaxPairDelegate minMax in m_formulaList)
            {

                lower = minMax.MinFormula(c1);
                upper = minMax.MaxFormula(c2);

                if (lower < fxl && fxl <= upper)
                {
                    formula = minMax.FslExpression;
                }
            }
            return formula;
        }
    }
}
