using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;

namespace Csrs.NonRuleCalculationsModule
{

    public partial class StiffenerSectionModulusInfo
    {
        /// <summary>
        /// Nothing is stored when the section has no limiting case (LCB). The upper region is
        /// looked up with its own start and end bounds.
        /// </summary>
        public void CalculateLCBSectionModulusForLowerAndMid()
        {
            LCBModel LCB = m_currSection.LCB;
            StrakeModel _LCBStrakeModel = null;

            double _stiffnerAngle;
            LSStrake currentStrakeModel;
            double _totalStiffenerSM = 0;
            double _totalStiffenerSM_AttachedStiff = 0;

            // find calc. value for lower and middle
            if (LCB != null)
            {
                _LCBStrakeModel = m_modelManager.GetStrakeByStrakeList(m_currSection.SectionTemplate.Id);
                // FirstOrDefault can yield null, and the dereference on the next line assumes a
                // matching local-scantling strake exists.
                currentStrakeModel = m_localScantRes.LSStrakes.FirstOrDefault(_strake => _strake.StrakeId == _LCBStrakeModel.StrakeId);

                _stiffnerAngle = currentStrakeModel.TransverseStiffnerAngle.GetValueInBaseUnit();
                // Only the first member type of the strake is used for the calculation.
                var protStiff = _LCBStrakeModel.StrakeMemberTypes[0];
                // Measures the stiffener from the base to the mid-thickness of its bottom flange.
                // For example, a start location of 100 and a flange 12 thick give 106.
                double distFromBase = protStiff.InternalAreaStartLocation.GetValueInBaseUnit() + (protStiff.BottomFlangeThickness.Value.Value / 2);

                m_eyeshot.StiffnerDimensionArguments(protStiff.NetShellThickness.Value.Value, protStiff.TopFlangeWidth.Value.Value,
                        protStiff.TopFlangeThickness.Value.Value, protStiff.MemberDepth.Value.Value, protStiff.WebThickness.Value.Value,
                        protStiff.BottomFlangeWidth.Value.Value, protStiff.BottomFlangeThickness.Value.Value, protStiff.InternalArea.Value.Value,
                        protStiff.NetInertia.Value.Value, distFromBase, _stiffnerAngle,
                        ref _totalStiffenerSM, ref _totalStiffenerSM_AttachedStiff);

                // The first result is stored as the lower-region value and the attached-stiffener
                // result as the middle-region value.
                LCB._LowerSM_Min_StiffenerSM.SetValueInBaseUnit(_totalStiffenerSM);
                LCB._MidSM_Min_StiffenerSM.SetValueInBaseUnit(_totalStiffenerSM_AttachedStiff);

                // Upper region
                _LCBStrakeModel = m_modelManager.GetStrakeByStrakeList(m_currSection.SectionTemplate.Id, LCB.UpperRegionStart.GetValueInBaseUnit(), LCB.UpperRegionEnd.GetValueInBaseUnit());
                // Both results are reset here, since StiffenerDimensionArguments receives them by
                // ref and the lower/middle results would otherwise feed into the upper-region
                // call.
                _totalStiffenerSM = 0;
                _totalStiffenerSM_AttachedStiff = 0;
                currentStrakeModel = m_localScantRes.LSStrakes.FirstOrDefault(_strake => _strake.StrakeId == _LCBStrakeModel.StrakeId);

                _stiffnerAngle = currentStrakeModel.TransverseStiffnerAngle.GetValueInBaseUnit();
                protStiff = _LCBStrakeModel.StrakeMemberTypes[0];
                distFromBase = protStiff.InternalAreaStartLocation.GetValueInBaseUnit() + (protStiff.BottomFlangeThickness.Value.Value / 2);

                m_eyeshot.StiffnerDimensionArguments(protStiff.NetShellThickness.Value.Value, protStiff.TopFlangeWidth.Value.Value,
                        protStiff.TopFlangeThickness.Value.Value, protStiff.MemberDepth.Value.Value, protStiff.WebThickness.Value.Value,
                        protStiff.BottomFlangeWidth.Value.Value, protStiff.BottomFlangeThickness.Value.Value, protStiff.InternalArea.Value.Value,
                        protStiff.NetInertia.Value.Value, distFromBase, _stiffnerAngle,
                        ref _totalStiffenerSM, ref _totalStiffenerSM_AttachedStiff);

                LCB._UpperSM_Min_StiffenerSM.SetValueInBaseUnit(_totalStiffenerSM);
                LCB._UpperSM_Min_StiffenerSM_AttachedStiff.SetValueInBaseUnit(_totalStiffenerSM_AttachedStiff);

            }
        }


