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
        /// Nothing is stored when the section has no LCB model. The lower and middle values come
        /// from the lowest strake of the bulkhead, the upper ones from its middle strake.
        /// </summary>
        public void CalculateLCBSectionModulusForLowerAndMid()
        {
            LCBModel LCB = m_currSection.LCBModel;
            StrakeModel _LCBStrakeModel = null;

            double _corrosion;
            LSStrake currentStrakeModel;
            double _totalStiffenerSM = 0;
            double _totalStiffenerSM_AttachedStiff = 0;

            // find calc. value for lower and middle
            if (LCB != null)
            {
                _LCBStrakeModel = m_modelManager.GetLowerMostStrakeOfLcb(m_curSectID);
                // FirstOrDefault can yield null, and the dereference on the next line assumes a
                // matching local-scantling strake exists.
                currentStrakeModel = m_localScantRes.LSStrakes.FirstOrDefault(_strake => _strake.StrakeID.Value == _LCBStrakeModel.StrakeID.Value);

                _corrosion = currentStrakeModel.CorrosionAddition.Value;
                // Only the first member type of the strake is used for the calculation.
                var protStiff = _LCBStrakeModel.LongCorrBulkHeadModel[0];
                LCBSectionModuli(protStiff, _corrosion, out _totalStiffenerSM, out _totalStiffenerSM_AttachedStiff);

                // The first result is stored as the lower-region value and the attached-stiffener
                // result as the middle-region value.
                LCB._LowerSM_Min_StiffenerSM.Value = _totalStiffenerSM;
                LCB._MidSM_Min_StiffenerSM.Value = _totalStiffenerSM_AttachedStiff;

                // Upper region: the middle strake of the bulkhead between its stools.
                _LCBStrakeModel = m_modelManager.GetMiddleStrakeOfLcb(m_curSectID, LCB.Lcg.Value, LCB.LowerStoolHeight.Value);
                currentStrakeModel = m_localScantRes.LSStrakes.FirstOrDefault(_strake => _strake.StrakeID.Value == _LCBStrakeModel.StrakeID.Value);

                _corrosion = currentStrakeModel.CorrosionAddition.Value;
                protStiff = _LCBStrakeModel.LongCorrBulkHeadModel[0];
                LCBSectionModuli(protStiff, _corrosion, out _totalStiffenerSM, out _totalStiffenerSM_AttachedStiff);

                LCB._UpperSM_Min_StiffenerSM.Value = _totalStiffenerSM;
                LCB._UpperSM_Min_StiffenerSM_AttachedStiff.Value = _totalStiffenerSM_AttachedStiff;

            }
        }


        /// <summary>
        /// Calculates the section modulus of a limiting case member
        /// </summary>
        /// <param name="lcb">Limiting case cross section model</param>
        /// <returns>Section Modulus value</returns> 
        public double CalculateLCBSectionModulus(StrakeMemberTypeModel lcb, double corrosion)
        {
            double totalStiffenerSM, totalStiffenerSM_AttachedStiff;
            LCBSectionModuli(lcb, corrosion, out totalStiffenerSM, out totalStiffenerSM_AttachedStiff);

            // Takes the larger of the two moduli, so the caller gets whichever of the plain and
            // attached-stiffener results governs.
            return Math.Max(totalStiffenerSM, totalStiffenerSM_AttachedStiff);
        }

        /// <summary>
        /// Section moduli at the two flanges of a corrugation (dimensions a1, a2, b (C), d, e1, e2,
        /// the web and flange thicknesses and the bend radius of the member), less the corrosion.
        /// </summary>
        private void LCBSectionModuli(StrakeMemberTypeModel lcb, double corrosion, out double flange1SM, out double flange2SM)
        {
            m_eyeshot.CalculateLCBSectionModulusBasedOnThickness(lcb.DimensionA1.Value ?? 0d, lcb.DimensionA2.Value ?? 0d,
                    lcb.DimensionC.Value ?? 0d, lcb.DimensionD.Value ?? 0d, lcb.DimensionE1.Value ?? 0d, lcb.DimensionE2.Value ?? 0d,
                    lcb.WebThickness.Value ?? 0d, lcb.FlgSThickness.Value ?? 0d, lcb.FlgPThickness.Value ?? 0d, lcb.Radius.Value,
                    corrosion, out flange1SM, out flange2SM);
        }

        private double? CalcAngleForOffset(StrakeModel currentStrk)
        {
            var relatedStrakes = m_curstrakeList.Where(p => p.MemberType.Value == currentStrk.MemberType.Value).ToList();
            List<int> _stiffenerIDs = relatedStrakes.SelectMany(x => m_modelManager.GetAttachedStiffnerIdsByStrakeId(m_curSectID, x.StrakeID.Value)).ToList();
            
            // Returns null only when the strakes of this type yield no stiffener ids at all.
            if ((_stiffenerIDs == null) || (_stiffenerIDs.Count == 0))
            {
                return null;
            }
            var stiffenerProperties = m_currSection.StiffenersList.Where(c => _stiffenerIDs.Contains(c.StiffenerID.Value)).OrderBy(p=>p.Angle.Value).ToList();
            // Keyed on whether the angle is exactly zero, so there are at most two groups:
            // zero-angle stiffeners and all angled ones together.
            Dictionary<bool, List<StiffenerProperty>> _stiffGroups = new Dictionary<bool, List<StiffenerProperty>>();

            stiffenerProperties.ForEach(p => {
                if (_stiffGroups.ContainsKey(p.Angle.Value == 0.0))
                {
                    _stiffGroups[p.Angle.Value == 0.0].Add(p);
                }
                else
                {
                    _stiffGroups.Add(p.Angle.Value == 0.0, new List<StiffenerProperty> { p });
                }
            });


            if (_stiffGroups.Count != 0)
            {
                // Picks the larger group. On equal counts, the winner is whichever group was added
                // first, which is the group holding the smallest angle, because the list is sorted
                // by angle.
                var propList = _stiffGroups.OrderByDescending(p => p.Value.Count).FirstOrDefault().Value;
                propList = propList.OrderBy(p => p.Angle.Value).ToList();
                // Takes the largest angle in the winning group. For example, angled stiffeners at
                // 10 and 20 outnumbering the zero-angle ones give 20.
                StiffenerProperty stiffener = propList.LastOrDefault();
                m_stiffnrAngle = stiffener.Angle.Value;

            }
            // If no stiffener property matches, this returns whatever m_stiffnrAngle already held,
            // not null.
            return m_stiffnrAngle;
        }

    }
}
