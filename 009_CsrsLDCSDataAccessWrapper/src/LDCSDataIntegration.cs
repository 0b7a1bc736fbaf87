/*
 * Turns the open ship project into inputs for the load case control step (LDCS). It reads the
 * project, principal particulars, bulkhead, frame, compartment and tank-detection models plus the
 * activated FE model, and from them builds three things: a pattern filter (ship type, notation,
 * model type and optional rule choices), a map of tank definitions keyed by compartment id, and a
 * map of named symbol values. init must run before the Determine steps, because they read the
 * model references it stores. PrepareLDCSInputs then runs the steps in a fixed order, each writing
 * PFilter, TankDefMap, bhdInline or the per-hold values that later steps read. Separately, the
 * load case control model's manual and MBLK choices become LdcsInput, and SetupLDCSShipProject
 * copies the results into LDCSshipProject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;


namespace Csrs.LDCSDataAccessWrapper
{
    /// <summary>
    /// Holds every intermediate result as an instance field, so one instance carries state between
    /// calls. The Determine methods are only meaningful in the order PrepareLDCSInputs uses, and
    /// calling one twice can change what a later step sees.
    /// </summary>
    public class LDCSDataIntegration
    {
        /// <summary>
        /// Filled by SetupLDCSShipProject. Its TankDefMap and SymbolMap point at this instance's
        /// dictionaries, so a later Clear and refill of those here also changes what the ship
        /// project holds.
        /// </summary>
        public DataModelEntities.Model.LDCSShipProject LDCSshipProject = new DataModelEntities.Model.LDCSShipProject();

        public DataModelEntities.Model.DACDataInput DacDataInput = new DataModelEntities.Model.DACDataInput();

        /// <summary>
        /// Tank definitions keyed by compartment id. DetermineTankDef clears the map. Every add
        /// first checks Keys.Contains, so when two tank-detection entries share a compartment id,
        /// the first one read is kept.
        /// </summary>
        public Dictionary<int, LDCSTankDef> TankDefMap = new Dictionary<int, LDCSTankDef>();

        /// <summary>
        /// rFilter gathers ship type, notation, model type, mid-hold status and sea-water option.
        /// oFilter gathers the optional rule choices (multiport, hold location, loading manual,
        /// crosstie). Several steps branch on values that earlier steps wrote here.
        /// </summary>
        public PatternFilter PFilter = new PatternFilter();

        /// <summary>
        /// Set in DetermineSymbolMap. Tscarr and MPFLAG are set only on some ship-type branches, so
        /// on the other branches they keep whatever the object already held.
        /// </summary>
        public LDCSSymbolInputs SymbolInputs = new LDCSSymbolInputs();

        /// <summary>
        /// Rebuilt by DetermineSymbolMap. Dictionary.Add throws on a duplicate key, so the map is
        /// cleared before every rebuild.
        /// </summary>
        public Dictionary<string, double> SymbolMap = new Dictionary<string, double>();

        /// <summary>
        /// Loading-case input built by DetermineLoadingCaseInput. IsModified compares it against
        /// the load case control's previous input.
        /// </summary>
        public LoadingCaseInput LdcsInput = new LoadingCaseInput();

        public List<CargoHold> CargoHolds = new List<CargoHold>();

        /// <summary>
        /// Snapshot of the frame table taken in init. Bulkhead frame numbers are matched against it
        /// to get a distance from AP.
        /// </summary>
        public List<FrameLocation> frameLocations = new List<FrameLocation>();

        public List<CompartmentInformation> compartments = new List<CompartmentInformation>();

        public List<BulkheadInformationModel> bhdInfoModel = new List<BulkheadInformationModel>();

        public List<Csrs.DataModel.Entities.BulkheadInformation> bhdInfo = new List<Csrs.DataModel.Entities.BulkheadInformation>();

        /// <summary>
        /// Distances from AP of the inline bulkheads that sit on cargo frames. DetermineInlineBHD
        /// clears it before filling it, while DetermineOTAInlineBHD only appends. The tank-position
        /// overload sorts it ascending in place and reads up to four entries into x1..x4.
        /// </summary>
        public List<float> bhdInline = new List<float>();

        /// <summary>
        /// Per-hold values of the cargo tanks placed AFT (suffix 1), MID (2) and FWD (3) by
        /// DetermineTankPosition. If no tank lands in a slot, or the pass never runs, the slot
        /// stays at 0. They are written into SymbolMap under the matching symbol names.
        /// </summary>
        private float MH1, MH2, MH3, MHD1, MHD2, MHD3, VFULL1, VFULL2, VFULL3;
        private float VH1, VH2, VH3, H1, H2, H3, MFULL1, MFULL2, MFULL3;

        /// <summary>
        /// Sorted inline bulkhead positions used as the boundaries for classifying tanks: x2 to x3
        /// is the mid span. -1 marks a slot the model type has no bulkhead for. If a call matches
        /// no model-type and count case, the fields keep their earlier values (0 at first).
        /// </summary>
        public float x1, x2, x3, x4;
        /// <summary>
        /// Distance from AP of the frame that holds the ENG_AFT_PEAK bulkhead, set only for
        /// pressurised ship types. DetermineOTCargoBallastTank copies it into every tank it builds,
        /// so it must be set before that step.
        /// </summary>
        public float APFromEngineRoom;
        private ProjectModel project;
        private PrincipleParticularsModel model;
        private CompartmentInformationModel compartmentModel;
        private BulkheadInformationModel bulkHeadInfoModel;
        private FrameTableModel frameTableModel;
        private BulkheadFrameTableModel bulkHeadFrameTableModel;
        private TankDetectionModel tankDectionModel;
        private FEDataModel feDataModel;
        private List<int> CompartmentIds;
        /// <summary>
        /// Copies of the slop cargo compartments collected by DetermineOTCargoBallastTank.
        /// DetermineOTTanksForPatron reads only their tank ids, to pick slop tanks out of
        /// TankDefMap.
        /// </summary>
        private List<LDCSTankDef> SlopTanks = new List<LDCSTankDef>();
        /// <summary>
        /// Message of the DataException thrown when a tank ends up with no position after
        /// classification.
        /// </summary>
        private const string Err_InValidModel = "Input data errors in load case control. Please check the model type assigned for the model file imported.";
        /// <summary>
        /// Project folder and activated model file name, joined with a backslash.
        /// </summary>
        public string FEModelDir;

        /// <summary>
        /// Passing true leaves every model reference unset. The caller must then run init before
        /// any Determine step that reads project, model, bulkhead or frame data.
        /// </summary>
        public LDCSDataIntegration(bool skipProjectRead)
        {
            if (!skipProjectRead)
                init();
        }

        public void init()
        {
            // Each model is read from the container's "Root" object. The references are kept, so
            // data changed after init is seen only where that model's own objects are later read
            // again.
            project = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel;
            model = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
            compartmentModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").CompartmentInformationModel;
            bulkHeadInfoModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadInformationModel;
            frameTableModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FrameTableModel;
            // The frame list is copied once with ToList. Frames added to the frame table after
            // init are not seen by the frame-number lookups.
            frameLocations = frameTableModel.FLCollection.ToList();
            bulkHeadFrameTableModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadFrameTableModel;
            // DetermineModelType checks this reference for null and then leaves the model type
            // unchanged.
            feDataModel = Csrs.DataModelModule.ModelManager.GetActivatedFEModel();
            tankDectionModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").TankDetectionModel;
            CompartmentIds = DataConvert.GetFeCompartmentIds(feDataModel);
            // Resolves Root and the activated model again instead of using the references just
            // stored.
            FEModelDir = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ProjectFolder.Value + "\\" + Csrs.DataModelModule.ModelManager.GetActivatedFEModel().ModelFileName.Value;
        }

        /// <summary>
        /// Maps a compartment type to a cargo hold type through the ref argument. DHOC and every
        /// unlisted type become HNULL. DetermineBCCargoBallast uses the result as an index into
        /// HoldTypeStrings.
        /// </summary>
        void ConvertCargoHoldContentType(Csrs.Common.CommonEntities.Enumeration.Compartmenttype cType,
                    ref ModelEnum.HoldType hType)
        {
            switch (cType)
            {

                case Csrs.Common.CommonEntities.Enumeration.Compartmenttype.CargoTank:
                    hType = ModelEnum.HoldType.MONO;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.Compartmenttype.SLOP_CARGO:
                    hType = ModelEnum.HoldType.SLOP;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.Compartmenttype.K_TANK_CARGO:
                    hType = ModelEnum.HoldType.KTANK;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.Compartmenttype.CENTER_TANK:
                    hType = ModelEnum.HoldType.CENTER_TANK;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.Compartmenttype.DHOC:
                    hType = ModelEnum.HoldType.HNULL;
                    break;
                default:
                    hType = ModelEnum.HoldType.HNULL;
                    break;

            }
        }

        /// <summary>
        /// Maps a compartment content type to a ballast content type. FreshWater and
        /// FRESH_WATER_FULL both give FRESHWATER, and None plus any unlisted value give EMPTY. The
        /// result indexes BallastContentTypeStrings.
        /// </summary>
        void ConvertBallastContentType(Csrs.Common.CommonEntities.Enumeration.Contenttype cType,
                   ref ModelEnum.BallastContentType bType)
        {
            switch (cType)
            {
                case Csrs.Common.CommonEntities.Enumeration.Contenttype.Ballast:
                    bType = ModelEnum.BallastContentType.BALLAST;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.Contenttype.HeatedFuelOil:
                    bType = ModelEnum.BallastContentType.FUELOIL;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.Contenttype.DIESEL_OIL:
                    bType = ModelEnum.BallastContentType.DIESEL;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.Contenttype.FreshWater:
                case Csrs.Common.CommonEntities.Enumeration.Contenttype.FRESH_WATER_FULL:
                    bType = ModelEnum.BallastContentType.FRESHWATER;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.Contenttype.SEWAGE_WATER:
                    bType = ModelEnum.BallastContentType.SEWAGE_WATER;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.Contenttype.None:

                    bType = ModelEnum.BallastContentType.EMPTY;
                    break;
                default:
                    bType = ModelEnum.BallastContentType.EMPTY;
                    break;
            }
        }
        /// <summary>
        /// Maps a compartment type to a ballast location. DHOC becomes CTR here, while
        /// ConvertCargoHoldContentType turns DHOC into HNULL. Only the double bottom and DHOC types
        /// have starboard cases, and unlisted types give NULLBCLOCATION.
        /// </summary>
        void ConvertBallastLocation(Csrs.Common.CommonEntities.Enumeration.Compartmenttype cType,
                    ref ModelEnum.BCLocation bLoc)
        {
            switch (cType)
            {

                case Csrs.Common.CommonEntities.Enumeration.Compartmenttype.DOUBLE_BOTOM_PORT:
                    bLoc = ModelEnum.BCLocation.DB_PORT;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.Compartmenttype.DHOC_PORT:
                    bLoc = ModelEnum.BCLocation.DH_PORT;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.Compartmenttype.SIDE_TANK_PORT:
                    bLoc = ModelEnum.BCLocation.SB_PORT;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.Compartmenttype.WING_TANK_PORT:
                    bLoc = ModelEnum.BCLocation.WT_PORT;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.Compartmenttype.HOPPER_TANK_PORT:
                    bLoc = ModelEnum.BCLocation.HT_PORT;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.Compartmenttype.DoubleBottomTanks:
                    bLoc = ModelEnum.BCLocation.DBT;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.Compartmenttype.DHOC:
                    bLoc = ModelEnum.BCLocation.CTR;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.Compartmenttype.DOUBLE_BOTOM_STBD:
                    bLoc = ModelEnum.BCLocation.DB_STBD;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.Compartmenttype.DHOC_STBD:
                    bLoc = ModelEnum.BCLocation.DH_STBD;
                    break;
                default:
                    bLoc = ModelEnum.BCLocation.NULLBCLOCATION;
                    break;

            }
        }

        /// <summary>
        /// Step order matters. Ship type must come before notation and the engine-room lookup,
        /// because both test PFilter.rFilter.shipType. Model type must be set before tank
        /// definitions are built, because slop positions and the bulkhead slots depend on it. The
        /// engine-room location must exist before tanks copy it. TankDefMap must be filled, and for
        /// LNG its tanks positioned, before the mid-hold, hold-location and sea-water option steps
        /// read it. The multiport flag must be set before the symbol map turns it into MPFLAG.
        /// </summary>
        public void PrepareLDCSInputs()
        {
            DetermineShipType();
            DetermineNotation();
            DetermineModelType();
            DetermineAPFromEngineRoom();
            // For pressurised ship types this also fills bhdInline, through DetermineInlineBHD.
            // For LNG it only builds tanks, and the bulkheads are collected in the branch below.
            DetermineTankDef();
            DetermineCrossTie();
            // Only LNG projects get the inline-bulkhead and position pass and the sea-water
            // option. Pressurised projects obtain their inline bulkheads inside DetermineTankDef.
            if (PFilter.rFilter.shipType == ModelEnum.ShipType.LNG)
            {
                DetermineOTAInlineBHD();
                DetermineTankPosition();
                DetermineSWOption();
            }
            // Both steps read tankPosition and tankContentType from TankDefMap. For LNG those
            // positions come from DetermineTankPosition above; otherwise they are whatever the
            // tank builders left.
            DetermineMidHoldStatus();
            DetermineBHoldLocation();
            // Must come before DetermineSymbolMap, which turns the Mp choice into the MPFLAG
            // symbol value.
            DetermineMultiport();
            DetermineSymbolMap();
        }

        /// <summary>
        /// Only LNG, LPG, oil tanker, CPP and this program's bulk carrier (BC) and double hull oil
        /// tankers (OT) change the filter, and any other ship type leaves the previous value in
        /// place. For LPG and oil tankers the notation is fixed here. For LNG it is set afterwards
        /// from the class notation.
        /// </summary>
        public void DetermineShipType()
        {
            // The stored project ship type is converted to the common ShipType enumeration before
            // it is mapped to the filter's own ShipType.
            var shipType = DataConvert.ToShipType(project.ShipType.Value);
            switch (shipType)
            {
                case Csrs.Common.CommonEntities.Enumeration.ShipType.LNG:
                    PFilter.rFilter.shipType = ModelEnum.ShipType.LNG;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.ShipType.LPG:
                    PFilter.rFilter.shipType = ModelEnum.ShipType.PRESSURISED;
                    PFilter.rFilter.notation = ModelEnum.Notation.SEMI_REFRIGERATED;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.ShipType.OilTanker:
                    PFilter.rFilter.shipType = ModelEnum.ShipType.PRESSURISED;
                    // Reads the hull type from a freshly resolved Root. A single-skin oil tanker
                    // gets CHEMICAL, and every other hull type gets SEMI_REFRIGERATED.
                    if (DataConvert.ToHullType(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.HullType.Value) == Csrs.Common.CommonEntities.Enumeration.HullType.SingleSkin)
                    {
                        PFilter.rFilter.notation = ModelEnum.Notation.CHEMICAL;
                    }
                    else
                    {
                        PFilter.rFilter.notation = ModelEnum.Notation.SEMI_REFRIGERATED;
                    }

                    break;
                case Csrs.Common.CommonEntities.Enumeration.ShipType.CPP:
                    // CPP maps to ST_NA, so none of the LNG or PRESSURISED branches in later steps
                    // run for it.
                    PFilter.rFilter.shipType = ModelEnum.ShipType.ST_NA;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.ShipType.BulkCarrier:
                    PFilter.rFilter.shipType = ModelEnum.ShipType.BC;
                    break;
                case Csrs.Common.CommonEntities.Enumeration.ShipType.DHOTWithCorr:
                case Csrs.Common.CommonEntities.Enumeration.ShipType.DHOTWithoutCorr:
                    // Both corrosion variants map to the same OT ship type.
                    PFilter.rFilter.shipType = ModelEnum.ShipType.OT;
                    break;
            }
        }

        /// <summary>
        /// Acts only for LNG. It maps the class notation from the principal particulars, and any
        /// notation other than the three listed leaves rFilter.notation as it was. SEMIPRESSURIZED
        /// maps to CHEMICAL, which is the notation DetermineMidHoldStatus requires before it sets a
        /// mid-hold status.
        /// </summary>
        public void DetermineNotation()
        {
            if (PFilter.rFilter.shipType == ModelEnum.ShipType.LNG)
            {
                EnumClassNotation value = DataConvert.ToClassNotation(model.BCNotation.Value);
                switch (value)
                {
                    case EnumClassNotation.SEMIPRESSURIZED:
                        PFilter.rFilter.notation = ModelEnum.Notation.CHEMICAL;
                        break;
                    case EnumClassNotation.SEMIREFRIGERATED:
                        PFilter.rFilter.notation = ModelEnum.Notation.SEMI_REFRIGERATED;
                        break;
                    case EnumClassNotation.FULLREFRIGERATED:
                        PFilter.rFilter.notation = ModelEnum.Notation.FULLY_REFRIGERATED;
                        break;
                }
            }
        }

        /// <summary>
        /// Maps the FE model's type to the filter's model type. A null FE model leaves the previous
        /// model type in place, and an unlisted top-level type becomes MNULL.
        /// </summary>
        public void DetermineModelType()
        {
            if (feDataModel != null)
            {
                switch (DataConvert.ToModelTypeFromString(feDataModel.FEMTypes.Value))
                {
                    case Common.CommonEntities.ModelType.OneFourth:
                        PFilter.rFilter.modelType = ModelEnum.ModelType.ONE_FOURTH;
                        break;
                    case Common.CommonEntities.ModelType.Half:
                        PFilter.rFilter.modelType = ModelEnum.ModelType.HALF;
                        break;
                    case Common.CommonEntities.ModelType.ThreeFourth:
                        PFilter.rFilter.modelType = ModelEnum.ModelType.THREE_FOURTH;
                        break;
                    case Common.CommonEntities.ModelType.Half_Symmetry:
                        PFilter.rFilter.modelType = ModelEnum.ModelType.HALF_SYMMETRY;
                        break;
                    case Common.CommonEntities.ModelType.MultiModel:
                        // A multi-model takes its type from the partial model. Inside this branch
                        // any partial type that is not Full, OneFourth, ThreeFourth or Half
                        // becomes HALF_SYMMETRY, not MNULL as at the top level.
                        if (DataConvert.ToModelTypeFromString(feDataModel.feData_PartialModel.FEMTypes.Value) == Common.CommonEntities.ModelType.Full)
                        {
                            PFilter.rFilter.modelType = ModelEnum.ModelType.FULL;
                        }
                        else if (DataConvert.ToModelTypeFromString(feDataModel.feData_PartialModel.FEMTypes.Value) == Common.CommonEntities.ModelType.OneFourth)
                        {
                            PFilter.rFilter.modelType = ModelEnum.ModelType.ONE_FOURTH;
                        }
                        else if (DataConvert.ToModelTypeFromString(feDataModel.feData_PartialModel.FEMTypes.Value) == Common.CommonEntities.ModelType.ThreeFourth)
                        {
                            PFilter.rFilter.modelType = ModelEnum.ModelType.THREE_FOURTH;
                        }
                        else if (DataConvert.ToModelTypeFromString(feDataModel.feData_PartialModel.FEMTypes.Value) == Common.CommonEntities.ModelType.Half)
                        {
                            PFilter.rFilter.modelType = ModelEnum.ModelType.HALF;
                        }
                        else
                        {
                            PFilter.rFilter.modelType = ModelEnum.ModelType.HALF_SYMMETRY;
                        }

                        break;
                    case Common.CommonEntities.ModelType.Full:
                        PFilter.rFilter.modelType = ModelEnum.ModelType.FULL;
                        break;
                    default:
                        PFilter.rFilter.modelType = ModelEnum.ModelType.MNULL;
                        break;
                }
            }
        }

        public void DetermineCrossTie()
        {
        }

        /// <summary>
        /// For pressurised ship types, finds the ENG_AFT_PEAK bulkhead and stores its frame's
        /// distance from AP. Oil tankers search the DHOT bulkhead collection and other pressurised
        /// types search the general one. If nothing matches, the previous value (0 at first) stays.
        /// </summary>
        public void DetermineAPFromEngineRoom()
        {
            if (PFilter.rFilter.shipType == ModelEnum.ShipType.PRESSURISED && DataConvert.ToShipType(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ShipType.Value) == Csrs.Common.CommonEntities.Enumeration.ShipType.OilTanker)
            {
                foreach (var bulkWithDHOT in bulkHeadInfoModel.BhdDHOTInfoColl)
                {
                    if (DataConvert.ToBulkHeadType(bulkWithDHOT.TypeOfBulkHead.Value) == Csrs.Common.CommonEntities.Enumeration.BulkHeadType.ENG_AFT_PEAK)
                    {
                        int bulkFrameNo = DataConvert.ToFrameNumber(bulkWithDHOT.FrameNumber.Value);
                        // There is no break, so the last frame with a matching number sets the
                        // value. For example, a bulkhead at frame 20 whose frame lies 15.6 from AP
                        // gives APFromEngineRoom 15.6.
                        foreach (var fLoc in frameLocations)
                        {
                            if (DataConvert.ToFrameNumber(fLoc.FrameNumber) == bulkFrameNo)
                            {
                                APFromEngineRoom = (float)DataConvert.ToFrameLocationDouble(fLoc.DistanceFromAP);
                            }
                        }


                    }

                }
            }
            else if (PFilter.rFilter.shipType == ModelEnum.ShipType.PRESSURISED)
            {
                foreach (var bulkinfo in bulkHeadInfoModel.BHDInfoColl)
                {
                    if (DataConvert.ToBulkHeadType(bulkinfo.TypeOfBulkHead.Value) == Csrs.Common.CommonEntities.Enumeration.BulkHeadType.ENG_AFT_PEAK)
                    {
                        int bulkFrameNo = DataConvert.ToFrameNumber(bulkinfo.FrameNumber.Value);
                        foreach (var fLoc in frameLocations)
                        {
                            if (DataConvert.ToFrameNumber(fLoc.FrameNumber) == bulkFrameNo)
                            {
                                APFromEngineRoom = (float)DataConvert.ToFrameLocationDouble(fLoc.DistanceFromAP);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The stored multiport flag goes through DataConvert.ToBoolean: true gives MP, anything
        /// else NOMP.
        /// </summary>
        public void DetermineMultiport()
        {
            if (DataConvert.ToBoolean(model.IsMultiport.Value))
            {
                PFilter.oFilter.bcOptionalRuleFilter.Mp = ModelEnum.MPFLAG.MP;
            }
            else
            {
                PFilter.oFilter.bcOptionalRuleFilter.Mp = ModelEnum.MPFLAG.NOMP;
            }
        }

        public void DetermineMidHoldStatus()
        {
            // Reset on every call, so ship types other than LNG, and LNG ships without a matching
            // tank, end with NAMHS.
            PFilter.rFilter.midHoldStatus = ModelEnum.MidHoldStatus.NAMHS;
            // Branches on the project's ship type rather than the filter's, though the filter's
            // LNG value is set only from that same project value.
            var type = DataConvert.ToShipType(project.ShipType.Value);
            switch (type)
            {
                case Csrs.Common.CommonEntities.Enumeration.ShipType.LNG:
                    foreach (var tank in TankDefMap.Values)
                    {
                        // Only MID cargo tanks under CHEMICAL notation count. Tanks later in the
                        // map's enumeration overwrite earlier results, so a map with both a MID
                        // slop tank and a MID mono tank ends with whichever status the later one
                        // gives.
                        if (tank.tankDesignType == LDCSConstants.CARGO_STR && tank.tankPosition == ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.MID] && PFilter.rFilter.notation == ModelEnum.Notation.CHEMICAL)
                        {
                            if (tank.tankContentType == ModelEnum.HoldTypeStrings[(int)ModelEnum.HoldType.SLOP] || tank.tankContentType == ModelEnum.HoldTypeStrings[(int)ModelEnum.HoldType.CENTER_TANK])
                            {
                                PFilter.rFilter.midHoldStatus = ModelEnum.MidHoldStatus.KC;
                            }
                            else if (tank.tankContentType == ModelEnum.HoldTypeStrings[(int)ModelEnum.HoldType.MONO] || tank.tankContentType == ModelEnum.HoldTypeStrings[(int)ModelEnum.HoldType.KTANK])
                            {
                                PFilter.rFilter.midHoldStatus = ModelEnum.MidHoldStatus.KB;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Reset to NOTSPECIFY, then set from cargo tanks whose content is CENTER_TANK or KTANK.
        /// MID gives UNDERDECK_4, AFT gives UNDERDECK_2 and FWD gives UNDERDECK_3. With several
        /// matches, the last one in enumeration order decides.
        /// </summary>
        public void DetermineBHoldLocation()
        {
            PFilter.oFilter.bcOptionalRuleFilter.bHoldLocation = ModelEnum.BholdLocation.NOTSPECIFY;
            foreach (var tank in TankDefMap)
            {
                if (tank.Value.tankDesignType == LDCSConstants.CARGO_STR)
                {
                    if (tank.Value.tankContentType == ModelEnum.HoldTypeStrings[(int)ModelEnum.HoldType.CENTER_TANK] || tank.Value.tankContentType == ModelEnum.HoldTypeStrings[(int)ModelEnum.HoldType.KTANK])
                    {
                        if (tank.Value.tankPosition == ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.MID])
                        {
                            PFilter.oFilter.bcOptionalRuleFilter.bHoldLocation = ModelEnum.BholdLocation.UNDERDECK_4;
                        }
                        else if (tank.Value.tankPosition == ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.AFT])
                        {
                            PFilter.oFilter.bcOptionalRuleFilter.bHoldLocation = ModelEnum.BholdLocation.UNDERDECK_2;
                        }
                        else if (tank.Value.tankPosition == ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.FWD])
                        {
                            PFilter.oFilter.bcOptionalRuleFilter.bHoldLocation = ModelEnum.BholdLocation.UNDERDECK_3;
                        }
                    }
                }
            }


        }
        public void DetermineSWOption()
        {
            // TSC is half the length between perpendiculars. For example, an LBP of 280 gives 140.
            double TSC = model.LengthBetweenPerpendiculars.Value / 2.0;
            PFilter.rFilter.option = ModelEnum.SWOption.NULLOPTION;
            // Only FULL models get an option; every other model type keeps NULLOPTION.
            if (PFilter.rFilter.modelType == ModelEnum.ModelType.FULL)
            {
                PFilter.rFilter.option = ModelEnum.SWOption.FULL_REGULAR;
                foreach (var tank in TankDefMap.Values)
                {
                    // The option becomes HALF when a MID cargo tank spans TSC, inclusive at both
                    // ends. For example, with TSC 140 a MID tank from 120 to 160 switches
                    // FULL_REGULAR to HALF, and one from 141 to 160 does not.
                    if (tank.tankDesignType == LDCSConstants.CARGO_STR && tank.tankPosition == ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.MID] && tank.lmin <= TSC && TSC <= tank.lmax)
                    {
                        PFilter.rFilter.option = ModelEnum.SWOption.HALF;

                    }
                }

            }

        }


        /// <summary>
        /// Classifies each tank against the sorted inline bulkheads, then copies the values of the
        /// AFT, MID and FWD cargo tanks into slots 1, 2 and 3. The positions are compared here as
        /// literal strings.
        /// </summary>
        public void DetermineTankPosition()
        {
            foreach (var kpv in TankDefMap)
            {
                int tankId = kpv.Key;
                LDCSTankDef tank = kpv.Value;
                // The overload sorts bhdInline, refreshes x1..x4 and writes the tank's position
                // through ref. It throws a DataException if the tank gets no position.
                DetermineTankPosition(bhdInline, ref tank);
                if (tank.tankDesignType == LDCSConstants.CARGO_STR)
                {

                    if (tank.tankPosition == "AFT")
                    {
                        MH1 = tank.MH;
                        MHD1 = tank.MHD;
                        VH1 = tank.VH;
                        H1 = tank.H;
                        VFULL1 = tank.vFull;
                        // MFULL is the larger of the full capacity and MH. For example, VFULL
                        // 12000 and MH 11500 give 12000. When several cargo tanks share a
                        // position, the last one enumerated fills the slot.
                        MFULL1 = Math.Max(VFULL1, MH1);

                    }
                    if (tank.tankPosition == "MID")
                    {
                        MH2 = tank.MH;
                        MHD2 = tank.MHD;
                        VH2 = tank.VH;
                        H2 = tank.H;
                        VFULL2 = tank.vFull;
                        MFULL2 = Math.Max(VFULL2, MH2);
                    }
                    if (tank.tankPosition == "FWD")
                    {
                        MH3 = tank.MH;
                        MHD3 = tank.MHD;
                        VH3 = tank.VH;
                        H3 = tank.H;
                        VFULL3 = tank.vFull;
                        MFULL3 = Math.Max(VFULL3, MH3);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the load case control model's mid-hold fields for the UI. The tank list is cleared
        /// first, and every MID cargo tank's id is added to it. The single-value fields end with
        /// the last MID tank enumerated. Tank positions are worked out with the same overload, so
        /// the same DataException can come from here.
        /// </summary>
        public void DetermineGUIMidHoldStatus(LoadCaseControlModel ldcsModel)
        {
            ldcsModel.LstMidTanks.Clear();
            foreach (var keyValue in TankDefMap)
            {
                int tankId = keyValue.Key;
                LDCSTankDef tank = keyValue.Value;
                DetermineTankPosition(bhdInline, ref tank);
                if (tank.tankDesignType == LDCSConstants.CARGO_STR)
                {
                    if (tank.tankPosition == "MID")
                    {
                        ldcsModel.MidCargoHoldIDStr.Value = tank.bulkHeadName;
                        ldcsModel.MidCargoHoldID.Value = tank.tankID;
                        ldcsModel.MidCargoHoldType.Value = tank.tankContentType;
                        ldcsModel.LstMidTanks.Add(tank.tankID);
                    }
                }
            }
        }

        public void DetermineOTAInlineBHD()
        {
            List<int> cargoList = new List<int>();
            // A multi-model takes its cargo frame list from the partial model, otherwise from the
            // activated model itself.
            if (DataConvert.ToModelTypeFromString(Csrs.DataModelModule.ModelManager.GetActivatedFEModel().FEMTypes.Value) == Common.CommonEntities.ModelType.MultiModel)
            {
                cargoList = DataConvert.GetCargoFrameList(Csrs.DataModelModule.ModelManager.GetActivatedFEModel().feData_PartialModel);
            }
            else
            {
                cargoList = DataConvert.GetCargoFrameList(Csrs.DataModelModule.ModelManager.GetActivatedFEModel());
            }
            List<Csrs.Common.CommonEntities.Enumeration.BulkHeadType> lstBulkHeadTypes = new List<Csrs.Common.CommonEntities.Enumeration.BulkHeadType>();
            // Collects DHOT bulkheads for the LNG pass, leaving out any bulkhead whose frame
            // number also appears in the bulkhead frame table.
            foreach (var bulkDHOTinfo in bulkHeadInfoModel.BhdDHOTInfoColl)
            {
                int bulkframeNo = DataConvert.ToFrameNumber(bulkDHOTinfo.FrameNumber.Value);
                bool skip = false;
                var bHdinModelTable = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadFrameTableModel.BHDInfo.BHCollection.ToList();
                foreach (var bHdfram in bHdinModelTable)
                {
                    int bulkFrameN = DataConvert.ToFrameNumber(bHdfram.FrameNumber.Value);
                    if (bulkframeNo == bulkFrameN)
                    {
                        skip = true;
                    }
                }
                if (!skip)
                {
                    int index = DataConvert.ToFrameNumber(bulkDHOTinfo.FrameNumber.Value);
                    Csrs.Common.CommonEntities.Enumeration.BulkHeadType blkType = DataConvert.ToBulkHeadType(bulkDHOTinfo.TypeOfBulkHead.Value);
                    switch (blkType)
                    {
                        case Csrs.Common.CommonEntities.Enumeration.BulkHeadType.ENG_AFT_PEAK:
                        case Csrs.Common.CommonEntities.Enumeration.BulkHeadType.PS_FWD:
                        case Csrs.Common.CommonEntities.Enumeration.BulkHeadType.PS_AFT:
                        case Csrs.Common.CommonEntities.Enumeration.BulkHeadType.PS_INLINE:
                            // A bulkhead of one of the four types is kept only when its frame is a
                            // cargo frame. Each match adds one entry to both lists, so the two
                            // lists stay index-aligned as long as bhdInline starts empty. A frame
                            // listed twice in cargoList adds the bulkhead twice.
                            foreach (int fNo in cargoList)
                            {
                                if (fNo == index)
                                {
                                    // The frame is looked up by number in the snapshot taken in
                                    // init, and its distance from AP is stored as a float.
                                    FrameLocation found = frameLocations.FirstOrDefault(f => DataConvert.ToFrameNumber(f.FrameNumber) == fNo);
                                    lstBulkHeadTypes.Add(blkType);
                                    bhdInline.Add((float)DataConvert.ToFrameLocationDouble(found.DistanceFromAP));
                                }
                            }
                            break;
                    }
                }
            }
            RemoveSlopTankFWD(lstBulkHeadTypes);
        }
        /// <summary>
        /// Reached from DetermineTankDef for pressurised ship types. bhdInline is cleared first,
        /// unlike in DetermineOTAInlineBHD.
        /// </summary>
        public void DetermineInlineBHD()
        {
            var project = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel;
            List<int> cargoList = new List<int>();
            if (DataConvert.ToModelTypeFromString(Csrs.DataModelModule.ModelManager.GetActivatedFEModel().FEMTypes.Value) == Common.CommonEntities.ModelType.MultiModel)
            {
                cargoList = DataConvert.GetCargoFrameList(Csrs.DataModelModule.ModelManager.GetActivatedFEModel().feData_PartialModel);
            }
            else
            {
                cargoList = DataConvert.GetCargoFrameList(Csrs.DataModelModule.ModelManager.GetActivatedFEModel());
            }

            List<Csrs.Common.CommonEntities.Enumeration.BulkHeadType> lstBulkHeadTypes = new List<Csrs.Common.CommonEntities.Enumeration.BulkHeadType>();

            bhdInline.Clear();
            // LNG, LPG, and oil tankers that are neither single skin nor triple hull only collect
            // inline bulkheads. Single-skin and triple-hull oil tankers, and any other ship type,
            // build tank definitions instead. For LPG and double-hull oil tankers, this call adds
            // nothing to TankDefMap.
            if (DataConvert.ToShipType(project.ShipType.Value) == Csrs.Common.CommonEntities.Enumeration.ShipType.LNG ||
               DataConvert.ToShipType(project.ShipType.Value) == Csrs.Common.CommonEntities.Enumeration.ShipType.LPG ||
               (DataConvert.ToShipType(project.ShipType.Value) == Csrs.Common.CommonEntities.Enumeration.ShipType.OilTanker &&
                DataConvert.ToHullType(project.HullType.Value) != Csrs.Common.CommonEntities.Enumeration.HullType.SingleSkin &&
                DataConvert.ToHullType(project.HullType.Value) != Csrs.Common.CommonEntities.Enumeration.HullType.TripleHull))
            {
                //inline bulkheads
                foreach (var bulkinfo in bulkHeadInfoModel.BHDInfoColl)
                {
                    int index = DataConvert.ToFrameNumber(bulkinfo.FrameNumber.Value);
                    Csrs.Common.CommonEntities.Enumeration.BulkHeadType blkType = DataConvert.ToBulkHeadType(bulkinfo.TypeOfBulkHead.Value);
                    switch (blkType)
                    {
                        case Csrs.Common.CommonEntities.Enumeration.BulkHeadType.ENG_AFT_PEAK:
                        case Csrs.Common.CommonEntities.Enumeration.BulkHeadType.PS_FWD:
                        case Csrs.Common.CommonEntities.Enumeration.BulkHeadType.PS_AFT:
                        case Csrs.Common.CommonEntities.Enumeration.BulkHeadType.PS_INLINE:
                            foreach (int fNo in cargoList)
                            {
                                if (fNo == index)
                                {
                                    FrameLocation found = frameLocations.FirstOrDefault(f => DataConvert.ToFrameNumber(f.FrameNumber) == fNo);
                                    lstBulkHeadTypes.Add(blkType);
                                    bhdInline.Add((float)DataConvert.ToFrameLocationDouble(found.DistanceFromAP));
                                }
                            }
                            break;
                    }
                }

                RemoveSlopTankFWD(lstBulkHeadTypes);
            }
            else
            {
                DetermineOTCargoBallastTank();
            }
        }

        /// <summary>
        /// Acts only when there are more than four inline positions, which is more than the four
        /// slots the tank-position overload fills. It uses the index of the first PS_FWD in the
        /// types list as an index into bhdInline, which relies on both lists having been filled in
        /// step.
        /// </summary>
        void RemoveSlopTankFWD(List<Csrs.Common.CommonEntities.Enumeration.BulkHeadType> bulkheadTypes)
        {
            if (bhdInline != null && bhdInline.Count > 4)
            {
                var bhdFirst = bulkheadTypes.FirstOrDefault(p => p == Csrs.Common.CommonEntities.Enumeration.BulkHeadType.PS_FWD);
                int fwdIndex = bulkheadTypes.IndexOf(bhdFirst);
                if (fwdIndex >= 0 && bulkheadTypes.Count < fwdIndex)
                {
                    bhdInline.RemoveAt(fwdIndex);
                }
            }
        }

        void DetermineTankPosition(List<float> InlineBlkHeadLoactions, ref LDCSTankDef Tank)
        {
            // Sorts the caller's list in place, so after the first call bhdInline stays in
            // ascending order.
            if (InlineBlkHeadLoactions != null)
            {
                InlineBlkHeadLoactions.Sort();
                var count = InlineBlkHeadLoactions.Count;
                // FULL uses the four positions only when exactly four exist.
                if (PFilter.rFilter.modelType == ModelEnum.ModelType.FULL && count == 4)
                {
                    x1 = InlineBlkHeadLoactions[0];
                    x2 = InlineBlkHeadLoactions[1];
                    x3 = InlineBlkHeadLoactions[2];
                    x4 = InlineBlkHeadLoactions[3];
                }
                // One-fourth and half models with three bulkheads put -1 in x1, so the aft test
                // below accepts any tank ending at or before x2. Three-fourth and half-symmetry
                // models put -1 in x4 instead.
                if (PFilter.rFilter.modelType == ModelEnum.ModelType.ONE_FOURTH)
                {
                    if (count == 4)
                    {
                        x1 = InlineBlkHeadLoactions[0];
                        x2 = InlineBlkHeadLoactions[1];
                        x3 = InlineBlkHeadLoactions[2];
                        x4 = InlineBlkHeadLoactions[3];
                    }
                    else if (count == 3)
                    {
                        x1 = -1;
                        x2 = InlineBlkHeadLoactions[0];
                        x3 = InlineBlkHeadLoactions[1];
                        x4 = InlineBlkHeadLoactions[2];
                    }
                }
                if (PFilter.rFilter.modelType == ModelEnum.ModelType.THREE_FOURTH)
                {
                    if (count == 4)
                    {
                        x1 = InlineBlkHeadLoactions[0];
                        x2 = InlineBlkHeadLoactions[1];
                        x3 = InlineBlkHeadLoactions[2];
                        x4 = InlineBlkHeadLoactions[3];
                    }
                    else if (count == 3)
                    {
                        x1 = InlineBlkHeadLoactions[0];
                        x2 = InlineBlkHeadLoactions[1];
                        x3 = InlineBlkHeadLoactions[2];
                        x4 = -1;
                    }
                }
                if (PFilter.rFilter.modelType == ModelEnum.ModelType.HALF_SYMMETRY)
                {
                    if (count == 3)
                    {
                        x1 = InlineBlkHeadLoactions[0];
                        x2 = InlineBlkHeadLoactions[1];
                        x3 = InlineBlkHeadLoactions[2];
                        x4 = -1;
                    }
                }
                else if (PFilter.rFilter.modelType == ModelEnum.ModelType.HALF)
                {
                    // This branch reads bhdInline directly. Both callers pass that same list,
                    // already sorted above.
                    if (count == 3)
                    {
                        x1 = -1;
                        x2 = bhdInline[0];
                        x3 = bhdInline[1];
                        x4 = bhdInline[2];
                    }
                    if (count == 4)
                    {

                        x1 = bhdInline[0];
                        x2 = bhdInline[1];
                        x3 = bhdInline[2];
                        x4 = bhdInline[3];
                    }
                }
                // FP and SLOP tanks keep the position their builder gave them and skip
                // classification. The tests run in order, and the first match wins.
                if (Tank.tankPosition != "FP" && Tank.tankPosition != "SLOP")
                {
                    float lmid = (Tank.lmin + Tank.lmax) / 2f;
                    // For example, with bulkheads at 10, 50, 90 and 130: a tank from 20 to 48 ends
                    // between x1 and x2 and becomes AFT. A tank from 55 to 85 has its midpoint 70
                    // inside 50..90 and becomes MID. A tank from 95 to 125 starts past x3 and
                    // becomes FWD.
                    if (Tank.lmax <= x2 && Tank.lmax >= x1)
                    {
                        Tank.tankPosition = ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.AFT];
                    }
                    else if (lmid >= x2 && lmid <= x3)
                    {
                        Tank.tankPosition = ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.MID];
                    }
                    else if (Tank.lmin >= x3)
                    {
                        Tank.tankPosition = ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.FWD];
                    }
                    else if (Tank.lmin < x2 && Tank.lmax <= x3 && Tank.lmax > x2)
                    {
                        Tank.tankPosition = ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.INLINE_FWD];
                    }
                    else if (Tank.lmin >= x2 && Tank.lmin < x3 && Tank.lmax > x3)
                    {
                        Tank.tankPosition = ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.INLINE_AFT];
                    }
                    else if (Tank.lmin < x2 && Tank.lmax > x3)
                    {
                        Tank.tankPosition = ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.INLINE_FWD_AFT];
                    }
                    else if (Tank.lmax <= x1)
                    {
                        Tank.tankPosition = ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.INLINE_FWD];
                    }

                }

                // A tank that matches no test keeps its incoming position. If that is null or
                // empty, the model type or bulkhead count did not fit the tanks, and the step
                // stops with Err_InValidModel.
                if (String.IsNullOrEmpty(Tank.tankPosition))
                {
                    throw new Csrs.DataModelEntities.ExceptionHandling.DataException(Err_InValidModel);
                }
            }
        }

        /// <summary>
        /// Writes the cargo tank values gathered by DetermineBCCargoBallast to LdcsTV.csv in a
        /// LoadCaseControl folder under the project folder. The file is replaced each time, with
        /// the header first and then one line per tank. CreateDirectory does nothing if the folder
        /// already exists.
        /// </summary>
        void TVDataOutput(List<string> LstTVData)
        {
            var dir = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ProjectFolder.Value + "//LoadCaseControl//";
            Directory.CreateDirectory(dir);
            string LdcsTVOPName = dir + @"//LdcsTV.csv";
            string TVFileHeader = "Tank ID   ,    Tank Name          ,VFULL      ,VH         ,H     ,MH            ,MHD           ,MULL       ,";

            using (StreamWriter sw = new StreamWriter(LdcsTVOPName, false))
            {
                sw.WriteLine(TVFileHeader);
                foreach (string strLine in LstTVData)
                {
                    sw.WriteLine(strLine);
                }
                sw.Close();
            }

        }
        /// <summary>
        /// Builds the pressurised tank definitions from the tank-detection entries that belong to
        /// the activated model, or to its partial model in a multi-model. Entries without
        /// compartment information, and the "ExternalShell" compartment, are skipped. Tank types
        /// other than cargo and ballast-cargo are read but never added.
        /// </summary>
        public void DetermineOTCargoBallastTank()
        {
            var tdefs = new System.Collections.ObjectModel.ObservableCollection<TankDefinition>();
            if (DataConvert.ToModelTypeFromString(Csrs.DataModelModule.ModelManager.GetActivatedFEModel().FEMTypes.Value) == Common.CommonEntities.ModelType.MultiModel)
            {
                tdefs.AddRange(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").TankDetectionModel.TankDefinitions.Where(t => t.ModelId == Csrs.DataModelModule.ModelManager.GetActivatedFEModel().feData_PartialModel.ModelId.Value));
            }
            else
            {
                tdefs.AddRange(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").TankDetectionModel.TankDefinitions.Where(t => t.ModelId == Csrs.DataModelModule.ModelManager.GetActivatedFEModel().ModelId.Value));
            }
            foreach (var tdef in tdefs)
            {
                if (tdef.CompartmentInformation != null && tdef.CompartmentInformation.CompartmentName.Value != "ExternalShell")
                {
                    LDCSTankDef ltd = new LDCSTankDef();
                    CompartmentInformation cInfo = tdef.CompartmentInformation;
                    CompartmentTankType ctType = cInfo.CompartmentTankType.Value;
                    string bhdName = cInfo.BulkHeadName;
                    ltd.tankID = cInfo.CompartmentID.Value;
                    ltd.tankName = cInfo.CompartmentName.Value;
                    ltd.lmin = (float)cInfo.Lmin.Value;
                    ltd.lmax = (float)cInfo.Lmax.Value;
                    ltd.otFrameXlocEngRm = APFromEngineRoom;
                    ltd.bulkHeadName = bhdName;
                    ltd.isConnected = false;
                    ltd.connectedTankId = -1;
                    ltd.isConnectDuplicated = false;
                    // The empty position means the tank is still to be classified. The
                    // tank-position overload treats it as unset and throws if no test matches.
                    ltd.tankPosition = "";
                    if (ctType == CompartmentTankType.CARGO)
                    {
                        ltd.tankDesignType = LDCSConstants.CARGO_STR;
                        ltd.tankContentType = LDCSConstants.CARGO_STR;
                        // A slop cargo compartment is also copied into SlopTanks with position
                        // "SLOP". Only half models give the map's own tank the SLOP position; in
                        // other models that tank stays unclassified.
                        if (cInfo.Compartmenttype.Value == Csrs.Common.CommonEntities.Enumeration.Compartmenttype.Slop) // SLOP Tank
                        {
                            LDCSTankDef sloptank = new LDCSTankDef();
                            sloptank.tankID = cInfo.CompartmentID.Value;
                            sloptank.tankName = cInfo.CompartmentName.Value;
                            sloptank.lmin = (float)cInfo.Lmin.Value;
                            sloptank.lmax = (float)cInfo.Lmax.Value;
                            sloptank.otFrameXlocEngRm = APFromEngineRoom;
                            sloptank.bulkHeadName = bhdName;
                            sloptank.isConnected = false;
                            sloptank.connectedTankId = -1;
                            sloptank.isConnectDuplicated = false;
                            sloptank.tankDesignType = LDCSConstants.CARGO_STR;
                            sloptank.tankContentType = LDCSConstants.CARGO_STR;
                            sloptank.tankPosition = "SLOP";
                            SlopTanks.Add(sloptank);
                            if (PFilter.rFilter.modelType == ModelEnum.ModelType.HALF) { ltd.tankPosition = "SLOP"; /*Add SLOP position only for Half Model*/}
                        }
                    }
                    else if (ctType == CompartmentTankType.BALLAST_CARGO)
                    {
                        // Only connected ballast tanks take the connected compartment's id; the
                        // rest keep -1.
                        ltd.isConnected = DataConvert.ToBoolean(cInfo.IsConnected.Value);
                        if (ltd.isConnected)
                        {
                            ltd.connectedTankId = cInfo.ConnectedCompartment.CompartmentID.Value;
                        }
                        ltd.tankDesignType = LDCSConstants.BALLAST_STR;
                        ModelEnum.BallastContentType ballastCType = ModelEnum.BallastContentType.EMPTY;
                        Csrs.Common.CommonEntities.Enumeration.Contenttype reqCType = cInfo.Contenttype.Value;
                        ConvertBallastContentType(reqCType, ref ballastCType);
                        ltd.tankContentType = ModelEnum.BallastContentTypeStrings[(int)ballastCType];
                        // A dirty-ballast tank is fixed at position FP and location PS, and the FP
                        // check below stops its location from being overwritten.
                        if (cInfo.Compartmenttype.Value == Csrs.Common.CommonEntities.Enumeration.Compartmenttype.DIRTY_BALLAST) // DIRTY_BALLAST Tank
                        {
                            ltd.tankPosition = "FP";
                            ltd.tankLocation = "PS";
                        }

                    }

                    if (ctType == CompartmentTankType.CARGO || ctType == CompartmentTankType.BALLAST_CARGO)
                    {

                        if (ltd.tankPosition != "FP")
                        {
                            // Centre, port and starboard give CTR, PS and SB. Any other
                            // compartment position leaves the location null, so location filters
                            // such as DetermineOTTanksForPatron's never select that tank.
                            switch (DataConvert.ToCompartmentPosition(cInfo.CompartmentPosition.Value))
                            {
                                case Csrs.Common.CommonEntities.Enumeration.CompartmentPosition.CENTRE:
                                    ltd.tankLocation = "CTR";
                                    break;
                                case Csrs.Common.CommonEntities.Enumeration.CompartmentPosition.PORT:
                                    ltd.tankLocation = "PS";
                                    break;
                                case Csrs.Common.CommonEntities.Enumeration.CompartmentPosition.STARBOARD:
                                    ltd.tankLocation = "SB";
                                    break;
                                default:
                                    ltd.tankLocation = null;
                                    break;

                            }
                        }
                        if (!TankDefMap.Keys.Contains(ltd.tankID)) { TankDefMap.Add(ltd.tankID, ltd); }

                    }
                }
            }

        }
        /// <summary>
        /// Builds the LNG tank definitions from the same filtered tank-detection entries, but reads
        /// each compartment from the compartment collection by id. First throws if that id is
        /// missing. At the end it writes the cargo tank CSV.
        /// </summary>
        public void DetermineBCCargoBallast()
        {
            // TV Process Files
            List<string> LstTVData = new List<string>();
            string strTVData = "";

            var tdefs = new System.Collections.ObjectModel.ObservableCollection<TankDefinition>();
            if (DataConvert.ToModelTypeFromString(Csrs.DataModelModule.ModelManager.GetActivatedFEModel().FEMTypes.Value) == Common.CommonEntities.ModelType.MultiModel)
            {
                tdefs.AddRange(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").TankDetectionModel.TankDefinitions.Where(t => t.ModelId == Csrs.DataModelModule.ModelManager.GetActivatedFEModel().feData_PartialModel.ModelId.Value));
            }
            else
            {
                tdefs.AddRange(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").TankDetectionModel.TankDefinitions.Where(t => t.ModelId == Csrs.DataModelModule.ModelManager.GetActivatedFEModel().ModelId.Value));
            }

            var compartmentList = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").CompartmentInformationModel.CompInfoColl;

            List<string> lstBHDName = new List<string>();
            foreach (var tdef in tdefs)
            {
                if (tdef.CompartmentInformation != null && tdef.CompartmentInformation.CompartmentName.Value != "ExternalShell")
                {
                    string bhdName = compartmentList.Where(x => x.CompartmentID.Value == tdef.CompartmentInformation.CompartmentID.Value).First().BulkHeadName;
                    if (!string.IsNullOrEmpty(bhdName))
                    {
                        lstBHDName.Add(bhdName);
                    }
                }
            }

            foreach (var tdef in tdefs)
            {
                if (tdef.CompartmentInformation != null && tdef.CompartmentInformation.CompartmentName.Value != "ExternalShell" && tdef.CompartmentInformation.CompartmentTankType.Value == CompartmentTankType.CARGO)
                {
                    CompartmentInformation comp_temp = compartmentList.Where(x => x.CompartmentID.Value == tdef.CompartmentInformation.CompartmentID.Value).First();
                    if (comp_temp.Compartmenttype.Value.Equals(Csrs.Common.CommonEntities.Enumeration.Compartmenttype.CENTER_TANK))
                    {
                        break;
                    }
                    if (comp_temp.Compartmenttype.Value.Equals(Csrs.Common.CommonEntities.Enumeration.Compartmenttype.K_TANK_CARGO))
                    {
                        break;
                    }
                }
            }

            foreach (var tdef in tdefs)
            {
                if (tdef.CompartmentInformation != null && tdef.CompartmentInformation.CompartmentName.Value != "ExternalShell")
                {
                    // Only cargo and ballast-cargo compartments are added to the map.
                    LDCSTankDef ltd = new LDCSTankDef();
                    CompartmentInformation cInfo = compartmentList.First(p => p.CompartmentID.Value == tdef.CompartmentInformation.CompartmentID.Value);
                    CompartmentTankType ctType = cInfo.CompartmentTankType.Value;

                    Common.Base.DataAttribute<Csrs.Common.CommonEntities.Enumeration.Compartmenttype> cType = cInfo.Compartmenttype;
                    Common.Base.DataAttribute<Csrs.Common.CommonEntities.Enumeration.Contenttype> csType = cInfo.Contenttype;
                    string bhdName = cInfo.BulkHeadName;

                    ltd.tankID = cInfo.CompartmentID.Value;
                    ltd.tankName = cInfo.CompartmentName.Value;
                    ltd.lmin = (float)cInfo.Lmin.Value;
                    ltd.lmax = (float)cInfo.Lmax.Value;
                    ltd.bulkHeadName = bhdName;
                    ltd.isConnected = false;
                    ltd.connectedTankId = -1;
                    ltd.isConnectDuplicated = false;
                    if (ctType == CompartmentTankType.CARGO)
                    {
                        ltd.tankDesignType = LDCSConstants.CARGO_STR;
                        ModelEnum.HoldType cargoType = ModelEnum.HoldType.HNULL;
                        Csrs.Common.CommonEntities.Enumeration.Compartmenttype reqCType = cType.Value;
                        ConvertCargoHoldContentType(reqCType, ref cargoType);
                        ltd.tankContentType = ModelEnum.HoldTypeStrings[(int)cargoType];
                        // Cargo tanks get the literal location "NULL". Capacity, VH and H are
                        // copied only when the detection entry has them, and otherwise keep the
                        // tank object's defaults.
                        ltd.tankLocation = "NULL";
                        if (tdef.FullCapacity.Value.HasValue) { ltd.vFull = (float)tdef.FullCapacity.Value.Value; }
                        if (tdef.VH.Value.HasValue) { ltd.VH = (float)tdef.VH.Value.Value; }
                        if (tdef.H.Value.HasValue) { ltd.H = (float)tdef.H.Value.Value; }
                        ltd.MH = (float)cInfo.Mh.Value;
                        ltd.MHD = (float)cInfo.Mhd.Value;
                        if (!TankDefMap.Keys.Contains(ltd.tankID)) { TankDefMap.Add(ltd.tankID, ltd); }
                        // One CSV line per cargo entry, each number with three decimals, and the
                        // last column being the larger of vFull and MH. For example, id 12, vFull
                        // 1234.5 and MH 1200 give "12,<name>,1234.500,…,1234.500". The line is
                        // added even when the id was already in the map.
                        strTVData = ltd.tankID.ToString() + "," +
                                               ltd.tankName + "," +
                                               string.Format("{0:0.000}", ltd.vFull) + "," +
                                               string.Format("{0:0.000}", ltd.VH) + "," +
                                               string.Format("{0:0.000}", ltd.H) + "," +
                                               string.Format("{0:0.000}", ltd.MH) + "," +
                                               string.Format("{0:0.000}", ltd.MHD) + "," +
                                               string.Format("{0:0.000}", Math.Max(ltd.vFull, ltd.MH));
                        LstTVData.Add(strTVData);
                        strTVData = "";
                    }
                    else if (ctType == CompartmentTankType.BALLAST_CARGO)
                    {
                        ltd.isConnected = DataConvert.ToBoolean(cInfo.IsConnected.Value);
                        if (ltd.isConnected)
                        {
                            ltd.connectedTankId = cInfo.ConnectedCompartment.CompartmentID.Value;
                        }
                        ltd.tankDesignType = LDCSConstants.BALLAST_STR;
                        ModelEnum.BallastContentType ballastCType =
                        ModelEnum.BallastContentType.EMPTY;
                        ModelEnum.BCLocation ballastLocation = ModelEnum.BCLocation.NULLBCLOCATION;
                        Csrs.Common.CommonEntities.Enumeration.Compartmenttype reqCType = cInfo.Compartmenttype.Value;
                        Csrs.Common.CommonEntities.Enumeration.Contenttype reqType = csType.Value;
                        ConvertBallastLocation(reqCType, ref ballastLocation);
                        // Ballast tanks take their location from the compartment type and their
                        // content from the content type, through the converters above.
                        ltd.tankLocation = ModelEnum.BCLocationStrings[(int)ballastLocation];
                        ConvertBallastContentType(reqType, ref ballastCType);
                        ltd.tankContentType = ModelEnum.BallastContentTypeStrings[(int)ballastCType];
                        // A dirty-ballast tank is fixed at position FP and location "HopperSide",
                        // which overrides the converted location. It is also exempt from
                        // tank-position classification.
                        if (cInfo.Compartmenttype.Value == Csrs.Common.CommonEntities.Enumeration.Compartmenttype.DIRTY_BALLAST) // DIRTY_BALLAST Tank
                        {
                            ltd.tankPosition = "FP";
                            ltd.tankLocation = "HopperSide";

                        }
                        if (!TankDefMap.Keys.Contains(ltd.tankID)) { TankDefMap.Add(ltd.tankID, ltd); }
                    }
                }
            }

            TVDataOutput(LstTVData);

        }

        /// <summary>
        /// Groups the pressurised tanks for pattern building. Each entry is a one-pair dictionary
        /// mapping position to tank name. The returned list holds cargo SB, cargo CTR (only when at
        /// least one exists), cargo PS, ballast SB and ballast PS, so four or five groups.
        /// </summary>
        public List<List<Dictionary<string, string>>> DetermineOTTanksForPatron(List<Dictionary<string, string>> slopTankLst, List<Dictionary<string, string>> fpTankLst)
        {
            List<List<Dictionary<string, string>>> LstPatronTank = new List<List<Dictionary<string, string>>>();

            #region SB

            List<Dictionary<string, string>> LstPatronCol = new List<Dictionary<string, string>>();

            foreach (var t in TankDefMap.Values.Where(x => x.tankDesignType == LDCSConstants.CARGO_STR && x.tankLocation == "SB").ToList())
            {
                Dictionary<string, string> dT = new Dictionary<string, string>();
                dT.Add(t.tankPosition, t.tankName);
                LstPatronCol.Add(dT);
            }
            // The group is copied before LstPatronCol is cleared and reused, so each returned
            // group is an independent list.
            LstPatronTank.Add(new List<Dictionary<string, string>>(LstPatronCol));
            LstPatronCol.Clear();

            #endregion

            #region CTR

            foreach (var t in TankDefMap.Values.Where(x => x.tankDesignType == LDCSConstants.CARGO_STR && x.tankLocation == "CTR").ToList())
            {
                Dictionary<string, string> dT = new Dictionary<string, string>();
                dT.Add(t.tankPosition, t.tankName);
                LstPatronCol.Add(dT);
            }

            // The CTR query runs again only to decide whether to add the group. Other locations
            // are added even when they are empty.
            if (TankDefMap.Values.Where(x => x.tankDesignType == LDCSConstants.CARGO_STR && x.tankLocation == "CTR").ToList().Count != 0)
            {
                LstPatronTank.Add(new List<Dictionary<string, string>>(LstPatronCol));
                LstPatronCol.Clear();
            }


            #endregion

            #region PS

            foreach (var t in TankDefMap.Values.Where(x => x.tankDesignType == LDCSConstants.CARGO_STR && x.tankLocation == "PS").ToList())
            {
                Dictionary<string, string> dT = new Dictionary<string, string>();
                dT.Add(t.tankPosition, t.tankName);
                LstPatronCol.Add(dT);
            }
            LstPatronTank.Add(new List<Dictionary<string, string>>(LstPatronCol));
            LstPatronCol.Clear();

            #endregion

            #region BALLAST SB

            foreach (var t in TankDefMap.Values.Where(x => x.tankDesignType == LDCSConstants.BALLAST_STR && x.tankLocation == "SB").ToList())
            {
                Dictionary<string, string> dT = new Dictionary<string, string>();
                dT.Add(t.tankPosition, t.tankName);
                LstPatronCol.Add(dT);
            }

            LstPatronTank.Add(new List<Dictionary<string, string>>(LstPatronCol));
            LstPatronCol.Clear();

            #endregion

            #region BALLAST PS

            foreach (var t in TankDefMap.Values.Where(x => x.tankDesignType == LDCSConstants.BALLAST_STR && x.tankLocation == "PS").ToList())
            {
                Dictionary<string, string> dT = new Dictionary<string, string>();
                dT.Add(t.tankPosition, t.tankName);
                LstPatronCol.Add(dT);
            }
            LstPatronTank.Add(new List<Dictionary<string, string>>(LstPatronCol));
            LstPatronCol.Clear();

            #endregion

            #region SLOP

            // Slop tanks are the cargo tanks whose ids appear in SlopTanks, PS side first, then
            // SB. They are keyed by location rather than position and go only to the caller's
            // slopTankLst, which is appended to, never cleared.
            foreach (var t in TankDefMap.Values.Where(x => (x.tankDesignType == LDCSConstants.CARGO_STR && SlopTanks.Select(x2 => x2.tankID).Contains(x.tankID))
                                                                && x.tankLocation == "PS").ToList())
            {
                Dictionary<string, string> dT = new Dictionary<string, string>();
                dT.Add(t.tankLocation, t.tankName);
                LstPatronCol.Add(dT);
                slopTankLst.Add(dT);
            }

            foreach (var t in TankDefMap.Values.Where(x => (x.tankDesignType == LDCSConstants.CARGO_STR && SlopTanks.Select(x2 => x2.tankID).Contains(x.tankID))
                                                           && x.tankLocation == "SB").ToList())
            {
                Dictionary<string, string> dT = new Dictionary<string, string>();
                dT.Add(t.tankLocation, t.tankName);
                LstPatronCol.Add(dT);
                slopTankLst.Add(dT);
            }



            LstPatronCol.Clear();

            #endregion

            #region FP

            // FP ballast tanks, keyed by location, go only to the caller's fpTankLst. The returned
            // list does not include them.
            foreach (var t in TankDefMap.Values.Where(x => x.tankDesignType == LDCSConstants.BALLAST_STR && x.tankPosition == "FP").ToList())
            {
                Dictionary<string, string> dT = new Dictionary<string, string>();
                dT.Add(t.tankLocation, t.tankName);
                LstPatronCol.Add(dT);
                fpTankLst.Add(dT);
            }

            LstPatronCol.Clear();

            #endregion

            return LstPatronTank;
        }

        /// <summary>
        /// Groups the LNG tanks for pattern building. The first group holds every cargo tank keyed
        /// by position; ballast tanks are keyed by location. FP ballast tanks go only to the
        /// caller's fpTankLst.
        /// </summary>
        public List<List<Dictionary<string, string>>> DetermineBCTanksForPatron(List<Dictionary<string, string>> fpTankLst)
        {
            List<List<Dictionary<string, string>>> LstPatronTank = new List<List<Dictionary<string, string>>>();

            #region CARGO
            List<Dictionary<string, string>> LstPatronCol = new List<Dictionary<string, string>>();
            foreach (var t in TankDefMap.Values.Where(x => x.tankDesignType == LDCSConstants.CARGO_STR).ToList())
            {
                Dictionary<string, string> dT = new Dictionary<string, string>();
                dT.Add(t.tankPosition, t.tankName);
                LstPatronCol.Add(dT);
            }
            LstPatronTank.Add(new List<Dictionary<string, string>>(LstPatronCol));
            LstPatronCol.Clear();

            #endregion

            #region AFT

            // AFT ballast tanks are not added as a group of their own. LstPatronCol is not cleared
            // after them, so the next group holds AFT and then MID ballast tanks, and three groups
            // are returned in total.
            foreach (var t in TankDefMap.Values.Where(x => x.tankDesignType == LDCSConstants.BALLAST_STR && x.tankPosition == "AFT").ToList())
            {
                Dictionary<string, string> dT = new Dictionary<string, string>();
                dT.Add(t.tankLocation, t.tankName);
                LstPatronCol.Add(dT);
            }


            #endregion

            #region MID

            foreach (var t in TankDefMap.Values.Where(x => x.tankDesignType == LDCSConstants.BALLAST_STR && x.tankPosition == "MID").ToList())
            {
                Dictionary<string, string> dT = new Dictionary<string, string>();
                dT.Add(t.tankLocation, t.tankName);
                LstPatronCol.Add(dT);
            }

            LstPatronTank.Add(new List<Dictionary<string, string>>(LstPatronCol));
            LstPatronCol.Clear();

            #endregion

            #region FWD

            foreach (var t in TankDefMap.Values.Where(x => x.tankDesignType == LDCSConstants.BALLAST_STR && x.tankPosition == "FWD").ToList())
            {
                Dictionary<string, string> dT = new Dictionary<string, string>();
                dT.Add(t.tankLocation, t.tankName);
                LstPatronCol.Add(dT);
            }
            LstPatronTank.Add(new List<Dictionary<string, string>>(LstPatronCol));
            LstPatronCol.Clear();

            #endregion


            #region FP

            LstPatronCol.Clear();

            foreach (var t in TankDefMap.Values.Where(x => x.tankDesignType == LDCSConstants.BALLAST_STR && x.tankPosition == "FP").ToList())
            {
                Dictionary<string, string> dT = new Dictionary<string, string>();
                dT.Add(t.tankLocation, t.tankName);
                LstPatronCol.Add(dT);
                fpTankLst.Add(dT);
            }


            LstPatronCol.Clear();

            #endregion

            return LstPatronTank;

        }
        /// <summary>
        /// Rebuilds TankDefMap from scratch. Pressurised ship types go through DetermineInlineBHD,
        /// which also fills bhdInline; LNG goes through DetermineBCCargoBallast. Any other ship
        /// type leaves the map empty.
        /// </summary>
        public void DetermineTankDef()
        {
            TankDefMap.Clear();
            if (PFilter.rFilter.shipType == ModelEnum.ShipType.PRESSURISED)
            {
                DetermineInlineBHD();
            }
            else if (PFilter.rFilter.shipType == ModelEnum.ShipType.LNG)
            {
                DetermineBCCargoBallast();
            }
        }

        public void DetermineSymbolMap()
        {
            // FP takes the length between perpendiculars and AP takes the AE-to-AP distance from
            // the principal particulars.
            SymbolInputs.Set_B((float)model.MouldedBreadth.Value);
            SymbolInputs.Set_L((float)model.RuleLength.Value);
            SymbolInputs.Set_AP((float)model.AEToAPDist.Value);
            SymbolInputs.Set_FP((float)model.LengthBetweenPerpendiculars.Value);
            if (PFilter.rFilter.shipType == ModelEnum.ShipType.LNG)
            {
                // For LNG the density is read with .Value.Value, which throws
                // InvalidOperationException when it has no value. The pressurised branch below
                // checks HasValue first.
                SymbolInputs.Set_Tscarr((float)model.BulkCargoInterTankDensity.Value.Value);
                // MPFLAG is inverted relative to the choice: no multiport gives 1 and multiport
                // gives 0. It is set only for LNG.
                if (PFilter.oFilter.bcOptionalRuleFilter.Mp == ModelEnum.MPFLAG.NOMP)
                {
                    SymbolInputs.Set_MPFLAG(1);
                }
                else
                {
                    SymbolInputs.Set_MPFLAG(0);
                }
            }
            else if (PFilter.rFilter.shipType == ModelEnum.ShipType.PRESSURISED)
            {
                if (model.BulkCargoInterTankDensity.Value.HasValue)
                {
                    SymbolInputs.Set_Tscarr((float)model.BulkCargoInterTankDensity.Value.Value);
                }
            }


            SymbolInputs.Set_Tsc((float)model.ScantlingDraught.Value);
            SymbolInputs.Set_Tc((float)model.lcap.Value);
            SymbolInputs.Set_MCD((float)model.MaxDensity.Value);
            SymbolMap.Clear();
            SymbolMap.Add(LDCSConstants.BREADTH_SYM, SymbolInputs.Get_B());
            SymbolMap.Add(LDCSConstants.LENGTH_SYM, SymbolInputs.Get_L());
            // The CONST_TSC entry takes the Tscarr value set from the bulk cargo density above.
            SymbolMap.Add(LDCSConstants.CONST_TSC, SymbolInputs.Get_Tscarr());
            SymbolMap.Add(LDCSConstants.CONST_TBALHD, SymbolInputs.Get_CONST_TBALHD());
            SymbolMap.Add(LDCSConstants.CONST_TBALHM, SymbolInputs.Get_CONST_TBALHM());
            SymbolMap.Add(LDCSConstants.CONST_TBALE, SymbolInputs.Get_CONST_TBALE());
            SymbolMap.Add(LDCSConstants.CONST_TBAL, SymbolInputs.Get_CONST_TBAL());
            SymbolMap.Add(LDCSConstants.CONST_MCD, SymbolInputs.Get_MCD());
            // The per-hold symbols come from the fields filled by DetermineTankPosition. Where
            // that pass did not run, such as for pressurised ship types, they are all 0.
            SymbolMap.Add(LDCSConstants.MH1_SYM, MH1);
            SymbolMap.Add(LDCSConstants.MH2_SYM, MH2);
            SymbolMap.Add(LDCSConstants.MH3_SYM, MH3);
            SymbolMap.Add(LDCSConstants.MHD1_SYM, MHD1);
            SymbolMap.Add(LDCSConstants.MHD2_SYM, MHD2);
            SymbolMap.Add(LDCSConstants.MHD3_SYM, MHD3);
            SymbolMap.Add(LDCSConstants.NOMP_SYM, SymbolInputs.GetMPFLAG());
            SymbolMap.Add(LDCSConstants.VH1_SYM, VH1);
            SymbolMap.Add(LDCSConstants.VH2_SYM, VH2);
            SymbolMap.Add(LDCSConstants.VH3_SYM, VH3);
            SymbolMap.Add(LDCSConstants.H1_SYM, H1);
            SymbolMap.Add(LDCSConstants.H2_SYM, H2);
            SymbolMap.Add(LDCSConstants.H3_SYM, H3);
            SymbolMap.Add(LDCSConstants.VFULL1_SYM, VFULL1);
            SymbolMap.Add(LDCSConstants.VFULL2_SYM, VFULL2);
            SymbolMap.Add(LDCSConstants.VFULL3_SYM, VFULL3);
            SymbolMap.Add(LDCSConstants.MFULL1_SYM, MFULL1);
            SymbolMap.Add(LDCSConstants.MFULL2_SYM, MFULL2);
            SymbolMap.Add(LDCSConstants.MFULL3_SYM, MFULL3);
        }

        /// <summary>
        /// Checks the MBLK values the model type needs only for LNG; every other ship type returns
        /// true. HALF needs both aft values, HALF_SYMMETRY both forward values, and FULL,
        /// ONE_FOURTH and THREE_FOURTH all four.
        /// </summary>
        public bool IsMBLKValid(LoadCaseControlModel loadCaseModel)
        {
            bool retVal = true;
            List<Common.Base.NDataAttribute<double>> lstShipMod12 = new List<Common.Base.NDataAttribute<double>>
            {
            loadCaseModel.MblkA_AFT,
            loadCaseModel.MblkA_MID,
            };

            List<Common.Base.NDataAttribute<double>> lstShipMod3 = new List<Common.Base.NDataAttribute<double>>
            {
            loadCaseModel.MblkF_FWD,
            loadCaseModel.MblkF_MID,
            };
            List<Common.Base.NDataAttribute<double>> lstShipMod4 = new List<Common.Base.NDataAttribute<double>>(lstShipMod12.Union(lstShipMod3).ToList());
            Dictionary<Csrs.DataModelEntities.Model.ModelEnum.ModelType, List<Common.Base.NDataAttribute<double>>> dctData = new Dictionary<ModelEnum.ModelType, List<Common.Base.NDataAttribute<double>>>
            {
            {ModelEnum.ModelType.HALF,lstShipMod12 },
            {ModelEnum.ModelType.HALF_SYMMETRY,lstShipMod3 },
            {ModelEnum.ModelType.FULL,lstShipMod4 },
            {ModelEnum.ModelType.ONE_FOURTH,lstShipMod4 },
            {ModelEnum.ModelType.THREE_FOURTH,lstShipMod4 }
            };
            if (PFilter.rFilter.shipType == ModelEnum.ShipType.LNG)
            {
                // A value must be strictly positive, so the -1 "not chosen" value and 0 both fail.
                // A model type without an entry in dctData, such as MNULL, makes the lookup throw
                // KeyNotFoundException.
                retVal = dctData[PFilter.rFilter.modelType].All(blk => Convert.ToDouble(blk.Value) > 0);
            }
            return retVal;
        }

        /// <summary>
        /// An MBLK value of -1 or a missing attribute means "not chosen" and is sent as 0. The
        /// order inside each list is fixed: the 1-2 list holds FW, SW, empty, and the 4 list holds
        /// empty, TS, FS.
        /// </summary>
        /// <summary>
        /// Whether the load case control's loading-case input (its loading manual and MBLK values)
        /// differs from the one LDCS last ran with (PrevLdcsInput).
        /// </summary>
        public bool IsModified(LoadCaseControlModel loadCaseModel)
        {
            // Rebuilding LdcsInput also rewrites the optional rule filter in PFilter as a side
            // effect.
            DetermineLoadingCaseInput(loadCaseModel);
            LoadingCaseInput previous = loadCaseModel.PrevLdcsInput;
            // Modified when there is no previous manual, when the BC manual differs, when the MBLK
            // map sizes differ, or when any key is missing or its values differ in order. For
            // example, a previous BLF list of [5,3,0] against a current [5,4,0] fails
            // SequenceEqual and counts as modified.
            return previous.LoadingManual == null
                || LdcsInput.LoadingManual.bcLoadingManual != previous.LoadingManual.bcLoadingManual
                || LdcsInput.MBLKMap.Count != previous.MBLKMap.Count
                || LdcsInput.MBLKMap.Any(m => !previous.MBLKMap.ContainsKey(m.Key) || !previous.MBLKMap[m.Key].SequenceEqual(m.Value));
        }

        public void DetermineLoadingCaseInput(LoadCaseControlModel loadCaseModel)
        {
            // An analysis type not among the four leaves LdcsInput.Analysistype as it was.
            if (loadCaseModel.AnalysisType.Value == Csrs.Common.CommonEntities.Enumeration.LDCSAnalysisType.Hull)
            {
                LdcsInput.Analysistype = ModelEnum.AnalysisType.EXTERNLSHELL;
            }
            else if (loadCaseModel.AnalysisType.Value == Csrs.Common.CommonEntities.Enumeration.LDCSAnalysisType.EngineRoom)
            {
                LdcsInput.Analysistype = ModelEnum.AnalysisType.ENGINEROOM;
            }
            else if (loadCaseModel.AnalysisType.Value == Csrs.Common.CommonEntities.Enumeration.LDCSAnalysisType.BothHullAndEngineRoom)
            {
                LdcsInput.Analysistype = ModelEnum.AnalysisType.NOT_SET;
            }
            else if (loadCaseModel.AnalysisType.Value == Csrs.Common.CommonEntities.Enumeration.LDCSAnalysisType.Ignore)
            {
                LdcsInput.Analysistype = ModelEnum.AnalysisType.ANULL;
            }
            if (PFilter.rFilter.shipType == ModelEnum.ShipType.LNG)
            {
                float BHoldFWChoosen = 0;
                if (loadCaseModel.MblkF_FWD != null && loadCaseModel.MblkF_FWD.Value != -1)
                {
                    BHoldFWChoosen = (float)loadCaseModel.MblkF_FWD.Value;
                }
                float BHoldSWChoosen = 0;
                if (loadCaseModel.MblkF_MID != null && loadCaseModel.MblkF_MID.Value != -1)
                {
                    BHoldSWChoosen = (float)loadCaseModel.MblkF_MID.Value;
                }
                float BHoldEmpty3_12 = 0;
                float BHoldEmpty4 = 0;
                float BHoldTSChoosen = 0;
                if (loadCaseModel.MblkA_AFT != null && loadCaseModel.MblkA_AFT.Value != -1)
                {
                    BHoldTSChoosen = (float)loadCaseModel.MblkA_AFT.Value;
                }
                float BHoldFSChoosen = 0;
                if (loadCaseModel.MblkA_MID != null && loadCaseModel.MblkA_MID.Value != -1)
                {
                    BHoldFSChoosen = (float)loadCaseModel.MblkA_MID.Value;
                }


                // For example, MblkF_FWD 2, MblkF_MID -1, MblkA_AFT 3 and MblkA_MID 4 give BLF
                // [2,0,0] and BLA [0,3,4].
                List<float> ListMbl3_12 = new List<float>();
                List<float> ListMbl4 = new List<float>();
                ListMbl3_12.Add(BHoldFWChoosen);
                ListMbl3_12.Add(BHoldSWChoosen);
                ListMbl3_12.Add(BHoldEmpty3_12);
                ListMbl4.Add(BHoldEmpty4);
                ListMbl4.Add(BHoldTSChoosen);
                ListMbl4.Add(BHoldFSChoosen);
                // Cleared and refilled in place, because Add throws on an existing key. Any holder
                // of this map sees the new lists.
                LdcsInput.MBLKMap.Clear();
                LdcsInput.MBLKMap.Add(ModelEnum.BcLoadingManual.BLF, ListMbl3_12);
                LdcsInput.MBLKMap.Add(ModelEnum.BcLoadingManual.BLA, ListMbl4);

                // Every case writes the same manual to the filter and to LdcsInput. Mod1 becomes
                // BLF, USER_SELECT becomes BLA and None becomes NOTALLOW. An unlisted value leaves
                // both as they were.
                switch (loadCaseModel.BCManualLoading.Value)
                {
                    case Csrs.Common.CommonEntities.Enumeration.BCLoadingManual.Mod1:
                        {
                            PFilter.oFilter.bcOptionalRuleFilter.loadingManual = ModelEnum.BcLoadingManual.BLF;
                            LdcsInput.LoadingManual.bcLoadingManual = ModelEnum.BcLoadingManual.BLF;

                            break;
                        }
                    case Csrs.Common.CommonEntities.Enumeration.BCLoadingManual.BW_FS_WF_SW_TanSW_IBA:
                        {
                            PFilter.oFilter.bcOptionalRuleFilter.loadingManual = ModelEnum.BcLoadingManual.BW_FS_WF_SW_TanSW_IBA;
                            LdcsInput.LoadingManual.bcLoadingManual = ModelEnum.BcLoadingManual.BW_FS_WF_SW_TanSW_IBA;
                            break;
                        }
                    case Csrs.Common.CommonEntities.Enumeration.BCLoadingManual.BW_FS_IBA:
                        {
                            PFilter.oFilter.bcOptionalRuleFilter.loadingManual = ModelEnum.BcLoadingManual.BW_FS_IBA;
                            LdcsInput.LoadingManual.bcLoadingManual = ModelEnum.BcLoadingManual.BW_FS_IBA;
                            break;
                        }
                    case Csrs.Common.CommonEntities.Enumeration.BCLoadingManual.DOUBLE_BOTTOM:
                        {
                            PFilter.oFilter.bcOptionalRuleFilter.loadingManual = ModelEnum.BcLoadingManual.DOUBLE_BOTTOM;
                            LdcsInput.LoadingManual.bcLoadingManual = ModelEnum.BcLoadingManual.DOUBLE_BOTTOM;
                            break;
                        }
                    case Csrs.Common.CommonEntities.Enumeration.BCLoadingManual.USER_SELECT:
                        {
                            PFilter.oFilter.bcOptionalRuleFilter.loadingManual = ModelEnum.BcLoadingManual.BLA;
                            LdcsInput.LoadingManual.bcLoadingManual = ModelEnum.BcLoadingManual.BLA;
                            break;
                        }
                    case Csrs.Common.CommonEntities.Enumeration.BCLoadingManual.NO_BASIC_WTS_FS_WF_SW_TanSW_IBA:
                        {
                            PFilter.oFilter.bcOptionalRuleFilter.loadingManual = ModelEnum.BcLoadingManual.NO_BASIC_WTS_FS_WF_SW_TanSW_IBA;
                            LdcsInput.LoadingManual.bcLoadingManual = ModelEnum.BcLoadingManual.NO_BASIC_WTS_FS_WF_SW_TanSW_IBA;
                            break;
                        }
                    case Csrs.Common.CommonEntities.Enumeration.BCLoadingManual.I_SERIES:
                        {
                            PFilter.oFilter.bcOptionalRuleFilter.loadingManual = ModelEnum.BcLoadingManual.I_SERIES;
                            LdcsInput.LoadingManual.bcLoadingManual = ModelEnum.BcLoadingManual.I_SERIES;
                            break;
                        }
                    case Csrs.Common.CommonEntities.Enumeration.BCLoadingManual.None:
                        {
                            PFilter.oFilter.bcOptionalRuleFilter.loadingManual = ModelEnum.BcLoadingManual.NOTALLOW;
                            LdcsInput.LoadingManual.bcLoadingManual = ModelEnum.BcLoadingManual.NOTALLOW;
                            break;
                        }
                }
            }
            else if (PFilter.rFilter.shipType == ModelEnum.ShipType.PRESSURISED)
            {
                // The four basic OT manuals map straight across with no crosstie, as does any
                // unlisted value, which becomes NAOTLMD. The NO_RULE and RULE1 to RULE3 variants
                // set a BALLAST crosstie and fall back to NAOTLMD, CARGO_INERTED, BALLAST and
                // CARGO_INERTER_BALLAST respectively.
                switch (loadCaseModel.OTManualLoading.Value)
                {
                    case Csrs.Common.CommonEntities.Enumeration.OTLoadingManual.CARGO_INERTER:
                        {
                            PFilter.oFilter.otOptionalRuleFilter.loadingManual = ModelEnum.OtLoadingManual.CARGO_INERTED;
                            LdcsInput.LoadingManual.otLoadingManual = ModelEnum.OtLoadingManual.CARGO_INERTED;
                            LdcsInput.OtCrosstie = ModelEnum.OtCrosstie.NAOTCROSS;
                            PFilter.oFilter.otOptionalRuleFilter.crosstie = ModelEnum.OtCrosstie.NAOTCROSS;
                            break;
                        }
                    case Csrs.Common.CommonEntities.Enumeration.OTLoadingManual.BALLAST:
                        {
                            PFilter.oFilter.otOptionalRuleFilter.loadingManual = ModelEnum.OtLoadingManual.BALLAST;
                            LdcsInput.LoadingManual.otLoadingManual = ModelEnum.OtLoadingManual.BALLAST;
                            LdcsInput.OtCrosstie = ModelEnum.OtCrosstie.NAOTCROSS;
                            PFilter.oFilter.otOptionalRuleFilter.crosstie = ModelEnum.OtCrosstie.NAOTCROSS;
                            break;
                        }
                    case Csrs.Common.CommonEntities.Enumeration.OTLoadingManual.CARGO_INERTER_BALLAST:
                        {
                            PFilter.oFilter.otOptionalRuleFilter.loadingManual = ModelEnum.OtLoadingManual.CARGO_INERTER_BALLAST;
                            LdcsInput.LoadingManual.otLoadingManual = ModelEnum.OtLoadingManual.CARGO_INERTER_BALLAST;
                            LdcsInput.OtCrosstie = ModelEnum.OtCrosstie.NAOTCROSS;
                            PFilter.oFilter.otOptionalRuleFilter.crosstie = ModelEnum.OtCrosstie.NAOTCROSS;
                            break;
                        }
                    case Csrs.Common.CommonEntities.Enumeration.OTLoadingManual.NAOTLMD:
                        {
                            PFilter.oFilter.otOptionalRuleFilter.loadingManual = ModelEnum.OtLoadingManual.NAOTLMD;
                            LdcsInput.LoadingManual.otLoadingManual = ModelEnum.OtLoadingManual.NAOTLMD;
                            LdcsInput.OtCrosstie = ModelEnum.OtCrosstie.NAOTCROSS;
                            PFilter.oFilter.otOptionalRuleFilter.crosstie = ModelEnum.OtCrosstie.NAOTCROSS;
                            break;
                        }
                    case Csrs.Common.CommonEntities.Enumeration.OTLoadingManual.CARGO_INERTER_BALLAST_NO_RULE:
                        {
                            LdcsInput.OtCrosstie = ModelEnum.OtCrosstie.BALLAST;
                            PFilter.oFilter.otOptionalRuleFilter.crosstie = ModelEnum.OtCrosstie.BALLAST;
                            PFilter.oFilter.otOptionalRuleFilter.loadingManual = ModelEnum.OtLoadingManual.NAOTLMD;
                            LdcsInput.LoadingManual.otLoadingManual = ModelEnum.OtLoadingManual.NAOTLMD;
                            break;
                        }
                    case Csrs.Common.CommonEntities.Enumeration.OTLoadingManual.CARGO_INERTER_BALLAST_RULE2:
                        {
                            LdcsInput.OtCrosstie = ModelEnum.OtCrosstie.BALLAST;
                            PFilter.oFilter.otOptionalRuleFilter.crosstie = ModelEnum.OtCrosstie.BALLAST;
                            PFilter.oFilter.otOptionalRuleFilter.loadingManual = ModelEnum.OtLoadingManual.BALLAST;
                            LdcsInput.LoadingManual.otLoadingManual = ModelEnum.OtLoadingManual.BALLAST;
                            break;
                        }
                    case Csrs.Common.CommonEntities.Enumeration.OTLoadingManual.CARGO_INERTER_BALLAST_RULE3:
                        {
                            LdcsInput.OtCrosstie = ModelEnum.OtCrosstie.BALLAST;
                            PFilter.oFilter.otOptionalRuleFilter.crosstie = ModelEnum.OtCrosstie.BALLAST;
                            PFilter.oFilter.otOptionalRuleFilter.loadingManual = ModelEnum.OtLoadingManual.CARGO_INERTER_BALLAST;
                            LdcsInput.LoadingManual.otLoadingManual = ModelEnum.OtLoadingManual.CARGO_INERTER_BALLAST;
                            break;
                        }
                    case Csrs.Common.CommonEntities.Enumeration.OTLoadingManual.CARGO_INERTER_BALLAST_RULE1:
                        {
                            LdcsInput.OtCrosstie = ModelEnum.OtCrosstie.BALLAST;
                            PFilter.oFilter.otOptionalRuleFilter.crosstie = ModelEnum.OtCrosstie.BALLAST;
                            PFilter.oFilter.otOptionalRuleFilter.loadingManual = ModelEnum.OtLoadingManual.CARGO_INERTED;
                            LdcsInput.LoadingManual.otLoadingManual = ModelEnum.OtLoadingManual.CARGO_INERTED;
                            break;
                        }
                    default:
                        {
                            PFilter.oFilter.otOptionalRuleFilter.loadingManual = ModelEnum.OtLoadingManual.NAOTLMD;
                            LdcsInput.LoadingManual.otLoadingManual = ModelEnum.OtLoadingManual.NAOTLMD;
                            LdcsInput.OtCrosstie = ModelEnum.OtCrosstie.NAOTCROSS;
                            PFilter.oFilter.otOptionalRuleFilter.crosstie = ModelEnum.OtCrosstie.NAOTCROSS;
                            break;
                        }
                }
            }


        }
        /// <summary>The ship project's inputs from the open project: the derived filter, tanks and symbols, set up in LDCSshipProject.</summary>
        public void GetShipProjectInputProps()
        {
            // PrepareLDCSInputs must finish before the setup copies its results into
            // LDCSshipProject.
            PrepareLDCSInputs();
            SetupLDCSShipProject();
        }

        /// <summary>The loading case input of the load case control of the activated model (DetermineLoadingCaseInput).</summary>
        public void GetLoadingCaseInputProps()
        {
            // Uses the load case control model returned by LoadCaseControlModel.GetLDCSUIModel.
            GetLoadingCaseInputProps(LoadCaseControlModel.GetLDCSUIModel());
        }

        public void GetLoadingCaseInputProps(LoadCaseControlModel loadCaseModel)
        {
            DetermineLoadingCaseInput(loadCaseModel);
        }

        /// <summary>
        /// Copies ship type, filters and maps into LDCSshipProject. The two dictionaries are
        /// assigned, not copied, so later rebuilds here also appear in the project.
        /// </summary>
        public void SetupLDCSShipProject()
        {
            LDCSshipProject.Shiptype = PFilter.rFilter.shipType;
            LDCSshipProject.PFilter.rFilter = PFilter.rFilter;
            LDCSshipProject.PFilter.oFilter = PFilter.oFilter;
            LDCSshipProject.TankDefMap = TankDefMap;
            if (LDCSshipProject.Shiptype == ModelEnum.ShipType.LNG)
            {
                // The MBLK map is assigned only for LNG. DetermineLoadingCaseInput must have run
                // for it to hold the current values.
                LDCSshipProject.mblkMap = LdcsInput.MBLKMap;
            }
            LDCSshipProject.SymbolMap = SymbolMap;
        }


        /// <summary>The models whose load case data was collected for LDCS, by model id.</summary>
        public Dictionary<int, LoadCaseDataset> Datasets = new Dictionary<int, LoadCaseDataset>();

        /// <summary>Registers a model's collected load case data and takes the loading case input of its load case control (GetLoadingCaseInputProps).</summary>
        public void RegisterDataSet(LoadCaseDataset dataset)
        {
            // The indexer replaces an existing entry with the same model id instead of throwing.
            Datasets[dataset.ModelId] = dataset;
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // First throws if no load case control model has this model id. LdcsInput and
            // PFilter's optional rule filter then reflect the most recently registered model.
            GetLoadingCaseInputProps(root.LDCSModel.LoadCaseControlDataModels.First(m => m.ModelId.Value == dataset.ModelId));
        }

        /// <summary>Drops a model's load case data before it is collected again.</summary>
        public void RemoveDatasetWithID(int modelId)
        {
            // Remove returns false and does nothing when the id is not present.
            Datasets.Remove(modelId);
        }
    }
}
