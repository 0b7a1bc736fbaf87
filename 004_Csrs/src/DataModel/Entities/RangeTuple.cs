using System;

namespace Csrs.DataModel.Entities
{
    public class RangeTuple
    {
        // Float value with maximum accuracy upto 3 decimal places
        private double m_StartX;

        // Float value with maximum accuracy upto 3 decimal places
        private double m_EndX;

        public RangeTuple()
        {

        }

        // Property For Starting Node
        public double StartX
        {
            get
            {
                return m_StartX;
            }

            set
            {
                // Rounding happens on set, so 1.23456 is stored and returned as 1.235.
                m_StartX = Math.Round(value, 3);
            }
        }

        // Property For Ending Node
        public double EndX
        {
            get
            {
                return m_EndX;
            }

            set
            {
                // Same rounding as StartX; the code never checks that EndX is not below StartX.
                m_EndX = Math.Round(value, 3);
            }
        }
    }
}
