/*
 * Keeps a stiffener's description and its calculated-versus-user-input flag in step with the
 * bitmap values shown for the current profile. When a row of the dummy table changes, the handler
 * takes the '#' suffix from the last selected stiffener and rebuilds the bitmap description from
 * it. For a Description change it then chooses how to set the flag on the last dummy row: through
 * the profile-dimension rules in DescriptionPMA, by filling an empty description, or by comparing
 * the row's text with the bitmap text. AssignValuesInBitmap copies a stiffener's values into the
 * bitmap model that these checks read.
 */
namespace Csrs.BasicDataModule.ViewModels
{
    using Csrs.Common;
    using System;
    using DataModel.Entities;
    using System.Linq;
    using System.ComponentModel;
    using Microsoft.Practices.Unity;
    using System.Windows.Input;
    using CommonEntities = Common.CommonEntities;
    using Csrs.Common.Base;
    using Csrs.Common.StructuralObjects;


    /// <summary>
    /// Stiffeners view model class
    /// </summary>
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged

    {
        private void dummyTablePropertiesDescription_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            // Stays null when nothing is selected, so the later checks rely on the selection count
            // or on the SelectedProfileType choice instead.
            StiffenersModel selStiff = null;
            // The row being edited is taken to be the last one in the dummy table.
            StiffenersModel tempStiff = this.DummyTableProperties.Last<StiffenersModel>();
            string descriptionSuffix = "";
            if(this.SelectedStiffeners.Count > 0)
            {
                selStiff = (StiffenersModel)this.SelectedStiffeners.Last();
            // Everything after the first '#' is kept as the suffix, with each separator put back.
            // For example, "ABC#1#x" splits into "ABC", "1" and "x" and gives "#1#x".
            string[] descriptionParts = selStiff.Description.Value.Split('#');
            for (int i = 1; i < descriptionParts.Length; i++)
            {
                descriptionSuffix = descriptionSuffix + "#" + descriptionParts[i].ToString();
            }
            }
            // Runs on every item change, not only on Description changes, so the bitmap
            // description always carries the current profile type and suffix.
            this.BitmapValues.Description.Value = this.BuildPMADescription(this.BitmapValues.ProfileType.Value, descriptionSuffix);
            if (((PropertyChangedEventArgs)e).PropertyName == "Description")
            {
                // Additional profiles follow the dimension-based rules. With no selection, the
                // profile type chosen in the view decides this.
                if ((this.SelectedStiffeners.Count == 0 && this.SelectedProfileType == Common.CommonEntities.Enumeration.StiffenerProfileType.Additional) ||
                    (selStiff!= null && selStiff.ProfileType.Value == Common.CommonEntities.Enumeration.StiffenerProfileType.Additional))
                {
                    this.DescriptionPMA(tempStiff, selStiff, this.BitmapValues, descriptionSuffix);
                }
                else if (this.SelectedStiffeners.Count > 0 && tempStiff.Description.Value == null && tempStiff.ProfileType.Value != Common.CommonEntities.Enumeration.StiffenerProfileType.substiteur)
                {
                    // An empty description is filled with the built text for that profile type and
                    // suffix, except for the substiteur type.
                    tempStiff.Description.Value = this.BuildPMADescription(tempStiff.ProfileType.Value, descriptionSuffix);
                }
                else
                {
                    // If the row's text differs from the generated bitmap text, the user is taken
                    // to have typed it.
                    bool inmediatelnxt =
                        this.BitmapValues.Description.Value !=
                        tempStiff.Description.Value;                     
                    if ( inmediatelnxt )
                    {
                        tempStiff.Description.InputType = Common.CommonEntities.Enumeration.EnumInputType.UserInput;
                    }

                    if ( !inmediatelnxt )
                    {
                        tempStiff.Description.InputType = Common.CommonEntities.Enumeration.EnumInputType.Calculated;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the row's flag, and sometimes its text, from the four bitmap dimensions. Several
        /// branches return early, so later checks only run when no earlier branch ended the method.
        /// </summary>
        private void DescriptionPMA(StiffenersModel _tempStiff, StiffenersModel _selStiff, StiffenersModel BitmapValues, string _Descrip)
        {
            bool nextBlock = BitmapValues.Description.Value != _tempStiff.Description.Value;
            if (!nextBlock)
            {
                _tempStiff.Description.InputType = Common.CommonEntities.Enumeration.EnumInputType.Calculated;
            }

            // All four dimensions must be positive before a generated description is applied.
            if (_tempStiff.Description.Value == null && BitmapValues.Angle.Value > 0 && BitmapValues.FlangeWidth.Value > 0 && BitmapValues.WebHeight.Value > 0 && BitmapValues.WebThickness.Value > 0)
            {
                this.SetPMADescription(_tempStiff, _Descrip);
                _tempStiff.Description.InputType = Common.CommonEntities.Enumeration.EnumInputType.Calculated;
                return;
            }
            else if (_tempStiff.Description.Value == null)
            {
                if(BitmapValues.Angle.Value == 0 || BitmapValues.FlangeWidth.Value == 0 || BitmapValues.WebHeight.Value == 0 || BitmapValues.WebThickness.Value == 0)
                {
                    // With a missing dimension, a fixed placeholder is used instead, and the flag
                    // is left unchanged.
                    _tempStiff.Description.Value = "PMA #1";
                    return;
                }                
            }

            if (nextBlock)
            {
                // Rebuilds the expected generated text as Angle x WebHeight + WebThickness x
                // FlangeWidth, then " PMA" and the suffix. For example, 100, 10, 8 and 50 with
                // suffix "#2" give "100x10+8x50 PMA#2". A match counts as calculated even if the
                // bitmap text is different.
                if (_tempStiff.Description.Value == BitmapValues.Angle.Value.ToString() +
                                              "x" +
                                              BitmapValues.WebHeight.Value.ToString() +
                                              "+" +
                                               BitmapValues.WebThickness.Value.ToString() +
                                               "x" +
                                               BitmapValues.FlangeWidth.Value.ToString() +
                                               " PMA" +
                                               _Descrip)
                {
                    _tempStiff.Description.InputType = Common.CommonEntities.Enumeration.EnumInputType.Calculated;
                }
                else
                {
                    _tempStiff.Description.InputType = Common.CommonEntities.Enumeration.EnumInputType.UserInput;
                }
            }

            // A zero dimension forces UserInput last, so it overrides a Calculated flag set above.
            if (BitmapValues.Angle.Value == 0 || BitmapValues.FlangeWidth.Value == 0 || BitmapValues.WebHeight.Value == 0 || BitmapValues.WebThickness.Value == 0)
            {
                _tempStiff.Description.InputType = Common.CommonEntities.Enumeration.EnumInputType.UserInput;
                return;
            }
        }

        /// <summary>
        /// Assignments the values in bitmap.
        /// </summary>
        /// <param name="_stiffener">The stiffener.</param>
        public void AssignValuesInBitmap(StiffenersModel _stiffener)
        {
            // Copies every shown profile value, including the description, so the bitmap reflects
            // the given stiffener before later description comparisons.
            this.BitmapValues.ProfileType.Value = _stiffener.ProfileType.Value;
            this.BitmapValues.Angle.Value = _stiffener.Angle.Value;
            this.BitmapValues.WebThickness.Value = _stiffener.WebThickness.Value;
            this.BitmapValues.WebHeight.Value = _stiffener.WebHeight.Value;
            this.BitmapValues.FlangeWidth.Value = _stiffener.FlangeWidth.Value;
            this.BitmapValues.FlangeThickness.Value = _stiffener.FlangeThickness.Value;
            this.BitmapValues.Area.Value = _stiffener.Area.Value;
            this.BitmapValues.MomentOfInertia.Value = _stiffener.MomentOfInertia.Value;
            this.BitmapValues.SectionModulus.Value = _stiffener.SectionModulus.Value;
            this.BitmapValues.Description.Value = _stiffener.Description.Value;
            this.BitmapValues.FlangeType.Value = _stiffener.FlangeType.Value;
            this.BitmapValues.NeutralAxis.Value = _stiffener.NeutralAxis.Value;
        }
    }
}
