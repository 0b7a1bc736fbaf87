/*
 * Runs the special-requirements assessment for one strake of a section and writes the result into
 * that strake's stored local scantling result. Calculate looks up the stored result by strake name
 * and computes the special net thickness t-spl, the special width and the special radius through
 * three helper calculators, passing itself and the section id to each. A positive t-spl is then
 * merged into the intermediates, the first panel and the total net thickness. Both failure paths
 * are reported through AddErrorLog: an exception during the calculation, and a strake with no
 * stored result or no strake type.
 */
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Linq;

using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;


namespace Csrs.RuleEngine
{
    public class SpecialRequirementsCalculator : ADataModelRuleCalculator
    {
        public PlateLocalScantling PlateLS { get; set; }
        
        /// <summary>
        /// Shared result list that Calculate both searches and updates in place, so changes are
        /// visible to whoever else holds the list.
        /// </summary>
        private ICollection<LSStrake> m_strakeResults;
        private int m_sectionID;
        /// <summary>
        /// The strake results are the project's, which the results model's list holds, so
        /// Calculate finds the strakes the assessment has filled.
        /// </summary>
        public SpecialRequirementsCalculator(int sectionId)
            : base()
        {
            PlateLS = DIContainer.Instance.ContainerForDatamodule.Resolve<PlateLocalScantling>(LocalScantlingResults.AdjectiveName);
            m_sectionID = sectionId;
            LocalScantlingResultsModel ScantlingResultsModel = new LocalScantlingResultsModel();
            m_strakeResults = new ObservableCollectionExtention<LSStrake>();
            m_strakeResults = ScantlingResultsModel.LSStrakeList;

        }

