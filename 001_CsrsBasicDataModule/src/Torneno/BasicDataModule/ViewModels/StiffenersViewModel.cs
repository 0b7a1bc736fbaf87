/*
 * Commits the multi-section stiffener being edited to the stiffener list, then resets the editor
 * for a new one. The working m_MultiStiffenerModel holds flat-bar rows and MS rows. These rows are
 * filtered into a new entry, which is converted to bytes and back by SqliteDBManager, given the
 * next StiffProfID and added to Stiffeners. A blank name, both input flags set, or a duplicate
 * name ends the method early and leaves the working rows in place. Otherwise the editor is seeded
 * with a numbered name, one flat row, one "No Stiffener" MS row and a combo list of the stiffeners
 * it can pick.
 */
using Csrs.Common.Base;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.DataModelEntities.Model.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        private void AddMultistiffener()
        {
            // The commit runs only when at least one row exists. With both collections empty, the
            // method goes straight to the reset below.
            if (this.m_MultiStiffenerModel.CountryStiffenerModels.Count > 0 || this.m_MultiStiffenerModel.StiffenerModelMSCollection.Count > 0)
            {
                StiffenersModel multiStiffner = SelectedStiffenerList[0];

                // A null name stops here with an error on the field. The reset below is skipped,
                // so the user's rows are kept for correction.
                if (multiStiffner.Filename.Value == null)
                {
                    multiStiffner.Filename.ErrorMessage = "Field cannot be left blank";
                    return;
                }

                multiStiffner.Filename.Validate();

                this.m_MultiStiffenerModel.Filename.Value = multiStiffner.Filename.Value;
                this.m_MultiStiffenerModel.ModifiedBy.Value = "MultiSection";
                this.m_MultiStiffenerModel.ProfileType.Value = StiffenerProfileType.MSTF;
                this.m_MultiStiffenerModel.Country.Value = EnumCountry.UserDefined;
                this.m_MultiStiffenerModel.CreatedBy.Value = "USERDEF";
                // Only the first MS row gets the ID link. An entry of flat bars alone has no MS row
                // to link.
                if (this.m_MultiStiffenerModel.StiffenerModelMSCollection.Count > 0)
                    this.m_MultiStiffenerModel.StiffenerModelMSCollection.First().MultiStiffenerID = this.m_MultiStiffenerModel.StiffProfID.Value;

                // Every flat-bar row in the working model is forced to Flat before it is copied.
                foreach (var p in this.m_MultiStiffenerModel.CountryStiffenerModels)
                {
                    p.ProfileType.Value = StiffenerProfileType.Flat;
                }

                Csrs.DataModelEntities.Model.Resources.MultiStiffenerModel temp = new Csrs.DataModelEntities.Model.Resources.MultiStiffenerModel();

                temp.Filename.Value = this.SelectedStiffenerList[0].Filename.Value;
                temp.ProfileType.Value = StiffenerProfileType.MSTF;
                temp.Country.Value = EnumCountry.UserDefined;
                temp.ModifiedBy.Value = "MultiSection";
                temp.CountryStiffenerModels = new ObservableCollection<Csrs.DataModel.Entities.StiffenersModel>();
                temp.StiffenerModelMSCollection = new ObservableCollection<StiffenerModelMS>();
                // A flat row is kept only if both its web and flange thickness are nonzero, so web
                // 8 with flange 0 is dropped. Rows are added by reference, so the new name is also
                // written onto the working model's rows.
                foreach (var multileObject in this.m_MultiStiffenerModel.CountryStiffenerModels.Where(p => (p.StiffenerWebMaterialThickness.Value != 0) && !(p.StiffenerFlangeMaterialThickness.Value == 0)))
                {
                    multileObject.Filename.Value = this.SelectedStiffenerList[0].Filename.Value;
                    temp.CountryStiffenerModels.Add(multileObject);
                }

                // MS rows still on the "No Stiffener" placeholder are left out of the saved entry.
                foreach (var stiffenerModel in this.m_MultiStiffenerModel.StiffenerModelMSCollection.Where(p => p.DefaultStiffener.Value != "No Stiffener"))
                {
                    temp.StiffenerModelMSCollection.Add(stiffenerModel);
                }

                int mulitndex = 0;
                if ((bool)IsInputOptionChecked)
                {
                    mulitndex++;
                }

                if ((bool)IsUserInput)
                {
                    mulitndex++;
                }

                // When both input flags are set, the view switches to the Bitmaps key and nothing
                // is saved.
                if (mulitndex == 2)
                {
                    this.SelectKey = "Bitmaps";
                    return;
                }

                var sqliteDBManager = new SqliteDBManager();
                {
                    // The stored entry is the result of converting temp to bytes and back, not
                    // temp itself. m_ShowMessage is raised only during this conversion.
                    var blob = sqliteDBManager.ObjectToByteArray(temp);

                    m_ShowMessage = true;

                    var _StiffenerObject = sqliteDBManager.ByteArrayToObject(blob, typeof(Csrs.DataModelEntities.Model.Resources.MultiStiffenerModel)) as Csrs.DataModelEntities.Model.Resources.MultiStiffenerModel;

                    m_ShowMessage = false;

                    // A name already used by any stiffener blocks the add. The view switches to
                    // the Multistiffener key and the rows are kept.
                    if (this.Stiffeners.Where(p => p.Filename.Value == _StiffenerObject.Filename.Value).Count() > 0)
                    {
                        this.SelectKey = "Multistiffener";
                        return;
                    }

                    // The new ID is one above the current highest, so IDs 3, 7 and 4 give 8. An
                    // empty list starts at 1.
                    if (this.Stiffeners.Count != 0)
                    {
                        _StiffenerObject.StiffProfID.Value = this.Stiffeners.Max(p => p.StiffProfID.Value) + 1;
                    }
                    else
                    {
                        _StiffenerObject.StiffProfID.Value = 1;
                    }

                    this.Stiffeners.Add((StiffenersModel)_StiffenerObject);

                    // Called after the add so that it sees the new entry.
                    this.InitializeCollection();
                }
            }

            // Reached after a successful add or when there were no rows. The selection and working
            // rows are cleared before reseeding.
            this.SelectedStiffenerList.Clear();
            this.SelectedMultiStiffenerList.Clear();
            this.m_MultiStiffenerModel.CountryStiffenerModels.Clear();
            this.m_MultiStiffenerModel.StiffenerModelMSCollection.Clear();

            if (this.m_MultiStiffenerModel.CountryStiffenerModels.Count == 0 || this.m_MultiStiffenerModel.StiffenerModelMSCollection.Count == 0)
            {
                int num = 1;
                var newSection = new StiffenersModel();
                List<int> itemnumber = new List<int>();
                string[] data = new string[4];

                // Finds the highest number among names of the form "MultiSection #n". The text
                // after the first '#' must parse as an int, so "MultiSection #4" gives 4 and
                // "MultiSection #4a" is skipped.
                foreach (var p in this.Stiffeners.Where(p => p.Filename.Value.Contains("MultiSection #")))
                {
                    data = p.Filename.Value.Split('#');
                    bool res = int.TryParse(data[1].ToString(), out num);
                    if (res)
                    {
                        itemnumber.Add(int.Parse(data[1]));
                    }
                }

                int highestNumber = 0;
                if (itemnumber.Count < 1)
                {
                    highestNumber = 0;
                }
                else
                {
                    highestNumber = itemnumber.Max();
                }

                // With existing #2 and #5 the new name is "MultiSection #6". With none it is
                // "MultiSection #1".
                newSection.Filename.Value = "MultiSection #" + (highestNumber + 1);
                newSection.ModifiedBy.Value = "MSTF";
                var newStiffenerSection = new Csrs.DataModel.Entities.StiffenersModel();
                var newstiffenerModelMS = new StiffenerModelMS();
                // Seeds the editor with the named header, one Flat row and one MS row on the "No
                // Stiffener" placeholder. The filter above drops that MS row if it is left
                // unchanged.
                this.SelectedStiffenerList.Add(newSection);
                this.m_MultiStiffenerModel.ProfileType.Value = StiffenerProfileType.MSTF;
                newStiffenerSection.ProfileType.Value = StiffenerProfileType.Flat;
                this.m_MultiStiffenerModel.CountryStiffenerModels.Add(newStiffenerSection);
                newstiffenerModelMS.DefaultStiffener.Value = "No Stiffener";
                this.m_MultiStiffenerModel.StiffenerModelMSCollection.Add(newstiffenerModelMS);
                // The picker lists "No Stiffener" first, with no Key. It then lists every
                // stiffener that is neither MSTF nor None, keyed by StiffProfID as text, so an
                // MSTF entry is never offered.
                this.SlectedSteiffenerColl.Clear();
                var slecstiffcoll = new ComboValues();
                slecstiffcoll.Value = "No Stiffener";
                this.SlectedSteiffenerColl.Add(slecstiffcoll);
                foreach (var p in this.Stiffeners.Where(p => p.ProfileType.Value != StiffenerProfileType.MSTF && !(p.ProfileType.Value == StiffenerProfileType.None)))
                {
                    var combovalue = new ComboValues();
                    combovalue.Key = p.StiffProfID.Value.ToString();
                    combovalue.Value = p.Filename.Value;
                    this.SlectedSteiffenerColl.Add(combovalue);
                }
            }

            // Set on the success path and the empty-rows path, but not after any early return.
            this.SelectedStiffenerId = "Edit";
        }
    }
}
