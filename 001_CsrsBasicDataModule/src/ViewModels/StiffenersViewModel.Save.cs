/*
 * Commits the stiffener being edited, held in m_CurrentStiffener, back into the last entry of
 * m_StiffenerModelCollection, then writes the hull data to a file under the job's data location.
 * The save takes one of three paths: entries whose country is not HP go straight back to
 * EditStiff, LWTH profiles with multi-stiffener parts have their parts replaced, and all other
 * profiles pass duplicate and consistency checks before their dimensions are copied across. PMA
 * profiles also get their part list rebuilt on that last path. Many checks cancel the save by
 * calling EditMultipleStiffener with a reason key and returning. Shared fields such as
 * m_isValueChanged, m_isSaveClicked and m_IsPMASaved steer the flow, and m_IsPMASaved is cleared
 * again once the hull file is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Common.Base;
using System.ComponentModel;
using System.Windows.Controls;
using Csrs.Common;
using Csrs.BasicDataModule.Views;
using Csrs.DataModelModule;
using Csrs.DataModelEntities.Model.Resources;
using StiffenerProfileType = Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region Save Stiffeners

        /// <summary>
        /// On the HP path, m_StiffenersCollection is read at index 0 and through First(), so it
        /// must hold at least one stiffener by then; the method returns nothing and reports a
        /// cancelled save only through EditStiff or EditMultipleStiffener.
        /// </summary>
        private void SaveStiffners()
        {
            // With an empty collection nothing happens, not even the file write. The entry being
            // saved is always the last element, so Last() is only reached after this guard.
            if (m_StiffenerModelCollection.Count > 0)
            {
                StiffenersModel _MultiStiff = (StiffenersModel)m_StiffenerModelCollection.Last();

                // Only entries whose Country equals EnumCountry.HP go through the checks below.
                // Any other country is handed to EditStiff, and the method returns without writing
                // the hull file.
                if (_MultiStiff.Country.Value != EnumCountry.HP)
                {
                    EditStiff(_MultiStiff);
                    return;
                }

                // index is where the edited entry sits in m_StiffenersModelCollection. The
                // duplicate checks further down skip this position so that the entry does not
                // match itself. If the entry is not in that collection, IndexOf gives -1 and no
                // position is skipped.
                int index = m_StiffenersModelCollection.IndexOf(_MultiStiff);
                // SaveBitmaps runs before any validation, so it happens even when a later check
                // cancels the save.
                SaveBitmaps();
                if (StringConverter.ToString(m_StiffenersCollection[0].Header) != StringConverter.ToString(m_CurrentStiffener.Header)
                                    || _MultiStiff.DB.StiffenerProfileType != m_CurrentStiffener.DB.StiffenerProfileType
                                    || StringConverter.ToDouble(_MultiStiff.Tw) != StringConverter.ToDouble(m_CurrentStiffener.Tw)
                                    || StringConverter.ToDouble(_MultiStiff.Tf) != StringConverter.ToDouble(m_CurrentStiffener.Tf)
                                     || StringConverter.ToDouble(_MultiStiff.Hw) != StringConverter.ToDouble(m_CurrentStiffener.Hw)
                                     || StringConverter.ToDouble(_MultiStiff.Bf) != StringConverter.ToDouble(m_CurrentStiffener.Bf)
                                     || StringConverter.ToDouble(_MultiStiff.Rf) != StringConverter.ToDouble(m_CurrentStiffener.Rf)
                                     || StringConverter.ToDouble(_MultiStiff.Rd) != StringConverter.ToDouble(m_CurrentStiffener.Rd)
                                     || StringConverter.ToDouble(_MultiStiff.Phi) != StringConverter.ToDouble(m_CurrentStiffener.Phi)
                                     || StringConverter.ToDouble(_MultiStiff.Tb) != StringConverter.ToDouble(m_CurrentStiffener.Tb))
                {
                    m_isValueChanged = true;
                }
                // Entries that are PMA, or that already have a positive ID, cannot be changed.
                // When a change was found, the text in m_warning is shown as an error box, the
                // entry is reopened with EditStiff, and the flag is reset so the next attempt
                // starts clean.
                if (_MultiStiff.IsPMA || _MultiStiff.ID > 0)
                {
                    if (m_isValueChanged)
                    {
                        string _MultiStiffenerlayout = m_warning;
                        string _caption = ResourceManager.GetStingResourceValue("GE00245");
                        m_DialogService.DisplayMessageBox(_MultiStiffenerlayout, _caption, MessageBoxButton.OK, MessageBoxImage.Error, null);
                        EditStiff(_MultiStiff);
                        m_isValueChanged = false;
                        return;
                    }
                }
                // The LWTH path runs only when multi-stiffener parts exist. An LWTH entry without
                // parts falls through to the general path below.
                if (_MultiStiff.DB.StiffenerProfileType == StiffenerProfileType.LWTH && m_MultiStiffenersCollection.Count > 0)
                {
                    // The entry is serialized to bytes and rebuilt as a separate
                    // MultiStiffenerModel. _IsPMAModel is true only while
                    // CreateObjectFromResourceData runs. The new header is tried out on this copy,
                    // so the stored entry stays untouched if the save is cancelled.
                    var Multistiff1 = (MultiStiffenerModel)m_StiffenerModelCollection.Last();
                    byte[] _MSbyte = m_SqlDbManager.GetResourceObjectAsByte(Multistiff1);
                    _IsPMAModel = true;
                    MultiStiffenerModel _MSObject = m_SqlDbManager.CreateObjectFromResourceData(_MSbyte, typeof(MultiStiffenerModel)) as MultiStiffenerModel;
                    _IsPMAModel = false;
                    int IndexMS = m_StiffenersModelCollection.IndexOf((StiffenersModel)Multistiff1);

                    ObjectHelper.SetSingleLevelProperty(_MSObject.Header, StringConverter.ToString(m_MultiStiffenersCollection.First().Header));
                    // Any entry at a position other than IndexMS that already carries the new
                    // header makes the save stop with the "Multistiffener" reason.
                    var selectedStiffener = m_StiffenersModelCollection.Where(r => m_StiffenersModelCollection.IndexOf(r) != IndexMS
                                                && StringConverter.ToString(r.Header) == StringConverter.ToString(_MSObject.Header));
                    if (selectedStiffener.Count() > 0)
                    {
                        EditMultipleStiffener("Multistiffener");
                        return;
                    }
                    // A single part flagged HaveAddStiffener is enough to stop the save with the
                    // "Bitmaps" reason.
                    foreach (StiffenersModel matchingAddStiffener in m_MultiStiffenerModel.StiffenerModelCollection)
                    {
                        if (matchingAddStiffener.HaveAddStiffener)
                        {
                            EditMultipleStiffener("Bitmaps");
                            return;
                        }
                    }
                    // Only the entry at IndexMS, which is the edited entry itself, has its
                    // resource removed before RefreshMultipleStiffener. After that, the stored
                    // entry takes the new header and both of its collections are cleared and
                    // refilled from m_MultiStiffenerModel. Clearing first keeps the old parts from
                    // staying next to the new ones.
                    var selectedStiffeners = m_StiffenersModelCollection.Where(r => m_StiffenersModelCollection.IndexOf(r) == IndexMS);
                    foreach (StiffenersModel StifffName in selectedStiffeners)
                    {
                        RemoveStiffenerResource(StifffName.ResourceKey);
                    }
                    RefreshMultipleStiffener();
                    ObjectHelper.SetSingleLevelProperty(Multistiff1.Header, StringConverter.ToString(m_MultiStiffenersCollection.First().Header));
                    Multistiff1.StiffenersCollection.Clear();
                    Multistiff1.StiffenerModelCollection.Clear();
                    Multistiff1.StiffenersCollection.AddRange(m_MultiStiffenerModel.StiffenersCollection);
                    Multistiff1.StiffenerModelCollection.AddRange(m_MultiStiffenerModel.StiffenerModelCollection);

                }

                else
                {
                    // A true result from WarningForMultiStiffener cancels the save before anything
                    // on the general path is changed.
                    if (WarningForMultiStiffener())
                    {
                        return;
                    }

                    // Keeps everything after the first '#' of the stored header, with its
                    // separators. Example: "T#200#10" splits into "T", "200" and "10", so
                    // tempDescription becomes "#200#10". A header with no '#' gives an empty
                    // suffix.
                    string tempDescription = "";
                    string[] arrDescription = StringConverter.ToString(_MultiStiff.Header).Split('#');
                    for (int d = 1; d < arrDescription.Length; d++)
                    {
                        tempDescription = tempDescription + "#" + arrDescription[d].ToString();
                    }
                    // The current stiffener takes the stored entry's country. Its header is then
                    // rebuilt by GetStiffenerDescriptionObj from the profile type and the kept
                    // suffix.
                    ObjectHelper.SetSingleLevelProperty(m_CurrentStiffener.Country, _MultiStiff.Country.Value);

                    // _tempStiff starts as the first shown stiffener. In the PMA branch with AB
                    // input it is replaced by the rebuilt PMA copy, and the AB block below writes
                    // dimensions into whichever object it then holds.
                    StiffenersModel _tempStiff = m_StiffenersCollection.First();
                    ObjectHelper.SetSingleLevelProperty(m_CurrentStiffener.Header,
                        GetStiffenerDescriptionObj(_MultiStiff.DB.StiffenerProfileType, tempDescription));
                    // Each PMA part row is checked. A part taller than the profile (part Hw
                    // greater than current Hw) stops the save with "PMA". A row whose Hw and name
                    // disagree stops it with "DistanceAttachmentPt". Example: Hw 0 with a named
                    // stiffener fails, Hw 50 with "No Stiffener" fails, and Hw 0 with "No
                    // Stiffener" passes.
                    if (_MultiStiff.DB.StiffenerProfileType == StiffenerProfileType.PMA)
                    {
                        foreach (StiffenerModelPMA PMAModel in m_PMAModelCollection)
                        {
                            if (StringConverter.ToDouble(PMAModel.Hw) > StringConverter.ToDouble(m_CurrentStiffener.Hw))
                            {
                                EditMultipleStiffener("PMA");
                                return;
                            }
                            if (StringConverter.ToDouble(PMAModel.Hw) == 0.0
                                && StringConverter.ToString(PMAModel.StiffenerName) != "No Stiffener" ||
                                (StringConverter.ToDouble(PMAModel.Hw) > 0.0
                                && StringConverter.ToString(PMAModel.StiffenerName) == "No Stiffener"))
                            {
                                EditMultipleStiffener("DistanceAttachmentPt");
                                return;
                            }
                        }
                        // When m_PMASaved is set, the method returns after these checks without
                        // any further change and without writing the hull file.
                        if (m_PMASaved)
                        {
                            return;
                        }

                        // _pMA is the stored last entry. Any part flagged HaveAddStiffener stops
                        // the save before a copy is made.
                        PMA _pMA = null;
                        _pMA = (PMA)m_StiffenerModelCollection.Last();
                        foreach (StiffenerModelPMA PMAItem in m_PMAModelCollection)
                        {
                            if (PMAItem.HaveAddStiffener)
                            {
                                EditMultipleStiffener("PMA");
                                return;
                            }
                        }
                        // A serialized copy of the PMA entry is built, so that the edits in this
                        // branch go to _pMAForSaving while the stored entry is only changed in the
                        // PMA block further down.
                        byte[] _pMAbyte = m_SqlDbManager.GetResourceObjectAsByte(_pMA);
                        _IsPMAModel = true;
                        PMA _pMAForSaving = m_SqlDbManager.CreateObjectFromResourceData(_pMAbyte, typeof(PMA)) as PMA;
                        _IsPMAModel = false;
                        // The copy's part list is rebuilt only when there are part rows. With more
                        // than one row, rows with Hw 0 or the name "No Stiffener" are dropped; a
                        // single row is kept as it is. Example: rows (Hw 0, "No Stiffener") and
                        // (Hw 80, "FB") keep only the second.
                        if (m_PMAModelCollection.Count > 0)
                        {
                            _pMAForSaving.PMACollection.Clear();
                            if (m_PMAModelCollection.Count() > 1)
                            {
                                _pMAForSaving.PMACollection.AddRange(m_PMAModelCollection.Where(p => StringConverter.ToDouble(p.Hw) > 0
                                    && StringConverter.ToString(p.StiffenerName) != "No Stiffener"));
                            }
                            else
                            {
                                _pMAForSaving.PMACollection.AddRange(m_PMAModelCollection);
                            }
                        }
                        // The input type is read by converting the first shown stiffener's header
                        // to an integer. For AB, the copy takes that stiffener's header and
                        // becomes _tempStiff. For BUIT, the copy takes the edited dimensions and
                        // header and is passed to EditPMAValues.
                        if (StringConverter.ToInt32(m_StiffenersCollection[0].Header) == (int)EnumInputType.AB)
                        {
                            ObjectHelper.SetSingleLevelProperty(_pMAForSaving.Header, StringConverter.ToString(_tempStiff.Header));
                            _tempStiff = _pMAForSaving;
                        }
                        else if (StringConverter.ToInt32(m_StiffenersCollection[0].Header) == (int)EnumInputType.BUIT)
                        {
                            ObjectHelper.SetSingleLevelProperty(_pMAForSaving.Hw, StringConverter.ToDouble(m_CurrentStiffener.Hw));
                            ObjectHelper.SetSingleLevelProperty(_pMAForSaving.Tw, StringConverter.ToDouble(m_CurrentStiffener.Tw));
                            ObjectHelper.SetSingleLevelProperty(_pMAForSaving.Bf, StringConverter.ToDouble(m_CurrentStiffener.Bf));
                            ObjectHelper.SetSingleLevelProperty(_pMAForSaving.Tf, StringConverter.ToDouble(m_CurrentStiffener.Tf));
                            ObjectHelper.SetSingleLevelProperty(_pMAForSaving.Tb, StringConverter.ToDouble(m_CurrentStiffener.Tb));
                            ObjectHelper.SetSingleLevelProperty(_pMAForSaving.Header, StringConverter.ToString(m_CurrentStiffener.Header));
                            EditPMAValues(_pMAForSaving);
                        }

                    }
                    // For AB input, the edited dimensions are copied onto _tempStiff. For BAR
                    // profiles, the current stiffener's Tw is then set from Hw and its Bf from Tf;
                    // this happens after the copy, so _tempStiff keeps the values as typed.
                    if (StringConverter.ToInt32(m_StiffenersCollection[0].Header) == (int)EnumInputType.AB)
                    {
                        ObjectHelper.SetSingleLevelProperty(_tempStiff.Hw, StringConverter.ToDouble(m_CurrentStiffener.Hw));
                        ObjectHelper.SetSingleLevelProperty(_tempStiff.Tw, StringConverter.ToDouble(m_CurrentStiffener.Tw));
                        ObjectHelper.SetSingleLevelProperty(_tempStiff.Bf, StringConverter.ToDouble(m_CurrentStiffener.Bf));
                        ObjectHelper.SetSingleLevelProperty(_tempStiff.Tf, StringConverter.ToDouble(m_CurrentStiffener.Tf));
                        ObjectHelper.SetSingleLevelProperty(_tempStiff.Tb, StringConverter.ToDouble(m_CurrentStiffener.Tb));
                        ObjectHelper.SetSingleLevelProperty(_tempStiff.Rf, StringConverter.ToDouble(m_CurrentStiffener.Rf));
                        ObjectHelper.SetSingleLevelProperty(_tempStiff.Rd, StringConverter.ToDouble(m_CurrentStiffener.Rd));
                        ObjectHelper.SetSingleLevelProperty(_tempStiff.Phi, StringConverter.ToDouble(m_CurrentStiffener.Phi));
                        if (_tempStiff.DB.StiffenerProfileType == StiffenerProfileType.BAR)
                        {
                            ObjectHelper.SetSingleLevelProperty(m_CurrentStiffener.Tw, StringConverter.ToDouble(m_CurrentStiffener.Hw));
                            ObjectHelper.SetSingleLevelProperty(m_CurrentStiffener.Bf, StringConverter.ToDouble(m_CurrentStiffener.Tf));
                        }
                        // When m_isSaveClicked is false, an entry at another position with the
                        // same header and equal Hw, Tw, Bf, Tf, Rf and Tb counts as a duplicate.
                        // Rd and Phi play no part in this comparison.
                        if (!m_isSaveClicked)
                        {
                            bool isMAtchingStiffener = m_StiffenersModelCollection.Where(p =>
                                                            p != null
                                                            && m_StiffenersModelCollection.IndexOf(p) != index
                                                            && StringConverter.ToString(p.Header) == StringConverter.ToString(_tempStiff.Header)
                                                            && StringConverter.ToDouble(p.Hw) == StringConverter.ToDouble(_tempStiff.Hw)
                                                            && StringConverter.ToDouble(p.Tw) == StringConverter.ToDouble(_tempStiff.Tw)
                                                            && StringConverter.ToDouble(p.Bf) == StringConverter.ToDouble(_tempStiff.Bf)
                                                            && StringConverter.ToDouble(p.Tf) == StringConverter.ToDouble(_tempStiff.Tf)
                                                            && StringConverter.ToDouble(p.Rf) == StringConverter.ToDouble(_tempStiff.Rf)
                                                            && StringConverter.ToDouble(p.Tb) == StringConverter.ToDouble(_tempStiff.Tb)).Count() > 0;
                            if (isMAtchingStiffener)
                            {
                                EditMultipleStiffener("DuplicateStiffener");
                                return;
                            }
                        }

                    }
                    // For BUIT input the duplicate test uses the header alone: any other entry
                    // with the current header blocks the save. It applies only while
                    // m_isSaveClicked is false.
                    if (StringConverter.ToInt32(m_StiffenersCollection[0].Header) == (int)EnumInputType.BUIT
                        && !m_isSaveClicked
                        && m_StiffenersModelCollection.Where(p => m_StiffenersModelCollection.IndexOf(p) != index
                                && StringConverter.ToString(p.Header) == StringConverter.ToString(m_CurrentStiffener.Header)).Count() > 0)
                    {
                        EditMultipleStiffener("DuplicateStiffener");
                        return;
                    }
                    // Unlike the copy above, this block changes the stored last entry. Its part
                    // list is rebuilt with the same rule: placeholder rows are dropped only when
                    // there is more than one row.
                    if (_MultiStiff.DB.StiffenerProfileType == StiffenerProfileType.PMA)
                    {
                        PMA _pMA = null;
                        _pMA = (PMA)m_StiffenerModelCollection.Last();
                        // Every stored profile whose header equals the PMA header has its
                        // resource removed before the part list is rebuilt.
                        List<StiffenersModel> pmaStiffeners = m_StiffenersModelCollection.Where(s =>
                            StringConverter.ToString(s.Header) == StringConverter.ToString(_pMA.Header)).ToList();
                        foreach (StiffenersModel pmaStiffener in pmaStiffeners)
                        {
                            RemoveStiffenerResource(pmaStiffener.ResourceKey);
                        }
                        RefreshMultipleStiffener();
                        if (m_PMAModelCollection.Count > 0)
                        {
                            _pMA.PMACollection.Clear();
                            if (m_PMAModelCollection.Count() > 1)
                            {
                                _pMA.PMACollection.AddRange(m_PMAModelCollection.Where(p => StringConverter.ToDouble(p.Hw) > 0
                                    && StringConverter.ToString(p.StiffenerName) != "No Stiffener"));
                            }
                            else
                            {
                                _pMA.PMACollection.AddRange(m_PMAModelCollection);
                            }
                        }
                    }

                    // The stored header is set from the first shown stiffener, passed twice: once
                    // as text and once converted to EnumInputType through an integer. In the other
                    // branch, the upper-cased header is written to both the stored entry and the
                    // first shown stiffener.
                    if (m_StiffenersCollection.Count() >= 1 && StringConverter.ToString(m_StiffenersCollection.First().Header) != null)
                    {
                        ObjectHelper.SetSingleLevelProperty(_MultiStiff.Header, StringConverter.ToString(m_StiffenersCollection.First().Header));
                        ObjectHelper.SetSingleLevelProperty(_MultiStiff.Header, (EnumInputType)StringConverter.ToInt32(m_StiffenersCollection.First().Header));
                    }
                    else
                    {
                        ObjectHelper.SetSingleLevelProperty(_MultiStiff.Header, StringConverter.ToUpper(m_StiffenersCollection.First().Header));
                        ObjectHelper.SetSingleLevelProperty(m_StiffenersCollection.First().Header, StringConverter.ToUpper(m_StiffenersCollection.First().Header));
                    }

                    // The edited dimensions are copied onto the stored entry. For BAR profiles the
                    // same adjustment as above follows, setting Tw from Hw and Bf from Tf on the
                    // current stiffener.
                    ObjectHelper.SetSingleLevelProperty(_MultiStiff.Hw, StringConverter.ToDouble(m_CurrentStiffener.Hw));
                    ObjectHelper.SetSingleLevelProperty(_MultiStiff.Tw, StringConverter.ToDouble(m_CurrentStiffener.Tw));
                    ObjectHelper.SetSingleLevelProperty(_MultiStiff.Bf, StringConverter.ToDouble(m_CurrentStiffener.Bf));
                    ObjectHelper.SetSingleLevelProperty(_MultiStiff.Tf, StringConverter.ToDouble(m_CurrentStiffener.Tf));
                    ObjectHelper.SetSingleLevelProperty(_MultiStiff.Tb, StringConverter.ToDouble(m_CurrentStiffener.Tb));
                    ObjectHelper.SetSingleLevelProperty(_MultiStiff.Rf, StringConverter.ToDouble(m_CurrentStiffener.Rf));
                    ObjectHelper.SetSingleLevelProperty(_MultiStiff.Rd, StringConverter.ToDouble(m_CurrentStiffener.Rd));
                    ObjectHelper.SetSingleLevelProperty(_MultiStiff.Phi, StringConverter.ToDouble(m_CurrentStiffener.Phi));
                    if (_MultiStiff.DB.StiffenerProfileType == StiffenerProfileType.BAR)
                    {
                        ObjectHelper.SetSingleLevelProperty(m_CurrentStiffener.Tw, StringConverter.ToDouble(m_CurrentStiffener.Hw));
                        ObjectHelper.SetSingleLevelProperty(m_CurrentStiffener.Bf, StringConverter.ToDouble(m_CurrentStiffener.Tf));
                    }
                    // Every general-path save that reaches this point sets m_IsPMASaved. The LWTH
                    // path does not set it, so only the general path closes the window.
                    m_IsPMASaved = true;
                    // For non-AB input whose current header differs from the first shown header,
                    // the stored header is rebuilt from the profile type and the kept suffix.
                    // Otherwise the current stiffener takes the stored header.
                    if (StringConverter.ToInt32(m_StiffenersCollection[0].Header) != (int)EnumInputType.AB
                        && StringConverter.ToString(m_CurrentStiffener.Header) != StringConverter.ToString(m_StiffenersCollection[0].Header))
                    {
                        ObjectHelper.SetSingleLevelProperty(_MultiStiff.Header,
                            GetStiffenerDescriptionObj(_MultiStiff.DB.StiffenerProfileType, tempDescription));
                    }
                    else
                    {
                        ObjectHelper.SetSingleLevelProperty(m_CurrentStiffener.Header, StringConverter.ToString(_MultiStiff.Header));
                    }
                    if (StringConverter.ToInt32(_MultiStiff.Hw) != StringConverter.ToDouble(_MultiStiff.Tf)
                        || StringConverter.ToInt32(_MultiStiff.Tf) != StringConverter.ToDouble(_MultiStiff.Hw)
                        || StringConverter.ToDouble(_MultiStiff.Rf) != StringConverter.ToDouble(_MultiStiff.Rf)
                        || StringConverter.ToInt32(_MultiStiff.Rd) != StringConverter.ToDouble(_MultiStiff.Rd))
                    {
                        RefreshStiffenerView();
                    }
                    // For PMA the stored header is finally taken from the last shown stiffener, as
                    // text and as EnumInputType, replacing the header written above.
                    if (_MultiStiff.DB.StiffenerProfileType == StiffenerProfileType.PMA)
                    {
                        StiffenersModel lastStiffener = m_StiffenersCollection.Last();
                        ObjectHelper.SetSingleLevelProperty(_MultiStiff.Header, StringConverter.ToString(lastStiffener.Header));
                        ObjectHelper.SetSingleLevelProperty(_MultiStiff.Header, (EnumInputType)StringConverter.ToInt32(lastStiffener.Header));
                    }
                }
                // The window is closed and data disposed only after a general-path save. The hull
                // file below is written on both the LWTH and general paths.
                if (m_IsPMASaved)
                {
                    CloseWindow();
                    DisposeData();
                }
                // The output name is JobDataLocation, a backslash, VesselTypeName and ".csrh1".
                // Example: location "Jobs" and vessel "Tanker" give "Jobs\Tanker.csrh1", which is
                // saved under the "StiffenerResource" key.
                Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                var vesselTypeName = StringConverter.ToString(root.JobDetails.VesselTypeName);
                var jobDataLocation = StringConverter.ToString(root.JobDetails.JobDataLocation);

                String fileNameBeofreSave = jobDataLocation + "\\" + vesselTypeName + ".csrh1";
                SaveHullData(fileNameBeofreSave, "StiffenerResource");

                // The flag is cleared after the write, so the next call starts without a completed
                // save recorded.
                m_IsPMASaved = false;
            }
        }
        #endregion
    }
}