        /// <summary>
        /// The three helper calculations run in a fixed order, and the stored values are changed
        /// only after all three have finished.
        /// </summary>
        public override void Calculate(StrakeModel strake)
        {

            LSStrake _trakePlate = null;
            // Starts at 0.0 so that, unless the helper returns a positive value, the guard below
            // leaves every stored thickness unchanged.
            DataAttribute<double> _specialTheTspl = new DataAttribute<double>(0.0, "Required Net thickness due to special requirements, t-spl", "mm");
            double _specialWidth = 0.0;
            double _specialRadius = 0.0;
            LogApplication.AddLog(string.Format("Special requirement assessment for strake {0}", strake.Name.ToString()), EnumCategory.Information, EnumPriority.Medium);
            // SingleOrDefault returns null when no result has this name, which sends control to
            // the else branch; two results with the same name throw here, outside the try block.
            _trakePlate = m_strakeResults.SingleOrDefault(_strakeOutput => _strakeOutput.StrakeName == strake.Name);



            if (_trakePlate != null && strake.StrakeType != null)
            {
                try
                {
                    LogApplication.AddLog(string.Format("Special Requirement thickness calculation for strake {0}", strake.Name.ToString()), EnumCategory.Information, EnumPriority.Medium);
                    _specialTheTspl = SpecialRequirementCalculateTSpl.CalculateTSpl(this, m_sectionID, strake, m_strakeResults);
                    LogApplication.AddLog(string.Format("Special thickness tspl for strake {0} = {1}", strake.Name, _specialTheTspl.Value), EnumCategory.Information, EnumPriority.Medium);

                    LogApplication.AddLog(string.Format("Special Requirement Width calculation for strake {0}", strake.Name), EnumCategory.Information, EnumPriority.Medium);
                    _specialWidth = SpecialRequirementCalculateWidth.CalculateWidth(this, m_sectionID, strake);
                    LogApplication.AddLog(string.Format("Special Width for strake {0} = {1}", strake.Name, _specialWidth), EnumCategory.Information, EnumPriority.Medium);

                    LogApplication.AddLog(string.Format("Special Requirement radius calculation for strake {0}", strake.Name), EnumCategory.Information, EnumPriority.Medium);
                    // Gets the strake's current t_specialReq, which is the value from before this
                    // run, because the new t-spl is written to the strake only further down.
                    _specialRadius = SpecialRequirementCalculateRadius.CalculateRadius(this, m_sectionID, strake, _trakePlate.t_specialReq);
                    LogApplication.AddLog(string.Format("Special radius for strake {0} = {1}", strake.Name, _specialRadius), EnumCategory.Information, EnumPriority.Medium);

                    // A t-spl of zero or below changes nothing, so the intermediates, the first
                    // panel and the total keep their earlier values.
                    if (_specialTheTspl.Value > 0)
                    {
                        foreach (StrakeIntermediate _intermediate in _trakePlate.IntermediateCollection)
                        {
                            // Main deck strakes skip the intermediate update, but their
                            // first-panel thickness and total net thickness are still updated
                            // below.
                            if (strake.StrakeType != StrakeTypes.MainDeck)
                            {
                                // Only raises the value: for example, a stored 10.5 mm and a t-spl
                                // of 12.0 mm give 12.0 mm, while a stored 13.0 mm stays 13.0 mm.
                                _intermediate.t_specialReq = Math.Max(_intermediate.t_specialReq.Value, _specialTheTspl.Value);
                                if (Composite.IntermediateCalc)
                                {
                                    List<Composite> tempIntermediateCompo = new List<Composite>();
                                    // The averaging runs on the raised thickness before the
                                    // composite list is rebuilt from it.
                                    _intermediate.AveragingPanelToAverage(_intermediate.t_specialReq.Value);
                                    if (_intermediate.AverageComposite != null)
                                    {
                                        // Copies the existing averaged composites and clears the
                                        // property, so that they can be passed back through
                                        // CompositeList after the strake's source composites.
                                        tempIntermediateCompo = _intermediate.AverageComposite.ToList();
                                        _intermediate.AverageComposite = null;
                                    }
                                    foreach (Composite _compoElement in _trakePlate.CompositeSourceCollection)
                                    {
                                        _intermediate.CompositeList(_compoElement, "", "");
                                    }
                                    foreach (Composite _compoIntermediate in tempIntermediateCompo)
                                    {
                                        _intermediate.CompositeList(_compoIntermediate, "", "");
                                    }
                                }

                            }
                        }

                        if (_trakePlate.FirstPanelExists)
                        {
                            // The strake thickness is the larger of the first panel thickness and
                            // t-spl: with 11.0 mm and 9.0 mm it becomes 11.0 mm.
                            _trakePlate.t_specialReq = Math.Max(_trakePlate.FirstPanelThickness.Value, _specialTheTspl.Value);

                        }
                        // Net total is the special-requirement thickness plus total wastage, e.g.
                        // 12.0 + 1.5 = 13.5 mm; when there is no first panel, whatever
                        // t_specialReq already held is used.
                        _trakePlate.TotalNetThickness = _trakePlate.t_specialReq.Value+_trakePlate.Total_t_wastage.Value;
                    }



                }
                catch (Exception _exception)
                {
                    // Any updates made before the exception are kept; the flag only marks the
                    // strake result as failed.
                    _trakePlate.HasErrorOccured = true;
                    string _locationStamp = "Longitudinal Assessment - " + TranslationHelper.Instance.GetText(ItemsList.Localscantling.GetSectionName(m_sectionID));
                    string errorMsg = $"Strake {strake.StrakeType.ConvertToText()} {strake.Name} assessment calculation failed.";
                    string paramValue = $"SectionName:{_locationStamp},Strake Name:{strake.Name}";
                    AddErrorLog(errorMsg, paramValue, _locationStamp, _trakePlate.GetType().Name, errorMsg, _locationStamp);
                    LogApplication.AddLog($"{errorMsg}", _exception, EnumCategory.Exception, EnumPriority.High);
                }

            }
            else
            {
                string _locationStamp = "Longitudinal Assessment - " + TranslationHelper.Instance.GetText(ItemsList.Localscantling.GetSectionName(m_sectionID));
                string errorMsg = $"Strake {strake.StrakeType.ConvertToText()} {strake.Name} assessment calculation failed.";
                string paramValue = $"SectionName:{_locationStamp},Strake Name:{strake.Name}";
                // There is no strake result to name in this branch, so the error is recorded
                // against this calculator's type name.
                AddErrorLog(errorMsg, paramValue, _locationStamp, this.GetType().Name, errorMsg, _locationStamp);
            }

        }
    }
}
