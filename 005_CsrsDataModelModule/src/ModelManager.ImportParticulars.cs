/*
 * Loads stored model rows through m_objDb and copies their values into the shared models held by
 * the "Root" container object. Each method reads one row with ExecuteSqlString and sets
 * JsonHelper.IsSerializingOrDeserializing only around that read. If the read returns null, the
 * shared model is left untouched. ImportPrincipleParticulars and ImportMidShipGeometry both read
 * the "PrincipleParticularsModel" row but copy different fields, and both pick fields by the ship
 * type that ProjectModel already holds, so that type should be set before either is called.
 * ImportFrameTable copies the frame spacing number and both frame collections into the shared
 * FrameTableModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// Data Query API
    /// </summary>
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        #region private method

        /// <summary>
        /// Copies hull dimensions, displacements and freeboards into the shared
        /// PrincipleParticularsModel. Each field is written through its .Value, so the property
        /// objects already in the shared model are kept and only their contents change. Some fields
        /// depend on the current ship type and on m_filename.
        /// </summary>
        private static void ImportPrincipleParticulars()
        {
            PrincipleParticularsModel principleParticularsTmp = null;
            // The flag is raised only while the row is turned into a PrincipleParticularsModel,
            // and it is lowered right after the read returns.
            JsonHelper.IsSerializingOrDeserializing = true;
            principleParticularsTmp = (PrincipleParticularsModel)m_objDb.ExecuteSqlString("PrincipleParticularsModel", typeof(PrincipleParticularsModel));
            JsonHelper.IsSerializingOrDeserializing = false;
            // A null result means no row was read; the shared model then keeps every current
            // value.
            if (principleParticularsTmp != null)
            {
                var info = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
                info.LengthBetweenPerpendiculars.Value = principleParticularsTmp.LengthBetweenPerpendiculars.Value;
                info.LengthOnDesignWaterline.Value = principleParticularsTmp.LengthOnDesignWaterline.Value;
                info.LengthOnWaterlineAtFullLoad.Value = principleParticularsTmp.LengthOnWaterlineAtFullLoad.Value;
                info.LengthOverall.Value = principleParticularsTmp.LengthOverall.Value;
                info.MouldedBreadth.Value = principleParticularsTmp.MouldedBreadth.Value;
                info.BreadthOverall.Value = principleParticularsTmp.BreadthOverall.Value;
                info.MouldedDepth.Value = principleParticularsTmp.MouldedDepth.Value;
                info.WeatherDeckAbreastAMS.Value = principleParticularsTmp.WeatherDeckAbreastAMS.Value;
                info.DesignDraught.Value = principleParticularsTmp.DesignDraught.Value;
                info.MouldedDisp.Value = principleParticularsTmp.MouldedDisp.Value;
                info.CargoDisplacement.Value = principleParticularsTmp.CargoDisplacement.Value;
                info.DeadWeight.Value = principleParticularsTmp.DeadWeight.Value;
                info.FreeboardOnDesignDraughtPort.Value = principleParticularsTmp.FreeboardOnDesignDraughtPort.Value;
                info.FreeboardOnDesignDraughtStb.Value = principleParticularsTmp.FreeboardOnDesignDraughtStb.Value;
                info.FreeboardOnDesignDraughtAvg.Value = principleParticularsTmp.FreeboardOnDesignDraughtAvg.Value;
                info.FreeboardOnCargoDraughtPort.Value = principleParticularsTmp.FreeboardOnCargoDraughtPort.Value;
                info.FreeboardOnCargoDraughtStb.Value = principleParticularsTmp.FreeboardOnCargoDraughtStb.Value;
                // Double bottom height is taken only for the Default ship type; other types keep
                // the value already in the model.
                if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType() == Enumeration.ShipType.Default)
                {
                    info.DoubleBottomHeight.Value = principleParticularsTmp.DoubleBottomHeight.Value;
                }
                // This is a substring test on the file name, so both "hull.csrh2" and
                // "hull.csrh2.bak" take this branch. For other files, Description, the
                // displacement split and the midship draft keep their current values.
                if (m_filename.Contains(".csrh2"))
                {
                    info.Description.Value = principleParticularsTmp.Description.Value;
                    if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType() == Enumeration.ShipType.Default)
                    {
                        info.DisplacementAfterSystem.Value = principleParticularsTmp.DisplacementAfterSystem.Value;
                        info.DisplacementMidShip.Value = principleParticularsTmp.DisplacementMidShip.Value;
                        info.DisplacementFrontSystem.Value = principleParticularsTmp.DisplacementFrontSystem.Value;
                        info.DisplacementAfterDeadZone.Value = principleParticularsTmp.DisplacementAfterDeadZone.Value;
                        info.DisplacementFrontDeadZone.Value = principleParticularsTmp.DisplacementFrontDeadZone.Value;
                    }
                    // The midship draft pair applies only to DHOT and BulkCarrier; a Default ship
                    // gets the displacement split above instead.
                    if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType() == Enumeration.ShipType.DHOT || CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType() == Enumeration.ShipType.BulkCarrier)
                    {
                        info.IsDraftMidShipDefined.Value = principleParticularsTmp.IsDraftMidShipDefined.Value;
                        // The test reads the flag just copied from the stored row. A stored true
                        // brings in DraftMidShip, while a stored false leaves the current
                        // DraftMidShip as it is.
                        if (info.IsDraftMidShipDefined.Value)
                        {
                            info.DraftMidShip.Value = principleParticularsTmp.DraftMidShip.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the same PrincipleParticularsModel row again and copies only the midship section
        /// values, so it does not depend on ImportPrincipleParticulars having run. The six fields
        /// above the ship-type checks are taken for every ship type.
        /// </summary>
        private static void ImportMidShipGeometry()
        {
            PrincipleParticularsModel principleParticularsTmp = null;
            JsonHelper.IsSerializingOrDeserializing = true;
            principleParticularsTmp = (PrincipleParticularsModel)m_objDb.ExecuteSqlString("PrincipleParticularsModel", typeof(PrincipleParticularsModel));
            JsonHelper.IsSerializingOrDeserializing = false;
            if (principleParticularsTmp != null)
            {
                var info = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
                info.MinDwf.Value = principleParticularsTmp.MinDwf.Value;
                info.MidshipSectionModulus.Value = principleParticularsTmp.MidshipSectionModulus.Value;
                info.FatigueNeutralAxis.Value = principleParticularsTmp.FatigueNeutralAxis.Value;
                info.DeckHeight.Value = principleParticularsTmp.DeckHeight.Value;
                info.MidshipLCG.Value = principleParticularsTmp.MidshipLCG.Value;
                info.MidshipHalfBreadthLine.Value = principleParticularsTmp.MidshipHalfBreadthLine.Value;
                // Form coefficients are copied only for the Default ship type.
                if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType() == Enumeration.ShipType.Default)
                {
                    info.WaterPlaneAreaCoefficient.Value = principleParticularsTmp.WaterPlaneAreaCoefficient.Value;
                    info.PrismaticCoefficient.Value = principleParticularsTmp.PrismaticCoefficient.Value;
                    info.MidshipCoefficient.Value = principleParticularsTmp.MidshipCoefficient.Value;
                    info.MidshipWaterPlaneAreaCoefficient.Value = principleParticularsTmp.MidshipWaterPlaneAreaCoefficient.Value;
                    info.MidshipPrismaticCoefficient.Value = principleParticularsTmp.MidshipPrismaticCoefficient.Value;
                }

                // Both DHOT and BulkCarrier take tank width and height. Combined with the next
                // check, a DHOT ship gets three tank values and a BulkCarrier gets two.
                if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType() == Enumeration.ShipType.DHOT || CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType() == Enumeration.ShipType.BulkCarrier)
                {
                    info.MidshipTankWidth.Value = principleParticularsTmp.MidshipTankWidth.Value;
                    info.MidshipTankHeight.Value = principleParticularsTmp.MidshipTankHeight.Value;
                }

                // Centre tank width applies to DHOT alone, so a BulkCarrier keeps its current
                // CentreTankWidth.
                if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType() == Enumeration.ShipType.DHOT)
                {
                    info.CentreTankWidth.Value = principleParticularsTmp.CentreTankWidth.Value;
                }
            }
        }

        /// <summary>
        /// Replaces the shared frame table with the stored one. The shared collection instances are
        /// reused when they already exist, so bindings on FSCollection and FLCollection stay
        /// attached. Nothing changes when no row is read.
        /// </summary>
        private static void ImportFrameTable()
        {
            FrameTableModel frameTableModelTmp = null;
            JsonHelper.IsSerializingOrDeserializing = true;
            // The stored row is read under the same JSON flag as the other imports, so
            // FSCollection and FLCollection arrive already filled from the row.
            frameTableModelTmp = (FrameTableModel)m_objDb.ExecuteSqlString("FrameTableModel", typeof(FrameTableModel));
            JsonHelper.IsSerializingOrDeserializing = false;
            if (frameTableModelTmp != null)
            {
                var info = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FrameTableModel;
                // The spacing number is copied as a plain value, separately from the collections
                // below, and it is not checked against their counts.
                info.FrameSpacingNumber.Value = frameTableModelTmp.FrameSpacingNumber.Value;
                if (info.FSCollection == null)
                {
                    info.FSCollection = new ObservableCollectionExtention<FrameSpacing>();
                }
                else
                {
                    // Clearing before AddRange makes the stored rows replace the old ones rather
                    // than being appended to them. For example, 3 old spacings and 5 stored
                    // spacings give 5, not 8.
                    info.FSCollection.Clear();
                }
                // A null stored collection leaves the shared collection empty after the Clear
                // above, rather than null.
                if (frameTableModelTmp.FSCollection != null)
                {
                    info.FSCollection.AddRange(frameTableModelTmp.FSCollection);
                }

                if (info.FLCollection == null)
                {
                    // A new collection is created only when none exists, so later code can call
                    // AddRange without a null check.
                    info.FLCollection = new ObservableCollectionExtention<FrameLocation>();
                }
                else
                {
                    info.FLCollection.Clear();
                }

                // As with spacings, a null stored location list leaves FLCollection empty.
                if (frameTableModelTmp.FLCollection != null)
                {
                    info.FLCollection.AddRange(frameTableModelTmp.FLCollection);
                }
            }
        }

        #endregion
    }
}