        /// <summary>
        /// Calculates the section modulus of a limiting case member
        /// </summary>
        /// <param name="lcb">Limiting case cross section model</param>
        /// <returns>Section Modulus value</returns> 
        public double CalculateLCBSectionModulus(StrakeMemberTypeModel lcb, double corrosion)
        {
            double totalStiffenerSM = 0;
            double totalStiffenerSM_AttachedStiff = 0;

            double distFromBase = lcb.InternalAreaStartLocation.GetValueInBaseUnit() + (lcb.BottomFlangeThickness.Value.Value / 2);

            // The corrosion argument is passed where the stiffener angle is passed in the method
            // above.
            m_eyeshot.StiffnerDimensionArguments(lcb.NetShellThickness.Value.Value, lcb.TopFlangeWidth.Value.Value,
                    lcb.TopFlangeThickness.Value.Value, lcb.MemberDepth.Value.Value, lcb.WebThickness.Value.Value,
                    lcb.BottomFlangeWidth.Value.Value, lcb.BottomFlangeThickness.Value.Value, lcb.InternalArea.Value.Value,
                    lcb.NetInertia.Value.Value, distFromBase, corrosion,
                    ref totalStiffenerSM, ref totalStiffenerSM_AttachedStiff);

            // Takes the larger of the two moduli, so the caller gets whichever of the plain and
            // attached-stiffener results governs.
            var sectionModulus = Math.Max(totalStiffenerSM, totalStiffenerSM_AttachedStiff);
            return sectionModulus;
        }

        private double? CalcAngleForOffset(StrakeModel currentStrk)
        {
            var relatedStrakes = m_curstrakeList.Where(p => p.StrakeType == currentStrk.StrakeType).ToList();
            List<int> _stiffenerIDs = relatedStrakes.Select(x => GetActualStiffenerId(x)).SelectMany(x=>x).ToList();
            
            // Returns null only when the strakes of this type yield no stiffener ids at all.
            if ((_stiffenerIDs == null) || (_stiffenerIDs.Count == 0))
            {
                return null;
            }
            var stiffenerProperties = m_currSection.StiffenerProperties.Where(c => _stiffenerIDs.Contains(c.StiffenerId)).OrderBy(p=>p.Angle.GetValueInBaseUnit()).ToList();
            // Keyed on whether the angle is exactly zero, so there are at most two groups:
            // zero-angle stiffeners and all angled ones together.
            Dictionary<bool, List<StiffenerProperty>> _stiffGroups = new Dictionary<bool, List<StiffenerProperty>>();

            stiffenerProperties.ForEach(p => {
                if (_stiffGroups.ContainsKey(p.Angle.GetValueInBaseUnit() == 0.0))
                {
                    _stiffGroups[p.Angle.GetValueInBaseUnit() == 0.0].Add(p);
                }
                else
                {
                    _stiffGroups.Add(p.Angle.GetValueInBaseUnit() == 0.0, new List<StiffenerProperty> { p });
                }
            });


            if (_stiffGroups.Count != 0)
            {
                // Picks the larger group. On equal counts, the winner is whichever group was added
                // first, which is the group holding the smallest angle, because the list is sorted
                // by angle.
                var propList = _stiffGroups.OrderByDescending(p => p.Value.Count).FirstOrDefault().Value;
                propList = propList.OrderBy(p => p.Angle.GetValueInBaseUnit()).ToList();
                // Takes the largest angle in the winning group. For example, angled stiffeners at
                // 10 and 20 outnumbering the zero-angle ones give 20.
                StiffenerProperty stiffener = propList.LastOrDefault();
                m_stiffnrAngle = stiffener.Angle.GetValueInBaseUnit();

            }
            // If no stiffener property matches, this returns whatever m_stiffnrAngle already held,
            // not null.
            return m_stiffnrAngle;
        }

    }
}
