/*
 * Feeds a section-property calculator (m_calculateProperties) and computes vertical distances for
 * a cross-section. PmaPropertiesInActualShape and SetStiffenerLocation pass a stiffened plate's
 * main profile, its secondary stiffeners with side-dependent offsets, and its orientation flags to
 * the calculator. SetCorrosionValues and SetCorrosionValuesLS look up corrosion additions in
 * m_localScantRes, convert them from millimetres, sometimes halve them, hand the stiffener values
 * to the calculator and return the plate value. CalculateVD seeds the gross and net maxima with
 * the deck point's distance above each neutral axis. It then calls MaxVDPoint for strake ends and
 * port stiffener points inside the m_eyeshot polygon and writes the winning values and position
 * back to both property sets.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Resources;
using Csrs.DataModelModule;
using Csrs.StiffenerLibrary;
using Csrs.StiffenerLibrary.Enumerations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.NonRuleCalculationsModule
{
    public partial class StiffenerSectionModulusInfo
    {
        #region PMA(Stiff-Plate)

        /// <summary>
        /// Stiffener's properties in actual shape
        /// </summary>
        public void PmaPropertiesInActualShape(StiffenersModel currentStiffnr, double PlateCorrosion)
        {
            // The cast assumes the model is a PMA; any other StiffenersModel gives null, and the
            // member accesses below then throw NullReferenceException.
            var pmaProperty = currentStiffnr as PMA;
            var pmaModel = new ObservableCollectionExtention<StiffenerModelPMA>();
            pmaModel = pmaProperty.PMACollection;
            // The main profile is sent first, in metres with a trailing zero; the loop then adds
            // secondary stiffeners to it.
            m_calculateProperties.InitializePMAStiffener(
                        InternalHelper.ConvertToMeterFromMillimeter(pmaProperty.TW.Value),
                        InternalHelper.ConvertToMeterFromMillimeter(pmaProperty.DW.Value),
                        InternalHelper.ConvertToMeterFromMillimeter(pmaProperty.BF.Value),
                        InternalHelper.ConvertToMeterFromMillimeter(pmaProperty.TF.Value), 0d);

            // Entries with zero or negative distance, or described as "No Stiffener", are skipped,
            // so only positioned stiffeners reach the calculator.
            foreach (StiffenerModelPMA item in pmaModel.Where(p => InternalHelper.ConvertToMeterFromMillimeter(p.Distance.Value) > 0
                && p.Description.Value != "No Stiffener"))
            {
                var currentPmaStiffnr = item;
                // SingleOrDefault throws if two profiles share the ID and yields null if none
                // matches, so each StiffID must match exactly one profile in m_currentprofileList.
                StiffenersModel secondaryStiffnr = m_currentprofileList.SingleOrDefault(s => s.StiffProfID.Value == currentPmaStiffnr.StiffID.Value);
                var stifftype = (Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType)(int)secondaryStiffnr.ProfileType.Value;
                double[] stiffenerOffset = null;
                // Starboard and any other orientation keep 90 degrees; only portside switches to
                // 270.
                int orientationAngle = 90;
                if (currentPmaStiffnr.Orientation.Value == EnumOrientation.Portside)
                {
                    orientationAngle = 270;
                    // The offset is (0, distance along the plate, transverse position). Portside
                    // sits at minus half the spacing S, moved back by PlateCorrosion; with S = 800
                    // the term is -ConvertToMeterFromMillimeter(400) + PlateCorrosion.
                    stiffenerOffset = new double[] { 0, InternalHelper.ConvertToMeterFromMillimeter(item.Distance.Value), -InternalHelper.ConvertToMeterFromMillimeter(pmaProperty.S.Value / 2) + PlateCorrosion };
                }
                else if (currentPmaStiffnr.Orientation.Value == EnumOrientation.Starboardside)
                {
                    // Starboard mirrors portside, at plus half the spacing less PlateCorrosion. An
                    // orientation that is neither side leaves stiffenerOffset null.
                    stiffenerOffset = new double[] { 0, InternalHelper.ConvertToMeterFromMillimeter(item.Distance.Value), InternalHelper.ConvertToMeterFromMillimeter(pmaProperty.S.Value / 2) - PlateCorrosion };
                }
                m_calculateProperties.AddProfileInputPMAMultiStiffener(
                    stifftype,
                    InternalHelper.ConvertToMeterFromMillimeter(secondaryStiffnr.TW.Value),
                    InternalHelper.ConvertToMeterFromMillimeter(secondaryStiffnr.DW.Value),
                    InternalHelper.ConvertToMeterFromMillimeter(secondaryStiffnr.BF.Value),
                    InternalHelper.ConvertToMeterFromMillimeter(secondaryStiffnr.TF.Value),
                    InternalHelper.ConvertToMeterFromMillimeter(secondaryStiffnr.R1.Value),
                    InternalHelper.ConvertToMeterFromMillimeter(secondaryStiffnr.R2.Value),
                    InternalHelper.ConvertToMeterFromMillimeter(secondaryStiffnr.R3.Value),
                    0d, 0d, orientationAngle, secondaryStiffnr.StiffenerFlangeDir.Value,
                    false, stiffenerOffset);
            }
        }

        /// <summary>
        /// Derives the two flags for m_calculateProperties.StiffenerOrientation from flange
        /// direction and side. The net effect is that bOrientation equals (flange not FORWARD) XOR
        /// portside, while bNegLoadSign always ends false.
        /// </summary>
        private void SetStiffenerLocation(StiffenerProperty currentStifnr)
        {
            EnumFlangeDirection flangeDirection = currentStifnr.StiffenerFlangeDir.Value;
            double attachedPlateAngle = currentStifnr.AttachedPlateAngle.Value;
            bool bOrientation = true;
            bool bNegLoadSign = false;

            if (flangeDirection == EnumFlangeDirection.FORWARD)
            {
                bOrientation = false;
            }

            if (currentStifnr.StiffenerOrientation.Value == OrientationType.Portside)
            {
                bNegLoadSign = true;
            }

            // Portside flips bOrientation and resets bNegLoadSign. For example, FORWARD on
            // portside goes from false to true, and the sign stays false.
            if (bNegLoadSign)
            {
                bOrientation = !bOrientation;
                bNegLoadSign = !bNegLoadSign;
            }

            m_calculateProperties.StiffenerOrientation(attachedPlateAngle, bOrientation, bNegLoadSign);
        }

        #endregion PMA(Stiff-Plate)

        #region Corrosion

        /// <summary>
        /// Returns the plate (strake) corrosion in metres, chosen by which arguments are given.
        /// With both, each addition is halved regardless of hgFlag. With only a stiffener, its
        /// strake is found through the section's attached-strake lookup, and only the stiffener
        /// value follows hgFlag. With only a strake, the calculator is not updated and the strake
        /// value follows hgFlag.
        /// </summary>
        public double SetCorrosionValues(bool hgFlag, StiffenerProperty currentStifnr = null, StrakeModel currentStrake = null)
        {
            double currdiameter = 0;
            double currhllthickness = 0;
            if (currentStifnr != null && currentStrake != null)
            {
                var currlocalstrake = m_localScantRes.LSStrakes.FirstOrDefault(p => p.StrakeID.Value == currentStrake.StrakeID.Value);
                if (currlocalstrake != null)
                {
                    // Example: a converted addition of 0.003 becomes 0.0015.
                    currhllthickness = (0.5 * InternalHelper.ConvertToMeterFromMillimeter(currlocalstrake.CorrosionAddition.Value));
                }
                var currlocalstiff = m_localScantRes.LSStiffeners.FirstOrDefault(p => p.StiffenerID.Value == currentStifnr.StiffenerID.Value);
                if (currlocalstiff != null)
                {
                    currdiameter = (0.5 * InternalHelper.ConvertToMeterFromMillimeter(currlocalstiff.CorrosionAddition.Value));
                }
                // The stiffener value is passed twice, followed by the plate value; only the
                // branches that have a stiffener update the calculator.
                m_calculateProperties.SetCorrosionValues(currdiameter, currdiameter, currhllthickness);
            }
            else if (currentStifnr != null)
            {
                // The strake ID comes from m_modelManager for the current section m_curSectID, not
                // from an argument.
                var currlocalstrake = m_localScantRes.LSStrakes.FirstOrDefault(p => p.StrakeID.Value == m_modelManager.GetAttachedStrakeIdByStiffenerId(m_curSectID, currentStifnr.StiffenerID.Value));
                if (currlocalstrake != null)
                {
                    currhllthickness = (0.5 * InternalHelper.ConvertToMeterFromMillimeter(currlocalstrake.CorrosionAddition.Value));
                }
                var currlocalstiff = m_localScantRes.LSStiffeners.FirstOrDefault(p => p.StiffenerID.Value == currentStifnr.StiffenerID.Value);
                if (currlocalstiff != null)
                {
                    // Unlike the first branch, this is the full addition, halved below only when
                    // hgFlag is set.
                    currdiameter = InternalHelper.ConvertToMeterFromMillimeter(currlocalstiff.CorrosionAddition.Value);
                }
                if (hgFlag)
                {
                    currdiameter = 0.5 * currdiameter;
                }
                m_calculateProperties.SetCorrosionValues(currdiameter, currdiameter, currhllthickness);
            }
            else
            {
                // Reached when currentStifnr is null; currentStrake is dereferenced here, so it
                // must not also be null.
                var currlocalstrake = m_localScantRes.LSStrakes.FirstOrDefault(p => p.StrakeID.Value == currentStrake.StrakeID.Value);
                if (currlocalstrake != null)
                {
                    currhllthickness = InternalHelper.ConvertToMeterFromMillimeter(currlocalstrake.CorrosionAddition.Value);
                }
                if (hgFlag)
                {
                    currhllthickness = 0.5 * currhllthickness;
                }
            }

            // If no matching local strake is found, the result is 0.
            return currhllthickness;
        }

        /// <summary>
        /// Takes an already computed plate corrosion and returns it unchanged. When a stiffener is
        /// given, its full, unhalved addition is sent to the calculator along with that plate
        /// value; without one, the calculator is untouched.
        /// </summary>
        private double SetCorrosionValuesLS(double currentStrake, StiffenerProperty currentStifnr = null)
        {
            double currdiameter = 0;
            double currhllthickness = currentStrake;

            if (currentStifnr != null)
            {
                var currlocalstiff = m_localScantRes.LSStiffeners.FirstOrDefault(p => p.StiffenerID.Value == currentStifnr.StiffenerID.Value);
                if (currlocalstiff != null)
                {
                    currdiameter = InternalHelper.ConvertToMeterFromMillimeter(currlocalstiff.CorrosionAddition.Value);
                }
                m_calculateProperties.SetCorrosionValues(currdiameter, currdiameter, currhllthickness);
            }
            return currhllthickness;
        }

        #endregion Corrosion

        #region Calculation

        /// <summary>
        /// Scores one section point (y, z in metres) and keeps two running maxima: m_maxVDG against
        /// the gross neutral axis and m_maxVDN against the net one. Both multiply the distance
        /// above the axis by 0.9 + 0.2·yPosn / moulded breadth, so points further out weigh more.
        /// For example, z = 20 m (20000 mm) with gross m_NAz = 9000 and yPosn = 0 gives 11000 × 0.9
        /// = 9900.
        /// </summary>
        private void MaxVDPoint(double y, double z)
        {
            double drafMeters = 0;
            double yPosn = 0;
            InternalHelper.ConvertUnit(z, "m", "mm", ref drafMeters);
            InternalHelper.ConvertUnit(y, "m", "mm", ref yPosn);

            // A point below the neutral axis gives a negative distance, and so a negative score.
            double VDG = (drafMeters - m_GrsSectionalProperties.m_NAz) * (0.9 + (0.2 * yPosn / InternalHelper.ConvertToMeterFromMillimeter(m_ppModel.MouldedBreadth.Value)));
            // The net maximum is tracked on its own and does not move m_maxY/m_maxZ, which follow
            // only the gross maximum.
            m_maxVDN = Math.Max(m_maxVDN, (drafMeters - m_NetSectionalProperties_HG.m_NAz) * (0.9 + (0.2 * yPosn / InternalHelper.ConvertToMeterFromMillimeter(m_ppModel.MouldedBreadth.Value))));
            // The comparison is strict, so a tie keeps the earlier point. The flags on both
            // property sets are set only when a point beats the current gross maximum.
            if (m_maxVDG < VDG)
            {
                m_maxVDG = VDG;
                m_maxY = yPosn;
                m_maxZ = drafMeters;

                m_GrsSectionalProperties.IsVdFlag = true;
                m_NetSectionalProperties_HG.IsVdFlag = true;
            }
        }

        /// <summary>
        /// m_NAz must already be set on m_GrsSectionalProperties and m_NetSectionalProperties_HG,
        /// because every distance here is measured from them.
        /// </summary>
        private void CalculateVD()
        {
            double ydeckmm = 0;
            double vDeck;
            double[] vd = new double[6];
            var pointdeckY = m_modelManager.GetZFreeboardDeckAtSideBySectionId(m_curSectID, false);

            InternalHelper.ConvertUnit(InternalHelper.ConvertToMeterFromMillimeter(pointdeckY.Y.Value), "m", "mm", ref ydeckmm);
            m_GrsSectionalProperties.Zd.Value = ydeckmm;
            m_NetSectionalProperties_HG.Zd.Value = ydeckmm;
            // vDeck is the height whose distance above the gross axis equals the deck distance
            // divided by 0.9. For example, deck 20000 and axis 9000 give 11000/0.9 + 9000 ≈ 21222.
            vDeck = (ydeckmm - m_GrsSectionalProperties.m_NAz) / 0.9 + m_GrsSectionalProperties.m_NAz;
            this.m_vd[0] = ydeckmm - m_GrsSectionalProperties.m_NAz;

            this.m_vd[2] = ydeckmm - m_NetSectionalProperties_HG.m_NAz;
            // Seeding with the deck distances means a point wins only if its score beats the
            // deck's own value. Index 0 holds the gross value and index 2 the net value.
            m_maxVDG = this.m_vd[0];
            m_maxVDN = this.m_vd[2];
            vd[0] = 0;
            vd[1] = InternalHelper.ConvertToMeterFromMillimeter(pointdeckY.Z.Value);
            vd[2] = InternalHelper.ConvertToMeterFromMillimeter(pointdeckY.Y.Value);
            vd[3] = 0;
            vd[4] = 0;
            // vDeck is in mm, and the other entries are in metres, so it is divided by 1000 here.
            vd[5] = vDeck / 1000;

            // The flags are cleared before the search and turn true only if MaxVDPoint finds a
            // point that beats the deck seed.
            m_GrsSectionalProperties.IsVdFlag = false;
            m_NetSectionalProperties_HG.IsVdFlag = false;
            // If the point is rejected, the search is skipped and the deck-seeded values are still
            // written below.
            bool vdPointSet = m_eyeshot.SetVDCalculationPoint(vd);
            if (vdPointSet)
            {
                // Only port-side strakes (Y not below 0) and port-side stiffeners are searched.
                // Strakes are visited in ascending order of their start height.
                List<StrakeModel> strakelist = m_currSection.StrakeList.Where(strake => strake.StartY.Value >= 0 && strake.EndY.Value >= 0).OrderBy(strake => InternalHelper.ConvertToMeterFromMillimeter(strake.StartZ.Value)).ToList();
                List<StiffenerProperty> portStiffeners = m_currSection.StiffenersList.FindAll(currstiff => (currstiff.StiffenerOrientation.Value == OrientationType.Portside));
                // Each strake contributes its start and end points, each only if it lies inside
                // the polygon tested by m_eyeshot.
                foreach (var item in strakelist)
                {
                    if (m_eyeshot.IsPointInsidePolygon(InternalHelper.ConvertToMeterFromMillimeter(item.StartY.Value), InternalHelper.ConvertToMeterFromMillimeter(item.StartZ.Value)))
                    {
                        MaxVDPoint(InternalHelper.ConvertToMeterFromMillimeter(item.StartY.Value), InternalHelper.ConvertToMeterFromMillimeter(item.StartZ.Value));
                    }

                    if (m_eyeshot.IsPointInsidePolygon(InternalHelper.ConvertToMeterFromMillimeter(item.EndY.Value), InternalHelper.ConvertToMeterFromMillimeter(item.EndZ.Value)))
                    {
                        MaxVDPoint(InternalHelper.ConvertToMeterFromMillimeter(item.EndY.Value), InternalHelper.ConvertToMeterFromMillimeter(item.EndZ.Value));
                    }
                }

                foreach (var item in portStiffeners)
                {
                    if (m_eyeshot.IsPointInsidePolygon(InternalHelper.ConvertToMeterFromMillimeter(item.StiffenerY.Value), InternalHelper.ConvertToMeterFromMillimeter(item.StiffenerZ.Value)))
                    {
                        MaxVDPoint(InternalHelper.ConvertToMeterFromMillimeter(item.StiffenerY.Value), InternalHelper.ConvertToMeterFromMillimeter(item.StiffenerZ.Value));
                    }
                    // The top position is passed with its Z first and its Y second, each converted
                    // and then multiplied by 1000, unlike the first stiffener point.
                    if (m_eyeshot.IsPointInsidePolygon(InternalHelper.ConvertToMeterFromMillimeter(item.StiffenerTopPosition.Z.Value) * 1000, InternalHelper.ConvertToMeterFromMillimeter(item.StiffenerTopPosition.Y.Value) * 1000))
                    {
                        MaxVDPoint(InternalHelper.ConvertToMeterFromMillimeter(item.StiffenerTopPosition.Z.Value) * 1000, InternalHelper.ConvertToMeterFromMillimeter(item.StiffenerTopPosition.Y.Value) * 1000);
                    }
                }
            }
            else
            {
                CsrsFrameworkHelper.Log("VD Calculation Failed", EnumCategory.Error, EnumPriority.High);
            }
            // m_maxY and m_maxZ are not reset in this method, so when no point beats the deck they
            // keep whatever values the fields already hold.
            m_GrsSectionalProperties.Yt.Value = m_maxY;
            m_GrsSectionalProperties.Zt.Value = m_maxZ;
            m_NetSectionalProperties_HG.Yt.Value = m_maxY;
            m_NetSectionalProperties_HG.Zt.Value = m_maxZ;
            // The maxima are written both to the property sets and back into m_vd, replacing the
            // deck distances stored at the start.
            m_GrsSectionalProperties.Vd.Value = this.m_vd[0] = m_maxVDG;
            m_NetSectionalProperties_HG.Vd.Value = this.m_vd[2] = m_maxVDN;
        }

        #endregion Calculation
    }
}
