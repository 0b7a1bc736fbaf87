/*
 * Names the materials as an enum whose explicit values run from 0 to 6, with FEM taking zero.
 */
using Csrs.Common;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
namespace Csrs.FEModelModule.ViewModel

{
    public enum Material
    {
        FEM = 0,
        MILD = 1,
        HT27 = 2,
        HT32 = 3,
        HT34 = 4,
        HT36 = 5,
        HT40 = 6
    }
}
