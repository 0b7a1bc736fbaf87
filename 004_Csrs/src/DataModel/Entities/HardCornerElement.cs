using Csrs.Common.Base;
using Csrs.Common.ValidationRules;
using System;
using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// A hard corner element joins up to three plates, numbered 1 to 3. Each plate keeps its own
    /// ending point, yield stress, area, average thickness, breadth, detail list and centroid, so
    /// every per-plate change must be made for all three in step.
    /// </summary>
    public class HardCornerElement : BaseItem
    {
        #region Member Variables

        private DataAttribute<string> m_stiffDisplayID;
        private DataAttribute<string> m_stiffID;

        /// <summary>
        /// This member variable is to represent the y coordinate of the cross section.
        /// Unit: m
        /// </summary>
        private NDataAttribute<Double> m_y;

        /// <summary>
        /// This member variable is to represent the z coordinate of the cross section.
        /// Unit: m
        /// </summary>
        private NDataAttribute<Double> m_z;

        /// <summary>
        /// This member variable is to represent the y coordinate of the ending of the cross section.
        /// Unit: m
        /// </summary>
        private NDataAttribute<Double> m_plate1EndingY;

        /// <summary>
        /// This member variable is to represent the z coordinate of the ending of the cross section.
        /// Unit: m
        /// </summary>
        private NDataAttribute<Double> m_plate1EndingZ;

        /// <summary>
        /// This member variable is to represent the yield stress of the cross section.
        /// Unit: N/mm2
        /// </summary>
        private NDataAttribute<double> m_yieldStress1;

        /// <summary>
        /// This member variable is to represent the area of the of the cross section considered.
        /// Unit: m2
        /// </summary>
        private NDataAttribute<double> m_area1;

        /// <summary>
        /// This member variable is to represent the average thickness of the cross section considered.
        /// </summary>
        private NDataAttribute<double> m_averageThickness;


        /// <summary>
        /// This member variable is to represent the y coordinate of the ending of the cross section.
        /// Unit: m
        /// </summary>
        private NDataAttribute<Double> m_plate2EndingY;

        /// <summary>
        /// This member variable is to represent the z coordinate of the ending of the cross section.
        /// Unit: m
        /// </summary>
        private NDataAttribute<Double> m_plate2EndingZ;

        /// <summary>
        /// This member variable is to represent the yield stress of the cross section.
        /// Unit: N/mm2
        /// </summary>
        private NDataAttribute<double> m_yieldStress2;

        /// <summary>
        /// This member variable is to represent the area of the of the cross section considered.
        /// Unit: m2
        /// </summary>
        private NDataAttribute<double> m_area2;

        /// <summary>
        /// This member variable is to represent the average thickness of the cross section considered.
        /// </summary>
        private NDataAttribute<double> m_averageThickness2;

        /// <summary>
        /// This member variable is to represent the y coordinate of the ending of the cross section.
        /// Unit: m
        /// </summary>
        private NDataAttribute<Double> m_plate3EndingY;

        /// <summary>
        /// This member variable is to represent the z coordinate of the ending of the cross section.
        /// Unit: m
        /// </summary>
        private NDataAttribute<Double> m_plate3EndingZ;

        /// <summary>
        /// This member variable is to represent the yield stress of the cross section.
        /// Unit: N/mm2
        /// </summary>
        private NDataAttribute<double> m_yieldStress3;

        /// <summary>
        /// This member variable is to represent the area of the of the cross section considered.
        /// Unit: m2
        /// </summary>
        private NDataAttribute<double> m_area3;

        /// <summary>
        /// This member variable is to represent the average thickness of the cross section considered.
        /// </summary>
        private NDataAttribute<double> m_averageThickness3;

        /// <summary>
        /// This member variable is to represent the rehA value calculated.
        /// Unit: mm2
        /// </summary>
        private NDataAttribute<double> m_reha;

        /// <summary>
        /// This member variable is to represent gamma ElastoStressStrain
        /// </summary>
        private Dictionary<double, double> m_elastoStressStrain;

        /// <summary>
        /// This member variable is to represent the diction with key values matching with the 
        /// post analysis curve and the corresponding plate infromation
        /// </summary>
        private Dictionary<string, List<double>> m_elementInfo;

        #endregion

        #region Member Variables

        /// <summary>
        /// This member variable is to represent the height of the plate formed due to RehA
        /// </summary>
        private DataAttribute<double> m_plate1Breadth;
        /// <summary>
        /// Plates 2 and 3 follow the same layout as plate 1. Their breadths are non-nullable
        /// attributes, unlike the nullable geometry values.
        /// </summary>
        private DataAttribute<double> m_plate2Breadth;
        private DataAttribute<double> m_plate3Breadth;

        /// <summary>
        ///  This member variable is to represent the details of the plates.
        /// </summary>
        private List<PlateDetails> m_plate1Details = new List<PlateDetails>();
        /// <summary>
        /// The detail lists start as empty lists, not null, so callers can add to them at once. A
        /// setter can still replace a list with null.
        /// </summary>
        private List<PlateDetails> m_plate2Details = new List<PlateDetails>();
        private List<PlateDetails> m_plate3Details = new List<PlateDetails>();

        /// <summary>
        /// Each centroid pair gives the Y and Z position for the plate with the same number.
        /// </summary>
        private NDataAttribute<double> m_centroidY1;
        private NDataAttribute<double> m_centroidZ1;

        private NDataAttribute<double> m_centroidY2;
        private NDataAttribute<double> m_centroidZ2;

        private NDataAttribute<double> m_centroidY3;
        private NDataAttribute<double> m_centroidZ3;
        /// <summary>
        /// The relative strain and critical stress are nullable, so they stay without a value until
        /// a calculation sets them.
        /// </summary>
        private NDataAttribute<double> m_relativeStrain;
        private NDataAttribute<double> m_criticalStress;

        #endregion
        #region Constructor

        /// <summary>
        ///     This function is Ctor to initialise member variables.
        /// </summary>
        public HardCornerElement()
        {
            m_stiffDisplayID = RegisterNewProperty<string>(nameof(StiffDisplayId),
                ValidateData);

            m_stiffID = RegisterNewProperty<string>(nameof(StiffId),
                ValidateData);

            // The geometry and material values use the nullable registration, so "not yet given"
            // is kept apart from zero. Breadths and IDs use the non-nullable form, so they always
            // hold a value.
            m_y = RegisterNewNullProperty<Double>(nameof(Y), ValidateData);

            m_z = RegisterNewNullProperty<Double>(nameof(Z), ValidateData);
            
            m_plate1EndingY = RegisterNewNullProperty<Double>(nameof(Plate1EndingY), ValidateData);
            m_plate1EndingZ = RegisterNewNullProperty<Double>(nameof(Plate1EndingZ), ValidateData);
            m_yieldStress1 = RegisterNewNullProperty<Double>(nameof(YieldStress1), ValidateData);
            m_area1 = RegisterNewNullProperty<Double>(nameof(Area1), ValidateData);
            // Plate 1's average thickness has no suffix, while plates 2 and 3 use the suffixes 2
            // and 3. Renaming the property also changes the registered name, because the name
            // comes from nameof.
            m_averageThickness = RegisterNewNullProperty<Double>(nameof(AverageThickness), ValidateData);
           
            m_plate2EndingY = RegisterNewNullProperty<Double>(nameof(Plate2EndingY), ValidateData);
            m_plate2EndingZ = RegisterNewNullProperty<Double>(nameof(Plate2EndingZ), ValidateData);
            m_yieldStress2 = RegisterNewNullProperty<Double>(nameof(YieldStress2), ValidateData);
            m_area2 = RegisterNewNullProperty<Double>(nameof(Area2), ValidateData);
            m_averageThickness2 = RegisterNewNullProperty<Double>(nameof(AverageThickness2), ValidateData);
          
            m_plate3EndingY = RegisterNewNullProperty<Double>(nameof(Plate3EndingY), ValidateData);
            m_plate3EndingZ = RegisterNewNullProperty<Double>(nameof(Plate3EndingZ), ValidateData);
            m_yieldStress3 = RegisterNewNullProperty<Double>(nameof(YieldStress3), ValidateData);
            m_area3 = RegisterNewNullProperty<Double>(nameof(Area3), ValidateData);
            m_averageThickness3 = RegisterNewNullProperty<Double>(nameof(AverageThickness3), ValidateData);
            
            // The RehA unit is stated as mm2, while the area properties state cm2 and the fields
            // state m2. Check which unit applies before combining these values.
            m_reha = RegisterNewNullProperty<Double>(nameof(RehA), ValidateData);
            // Both dictionaries start as null and are not registered attributes, so they are
            // filled from outside and must be checked for null before use.
            m_elastoStressStrain = null;
            m_elementInfo = null;
            
            m_plate1Breadth = RegisterNewProperty<double>(nameof(Plate1Breadth), ValidateData);
            m_plate2Breadth = RegisterNewProperty<double>(nameof(Plate2Breadth), ValidateData);
            m_plate3Breadth = RegisterNewProperty<double>(nameof(Plate3Breadth), ValidateData);


            m_centroidY1 = RegisterNewNullProperty<double>(nameof(CentroidY1), ValidateData);
            m_centroidZ1 = RegisterNewNullProperty<double>(nameof(CentroidZ1), ValidateData);


            m_centroidY2 = RegisterNewNullProperty<double>(nameof(CentroidY2), ValidateData);
            m_centroidZ2 = RegisterNewNullProperty<double>(nameof(CentroidZ2), ValidateData);


            m_centroidY3 = RegisterNewNullProperty<double>(nameof(CentroidY3), ValidateData);
            m_centroidZ3 = RegisterNewNullProperty<double>(nameof(CentroidZ3), ValidateData);
  
            m_relativeStrain = RegisterNewNullProperty<double>(nameof(RelativeStrain), ValidateData);
            m_criticalStress = RegisterNewNullProperty<double>(nameof(CriticalStress), ValidateData);
        }
        #endregion

        #region Methods

        #region Properties

        /// <summary>
        /// This property is to get or set the HardCorner DisplayID.
        /// </summary>
        public DataAttribute<string> StiffDisplayId
        {
            get { return m_stiffDisplayID; }
            set { m_stiffDisplayID = value; }
        }

        /// <summary>
        /// This property is to get or set the HardCorner ID.
        /// </summary>
        public DataAttribute<string> StiffId
        {
            get { return m_stiffID; }
            set { m_stiffID = value; }
        }

        /// <summary>
        /// This property is to get or set the m_y.
        /// Unit: m
        /// </summary>
        public NDataAttribute<Double> Y
        {
            get { return m_y; }
            set { m_y = value; }
        }

        /// <summary>
        /// This property is to get or set the m_z.
        /// Unit: m
        /// </summary>
        public NDataAttribute<Double> Z
        {
            get { return m_z; }
            set { m_z = value; }
        }

        /// <summary>
        /// This property get or set the endingY of the plate1.
        /// Unit: None
        /// </summary>
        public NDataAttribute<Double> Plate1EndingY
        {
            get { return m_plate1EndingY; }
            set { m_plate1EndingY = value; }
        }

        /// <summary>
        /// This property get or set the endingZ of the plate1.
        /// Unit: None
        /// </summary>
        public NDataAttribute<Double> Plate1EndingZ
        {
            get { return m_plate1EndingZ; }
            set { m_plate1EndingZ = value; }
        }

        /// <summary>
        /// This property is to get or set the yield stress for plate1
        /// Unit: N/mm2
        /// </summary>
        public NDataAttribute<double> YieldStress1
        {
            get { return m_yieldStress1; }
            set { m_yieldStress1 = value; }
        }

        /// <summary>
        /// This property is to get or set the area for plate1
        /// Unit: cm2
        /// </summary>
        public NDataAttribute<double> Area1
        {
            // The unit here (cm2) is not the same as on the backing field (m2). Callers must agree
            // on which unit they store.
            get { return m_area1; }
            set { m_area1 = value; }
        }

        /// <summary>
        /// This property is to get or set the average thickness for plate1
        /// Unit: mm
        /// </summary>
        public NDataAttribute<double> AverageThickness
        {
            get { return m_averageThickness; }
            set { m_averageThickness = value; }
        }


        /// <summary>
        /// This property get or set the endingY of the plate2.
        /// Unit: None
        /// </summary>
        public NDataAttribute<Double> Plate2EndingY
        {
            get { return m_plate2EndingY; }
            set { m_plate2EndingY = value; }
        }

        /// <summary>
        /// This property get or set the endingZ of the plate2.
        /// Unit: None
        /// </summary>
        public NDataAttribute<Double> Plate2EndingZ
        {
            get { return m_plate2EndingZ; }
            set { m_plate2EndingZ = value; }
        }

        /// <summary>
        /// This property is to get or set the yield stress for plate2
        /// Unit: N/mm2
        /// </summary>
        public NDataAttribute<double> YieldStress2
        {
            get { return m_yieldStress2; }
            set { m_yieldStress2 = value; }
        }

        /// <summary>
        /// This property is to get or set the area for plate2
        /// Unit: cm2
        /// </summary>
        public NDataAttribute<double> Area2
        {
            get { return m_area2; }
            set { m_area2 = value; }
        }

        /// <summary>
        /// This property is to get or set the average thickness for plate2
        /// Unit: mm
        /// </summary>
        public NDataAttribute<double> AverageThickness2
        {
            get { return m_averageThickness2; }
            set { m_averageThickness2 = value; }
        }

        /// <summary>
        /// This property get or set the endingY of the plate3.
        /// Unit: None
        /// </summary>
        public NDataAttribute<Double> Plate3EndingY
        {
            get { return m_plate3EndingY; }
            set { m_plate3EndingY = value; }
        }

        /// <summary>
        /// This property get or set the endingZ of the plate3.
        /// Unit: None
        /// </summary>
        public NDataAttribute<Double> Plate3EndingZ
        {
            get { return m_plate3EndingZ; }
            set { m_plate3EndingZ = value; }
        }

        /// <summary>
        /// This property is to get or set the yield stress for plate3
        /// Unit: N/mm2
        /// </summary>
        public NDataAttribute<double> YieldStress3
        {
            get { return m_yieldStress3; }
            set { m_yieldStress3 = value; }
        }

        /// <summary>
        /// This property is to get or set the area for plate3
        /// Unit: cm2
        /// </summary>
        public NDataAttribute<double> Area3
        {
            get { return m_area3; }
            set { m_area3 = value; }
        }

        /// <summary>
        /// This property is to get or set the average thickness for plate3
        /// Unit: mm
        /// </summary>
        public NDataAttribute<double> AverageThickness3
        {
            get { return m_averageThickness3; }
            set { m_averageThickness3 = value; }
        }

        /// <summary>
        /// This property is to get or set the y rehA.
        /// Unit: mm2
        /// </summary>
        public NDataAttribute<Double> RehA
        {
            get { return m_reha; }
            set { m_reha = value; }
        }

        /// <summary>
        /// This property is to get or set the gamma elastostress strain
        /// </summary>
        public Dictionary<double, double> ElastoStressStrain
        {
            // This maps one double to another. The key is presumably strain and the value stress,
            // but that should be confirmed before relying on it.
            get { return m_elastoStressStrain; }
            set { m_elastoStressStrain = value; }
        }

        /// <summary>
        /// This property is to get or set the elementtype key and the distance
        /// </summary>
        public Dictionary<string, List<double>> ElementInfo
        {
            // The keys are strings for element types, and each list holds the distances for that
            // key.
            get { return m_elementInfo; }
            set { m_elementInfo = value; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// This property is to get or set the Plate1Breadth.
        /// </summary>
        public DataAttribute<double> Plate1Breadth
        {
            get { return m_plate1Breadth; }
            set { m_plate1Breadth = value; }
        }

        /// <summary>
        /// This property is to get or set the Plate2Breadth.
        /// </summary>
        public DataAttribute<double> Plate2Breadth
        {
            get { return m_plate2Breadth; }
            set { m_plate2Breadth = value; }
        }

        /// <summary>
        /// This property is to get or set the Plate3Breadth.
        /// </summary>
        public DataAttribute<double> Plate3Breadth
        {
            get { return m_plate3Breadth; }
            set { m_plate3Breadth = value; }
        }

        /// <summary>
        /// Gets or sets the plate 1 details.
        /// </summary>
        /// <value>The plate 1 details.</value>
        public List<PlateDetails> Plate1Details
        {
            get { return m_plate1Details; }
            set { m_plate1Details = value; }
        }

        /// <summary>
        /// Gets or sets the plate 2 details.
        /// </summary>
        /// <value>The plate 2 details.</value>
        public List<PlateDetails> Plate2Details
        {
            get { return m_plate2Details; }
            set { m_plate2Details = value; }
        }

        /// <summary>
        /// Gets or sets the plate 3 details.
        /// </summary>
        /// <value>The plate 3 details.</value>
        public List<PlateDetails> Plate3Details
        {
            get { return m_plate3Details; }
            set { m_plate3Details = value; }
        }

        /// <summary>
        /// Gets or sets the centroid Y1.
        /// </summary>
        /// <value>The centroid Y1.</value>
        public NDataAttribute<double> CentroidY1
        {
            get { return m_centroidY1; }
            set { m_centroidY1 = value; }
        }

        /// <summary>
        /// Gets or sets the centroid Z1.
        /// </summary>
        /// <value>The centroid Z1.</value>
        public NDataAttribute<double> CentroidZ1
        {
            get { return m_centroidZ1; }
            set { m_centroidZ1 = value; }
        }

        /// <summary>
        /// Gets or sets the centroid Y2.
        /// </summary>
        /// <value>The centroid Y2.</value>
        public NDataAttribute<double> CentroidY2
        {
            get { return m_centroidY2; }
            set { m_centroidY2 = value; }
        }

        /// <summary>
        /// Gets or sets the centroid Z2.
        /// </summary>
        /// <value>The centroid Z2.</value>
        public NDataAttribute<double> CentroidZ2
        {
            get { return m_centroidZ2; }
            set { m_centroidZ2 = value; }
        }

        /// <summary>
        /// Gets or sets the centroid Y3.
        /// </summary>
        /// <value>The centroid Y3.</value>
        public NDataAttribute<double> CentroidY3
        {
            get { return m_centroidY3; }
            set { m_centroidY3 = value; }
        }

        /// <summary>
        /// Gets or sets the centroid Z3.
        /// </summary>
        /// <value>The centroid Z3.</value>
        public NDataAttribute<double> CentroidZ3
        {
            get { return m_centroidZ3; }
            set { m_centroidZ3 = value; }
        }

        /// <summary>
        /// This attribute holds the Relative strain.
        /// </summary>
        public NDataAttribute<double> RelativeStrain
        {
            get { return m_relativeStrain; }
            set { m_relativeStrain = value; }
        }

        /// <summary>
        /// This attribute holds the Critical stress.
        /// </summary>
        public NDataAttribute<double> CriticalStress
        {
            get { return m_criticalStress; }
            set { m_criticalStress = value; }
        }
        #endregion

        #endregion

        // The names the hull girder ultimate strength pieces (017) give a hard corner: its id (the
        // EPP ids joined by '/'), the corner point (node 4, "EPP1 start") and the far ends of its
        // plates 1 to 3 (nodes 1 to 3, "EPP0", "EPP1", "EPP2").
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<string> Name => StiffId;
        [Newtonsoft.Json.JsonIgnore] public string HardCornerId => StiffId.Value;
        [Newtonsoft.Json.JsonIgnore] public string SubStructure => StiffId.Value;
        [Newtonsoft.Json.JsonIgnore] public string connectedEPP { get => StiffId.Value; set => StiffId.Value = value; }
        public string elementID { get; set; }
        public DataAttribute<string> PanelOrder { get; set; } = new DataAttribute<string>();
        [Newtonsoft.Json.JsonIgnore] public Dictionary<string, List<double>> HardcornerMesh { get => ElementInfo; set => ElementInfo = value; }
        [Newtonsoft.Json.JsonIgnore] public Dictionary<string, List<double>> boundaryValues { get => ElementInfo; set => ElementInfo = value; }
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EPP0StartY => Plate1EndingY;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EPP0EndY => Plate1EndingZ;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EPP1Start_Y => Y;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EPP1Start_Z => Z;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EPP1StartY => Plate2EndingY;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EPP1EndY => Plate2EndingZ;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EPP2StartY => Plate3EndingY;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EPP2EndY => Plate3EndingZ;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EPPStiffenerY1 => Plate1EndingY;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EPPStiffenerZ1 => Plate1EndingZ;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EPP2StiffenerY1 => Plate2EndingY;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EPP2StiffenerZ1 => Plate2EndingZ;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EPP3StiffenerY1 => Plate3EndingY;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EPP3StiffenerZ1 => Plate3EndingZ;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> node1x { get => Plate1EndingY; set => Plate1EndingY.Value = value.Value; }
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> node1y { get => Plate1EndingZ; set => Plate1EndingZ.Value = value.Value; }
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> node2x { get => Plate2EndingY; set => Plate2EndingY.Value = value.Value; }
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> node2y { get => Plate2EndingZ; set => Plate2EndingZ.Value = value.Value; }
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> node3x { get => Plate3EndingY; set => Plate3EndingY.Value = value.Value; }
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> node3y { get => Plate3EndingZ; set => Plate3EndingZ.Value = value.Value; }
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> node4x { get => Y; set => Y.Value = value.Value; }
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> node4y { get => Z; set => Z.Value = value.Value; }
        // The names the ultimate strength's plate details (017 HullGirderUltimateStrength.ThicknessAndYield, .HardCornerPlateDetails) read a hard corner under: its
        // plates' points by "text-EPP id" (its element info), the plate details of plates 1 to 3 (by
        // axis: YZ = plate 1, Z = plate 2), and its plates' mean thicknesses and yield stresses.
        [Newtonsoft.Json.JsonIgnore] public Dictionary<string, List<double>> Plates => ElementInfo;
        [Newtonsoft.Json.JsonIgnore] public Dictionary<string, List<double>> PlateRegionPlates => ElementInfo;
        [Newtonsoft.Json.JsonIgnore] public string Axis1Axis2Location => StiffId.Value;
        [Newtonsoft.Json.JsonIgnore] public List<PlateDetails> PlateDetails1 => Plate1Details;
        [Newtonsoft.Json.JsonIgnore] public List<PlateDetails> PlateDetails2 => Plate2Details;
        [Newtonsoft.Json.JsonIgnore] public List<PlateDetails> PlateDetails3 => Plate3Details;
        [Newtonsoft.Json.JsonIgnore] public List<PlateDetails> AdditionalPlatesDetails { get => Plate3Details; set => Plate3Details = value; }
        [Newtonsoft.Json.JsonIgnore] public PlatesByAxis PlatesDetails => new PlatesByAxis(this);
        /// <summary>The corner's plates as segments: from the corner (Axis1Axis2 YZ end, Z end = plate 3's far end) and toward it (Axis2Axis1 YZ start = plate 1's far end, Z start = plate 2's far end).</summary>
        [Newtonsoft.Json.JsonIgnore] public Dictionary<string, Segment> Axis1Axis2PlatesDetails => new Dictionary<string, Segment>
        {
            ["YZ"] = new Segment(Y.Value, Z.Value, Y.Value, Z.Value),
            ["Z"] = new Segment(Y.Value, Z.Value, Plate3EndingY.Value, Plate3EndingZ.Value)
        };
        [Newtonsoft.Json.JsonIgnore] public Dictionary<string, Segment> Axis2Axis1PlatesDetails => new Dictionary<string, Segment>
        {
            ["YZ"] = new Segment(Plate1EndingY.Value, Plate1EndingZ.Value, Y.Value, Z.Value),
            ["Z"] = new Segment(Plate2EndingY.Value, Plate2EndingZ.Value, Y.Value, Z.Value)
        };
        [Newtonsoft.Json.JsonIgnore] public double t1 { get => Area2.Value; set => Area2.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double t2 { get => Area1.Value; set => Area1.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double t3 { get => Area3.Value; set => Area3.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double? Rehp1 { get => YieldStress1.Value; set => YieldStress1.Value = value ?? 0.0; }
        [Newtonsoft.Json.JsonIgnore] public double? Rehp2 { get => YieldStress2.Value; set => YieldStress2.Value = value ?? 0.0; }
        [Newtonsoft.Json.JsonIgnore] public double? Rehp3 { get => YieldStress3.Value; set => YieldStress3.Value = value ?? 0.0; }

        /// <summary>Plate 1 ("YZ") and plate 2 ("Z") details of a hard corner by axis key.</summary>
        public class PlatesByAxis
        {
            readonly HardCornerElement m_corner;
            public PlatesByAxis(HardCornerElement corner) { m_corner = corner; }
            public List<PlateDetails> this[string axis]
            {
                get => axis == "YZ" ? m_corner.Plate1Details : m_corner.Plate2Details;
                set { if (axis == "YZ") m_corner.Plate1Details = value; else m_corner.Plate2Details = value; }
            }
        }

        /// <summary>A straight plate segment between two section points (y, z).</summary>
        public class Segment
        {
            public Segment(double startY, double startZ, double endY, double endZ)
            {
                StartPoint = new SectionPoint { Y = startY, Z = startZ };
                EndPoint = new SectionPoint { Y = endY, Z = endZ };
            }
            public SectionPoint StartPoint { get; }
            public SectionPoint EndPoint { get; }
        }

        public class SectionPoint
        {
            public double Y { get; set; }
            public double Z { get; set; }
        }
        // The names the ultimate strength's curvature steps (017 HullGirderUltimateStrength.StressStrainCurves, .CurvatureLoop) read a hard corner under:
        // its stress-strain table and results, its plates' heights (mm; m as z*_cg) and y (on the
        // centre line when 0), its yield stress and id.
        [Newtonsoft.Json.JsonIgnore] public ElementCalcOutput CalcOutputData => new ElementCalcOutput(() => ElastoStressStrain, t => ElastoStressStrain = t, null, null, CriticalStress, RelativeStrain, null);
        [Newtonsoft.Json.JsonIgnore] public HardCornerData ElementData => new HardCornerData { CornerId = StiffId.Value, ShipsideMemberWebHeight = CentroidZ1.Value, PortsideMemberWebHeight = CentroidZ2.Value, BottomsideMemberWebHeight = CentroidZ3.Value };
        [Newtonsoft.Json.JsonIgnore] public ElementStrake CsrsStrakeData => new ElementStrake(RehA.Value);
        [Newtonsoft.Json.JsonIgnore] public ElementSequence hullGirderElements => new ElementSequence { seqID = StiffId.Value };
        [Newtonsoft.Json.JsonIgnore] public double z_top => Y.Value;
        [Newtonsoft.Json.JsonIgnore] public double z_btm => Plate1EndingY.Value;
        [Newtonsoft.Json.JsonIgnore] public double z2_top => Plate2EndingY.Value;
        [Newtonsoft.Json.JsonIgnore] public double z3_top => Plate3EndingY.Value;
        [Newtonsoft.Json.JsonIgnore] public double z1_cg => CentroidZ1.Value / 1000d;
        [Newtonsoft.Json.JsonIgnore] public double z2_cg => CentroidZ2.Value / 1000d;
        [Newtonsoft.Json.JsonIgnore] public double z3_cg => CentroidZ3.Value / 1000d;

        public class HardCornerData
        {
            public string CornerId { get; set; }
            public double ShipsideMemberWebHeight { get; set; }
            public double PortsideMemberWebHeight { get; set; }
            public double BottomsideMemberWebHeight { get; set; }
        }
    }
}
