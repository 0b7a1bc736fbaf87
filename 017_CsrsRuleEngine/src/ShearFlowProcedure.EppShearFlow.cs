/*
 * Works out, for each EPP in the section model, which shear elements of its strake bound it, then
 * the start, end and mean shear flow values handed to UpdateShearFlowModel. A single element at
 * the EPP's start Y serves as both bounds. Otherwise the bounds are the first and last elements
 * that pass checkInterSec2D on the determinate path holding the start element. Stiffeners at
 * either end, looked up in the local scantling, replace element DSF values, and stiffeners inside
 * the span feed EppMeanShearFlow. An EPP whose lookups find nothing is skipped and produces no
 * model update.
 */
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities;
using Csrs.Common.Base;
using Csrs.Common;
using Csrs.DataModelModule;
using Csrs.Modeler;
using System;
using System.Collections.Generic;
using System.Linq;
using Enumeration = Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    public partial class ShearFlowProcedure
    {
        #region private members

        /// <summary>
        /// Each EPP is handled on its own; every continue below drops only the current EPP, with no
        /// update and no log line for it.
        /// </summary>
        private void UpdateShearFlowOfEpp()
        {
            double stiffenerSf = 0.0;

            Log.Message("************Epp Shear Flow calculation**********", Enumeration.EnumCategory.General, Enumeration.EnumPriority.Medium);

            // Only the first HatchType29 EPP in the list is processed; once this flag is set, the
            // loop skips every later one.
            bool bhatchType29 = false;
            foreach (EPPModel Epp in m_sectionModel.EppList)
            {
                DataAttribute<double> _shearFlow = null;
                ShearElement _startElemnt = null;
                ShearElement _endElemnt = null;
                IDataQueryAPI queryAPI = CsrsFrameworkHelper.ResolveContainerObject<IDataQueryAPI>("DataQueryAPI");
                var Id = Epp.StrakeIdList.FirstOrDefault();
                double _eppstrtY = 0.0;
                double _eppEndY = 0.0;
                //hatch type 29 
                if (Epp.MemberType.Value == Csrs.Common.CommonEntities.Enumeration.StrakeTypes.HatchType29 && bhatchType29)
                {
                    continue;
                }
                // A HatchType29 EPP is placed at Y 0.0 for both ends, so its elements and
                // stiffeners are matched at Y 0.0 rather than at its own StartY and EndY. The Z
                // values and the length calculations further down still use the EPP's own
                // coordinates.
                if (Epp.MemberType.Value == Csrs.Common.CommonEntities.Enumeration.StrakeTypes.HatchType29)
                {
                    _eppstrtY = 0.0;
                    _eppEndY = 0.0;
                    bhatchType29 = true;
                }
                else
                {
                    _eppstrtY = Epp.StartY.Value;
                    _eppEndY = Epp.EndY.Value;
                }
                // Matching on Y uses exact double equality, so an element only counts as sitting
                // at the EPP start when its Y is exactly equal.
                List<ShearElement> epShrEleLst = m_shearElements.FindAll(ely => ely.AssociatedStrakeID.Value == Id);
                List<ShearElement> epShrEleLstY = epShrEleLst.FindAll(ely1 => (ely1.Y == _eppstrtY));
                // If exactly one element sits at the start Y, it alone bounds the EPP; zero or
                // several elements fall through to the path search below.
                if (epShrEleLstY.Count == 1)
                {
                    _startElemnt = epShrEleLstY.FirstOrDefault();
                    _endElemnt = epShrEleLstY.FirstOrDefault();
                }
                else
                {
                    List<double> _ypoint = new List<double>();
                    List<double> _zpoint = new List<double>();
                    StrakeModel strake = m_sectionModel.StrakeList.FirstOrDefault<StrakeModel>(s => s.StrakeID.Value == Id);
                    // RangeIdentification returns the Y points and gives the Z points through its
                    // out argument. The EPP's own start and end points are appended so that
                    // checkInterSec2D also tests them.
                    _ypoint = m_eyeshotKernel.RangeIdentification(strake, Epp, out _zpoint);
                    _ypoint.Add(_eppstrtY);
                    _ypoint.Add(_eppEndY);
                    _zpoint.Add(Epp.StartZ.Value);
                    _zpoint.Add(Epp.EndZ.Value);
                    List<ShearElement> epShrEleLstStart = epShrEleLst.FindAll(eyz => (eyz.Y == _eppstrtY));
                    List<ShearElement> epShrEleLstEnd = epShrEleLst.FindAll(eyz1 => (eyz1.Y == _eppEndY));
                    ShearElement _startElemntT = null; ShearElement _endElemntT = null;
                    // When several elements share an end's Y, the one whose Z also equals the
                    // EPP's Z is taken; if none matches, FirstOrDefault yields null.
                    if (epShrEleLstStart.Count == 1)
                    {
                        _startElemntT = epShrEleLstStart.FirstOrDefault();
                    }
                    else
                    {
                        _startElemntT = epShrEleLstStart.FirstOrDefault(ey => ey.Z == Epp.StartZ.Value);
                    }
                    if (epShrEleLstEnd.Count == 1)
                    {
                        _endElemntT = epShrEleLstEnd.FirstOrDefault();
                    }
                    else
                    {
                        _endElemntT = epShrEleLstEnd.FirstOrDefault(eyz => eyz.Z == Epp.EndZ.Value);
                    }
                    // The EPP is skipped unless an element is found at both its start and its end.
                    // These elements only gate the search; the bounds themselves come from the
                    // path below.
                    if (_startElemntT == null || _endElemntT == null)
                    {
                        continue;
                    }
                    DeterminateShearFlowPath detPathSFStart = null;
                    // The first determinate path containing the start element (by reference) is
                    // the one searched; if the element lies on several paths, only the first is
                    // used.
                    foreach (DeterminateShearFlowPath detSfPath in m_determinatePath)
                    {
                        List<ShearElement> shearElems = detSfPath.ShearElements;
                        if (detSfPath.ShearElements.Exists(ely => (ely == _startElemntT)))
                        {
                            detPathSFStart = detSfPath;
                            break;
                        }
                    }
                    if (detPathSFStart == null)
                    {
                        continue;
                    }
                    // Both bounds come from this one path, in its element order. If no element
                    // passes checkInterSec2D, the bounds are null and the check below skips the
                    // EPP.
                    _startElemnt = detPathSFStart.ShearElements.FirstOrDefault(ely => (checkInterSec2D(ely, _ypoint, _zpoint)));
                    // The panel's elements on the path: the first one starts it, the last one ends it.
                    _endElemnt = detPathSFStart.ShearElements.LastOrDefault(eye => (checkInterSec2D(eye, _ypoint, _zpoint)));
                }
                if (_startElemnt != null && _endElemnt != null)
                {

                    // new implementation with mean sf
                    EPPModel EppModel = new EPPModel();
                    EppModel.EPPId.Value = Epp.EPPId.Value;
                    EppModel.EPPLabel.Value = Epp.EPPLabel.Value;

                    // start sf
                    double eppStrtSF = m_shearFlowFormula.CalcLengthofElement(Epp.StartY.Value, Epp.StartZ.Value, _startElemnt.StartNode.NodeY.Value,
                        _startElemnt.StartNode.NodeZ.Value);
                    // Both ends are measured against the start element's start node. For example,
                    // values 2 and 5 keep the EPP's orientation, while 5 and 2, or two equal
                    // values, swap start and end in the copy.
                    double eppEndSF =  m_shearFlowFormula.CalcLengthofElement(Epp.EndY.Value, Epp.EndZ.Value, _startElemnt.StartNode.NodeY.Value,
                       _startElemnt.StartNode.NodeZ.Value);

                    // the copy runs from the lower to the higher shear flow
                    if (eppStrtSF < eppEndSF)
                    {
                        EppModel.StartY.Value = Epp.StartY.Value;
                        EppModel.StartZ.Value = Epp.StartZ.Value;
                        EppModel.EndY.Value = Epp.EndY.Value;
                        EppModel.EndZ.Value = Epp.EndZ.Value;
                    }
                    else
                    {
                        EppModel.StartY.Value = Epp.EndY.Value;
                        EppModel.StartZ.Value = Epp.EndZ.Value;
                        EppModel.EndY.Value = Epp.StartY.Value;
                        EppModel.EndZ.Value = Epp.StartZ.Value;
                    }

                    double endSF, eppMeanSf;
                    double eppstrtY = 0.0;
                    double eppEndY = 0.0;
                    double eppStartPosition = 0.0;
                    double eppEndPosition = 0.0;
                    double stiffenerSfatStrt = 0.0;
                    double stiffenerSfatEnd = 0.0;

                    // The start stiffener is matched on the EPP's start Y by exact equality; for
                    // HatchType29 that Y is 0.0.
                    StiffenerProperty startStf = m_sectionModel.StiffenersList.FirstOrDefault(yse => yse.StiffenerY.Value == _eppstrtY);
                    if (startStf != null)
                    {
                        //get the epp area from local scantling
                        var startStfProperty = m_localScantling.LSStiffeners.FirstOrDefault(q => q.StiffenerID.Value == startStf.StiffenerID.Value);
                        // A start stiffener with no local scantling entry, or with no net
                        // sectional properties, skips the whole EPP.
                        if (startStfProperty == null || startStfProperty.StiffnrNetSectionalProperties == null)
                        {
                            continue;
                        }
                        // A stiffener at Y 0.0 contributes half its DSF with stiffener. For
                        // example, DSFWithStfnr 40 gives 20 there and 40 anywhere else.
                        eppstrtY = startStf.StiffenerY.Value == 0.0 ? startStfProperty.DSFWithStfnr / 2.0 : startStfProperty.DSFWithStfnr;
                        // _shearFlow holds the stiffener's net area. It is reset for every EPP, so
                        // it stays null when no start stiffener is found.
                        _shearFlow = new DataAttribute<double>(startStfProperty.StiffnrNetSectionalProperties.m_Area);
                        stiffenerSfatStrt = m_shearFlowFormula.CalcLengthofElement(startStf.StiffenerY.Value, startStf.StiffenerZ.Value, _startElemnt.StartNode.NodeY.Value,
                            _startElemnt.StartNode.NodeZ.Value);
                    }
                    else
                    {
                        eppstrtY = _startElemnt.StartNodeDSF.Value;
                    }
                    // The start position is the DSF plus the element's indeterminate shear flow,
                    // doubled for a CL element: DSF 10 and indeterminate 5 give 15, or 30 on a CL
                    // element.
                    eppStartPosition = _startElemnt.IsCLElement
                        ? (eppstrtY + _startElemnt.IndeterminateShearFlow.Value) * 2.0
                        : eppstrtY + _startElemnt.IndeterminateShearFlow.Value;

                    // The end stiffener is looked up the same way but uses the DSF excluding the
                    // stiffener. Only a missing local scantling entry skips the EPP; net
                    // properties are not checked here.
                    StiffenerProperty endStiffener = m_sectionModel.StiffenersList.FirstOrDefault(yse => yse.StiffenerY.Value == _eppEndY);
                    if (endStiffener != null)
                    {
                        //get the epp area from local scantling
                        var endStfProperty = m_localScantling.LSStiffeners.FirstOrDefault(q => q.StiffenerID.Value == endStiffener.StiffenerID.Value);
                        if (endStfProperty == null)
                        {
                            continue;
                        }
                        eppEndY = endStiffener.StiffenerY.Value == 0.0 ? endStfProperty.DSFExcludingStfnr / 2.0 : endStfProperty.DSFExcludingStfnr;
                        endSF = m_shearFlowFormula.CalcLengthofElement(endStiffener.StiffenerY.Value, endStiffener.StiffenerZ.Value,
                            _endElemnt.StartNode.NodeY.Value, _endElemnt.StartNode.NodeZ.Value);

                    }
                    else
                    {
                        // Without an end stiffener, the end element's end node DSF and its full
                        // Length are used.
                        eppEndY = _endElemnt.EndNodeDSF.Value;
                        endSF = _endElemnt.Length.Value;
                    }
                    // Same rule as the start position: DSF plus indeterminate shear flow, doubled
                    // when the end element is a CL element.
                    eppEndPosition = _endElemnt.IsCLElement
                        ? (eppEndY + _endElemnt.IndeterminateShearFlow.Value) * 2.0
                        : eppEndY + _endElemnt.IndeterminateShearFlow.Value;

                    // check for partial stiffener case and update the sf accordingly
                    List<StiffenerProperty> stfProperties = m_sectionModel.StiffenersList.FindAll(s => IsWithinStrakeSpan(s, _startElemnt, EppModel));
                    // The end stiffener is left out of the list passed to StiffenersDeterminateSF;
                    // its own contribution reaches EppMeanShearFlow separately as endSF.
                    if (endStiffener != null)
                    {
                        stfProperties = stfProperties.FindAll(s => s != endStiffener);
                    }
                    stiffenerSfatEnd = StiffenersDeterminateSF(stfProperties);
                    // EppMeanShearFlow receives the span stiffener value, endSF and the start
                    // stiffener value (0.0 when there is none). It returns the mean, and its out
                    // value stiffenerSf becomes the EPP length.
                    eppMeanSf = this.EppMeanShearFlow(EppModel, _startElemnt, _endElemnt, epShrEleLst, stiffenerSfatEnd, endSF, stiffenerSfatStrt, out stiffenerSf);

                    EppModel.EPPLength.Value = stiffenerSf;

                    HGSStrakeSectionalProperties shearLoadModel = m_sectionHGResultModel.ShearSectionalProperties.HgStrkSectionalPpt.FirstOrDefault(s => s.StrakeID.Value == Id);
                    // The net thickness from the HG strake sectional properties of this strake is
                    // used when present; otherwise the start element's thickness is the fallback.
                    var Thickness = shearLoadModel != null ? shearLoadModel.NetThickness.Value : _startElemnt.Thickness.Value;

                    // The logged start, end and mean values are divided by 1000, while the values
                    // passed on below are not.
                    Log.Message(string.Format("EppId :{0},EppStartY : {1},EppStartZ : {2},EppEndY : {3},EppEndZ : {4},eppStartSF : {5} ,eppEndSF : {6},eppMeanSf : {7}",                      
                        EppModel.EPPId.Value, EppModel.StartY.Value, EppModel.StartZ.Value, EppModel.EndY.Value, EppModel.EndZ.Value, eppStartPosition / 1000.0, eppEndPosition / 1000.0, eppMeanSf / 1000.0), Enumeration.EnumCategory.General, Enumeration.EnumPriority.Medium);

                    // The end element's indeterminate shear flow and CL flag are passed along with
                    // the raw Y values, which for HatchType29 are both 0.0.
                    UpdateShearFlowModel(EppModel, eppStartPosition, eppEndPosition, eppstrtY, eppEndY, _endElemnt.IndeterminateShearFlow.Value, _shearFlow, Thickness, _endElemnt.IsCLElement, _eppstrtY, _eppEndY);
                }
            }
        }
        #endregion
    }
}
