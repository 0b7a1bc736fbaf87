using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities;
using Csrs.Common.Base;
using Csrs.Common;
using Csrs.DataModelModule;
using Csrs.Modeler;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Computes shear flow at local openings (EPP) of one section. Each opening is matched to shear
    /// elements on its hosting strake and to stiffeners at its ends, and the result is stored as
    /// gap properties with an area factor.
    /// </summary>
    public partial class ShearFlowProcedure
    {
        #region private members

        private void UpdateShearFlowOfEpp()
        {
            double stiffenerSf = 0.0;

            Log.Message("************Epp Shear Flow calculation**********", Enumeration.EnumCategory.General, Enumeration.EnumPriority.Medium);

            // Set once the first HatchType29 opening has been handled, so that later openings of
            // that type are skipped and only one is processed per section.
            bool bhatchType29 = false;
            foreach (EPPModel Epp in m_sectionModel.EPPCollection)
            {
                DataAttribute<double> _shearFlow = null;
                ShearElement _startElemnt = null;
                ShearElement _endElemnt = null;
                IDataQueryAPI queryAPI = DataQueryProvider.QueryAPI;
                // Only the first strake id is used; it selects the sectional thickness from the
                // hull girder shear load result further down.
                var Id = queryAPI.GetStrakeIds(m_sectionModel.Identity.Name, Epp.Identity.Name).FirstOrDefault();
                double _eppstrtY = 0.0;
                double _eppEndY = 0.0;
                //hatch type 29 
                if (Epp.HatchType.Value == Csrs.Common.CommonEntities.Enumeration.StrakeTypes.HatchType29 && bhatchType29)
                {
                    continue;
                }
                if (Epp.HatchType.Value == Csrs.Common.CommonEntities.Enumeration.StrakeTypes.HatchType29)
                {
                    // HatchType29 openings are always searched at Y = 0 for both ends, whatever
                    // their stored StartY and EndY.
                    _eppstrtY = 0.0;
                    _eppEndY = 0.0;
                    bhatchType29 = true;
                }
                else
                {
                    _eppstrtY = Epp.StartY.Value;
                    _eppEndY = Epp.EndY.Value;
                }
                List<ShearElement> epShrEleLst = m_shearElements.FindAll(ely => ely.StrakeName.Equals(Epp.HostingStrake));
                // Exact floating point equality: an element is found only if its Y matches the
                // opening start Y exactly.
                List<ShearElement> epShrEleLstY = epShrEleLst.FindAll(ely1 => (ely1.Y == _eppstrtY));
                // A single match at the start Y serves as both start and end element, so no
                // intersection search is done.
                if (epShrEleLstY.Count == 1)
                {
                    _startElemnt = epShrEleLstY.FirstOrDefault();
                    _endElemnt = epShrEleLstY.FirstOrDefault();
                }
                else
                {
                    List<double> _ypoint = new List<double>();
                    List<double> _zpoint = new List<double>();
                    StrakeModel strake = m_sectionModel.StrakeCollection.FirstOrDefault<StrakeModel>(s => s.Name.Equals(Epp.HostingStrake));
                    // The kernel returns the intermediate Y points and fills _zpoint through the
                    // ref argument; the opening end points are appended to both lists so the two
                    // stay the same length and in step.
                    _ypoint = m_eyeshotKernel.IntermediateEperAddion(strake, Epp, ref _zpoint);
                    _ypoint.Add(_eppstrtY);
                    _ypoint.Add(_eppEndY);
                    _zpoint.Add(Epp.StartZ.Value);
                    _zpoint.Add(Epp.EndZ.Value);
                    List<ShearElement> epShrEleLstStart = epShrEleLst.FindAll(eyz => (eyz.Y == _eppstrtY));
                    List<ShearElement> epShrEleLstEnd = epShrEleLst.FindAll(eyz1 => (eyz1.Y == _eppEndY));
                    ShearElement _startElemntT = null; ShearElement _endElemntT = null;
                    if (epShrEleLstStart.Count == 1)
                    {
                        _startElemntT = epShrEleLstStart.FirstOrDefault();
                    }
                    else
                    {
                        // When several elements share the Y, Z must also match exactly; a miss
                        // gives null and the opening is skipped below.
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
                    if (_startElemntT == null || _endElemntT == null)
                    {
                        continue;
                    }
                    DeterminateShearFlowPath detPathSFStart = null;
                    // Only the first determinate path that contains the start element is used; an
                    // opening whose start element lies on no path is skipped.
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
                    _startElemnt = detPathSFStart.ShearElements.FirstOrDefault(ely => (checkInterSec2D(ely, _ypoint, _zpoint)));
                    // Both lookups use the same predicate, so start and end resolve to the same
                    // element, the first on the path that intersects the opening points.
                    _endElemnt = detPathSFStart.ShearElements.FirstOrDefault(eye => (checkInterSec2D(eye, _ypoint, _zpoint)));
                }
                if (_startElemnt != null && _endElemnt != null)
                {

                    // new implementation with mean sf
                    EPPModel EppModel = new EPPModel();
                    EppModel.Identity.Name = Epp.Identity.Name;
                    EppModel.Link.Path = Epp.Link.Path;

                    // start sf
                    double eppStrtSF = m_shearFlowFormula.SF(Epp.StartY.Value, Epp.StartZ.Value, _startElemnt.ShearFlowData.Ordinate.Value,
                        _startElemnt.ShearFlowData.HorizontalElementC.Value);
                    // The end shear flow is also computed with the start element's ordinate and
                    // constant, so both ends are evaluated on one element.
                    double eppEndSF =  m_shearFlowFormula.SF(Epp.EndY.Value, Epp.EndZ.Value, _startElemnt.ShearFlowData.Ordinate.Value,
                       _startElemnt.ShearFlowData.HorizontalElementC.Value);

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

                    // Matched by exact equality against _eppstrtY, which is 0 for HatchType29, so
                    // a stiffener starting at Y = 0 is picked up there.
                    StiffenerProperty startStf = m_sectionModel.StiffenerCollection.FirstOrDefault(yse => yse.StartY.Value == _eppstrtY);
                    if (startStf != null)
                    {
                        //get the epp area from local scantling
                        var startStfProperty = m_localScantling.StiffenerCollection.FirstOrDefault(q => q.Name == startStf.Name);
                        if (startStfProperty == null || startStfProperty.PropertyDetail == null)
                        {
                            // An opening is skipped if a start stiffener is found but has no local
                            // scantling entry or no property detail; nothing is logged or stored
                            // for it.
                            continue;
                        }
                        // Half the web is taken for a stiffener at Y = 0 and the full web
                        // otherwise; for example, a web of 300 gives 150 at Y = 0.
                        eppstrtY = startStf.StartY.Value == 0.0 ? startStfProperty.Web / 2.0 : startStfProperty.Web;
                        _shearFlow = new DataAttribute<double>(startStfProperty.PropertyDetail.m_Area);
                        stiffenerSfatStrt = m_shearFlowFormula.SF(startStf.StartY.Value, startStf.StartZ.Value, _startElemnt.ShearFlowData.Ordinate.Value,
                            _startElemnt.ShearFlowData.HorizontalElementC.Value);
                    }
                    else
                    {
                        eppstrtY = _startElemnt.StartY.Value;
                    }
                    // With a horizontal stiffener the position is doubled; for example, eppstrtY
                    // 150 and panel height 800 give 1900 instead of 950.
                    eppStartPosition = _startElemnt.HorizontalStiffenerOn
                        ? (eppstrtY + _startElemnt.PanelHeight.Value) * 2.0
                        : eppstrtY + _startElemnt.PanelHeight.Value;

                    StiffenerProperty endStiffener = m_sectionModel.StiffenerCollection.FirstOrDefault(yse => yse.StartY.Value == _eppEndY);
                    if (endStiffener != null)
                    {
                        //get the epp area from local scantling
                        var endStfProperty = m_localScantling.StiffenerCollection.FirstOrDefault(q => q.Name == endStiffener.Name);
                        // Unlike the start branch, only a missing local scantling entry skips the
                        // opening here.
                        if (endStfProperty == null)
                        {
                            continue;
                        }
                        // The end offset uses thickness where the start uses web, halved for a
                        // stiffener at Y = 0.
                        eppEndY = endStiffener.StartY.Value == 0.0 ? endStfProperty.Thickness / 2.0 : endStfProperty.Thickness;
                        endSF = m_shearFlowFormula.SF(endStiffener.StartY.Value, endStiffener.StartZ.Value,
                            _endElemnt.ShearFlowData.Ordinate.Value, _endElemnt.ShearFlowData.HorizontalElementC.Value);

                    }
                    else
                    {
                        eppEndY = _endElemnt.EndY.Value;
                        endSF = _endElemnt.EndShearFlow.Value;
                    }
                    eppEndPosition = _endElemnt.HorizontalStiffenerOn
                        ? (eppEndY + _endElemnt.PanelHeight.Value) * 2.0
                        : eppEndY + _endElemnt.PanelHeight.Value;

                    // check for partial stiffener case and update the sf accordingly
                    List<StiffenerProperty> stfProperties = m_sectionModel.StiffenerCollection.FindAll(s => s.StrakeType == null);
                    if (endStiffener != null)
                    {
                        // The end stiffener is left out so it does not also count as a partial
                        // stiffener.
                        stfProperties = stfProperties.FindAll(s => s != endStiffener);
                    }
                    stiffenerSfatEnd = getSfforPartialStf(this, stfProperties);
                    // The area factor comes back through the out argument stiffenerSf.
                    eppMeanSf = this.updateEppSF(EppModel, _startElemnt, _endElemnt, epShrEleLst, stiffenerSfatEnd, endSF, stiffenerSfatStrt, out stiffenerSf);

                    EppModel.Results.EppAreaFactor = stiffenerSf;

                    HGSStrakeSectionalProperties shearLoadModel = m_sectionHGResultModel.Hgs_ShrLoadMdl.Result.StrakeSectionalProperties.FirstOrDefault(s => s.Id == Id);
                    // Sectional thickness from the shear load result is preferred, with the start
                    // element thickness as the fallback.
                    var Thickness = shearLoadModel != null ? shearLoadModel.Thickness.Value : _startElemnt.Thickness.Value;

                    // The positions and mean value are divided by 1000 for the log only; the
                    // unscaled values are passed on for storage.
                    Log.Message(string.Format("EppId :{0},EppStartY : {1},EppStartZ : {2},EppEndY : {3},EppEndZ : {4},eppStartSF : {5} ,eppEndSF : {6},eppMeanSf : {7}",                      
                        EppModel.Identity.Name, EppModel.StartY.Value, EppModel.StartZ.Value, EppModel.EndY.Value, EppModel.EndZ.Value, eppStartPosition / 1000.0, eppEndPosition / 1000.0, eppMeanSf / 1000.0), Enumeration.EnumCategory.General, Enumeration.EnumPriority.Medium);

                    // _shearFlow is still null when no start stiffener was found.
                    updateEppGapProperties(this, EppModel, eppStartPosition, eppEndPosition, eppstrtY, eppEndY, _endElemnt.PanelHeight.Value, _shearFlow, Thickness, _endElemnt.HorizontalStiffenerOn, _eppstrtY, _eppEndY);
                }
            }
        }
        #endregion
    }
}
