/*
 * Saves the stiffener configuration being edited as a new user-defined PMA entry in
 * StiffenersModels. SaveAsPMAStiffener first checks the UnitPma rows and stops early, setting
 * CurrentCommand, when a row is invalid. It then loads a PMA from the stored binary of SelectedPMA
 * and copies SelectedPMA's design values onto it. It builds the entry's description, adding a
 * numeric suffix when a clash is found, and gives it the next Id before adding it. Finally it
 * resets Input from the passed stiffener and refills UnitPma from the last PmaResources entry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System;
using System.Collections.ObjectModel;
using System.Collections;
using Csrs.Interfaces;
using Csrs.Modeler;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelModule;
using Csrs.DataModelEntities.Model.Resources;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using ModelerBase = Csrs.Common.Base.BaseItem;
namespace Csrs.BasicDataModule.ViewModels
{
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// _descriptionModified is replaced only for scantling input and _existInProjectLib only
        /// otherwise, so the caller's value of the other one still affects the suffix decision;
        /// _temp is always overwritten.
        /// </summary>
        private void SaveAsPMAStiffener(StiffenersModel _stiffener, int _temp, IEnumerable<StiffenersModel> _descriptionModified, int _existInProjectLib)
        {
            PMA _PMA;
            // Any attachment distance beyond StoveZ1 aborts before anything is loaded or changed.
            foreach (var item in UnitPma)
            {
                if (item.DistanceAttchmentPt.Value > SelectedPMA.StoveZ1.Value)
                {
                    CurrentCommand = "PMA";
                    return;
                }
            }
            if (NoLegConfigSelected)
            {
                return;
            }
            // Captured before editing so UnitPma can be reset to these rows at the end.
            _PMA = (PMA)PmaResources.Last();
            PMA _editPMAInfo = null;
            // The saved entry is built from SelectedPMA's stored, zipped binary rather than from
            // the SelectedPMA object itself.
            byte[] _dbBytes = CommonMethods.UnzipBinary(m_SqlDbManager, SelectedPMA);
            ModelerBase _modelBinary = m_SqlDbManager.LoadNestedPmaModels(_dbBytes, typeof(PMA));
            _editPMAInfo = _modelBinary as PMA;
            foreach (var item in UnitPma)
            {
                if (item.IsNullOrEmpty())
                {
                    CurrentCommand = "PMA";
                    return;
                }
                else if (((item.DistanceAttchmentPt.Value == 0) &&
                     item.SelectedPma.Text != "No Stiffener") || ((item.DistanceAttchmentPt.Value > 0) && (item.SelectedPma.Text == "No Stiffener")))
                {
                    // Reached when distance is 0 with a real stiffener, or distance is positive
                    // with "No Stiffener".
                    CurrentCommand = "DistanceAttachmentPt";
                    return;
                }
            }
            _editPMAInfo.Units.UnitType = EnumCountry.SI;
            _editPMAInfo.Category.Text = "PMA";
            _editPMAInfo.Resource.ResourceType = ResourceType.UserDefined;
            _editPMAInfo.StoveZ1.Value = SelectedPMA.StoveZ1.Value;
            _editPMAInfo.Dtfs0.Value = SelectedPMA.Dtfs0.Value;
            _editPMAInfo.DTdesSLgreater0.Value = SelectedPMA.DTdesSLgreater0.Value;
            _editPMAInfo.Llower.Value = SelectedPMA.Llower.Value;
            _editPMAInfo.Lupper.Value = SelectedPMA.Lupper.Value;
            _editPMAInfo.Fy.Value = SelectedPMA.Fy.Value;
            _editPMAInfo.Tdesign.Value = SelectedPMA.Tdesign.Value;
            _editPMAInfo.Kfactor.Value = SelectedPMA.Kfactor.Value;
            string _values = "";
            string[] _parameters = new string[4];
            // Keeps everything after the first segment, for example "L100#2#3" gives "#2#3".
            _parameters = _editPMAInfo.StiffenerIInfo.Text.Split('#');
            for (int _count = 1; _count < _parameters.Length; _count++)
            {
                _values += "#" + _parameters[_count].ToString();
            }
            _editPMAInfo.UnitPma = _editPMAInfo.UnitPma ?? new ObservableCollection<StiffenerModelPMA>();
            if (_editPMAInfo.UnitPma.Count > 0)
            {
                _editPMAInfo.UnitPma.Clear();
            }
            _editPMAInfo.UnitPma.AddRange(UnitPma);
            SelectedErrorItem();
            // Scantling input keeps the Input description as typed; otherwise GetStiffenerMethod
            // builds it from the geometry plus the suffix kept above.
            if(Input.First().StiffenerIInfo.InputType == EnumInputType.scantling)
            {
                _editPMAInfo.StiffenerIInfo.Text = Input.First().StiffenerIInfo.Text;
            }
            else
            {
                _editPMAInfo.StiffenerIInfo.Text = GetStiffenerMethod(_stiffener.Geometry.tgf, _values);
            }
            if(Input.First().StiffenerIInfo.InputType == EnumInputType.scantling && Input.First().StiffenerIInfo.Text != _stiffener.StiffenerIInfo.Text)
            {
                _editPMAInfo.StiffenerIInfo.InputType = EnumInputType.scantling;
            }
            if (Input.First().StiffenerIInfo.InputType == EnumInputType.scantling)
            {
                // Collects existing models whose description equals the Input description; any
                // match counts as a clash.
                _descriptionModified = StiffenersModels.Join(Input,
                tmp => tmp.StiffenerIInfo.Text, tmp1 => tmp1.StiffenerIInfo.Text, (tmp, tmp1) => tmp).ToList();
            }
            else
            {
                _existInProjectLib = StiffenersModels.Where(t => t.IsLib).Count();
            }
            if (!Input.First().StiffenerIInfo.Text.Contains("#"))
            {
                _temp = StiffenersModels.Where(t => t.IsAddToProjectLib).Count();
            }
            else
            {
                // Counts models with as many '#' characters as the new description, for example
                // three models like "A#1" with one '#' give _temp 3.
                int _count = _editPMAInfo.StiffenerIInfo.Text.Count(c => c == '#');
                _temp = StiffenersModels.Where(t => t.StiffenerIInfo.Text.Count(c => c == '#') == _count).Count();
            }
            if ((_descriptionModified != null && _descriptionModified.Count() > 0) || _existInProjectLib > 0)
            {
                // Continuing the example, the description gains "#4" when a clash or a library
                // entry exists.
                _editPMAInfo.StiffenerIInfo.Text = _editPMAInfo.StiffenerIInfo.Text + "#" + (_temp + 1).ToString();
            }
            _editPMAInfo.Resource.ResourceType = ResourceType.UserDefined;
            if (StiffenersModels.Count != 0)
            {
                // For example, Ids 1, 4 and 7 give 8; an empty list gives 1.
                _editPMAInfo.Identity.Id = StiffenersModels.Max(p => p.Identity.Id) + 1;
            }
            else
            {
                _editPMAInfo.Identity.Id = 1;
            }
            _editPMAInfo.IsStiffenerModified = false;
            StiffenersModels.Add(_editPMAInfo);
            // Puts the editor back to the passed stiffener's description and the rows captured
            // from the last PMA resource, then refreshes the display.
            Input.First().StiffenerIInfo.Text = _stiffener.StiffenerIInfo.Text;
            Input.First().StiffenerIInfo.InputType = _stiffener.StiffenerIInfo.InputType;
            UnitPma.Clear();
            UnitPma.AddRange(_PMA.UnitPma);
            RefreshStiffenerInfo(_stiffener);
        }
    }
}
