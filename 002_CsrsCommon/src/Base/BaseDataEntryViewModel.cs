using System;
using System.Collections.Generic;

namespace Csrs.Common.Base
{
    /// <summary>
    /// What the data-entry screens tell each other (written from its caller, the steel coil
    /// view): the loading conditions selected in a screen's grid, null when the selection is
    /// cleared.
    /// </summary>
    public static class BaseDataEntryViewModel
    {
        public static event Action<object, IList<int>> LCSelectedIndexesChanged;

        public static void LCSelectedIndexChanged(object viewModel, IList<int> selectedIndexes)
        {
            LCSelectedIndexesChanged?.Invoke(viewModel, selectedIndexes);
        }
    }
}
