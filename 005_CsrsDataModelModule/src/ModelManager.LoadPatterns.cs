/*
 * Builds a new collection of load patterns from a global set by creating a fresh LoadPattern for
 * each source pattern and copying its identity, draught, trim, set, description, deadweight, three
 * hydrodynamic load settings and its tank or hold fillings value by value. The ship type in the
 * application context chooses the branch: bulk carriers get cargo holds, and other ships get cargo
 * tanks. Ballast tanks are copied in both branches. The list of assigned ship states is not
 * rebuilt and stays shared with the source.
 */
using System.Data.Entity;
using Csrs.Common.Base;
using Microsoft.Practices.Unity;
using Csrs.DataModelEntities.Model;
using Csrs.StiffenerLibrary;
using System;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using System.Data.SQLite;
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Csrs.Common.StructuralObjects;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using Csrs.Common.Services;
using Microsoft.Practices.Prism.Commands;
using System.Xml.Serialization;

namespace Csrs.DataModelModule
{
	public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
	{

        /// <summary>
        /// Static, so it uses no ModelManager instance state; the result depends only on the source
        /// collection and AppContext.Current.ShipType. It returns one pattern per source pattern,
        /// in source order. An empty source gives an empty collection, and a null source throws
        /// when the foreach starts.
        /// </summary>
        public static ObservableCollectionExtention<LoadPattern> GetLoadPatternsByAnalysisType(string Analysis, ObservableCollectionExtention<LoadPattern> Globalloadpatterns)
        {
            ObservableCollectionExtention<LoadPattern> loadPatterns = new ObservableCollectionExtention<LoadPattern>();

            foreach (var gLp in Globalloadpatterns)
            {
                // Fields are set through the Value of the new pattern's own property objects, so
                // the constructor must already supply LoadPatternID, Draught.Default, Trim and the
                // rest, or these assignments throw.
                var loadPattern = new LoadPattern();
                loadPattern.LoadPatternID.Value = gLp.LoadPatternID.Value;
                loadPattern.Draught.Default.Value = gLp.Draught.Default.Value;
                loadPattern.Trim.Value = gLp.Trim.Value;
                loadPattern.Set.Value = gLp.Set.Value;
                loadPattern.Description.Value = gLp.Description.Value;
                loadPattern.Deadweight.Value = gLp.Deadweight.Value;

                // Each hydrodynamic data object is replaced by a new instance before its flags,
                // factor and texts are copied. Every source pattern must have HDBendingMoment,
                // HDShearForce and OtherHydrodynamicForces set, because reading a field of a null
                // one throws.
                loadPattern.HDBendingMoment = new HDBendingMomentData();
                loadPattern.HDBendingMoment.IsUserDefined.Value = gLp.HDBendingMoment.IsUserDefined.Value;
                loadPattern.HDBendingMoment.IsCalculated.Value = gLp.HDBendingMoment.IsCalculated.Value;
                loadPattern.HDBendingMoment.IsIncluded.Value = gLp.HDBendingMoment.IsIncluded.Value;
                loadPattern.HDBendingMoment.Factor.Value = gLp.HDBendingMoment.Factor.Value;
                loadPattern.HDBendingMoment.Name.Value = gLp.HDBendingMoment.Name.Value;
                loadPattern.HDBendingMoment.Description.Value = gLp.HDBendingMoment.Description.Value;
                loadPattern.HDBendingMoment.Remark.Value = gLp.HDBendingMoment.Remark.Value;

                loadPattern.HDShearForce = new HDShearForceData();
                loadPattern.HDShearForce.IsUserDefined.Value = gLp.HDShearForce.IsUserDefined.Value;
                loadPattern.HDShearForce.IsCalculated.Value = gLp.HDShearForce.IsCalculated.Value;
                loadPattern.HDShearForce.IsIncluded.Value = gLp.HDShearForce.IsIncluded.Value;
                loadPattern.HDShearForce.Factor.Value = gLp.HDShearForce.Factor.Value;
                loadPattern.HDShearForce.Name.Value = gLp.HDShearForce.Name.Value;
                loadPattern.HDShearForce.Description.Value = gLp.HDShearForce.Description.Value;
                loadPattern.HDShearForce.Name.Value = gLp.HDShearForce.Name.Value;
                loadPattern.HDShearForce.Remark.Value = gLp.HDShearForce.Remark.Value;

                loadPattern.OtherHydrodynamicForces = new OtherHydrodynamicForcesData();
                loadPattern.OtherHydrodynamicForces.IsUserDefined.Value = gLp.OtherHydrodynamicForces.IsUserDefined.Value;
                loadPattern.OtherHydrodynamicForces.IsCalculated.Value = gLp.OtherHydrodynamicForces.IsCalculated.Value;
                loadPattern.OtherHydrodynamicForces.IsIncluded.Value = gLp.OtherHydrodynamicForces.IsIncluded.Value;
                loadPattern.OtherHydrodynamicForces.Factor.Value = gLp.OtherHydrodynamicForces.Factor.Value;
                loadPattern.OtherHydrodynamicForces.Name.Value = gLp.OtherHydrodynamicForces.Name.Value;
                loadPattern.OtherHydrodynamicForces.Description.Value = gLp.OtherHydrodynamicForces.Description.Value;
                loadPattern.OtherHydrodynamicForces.Name.Value = gLp.OtherHydrodynamicForces.Name.Value;
                loadPattern.OtherHydrodynamicForces.Remark.Value = gLp.OtherHydrodynamicForces.Remark.Value;

                // This is a reference assignment, so the new and source patterns hold the same
                // ship-state list, and adding or removing a state through either one shows in
                // both.
                loadPattern.AssignedShipStateList = gLp.AssignedShipStateList;

                // All three lists are created for every pattern, but only two are attached in each
                // branch; the unused one is dropped.
                ObservableCollectionExtention<LDCSCargoHolds> cargoHoldsList = new ObservableCollectionExtention<LDCSCargoHolds>();
                ObservableCollectionExtention<LDCSBallastTanks> ballastTankList = new ObservableCollectionExtention<LDCSBallastTanks>();
                ObservableCollectionExtention<LDCSCargoTanks> cargoTankList = new ObservableCollectionExtention<LDCSCargoTanks>();

                // The ship type is read from the global context once per pattern, so the branch
                // follows the type current at call time, not anything stored on the pattern.
                if (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier)
                {
                    foreach (LDCSCargoHolds CurrentCargoHold in gLp.LstCargoHolds)
                    {
                        LDCSCargoHolds createvm = new LDCSCargoHolds();
                        createvm.HoldName.Value = CurrentCargoHold.HoldName.Value;
                        createvm.Description.Value = CurrentCargoHold.Description.Value;
                        createvm.Density = CurrentCargoHold.Density;
                        // The source fill percentage goes through Convert.ToInt32, so the copy is
                        // a whole number. If the source is a double or decimal, halves round to
                        // the even neighbour, so 62.5 becomes 62 and 63.5 becomes 64.
                        createvm.FillPercentage = Convert.ToInt32(CurrentCargoHold.FillPercentage);
                        cargoHoldsList.Add(createvm);
                    }
                    // In this branch only the name, tank type, fill value, colour and flow type
                    // are copied for ballast tanks; Density and the fill unit keep the defaults of
                    // a new LDCSBallastTanks.
                    foreach (LDCSBallastTanks CurrentBallastTanks in gLp.LstBallastTanks)
                    {
                        LDCSBallastTanks createvm = new LDCSBallastTanks();
                        createvm.TankName.Value = CurrentBallastTanks.TankName.Value;
                        createvm.TankType = CurrentBallastTanks.TankType;
                        createvm.FillPercentage.Value = CurrentBallastTanks.FillPercentage.Value;
                        createvm.Color = CurrentBallastTanks.Color;
                        createvm.TypeOfFlow = CurrentBallastTanks.TypeOfFlow;
                        ballastTankList.Add(createvm);
                    }

                    // For bulk carriers LstCargoTanks is not assigned, so it keeps whatever the
                    // LoadPattern constructor gives it.
                    loadPattern.LstCargoHolds = cargoHoldsList;

                    loadPattern.LstBallastTanks = ballastTankList;

                }
                else
                {
                    // Cargo tanks copy the density value, the fill value and its Unit, and assign
                    // flow type, load assignment and permissible load directly.
                    foreach (LDCSCargoTanks CurrentCargoTanks in gLp.LstCargoTanks)
                    {
                        LDCSCargoTanks createvm = new LDCSCargoTanks();
                        createvm.TankName.Value = CurrentCargoTanks.TankName.Value;
                        createvm.Density.Value = CurrentCargoTanks.Density.Value;
                        createvm.FillPercentage.Value = CurrentCargoTanks.FillPercentage.Value;
                        createvm.TypeOfFlow = CurrentCargoTanks.TypeOfFlow;
                        createvm.LoadAssignment = CurrentCargoTanks.LoadAssignment;
                        createvm.PermissibleLoad = CurrentCargoTanks.PermissibleLoad;
                        createvm.FillPercentage.Unit = CurrentCargoTanks.FillPercentage.Unit;
                        cargoTankList.Add(createvm);
                    }
                    // Unlike the bulk-carrier loop, this one also copies Density and the fill
                    // percentage's Unit for each ballast tank.
                    foreach (LDCSBallastTanks CurrentBallastTanks in gLp.LstBallastTanks)
                    {
                        LDCSBallastTanks createvm = new LDCSBallastTanks();
                        createvm.TankName.Value = CurrentBallastTanks.TankName.Value;
                        createvm.Density.Value = CurrentBallastTanks.Density.Value;
                        createvm.TankType = CurrentBallastTanks.TankType;
                        createvm.FillPercentage.Value = CurrentBallastTanks.FillPercentage.Value;
                        createvm.Color = CurrentBallastTanks.Color;
                        createvm.TypeOfFlow = CurrentBallastTanks.TypeOfFlow;
                        createvm.FillPercentage.Unit = CurrentBallastTanks.FillPercentage.Unit;
                        ballastTankList.Add(createvm);
                    }
                    loadPattern.LstBallastTanks = ballastTankList;
                    loadPattern.LstCargoTanks = cargoTankList;
                }
                // The pattern is added only after its lists are attached, so any listener on the
                // result collection sees a fully filled pattern.
                loadPatterns.Add(loadPattern);
            }
            return loadPatterns;
        }

       
    }
}
