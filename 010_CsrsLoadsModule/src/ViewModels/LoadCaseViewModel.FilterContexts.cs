/*
 * Declares small nested holder classes inside LoadCaseViewModel, each with a public LoadPattern
 * field (KrGmContext adds a float list), plus a private delegate type taking collection-change
 * event arguments. The holders have no logic, so code that uses them reads and writes their fields
 * directly.
 */
using System;
using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelEntities.Model;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Load Case ViewModel.
    /// </summary>
    public partial class LoadCaseViewModel : BaseViewModel
    {
        #region Nested Types

        internal sealed partial class DraughtRuleContext
        {
            /// <summary>
            /// Defaults to null until assigned, since no constructor here sets it.
            /// </summary>
            public LoadPattern Pattern;
        }

        internal sealed partial class DraughtNoRuleContext
        {
            public LoadPattern Pattern;
        }

        internal sealed partial class KrGmContext
        {
            public LoadPattern Pattern;
            /// <summary>
            /// Not initialized here, so the list is null until one is assigned.
            /// </summary>
            public List<float> values;
        }

        internal sealed partial class PatternFilterScope
        {
            public LoadPattern loadPattern;
        }

        internal sealed partial class LoadCaseOrderComparer
        {
            /// <summary>
            /// The only state declared here is one LoadCase reference, and it stays null until
            /// assigned.
            /// </summary>
            public LoadCase loadCase;
        }

        #endregion

        #region Private Delegates

        /// <summary>
        /// Property Change Delegate to Control Property Set Operations
        /// </summary>
        /// <param name="e">collection change event arguments</param>
        private delegate void PropChngDelagte(NotifyCollectionChangeEventArgs e);

        #endregion

    }
}
