using System;
using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The volume values of a tank, as the tank volume calculation fills them and its grid shows
    /// them: full volume, hatch coaming volume, centre of gravity, element count, face areas, and
    /// the volume, area and centroid of the shapes the tank is cut by.
    /// </summary>
    [Serializable]
    public class TankVolumeValues : BaseItem
    {
        /// <summary>
        /// The values are registered, so an edit notifies the row's owner under the names the tank
        /// volume grid's handler reads ("VFull", "VHC", "CogX", "CogY", "CogZ"); they are the
        /// calculation's (Default) until the user types one.
        /// </summary>
        public TankVolumeValues()
        {
            VFull = RegisterNewProperty<double?>("VFull", null, false, null, EnumInputType.Default);
            VHC = RegisterNewProperty<double?>("VHC", null, false, null, EnumInputType.Default);
            COGX = RegisterNewProperty<double?>("CogX", null, false, null, EnumInputType.Default);
            COGY = RegisterNewProperty<double?>("CogY", null, false, null, EnumInputType.Default);
            COGZ = RegisterNewProperty<double?>("CogZ", null, false, null, EnumInputType.Default);
            ElementsCount = RegisterNewProperty<int?>("ElementsCount", null, false, null, EnumInputType.Default);
            Area = RegisterNewProperty<double?>("Area", null, false, null, EnumInputType.Default);
            Area_X = RegisterNewProperty<double?>("Area_X", null, false, null, EnumInputType.Default);
            Area_Y = RegisterNewProperty<double?>("Area_Y", null, false, null, EnumInputType.Default);
            Area_Z = RegisterNewProperty<double?>("Area_Z", null, false, null, EnumInputType.Default);
            ComputedShapeVolume = RegisterNewProperty<double?>("ComputedShapeVolume", null, false, null, EnumInputType.Default);
            ComputedShapeArea = RegisterNewProperty<double?>("ComputedShapeArea", null, false, null, EnumInputType.Default);
            ComputedShapeCentroidCOGX = RegisterNewProperty<double?>("ComputedShapeCentroidCOGX", null, false, null, EnumInputType.Default);
            ComputedShapeCentroidCOGY = RegisterNewProperty<double?>("ComputedShapeCentroidCOGY", null, false, null, EnumInputType.Default);
            ComputedShapeCentroidCOGZ = RegisterNewProperty<double?>("ComputedShapeCentroidCOGZ", null, false, null, EnumInputType.Default);
        }

        public DataAttribute<double?> VFull { get; set; }
        public DataAttribute<double?> VHC { get; set; }
        public DataAttribute<double?> COGX { get; set; }
        public DataAttribute<double?> COGY { get; set; }
        public DataAttribute<double?> COGZ { get; set; }
        public DataAttribute<int?> ElementsCount { get; set; }
        public DataAttribute<double?> Area { get; set; }
        public DataAttribute<double?> Area_X { get; set; }
        public DataAttribute<double?> Area_Y { get; set; }
        public DataAttribute<double?> Area_Z { get; set; }
        public DataAttribute<double?> ComputedShapeVolume { get; set; }
        public DataAttribute<double?> ComputedShapeArea { get; set; }
        public DataAttribute<double?> ComputedShapeCentroidCOGX { get; set; }
        public DataAttribute<double?> ComputedShapeCentroidCOGY { get; set; }
        public DataAttribute<double?> ComputedShapeCentroidCOGZ { get; set; }

        /// <summary>The batch re-run's names: volume and centres of gravity (vertical, longitudinal, transverse), and what
        /// the tank detection gives besides: the free surface moment, the frames and positions of the tank's fore and aft
        /// ends, and its aft and forward x.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<double?> Volume => VFull;
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<double?> VCG => COGZ;
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<double?> LCG => COGX;
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<double?> TCG => COGY;
        public DataAttribute<double?> FSMoment { get; set; } = new DataAttribute<double?>();
        public DataAttribute<int?> ForeEndStartFrame { get; set; } = new DataAttribute<int?>();
        public DataAttribute<int?> ForeEndEndFrame { get; set; } = new DataAttribute<int?>();
        public DataAttribute<int?> AftEndStartFrame { get; set; } = new DataAttribute<int?>();
        public DataAttribute<int?> AftEndEndFrame { get; set; } = new DataAttribute<int?>();
        public DataAttribute<double?> FrameForeEnd1Pos { get; set; } = new DataAttribute<double?>();
        public DataAttribute<double?> FrameForeEnd2Pos { get; set; } = new DataAttribute<double?>();
        public DataAttribute<double?> FrameAftEnd1Pos { get; set; } = new DataAttribute<double?>();
        public DataAttribute<double?> FrameAftEnd2Pos { get; set; } = new DataAttribute<double?>();
        public DataAttribute<double?> XAFT { get; set; } = new DataAttribute<double?>();
        public DataAttribute<double?> XFOR { get; set; } = new DataAttribute<double?>();
    }

    /// <summary>
    /// A shape operation on a tank: the shape definitions it names (by operator type) and the
    /// shapes they resolve to.
    /// </summary>
    [Serializable]
    public class TankShapeAssociation
    {
        public ShapeDefinition AssociatedShapeOperation { get; set; }
        public ShapeDefinition AssociatedShapeOperation2 { get; set; }
        public ShapeDefinition FirstAssociatedShape { get; set; }
        public ShapeDefinition SecondAssociatedShape { get; set; }
        /// <summary>The shapes under the batch re-run's tank volume names.</summary>
        public ShapeDefinition ShapeDef => AssociatedShapeOperation;
        public ShapeDefinition SecondaryShapeDef => AssociatedShapeOperation2;
        public ShapeDefinition ShapeDefinition { get => FirstAssociatedShape; set => FirstAssociatedShape = value; }
        public ShapeDefinition SecondaryShapeDefinition { get => SecondAssociatedShape; set => SecondAssociatedShape = value; }
    }
}
