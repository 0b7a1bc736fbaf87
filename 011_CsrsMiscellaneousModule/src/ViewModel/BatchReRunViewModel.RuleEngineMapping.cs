/*
 * Turns one balancing result record, made of parallel per-run arrays, into individual data points
 * attached to a matching load case held by the miscellaneous repository. The method first picks
 * the strength or the service case list, finds the case whose CaseId equals the record's
 * LoadCaseId, and then walks the runs, skipping those with a positive error code. Each kept run
 * yields one data point per force or moment component, tagged as pre-adjustment or adjusted, with
 * a kip or kip-foot unit and the case's reference and type copied in. Points are appended to the
 * case's existing collection rather than replacing it, so mapping the same record twice adds every
 * point twice.
 */
#region Project Namespaces

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Infragistics.Windows.Controls;
using Microsoft.Win32;
using RE_Enums = RuleEngineWrapper.Enums;

#endregion Project Namespaces

namespace Csrs.MiscellaneousModule.ViewModel
{
    /// <summary>
    /// BatchReRun View Model Class
    /// </summary>
    public partial class BatchReRunViewModel : BaseViewModel
    {
        #region Private Methods

        /// <summary>
        /// Maps one balancing record onto its load case. With the defaults, the record is treated
        /// as adjusted data and matched against the strength cases. Passing isStrength as false
        /// switches the lookup to the service cases, and isPreAdjustmentData as true switches both
        /// the value tag and the set of components recorded.
        /// </summary>
        private void MapRuleEnginetoLoads(BalancingDTO dto, bool isPreAdjustmentData = false, bool isStrength = true)
        {

             // Stays null when no list is available or no case matches, and a null here means the
             // record adds nothing.
             SelectableLoadCase selectedLoadCase = null;
            if (isStrength)
            {
                // The null test keeps the lookup from running on a missing list. An empty list
                // would give null from SingleOrDefault anyway, so the count test only skips that
                // call.
                if (_miscellaneousRepository.AllStrengthCases != null && _miscellaneousRepository.AllStrengthCases.Count > 0)
                {
                    // SingleOrDefault gives null when no case has this id, and throws
                    // InvalidOperationException when two or more strength cases share it.
                    selectedLoadCase = _miscellaneousRepository.AllStrengthCases.SingleOrDefault(x => x.CaseId == dto.LoadCaseId);
                }
                else
                {
                    selectedLoadCase = null;
                }
            }
            else
            {
                // Same lookup as the strength branch, against the service case list, with the same
                // null and empty handling.
                if (_miscellaneousRepository.AllSerivceLoadCases != null && _miscellaneousRepository.AllSerivceLoadCases.Count > 0)
                {
                    // As with strength cases, two service cases with the same CaseId make this
                    // call throw instead of picking one.
                    selectedLoadCase = _miscellaneousRepository.AllSerivceLoadCases.SingleOrDefault(x => x.CaseId == dto.LoadCaseId);
                }
                else
                {
                    selectedLoadCase = null;
                }
                
            }

            // Without a matching case the whole record is dropped silently and nothing is added
            // anywhere.
            if (selectedLoadCase != null)
            {
                // RunNum sets the run count. ErrorCode and every component array are read at the
                // same index, so each must be at least as long as RunNum or an
                // IndexOutOfRangeException is thrown partway through, leaving the points added for
                // earlier runs in place.
                for (int i = 0; i < dto.RunNum.Count; i++)
                {
                    // Declared once per run and reassigned for each component, so each Add below
                    // receives a different object.
                    DataPoint dataPoint;
                    // Only a strictly positive code excludes a run, so zero and negative codes are
                    // mapped. For example, RunNum [1, 2, 3] with ErrorCode [0, 4, 0] maps runs 1
                    // and 3 and skips run 2.
                    if (dto.ErrorCode[i] > 0)
                    {
                        continue;
                    }

                    // The pre-adjustment branch records eight components per run, and the adjusted
                    // branch below records six, so the flag changes how many points a run
                    // contributes as well as their tag.
                    if (isPreAdjustmentData)
                    {
                        // A new instance per component is needed because the points are stored by
                        // reference. Reusing one object would leave every list entry showing the
                        // last component written.
                        dataPoint = new DataPoint();
                        dataPoint.LoadCaseId = dto.LoadCaseId;
                        dataPoint.RunNum = dto.RunNum[i];
                        dataPoint.Value = dto.AxialLoad[i];
                        dataPoint.ValueType = ComponentValueType.PreAdjustment;
                        // Axial load, FY and FZ are stored in kips, while the moments and torsion
                        // use kip-feet.
                        dataPoint.UnitType = UnitTypes.Kip;
                        dataPoint.ComponentName = ComponentNames.AxialLoad;
                        dataPoint.CaseReference = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseReference;
                        dataPoint.CaseType = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseType;
                        // The case's DataPoints collection must already exist, since points are
                        // added to it directly and never created here.
                        selectedLoadCase.DataPoints.Add(dataPoint);

                        dataPoint = new DataPoint();
                        dataPoint.LoadCaseId = dto.LoadCaseId;
                        dataPoint.RunNum = dto.RunNum[i];
                        dataPoint.Value = dto.FY[i];
                        dataPoint.ValueType = ComponentValueType.PreAdjustment;
                        dataPoint.UnitType = UnitTypes.Kip;
                        dataPoint.ComponentName = ComponentNames.FY;
                        dataPoint.CaseReference = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseReference;
                        dataPoint.CaseType = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseType;
                        selectedLoadCase.DataPoints.Add(dataPoint);

                        dataPoint = new DataPoint();
                        dataPoint.LoadCaseId = dto.LoadCaseId;
                        dataPoint.RunNum = dto.RunNum[i];
                        dataPoint.Value = dto.StrongMajorMoment[i];
                        dataPoint.ValueType = ComponentValueType.PreAdjustment;
                        // Moment components carry kip-foot units, in contrast to the kip units
                        // used for the forces.
                        dataPoint.UnitType = UnitTypes.KipFt;
                        dataPoint.ComponentName = ComponentNames.StrongMajorMoment;
                        dataPoint.CaseReference = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseReference;
                        dataPoint.CaseType = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseType;
                        selectedLoadCase.DataPoints.Add(dataPoint);

                        dataPoint = new DataPoint();
                        dataPoint.LoadCaseId = dto.LoadCaseId;
                        dataPoint.RunNum = dto.RunNum[i];
                        dataPoint.Value = dto.FZ[i];
                        dataPoint.ValueType = ComponentValueType.PreAdjustment;
                        dataPoint.UnitType = UnitTypes.Kip;
                        dataPoint.ComponentName = ComponentNames.FZ;
                        dataPoint.CaseReference = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseReference;
                        dataPoint.CaseType = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseType;
                        selectedLoadCase.DataPoints.Add(dataPoint);

                        dataPoint = new DataPoint();
                        dataPoint.LoadCaseId = dto.LoadCaseId;
                        dataPoint.RunNum = dto.RunNum[i];
                        dataPoint.Value = dto.StrongMinorMoment[i];
                        dataPoint.ValueType = ComponentValueType.PreAdjustment;
                        dataPoint.UnitType = UnitTypes.KipFt;
                        dataPoint.ComponentName = ComponentNames.StrongMinorMoment;
                        dataPoint.CaseReference = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseReference;
                        dataPoint.CaseType = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseType;
                        selectedLoadCase.DataPoints.Add(dataPoint);

                        dataPoint = new DataPoint();
                        dataPoint.LoadCaseId = dto.LoadCaseId;
                        dataPoint.RunNum = dto.RunNum[i];
                        dataPoint.Value = dto.WeakMajorMoment[i];
                        dataPoint.ValueType = ComponentValueType.PreAdjustment;
                        dataPoint.UnitType = UnitTypes.KipFt;
                        dataPoint.ComponentName = ComponentNames.WeakMajorMoment;
                        dataPoint.CaseReference = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseReference;
                        dataPoint.CaseType = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseType;
                        selectedLoadCase.DataPoints.Add(dataPoint);

                        dataPoint = new DataPoint();
                        dataPoint.LoadCaseId = dto.LoadCaseId;
                        dataPoint.RunNum = dto.RunNum[i];
                        dataPoint.Value = dto.WeakMinorMoment[i];
                        dataPoint.ValueType = ComponentValueType.PreAdjustment;
                        dataPoint.UnitType = UnitTypes.KipFt;
                        dataPoint.ComponentName = ComponentNames.WeakMinorMoment;
                        dataPoint.CaseReference = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseReference;
                        dataPoint.CaseType = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseType;
                        selectedLoadCase.DataPoints.Add(dataPoint);

                        dataPoint = new DataPoint();
                        dataPoint.LoadCaseId = dto.LoadCaseId;
                        dataPoint.RunNum = dto.RunNum[i];
                        // Torsion is the eighth and last pre-adjustment component. With two kept
                        // runs, this branch adds 16 points to the case.
                        dataPoint.Value = dto.Torsion[i];
                        dataPoint.ValueType = ComponentValueType.PreAdjustment;
                        dataPoint.UnitType = UnitTypes.KipFt;
                        dataPoint.ComponentName = ComponentNames.Torsion;
                        dataPoint.CaseReference = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseReference;
                        dataPoint.CaseType = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseType;
                        selectedLoadCase.DataPoints.Add(dataPoint);
                    }
                    else
                    {
                        // The adjusted branch records axial load, FY, strong major moment, FZ,
                        // weak minor moment and torsion, in that order. With the same two kept
                        // runs from the example above, it adds 12 points instead of 16.
                        dataPoint = new DataPoint();
                        dataPoint.LoadCaseId = dto.LoadCaseId;
                        dataPoint.RunNum = dto.RunNum[i];
                        dataPoint.Value = dto.AxialLoad[i];
                        // Tagging with Adjusted is the only per-point marker that separates these
                        // values from pre-adjustment points of the same run and component in the
                        // shared collection.
                        dataPoint.ValueType = ComponentValueType.Adjusted;
                        dataPoint.UnitType = UnitTypes.Kip;
                        dataPoint.ComponentName = ComponentNames.AxialLoad;
                        dataPoint.CaseReference = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseReference;
                        dataPoint.CaseType = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseType;
                        selectedLoadCase.DataPoints.Add(dataPoint);

                        dataPoint = new DataPoint();
                        dataPoint.LoadCaseId = dto.LoadCaseId;
                        dataPoint.RunNum = dto.RunNum[i];
                        dataPoint.Value = dto.FY[i];
                        dataPoint.ValueType = ComponentValueType.Adjusted;
                        dataPoint.UnitType = UnitTypes.Kip;
                        dataPoint.ComponentName = ComponentNames.FY;
                        dataPoint.CaseReference = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseReference;
                        dataPoint.CaseType = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseType;
                        selectedLoadCase.DataPoints.Add(dataPoint);

                        dataPoint = new DataPoint();
                        dataPoint.LoadCaseId = dto.LoadCaseId;
                        dataPoint.RunNum = dto.RunNum[i];
                        dataPoint.Value = dto.StrongMajorMoment[i];
                        dataPoint.ValueType = ComponentValueType.Adjusted;
                        dataPoint.UnitType = UnitTypes.KipFt;
                        dataPoint.ComponentName = ComponentNames.StrongMajorMoment;
                        dataPoint.CaseReference = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseReference;
                        dataPoint.CaseType = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseType;
                        selectedLoadCase.DataPoints.Add(dataPoint);

                        dataPoint = new DataPoint();
                        dataPoint.LoadCaseId = dto.LoadCaseId;
                        dataPoint.RunNum = dto.RunNum[i];
                        dataPoint.Value = dto.FZ[i];
                        dataPoint.ValueType = ComponentValueType.Adjusted;
                        dataPoint.UnitType = UnitTypes.Kip;
                        dataPoint.ComponentName = ComponentNames.FZ;
                        dataPoint.CaseReference = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseReference;
                        dataPoint.CaseType = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseType;
                        selectedLoadCase.DataPoints.Add(dataPoint);

                        // In this branch the weak minor moment follows FZ directly, since no
                        // strong minor or weak major points are recorded for adjusted data.
                        dataPoint = new DataPoint();
                        dataPoint.LoadCaseId = dto.LoadCaseId;
                        dataPoint.RunNum = dto.RunNum[i];
                        dataPoint.Value = dto.WeakMinorMoment[i];
                        dataPoint.ValueType = ComponentValueType.Adjusted;
                        dataPoint.UnitType = UnitTypes.KipFt;
                        dataPoint.ComponentName = ComponentNames.WeakMinorMoment;
                        dataPoint.CaseReference = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseReference;
                        dataPoint.CaseType = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseType;
                        selectedLoadCase.DataPoints.Add(dataPoint);

                        // Torsion closes the adjusted set in kip-feet, like the other moment-type
                        // components, after which the loop moves to the next run.
                        dataPoint = new DataPoint();
                        dataPoint.LoadCaseId = dto.LoadCaseId;
                        dataPoint.RunNum = dto.RunNum[i];
                        dataPoint.Value = dto.Torsion[i];
                        dataPoint.ValueType = ComponentValueType.Adjusted;
                        dataPoint.UnitType = UnitTypes.KipFt;
                        dataPoint.ComponentName = ComponentNames.Torsion;
                        dataPoint.CaseReference = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseReference;
                        dataPoint.CaseType = selectedLoadCase == null ? string.Empty : selectedLoadCase.CaseType;
                        selectedLoadCase.DataPoints.Add(dataPoint);
                    }

                }
            }

        }

        #endregion Private Methods
    }

}
