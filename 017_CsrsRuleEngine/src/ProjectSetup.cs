/*
 * Project-level helper whose RuleVersion method takes an optional date and rethrows any exception
 * raised inside its try block wrapped in a CustomException.
 */
using System;
using Csrs.Common.CommonEntities.CustomException;
using Csrs.Interfaces;
using Csrs.DataModelModule;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Manage Project related functions
    /// </summary>
    class ProjectSetup
    {
        public ProjectSetup()
        {
        }

        #region Methods
        public void RuleVersion(DateTime? date)
        {
            try
            {
            }
            catch (Exception exp)
            {
                throw new CustomException(exp);
            }
        }
        #endregion
    }
}
