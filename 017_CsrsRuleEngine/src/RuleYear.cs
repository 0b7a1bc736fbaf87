using System;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Start and end dates of a rule year
    /// </summary>
    class RuleYear
    {
        #region Methods and Properties
        /// <summary>
        /// Neither date is set here, so both default to DateTime.MinValue until assigned. Nothing
        /// enforces that StartDate comes before EndDate.
        /// </summary>
        public RuleYear()
        {

        }
        /// <summary>
        /// Retirve StartDate
        /// </summary>
        public DateTime StartDate
        {
            get;
            set;
        }

        /// <summary>
        /// Retirve EndDate
        /// </summary>
        public DateTime EndDate
        {
            get;
            set;
        }
        #endregion
    }
}
