using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common.Base;
using Newtonsoft.Json;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// A tank shape (a transverse section): its id, name, YZ points, the reference frame it is
    /// drawn at and the length of its x segment.
    /// </summary>
    [Serializable]
    public class ShapeDefinition : BaseItem
    {
        public int ID { get; set; }

        /// <summary>Other names of ID (the transverse section screen's).</summary>
        [JsonIgnore]
        public int ShapeID { get => ID; set => ID = value; }
        [JsonIgnore]
        public int ShapeId { get => ID; set => ID = value; }

        public DataAttribute<string> ShapeName { get; set; } = new DataAttribute<string>();

        /// <summary>The operator type (a tank's shape operation names its shape by it; 0 none).</summary>
        public int OperatorTypeIndex { get; set; }

        public double XSeg { get; set; }

        /// <summary>The shape's YZ points.</summary>
        public List<YZPoint> YZPointsCollection { get; set; }

        /// <summary>
        /// The YZ points of the section as the transverse section screen edits them (its grid, the
        /// points Patran sends, the wire drawn); ShapePoints, Coordinates and YZPointWireCollection
        /// are its other names.
        /// </summary>
        public ObservableCollection<YZPoint> YZPoints { get; set; } = new ObservableCollection<YZPoint>();
        [JsonIgnore]
        public ObservableCollection<YZPoint> ShapePoints => YZPoints;
        [JsonIgnore]
        public ObservableCollection<YZPoint> Coordinates => YZPoints;
        [JsonIgnore]
        public ObservableCollection<YZPoint> YZPointWireCollection => YZPoints;

        /// <summary>The selection among the points (the combined shell and shape points).</summary>
        [JsonIgnore]
        public PointSelection CombinedYZPoints { get; } = new PointSelection();

        /// <summary>The frame number the section is drawn at (XPositionRefFrameNo is its other name).</summary>
        public DataAttribute<int?> RefFrameNumber { get; set; } = new DataAttribute<int?>();
        [JsonIgnore]
        public int? XPositionRefFrameNo { get => RefFrameNumber.Value; set => RefFrameNumber.Value = value; }

        /// <summary>The version of the 2D view the points were drawn in.</summary>
        public int ViewportVersion { get; set; }

        /// <summary>A predefined shape takes no new points.</summary>
        public bool IsPredefined { get; set; }

        /// <summary>The cross-section area enclosed by the points (ComputeProperties).</summary>
        public double Area { get; set; }

        /// <summary>Closed once it has three points or more and its last point is its first.</summary>
        [JsonIgnore]
        public bool? IsClosed
        {
            get
            {
                var points = YZPoints.Where(p => p.Y.Value.HasValue && p.Z.Value.HasValue).ToList();
                return points.Count > 3 && points[0].Y.Value == points[points.Count - 1].Y.Value && points[0].Z.Value == points[points.Count - 1].Z.Value;
            }
        }

        /// <summary>
        /// Computes the cross-section area enclosed by the complete points (the shoelace formula).
        /// </summary>
        public void ComputeProperties()
        {
            var points = YZPoints.Where(p => p.Y.Value.HasValue && p.Z.Value.HasValue).ToList();
            double twiceArea = 0;
            for (int i = 0; i < points.Count; i++)
            {
                YZPoint a = points[i], b = points[(i + 1) % points.Count];
                twiceArea += a.Y.Value.Value * b.Z.Value.Value - b.Y.Value.Value * a.Z.Value.Value;
            }
            Area = Math.Abs(twiceArea) / 2;
        }

        /// <summary>Adds an empty point (the grid's entry row) at the end.</summary>
        public void AddYZPoint()
        {
            YZPoints.Add(new YZPoint { DefinitionNumber = ID });
        }

        public void ClearSelectedYZPoints()
        {
            CombinedYZPoints.SelectedIndex = null;
        }

        /// <summary>The selected index among points (null when none is).</summary>
        public class PointSelection
        {
            public int? SelectedIndex { get; set; }
        }
    }

    /// <summary>
    /// One YZ point of a tank shape; DefinitionNumber is the ID of the shape it belongs to.
    /// </summary>
    [Serializable]
    public class YZPoint : BaseItem
    {
        public int DefinitionNumber { get; set; }

        /// <summary>The point's number in its shape (from 1).</summary>
        public int PointNumber { get; set; }

        /// <summary>Its Y and Z (YCoordinate/ZCoordinate, YValue/ZValue and WireY/WireZ are other names).</summary>
        public DataAttribute<double?> Y { get; set; } = new DataAttribute<double?>();
        public DataAttribute<double?> Z { get; set; } = new DataAttribute<double?>();
        [JsonIgnore]
        public DataAttribute<double?> YCoordinate => Y;
        [JsonIgnore]
        public DataAttribute<double?> ZCoordinate => Z;
        [JsonIgnore]
        public double? YValue { get => Y.Value; set => Y.Value = value; }
        [JsonIgnore]
        public double? ZValue { get => Z.Value; set => Z.Value = value; }
        [JsonIgnore]
        public double? OldYValue => Y.PrevValue;
        [JsonIgnore]
        public double? OldZValue => Z.PrevValue;
        [JsonIgnore]
        public double? WireY { get => Y.Value; set => Y.Value = value; }
        [JsonIgnore]
        public double? WireZ { get => Z.Value; set => Z.Value = value; }

        /// <summary>The frame number the point lies at, and the version of the view it was drawn in.</summary>
        public int? XPositionRefFrameNo { get; set; }
        public int ViewportVersion { get; set; }
    }
}
