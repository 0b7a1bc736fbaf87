/*
 * Builds Eyeshot entities that annotate a stiffener cross-section lying in the YZ plane: linear
 * and radial size dimensions, centroid offset dimensions, centroid axis lines with labels, and a
 * centroid marker. ExtractDimension picks a per-profile routine by StiffenerProfileType and
 * returns a list of dimensions. Most routines find the profile's edges by the tag string in each
 * sub-curve's EntityData. The MSTF and PMA routines instead read a dictionary of named points and
 * cast probe lines against the outline to find where to dimension. SetDimension then rotates the
 * list about the X axis through a root point and adds it to the layer named DimensionLayer, while
 * ExtractCGDimension and ExtractProfileCG draw straight onto the layer named CGLayer.
 */
using Csrs.Common.CommonEntities.Enumeration;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.Modeler.ResourcesModule
{
    /// <summary>
    /// The class declares no fields, so every method works only from its arguments and the canvas
    /// it is handed, and one instance can serve any number of profiles in any order.
    /// </summary>
    public class StiffenerProfileDimension : IDimensionExtracter
    {
        public StiffenerProfileDimension() { }

        /// <summary>
        /// Draws up to two linear dimensions for the centroid offsets on CGLayer. One measures
        /// yCoord and is labelled "Xc"; the other measures zCoord and is labelled "Yc". Where each
        /// dimension line sits is a fraction of the profile's bounding-box top (BoxMax.Y), so
        /// placement scales with profile height. A zero offset skips its dimension, and
        /// ExtractProfileCG writes the zero into its axis labels instead.
        /// </summary>
        public void ExtractCGDimension(StiffenerProfileType stiffenerProType, double zCoord, double yCoord, double dimensionFontSize,
            CompositeCurve compCurve, SingleViewportLayout _resourcecanvas, int _indexlayer)
        {
            // The index passed in is overwritten with the index of the layer named CGLayer, so
            // whatever the caller passes, the dimensions land on that layer.
            _indexlayer = _resourcecanvas.Layers.IndexOf("CGLayer");
            double zCoord_MSTF = zCoord;
            double yCoord_MSTF = yCoord;

            //Cg Dimension text - Yc, Xc
            double basicLength;
            Line _cglineY;

            // This plane is only rotated in the MSTF branch; for other profiles the measured line
            // runs along Y, which already matches the unrotated YZ plane.
            Plane plane = Plane.YZ;
            // The test is an exact comparison with zero, so any non-zero offset, however tiny,
            // still produces an Xc dimension.
            if (yCoord_MSTF != 0)
            {
                basicLength = 0.2 * compCurve.BoxMax.Y;
                Line _cglineZ;

                if (stiffenerProType != StiffenerProfileType.MSTF)
                {
                    basicLength = 0.2 * compCurve.BoxMax.Y;
                    // For non-MSTF profiles the measured line runs along Y, from 0 to yCoord, and
                    // sits below the profile at Z = -0.2 * BoxMax.Y. For example, with BoxMax.Y =
                    // 200 and yCoord = 35, the line runs from (0, 0, -40) to (0, 35, -40).
                    _cglineZ = new Line(new Point3D(0, 0, -basicLength), new Point3D(0, yCoord_MSTF, -basicLength));
                }
                else
                {
                    // For MSTF the measured line runs along Z instead, at Y = -0.1 * BoxMax.Y. The
                    // plane is turned to follow it: the start-minus-end difference is (0, -yCoord)
                    // in (Y, Z), so for yCoord = 30, Atan2(-30, 0) gives -π/2, a quarter turn
                    // about the X axis.
                    basicLength = 0.1 * compCurve.BoxMax.Y;
                    _cglineZ = new Line(new Point3D(0, -basicLength, 0), new Point3D(0, -basicLength, yCoord_MSTF));
                    plane.Rotate(Math.Atan2(_cglineZ.StartPoint.Z - _cglineZ.EndPoint.Z,
                        _cglineZ.StartPoint.Y - _cglineZ.EndPoint.Y), Vector3D.AxisX, Point3D.Origin);
                }
                // The text anchor is the midpoint of the measured line, so the "Xc" text sits
                // centred on the dimension.
                Point3D textpoint_Z = (_cglineZ.StartPoint + _cglineZ.EndPoint) / 2.0;
                LinearDim Yc = new LinearDim(plane, _cglineZ.EndPoint, _cglineZ.StartPoint, textpoint_Z, dimensionFontSize);

                // byLayer means the dimension takes its colour from CGLayer, not from a value set
                // on the entity.
                Yc.ColorMethod = colorMethodType.byLayer;
                Yc.TextString = "Xc";
                _resourcecanvas.Entities.Add(Yc, _indexlayer);
            }

            Plane DimensionPlane = Plane.YZ;
            // As with the Xc dimension, an exact zero skips the Yc dimension.
            if (zCoord_MSTF != 0)
            {
                // The Yc line is placed in one of three ways. Ordinary profiles put it along Z at
                // Y = 0.9 * BoxMax.Y. MSTF puts it along Y at Z = 0.15 * BoxMax.Y. FLAT puts it
                // along Z at Y = 1.5 * BoxMax.Y.
                if (stiffenerProType != StiffenerProfileType.MSTF && stiffenerProType != StiffenerProfileType.FLAT)
                {
                    basicLength = 0.9 * compCurve.BoxMax.Y;
                    // This line runs along Z, so the Atan2 argument pair is (-zCoord, 0). That
                    // gives -π/2 for a positive zCoord and +π/2 for a negative one, turning the
                    // plane so its axis follows the line.
                    _cglineY = new Line(new Point3D(0, basicLength, 0), new Point3D(0, basicLength, zCoord_MSTF));
                    DimensionPlane.Rotate(Math.Atan2(_cglineY.StartPoint.Z - _cglineY.EndPoint.Z,
                        _cglineY.StartPoint.Y - _cglineY.EndPoint.Y), Vector3D.AxisX, Point3D.Origin);
                }
                else if (stiffenerProType == StiffenerProfileType.MSTF)
                {
                    basicLength = 0.15 * compCurve.BoxMax.Y;
                    // For MSTF the line runs along Y, so Atan2(0, -zCoord) gives π for a positive
                    // zCoord and subtracting π leaves the plane unrotated. A negative zCoord gives
                    // Atan2(0, positive) = 0, so the plane takes a half turn of -π.
                    _cglineY = new Line(new Point3D(0, 0, basicLength), new Point3D(0, zCoord_MSTF, basicLength));
                    DimensionPlane.Rotate(Math.Atan2(_cglineY.StartPoint.Z - _cglineY.EndPoint.Z,
                        _cglineY.StartPoint.Y - _cglineY.EndPoint.Y) - Math.PI, Vector3D.AxisX, Point3D.Origin);
                }
                else
                {
                    // FLAT uses the same construction as the first branch, but with the line
                    // pushed out to 1.5 times the box top.
                    basicLength = 1.5 * compCurve.BoxMax.Y;
                    _cglineY = new Line(new Point3D(0, basicLength, 0), new Point3D(0, basicLength, zCoord_MSTF));
                    DimensionPlane.Rotate(Math.Atan2(_cglineY.StartPoint.Z - _cglineY.EndPoint.Z,
                        _cglineY.StartPoint.Y - _cglineY.EndPoint.Y), Vector3D.AxisX, Point3D.Origin);
                }
                Point3D textpoint_Y = (_cglineY.StartPoint + _cglineY.EndPoint) / 2.0;

                // Unlike the Xc dimension, which passes end before start, this one passes start
                // before end.
                LinearDim Yc = new LinearDim(DimensionPlane, _cglineY.StartPoint, _cglineY.EndPoint, textpoint_Y, dimensionFontSize);
                Yc.TextString = "Yc";
                Yc.ColorMethod = colorMethodType.byLayer;
                _resourcecanvas.Entities.Add(Yc, _indexlayer);
            }
        }

        /// <summary>
        /// Draws the centroid reference geometry. It draws a Y' axis line and an X' axis line, each
        /// labelled at both ends, then a short line from the origin and a blue point marker at the
        /// origin. The line extents come from the profile's bounding box, widened by fractions that
        /// depend on angle and profile type. For MSTF the roles of Y and Z are swapped, so yCoord
        /// positions a line along Y and zCoord a line along Z.
        /// </summary>
        public void ExtractProfileCG(CompositeCurve comCurve, StiffenerProfileType stiffernerProType,
            double zCoord, double yCoord, SingleViewportLayout _resourcecanvas,
            int _indexlayer, float[] _dashdot, double dimensionFontSize, double angle)
        {
            // As in ExtractCGDimension, the caller's layer index is replaced by the index of
            // CGLayer.
            _indexlayer = _resourcecanvas.Layers.IndexOf("CGLayer");

            double zCoord_MSTF = zCoord;
            double yCoord_MSTF = yCoord;

            double dimFont = dimensionFontSize;
            double basicLength = 0d;
            double flipExtendMaxY = 0d;
            double flipExtendMinY = 0d;
            double ExtendMaxZ = 0d;
            double ExtendMinZ = 0d;

            // Angles from 91 to 270 inclusive take this branch, and an exact check means 90.5 or
            // 270.5 fall into the else branch. Both branches set ExtendMaxZ the same way. They
            // differ in the Y extents and in how far below the box ExtendMinZ reaches (0.45 versus
            // 0.30 of BoxMax.Y).
            if (angle >= 91 && angle <= 270)
            {
                // Worked numbers: with BoxMax.Y = 100, BoxMin.Y = -20, BoxMax.Z = 50 and BoxMin.Z
                // = -10, this gives ExtendMaxZ = 60, flipExtendMaxY = 103, flipExtendMinY = -23
                // and ExtendMinZ = -55. These fractions of BoxMin.Y widen the Y range only while
                // BoxMin.Y is negative; a positive BoxMin.Y narrows it.
                ExtendMaxZ = comCurve.BoxMax.Z + 0.1 * comCurve.BoxMax.Y;
                flipExtendMaxY = comCurve.BoxMax.Y - 0.15 * comCurve.BoxMin.Y;
                flipExtendMinY = comCurve.BoxMin.Y + 0.15 * comCurve.BoxMin.Y;
                ExtendMinZ = comCurve.BoxMin.Z - 0.45 * comCurve.BoxMax.Y;
            }
            else
            {
                ExtendMaxZ = comCurve.BoxMax.Z + 0.1 * comCurve.BoxMax.Y;
                // HOLB, Channel and AOTE extend each Y end by a tenth of BoxMin.Y. With the box
                // above, that gives 102 and -22.
                if (stiffernerProType == StiffenerProfileType.HOLB || stiffernerProType == StiffenerProfileType.Channel || stiffernerProType == StiffenerProfileType.AOTE)
                {
                    flipExtendMaxY = comCurve.BoxMax.Y - 0.1 * comCurve.BoxMin.Y;
                    flipExtendMinY = comCurve.BoxMin.Y + 0.1 * comCurve.BoxMin.Y;
                }
                else
                {
                    // Other types extend further: with the same box, flipExtendMaxY = 100 + 15 =
                    // 115 and flipExtendMinY = -20 - 30 = -50, while ExtendMinZ below becomes -10
                    // - 30 = -40.
                    flipExtendMaxY = comCurve.BoxMax.Y - 0.75 * comCurve.BoxMin.Y;
                    flipExtendMinY = comCurve.BoxMin.Y + 1.5 * comCurve.BoxMin.Y;
                }
                ExtendMinZ = comCurve.BoxMin.Z - 0.30 * comCurve.BoxMax.Y;
            }

            // The dash pattern is set on the layer, so it applies to every entity on CGLayer,
            // including the dimensions drawn by ExtractCGDimension.
            _resourcecanvas.Layers[_indexlayer].LineTypePattern = _dashdot;

            Line _YLine;
            // For ordinary profiles the Y' line is vertical at Y = yCoord and spans Z from
            // ExtendMinZ up to ExtendMaxZ.
            if (stiffernerProType != StiffenerProfileType.MSTF &&
                    stiffernerProType != StiffenerProfileType.HOLB &&
                    stiffernerProType != StiffenerProfileType.FLAT)
            {
                _YLine = new Line(new Point3D(0, yCoord_MSTF, ExtendMinZ), new Point3D(0, yCoord_MSTF, ExtendMaxZ));
                _resourcecanvas.Entities.Add(_YLine, _indexlayer);
            }
            else if (stiffernerProType == StiffenerProfileType.HOLB)
            {
                // HOLB scales the lower end by 1.1, which reaches 10% further down while
                // ExtendMinZ is negative; for example, -40 becomes -44.
                _YLine = new Line(new Point3D(0, yCoord_MSTF, ExtendMinZ + 0.1 * ExtendMinZ), new Point3D(0, yCoord_MSTF, ExtendMaxZ));
                _resourcecanvas.Entities.Add(_YLine, _indexlayer);
            }
            else if (stiffernerProType == StiffenerProfileType.FLAT)
            {
                // Only an angle of exactly 90 triples the lower end; with ExtendMinZ = -40 the
                // line starts at Z = -120.
                if (angle == 90)
                {
                    _YLine = new Line(new Point3D(0, yCoord_MSTF, 3 * ExtendMinZ), new Point3D(0, yCoord_MSTF, ExtendMaxZ));
                }
                else
                {
                    _YLine = new Line(new Point3D(0, yCoord_MSTF, ExtendMinZ), new Point3D(0, yCoord_MSTF, ExtendMaxZ));
                }
                _resourcecanvas.Entities.Add(_YLine, _indexlayer);
            }
            else
            {
                // For MSTF the Y' line instead runs along Y across the box, 10% of BoxMax.Y beyond
                // each side, at height Z = yCoord.
                _YLine = new Line(new Point3D(0, comCurve.BoxMin.Y - 0.1 * comCurve.BoxMax.Y, yCoord_MSTF), new Point3D(0, comCurve.BoxMax.Y + 0.1 * comCurve.BoxMax.Y, yCoord_MSTF));
                _resourcecanvas.Entities.Add(_YLine, _indexlayer);
            }
            // The labels are added without a layer index, unlike the axis lines, so they are not
            // placed on CGLayer explicitly and do not take its dash pattern through that layer.
            Text yLabel = new Text(Plane.YZ, _YLine.EndPoint, "Y'", dimFont);
            _resourcecanvas.Entities.Add(yLabel);
            Text yCoordLabel;
            // When yCoord is exactly zero, ExtractCGDimension draws no Xc dimension, so the start
            // label carries "Xc = 0" instead.
            if (yCoord_MSTF == 0)
            {
                yCoordLabel = new Text(Plane.YZ, _YLine.StartPoint, "Y'  Xc = 0", dimFont);
            }
            else
            {
                yCoordLabel = new Text(Plane.YZ, _YLine.StartPoint, "Y'", dimFont);
            }
            _resourcecanvas.Entities.Add(yCoordLabel);

            Line _XLine;
            // HOLB and FLAT get an X' line at Z = zCoord that reaches a fixed 20 units beyond each
            // computed Y extent. The label logic is duplicated in both branches.
            if (stiffernerProType == StiffenerProfileType.HOLB || stiffernerProType == StiffenerProfileType.FLAT)
            {
                _XLine = new Line(new Point3D(0, flipExtendMinY - 20, zCoord_MSTF), new Point3D(0, flipExtendMaxY + 20, zCoord_MSTF));
                _resourcecanvas.Entities.Add(_XLine, _indexlayer);
                Text xLabel1 = new Text(Plane.YZ, _XLine.StartPoint, "X'", dimFont);
                _resourcecanvas.Entities.Add(xLabel1);
                Text fLabel1;
                // When zCoord is exactly zero, ExtractCGDimension draws no Yc dimension, so the
                // end label reports it.
                if (zCoord_MSTF == 0)
                {
                    fLabel1 = new Text(Plane.YZ, _XLine.EndPoint, "X' Yc = 0", dimFont);
                }
                else
                {
                    fLabel1 = new Text(Plane.YZ, _XLine.EndPoint, "X'", dimFont);
                }
                _resourcecanvas.Entities.Add(fLabel1);
            }
            else
            {
                if (stiffernerProType != StiffenerProfileType.MSTF)
                {
                    // Other non-MSTF types span exactly the computed Y extents, with no extra
                    // margin.
                    _XLine = new Line(new Point3D(0, flipExtendMinY, zCoord_MSTF), new Point3D(0, flipExtendMaxY, zCoord_MSTF));
                    _resourcecanvas.Entities.Add(_XLine, _indexlayer);
                }
                else
                {
                    // For MSTF the X' line runs along Z at Y = zCoord, spanning 1.1 times the
                    // box's Z extremes. For example, BoxMin.Z = -10 and BoxMax.Z = 50 give -11 to
                    // 55.
                    _XLine = new Line(new Point3D(0, zCoord_MSTF, 1.1 * comCurve.BoxMin.Z), new Point3D(0, zCoord_MSTF, 1.1 * comCurve.BoxMax.Z));
                    _resourcecanvas.Entities.Add(_XLine, _indexlayer);
                }
                Text xLabel1 = new Text(Plane.YZ, _XLine.StartPoint, "X'", dimFont);
                _resourcecanvas.Entities.Add(xLabel1);
                Text fLabel1;
                if (zCoord_MSTF == 0.0)
                {
                    fLabel1 = new Text(Plane.YZ, _XLine.EndPoint, "X' Yc = 0", dimFont);
                }
                else
                {
                    fLabel1 = new Text(Plane.YZ, _XLine.EndPoint, "X'", dimFont);
                }
                _resourcecanvas.Entities.Add(fLabel1);
            }

            // The line from the origin runs along Z down to ExtendMinZ for most types; for MSTF it
            // runs along Y to -0.1 * BoxMax.Y, following the swapped axes.
            Line cgLine;
            if (stiffernerProType != StiffenerProfileType.MSTF)
            {
                cgLine = new Line(new Point3D(0, 0, 0), new Point3D(0, 0, ExtendMinZ));
            }
            else
            {
                cgLine = new Line(new Point3D(0, 0, 0), new Point3D(0, -0.1 * comCurve.BoxMax.Y, 0));
            }

            cgLine.ColorMethod = colorMethodType.byLayer;
            _resourcecanvas.Entities.Add(cgLine, _indexlayer);

            CsrsPoint newCGPoint;

            // The marker sits at the origin (a default Point3D). Like the labels, it is added
            // without a layer index.
            newCGPoint = new CsrsPoint(new Point3D(), 6);

            newCGPoint.ColorMethod = colorMethodType.byLayer;
            newCGPoint.Color = System.Drawing.Color.Blue;
            _resourcecanvas.Entities.Add(newCGPoint);

        }

        /// <summary>
        /// Rotates each prepared dimension about an axis parallel to X through _rootpoint, then
        /// adds it to the layer named DimensionLayer. The passed layer index is replaced by that
        /// layer's index. A null list adds nothing.
        /// </summary>
        public void SetDimension(List<Dimension> _dimensionList, SingleViewportLayout _resourcecanvas, int _indexlayer, Point3D _rootpoint, double _angle)
        {
            _indexlayer = _resourcecanvas.Layers.IndexOf("DimensionLayer");
            if (_dimensionList != null)
            {
                foreach (Dimension dim in _dimensionList)
                {
                    // The degree offset from 90 becomes radians. At _angle = 90 nothing turns; at
                    // 180 the turn is π/2; at 0 it is -π/2. Rotation happens on the entity before
                    // it is added, so calling this twice on the same list turns the dimensions
                    // twice.
                    dim.Rotate((_angle - 90) * Math.PI / 180, new Vector3D(1, 0, 0), _rootpoint);
                    _resourcecanvas.Entities.Add(dim, _indexlayer);
                }
            }
        }

        /// <summary>
        /// Dispatches on profile type. Angle, LProfile and MirroredLBulb share one routine, Channel
        /// uses the T-profile routine, and any type without a case returns an empty list.
        /// DimensionPoints is read only by the MSTF and PMA routines; the others find edges through
        /// the tags on compCurve.
        /// </summary>
        public List<Dimension> ExtractDimension(CompositeCurve compCurve, StiffenerProfileType stiffenerProType, double dimensionFontSize, Dictionary<string, object> DimensionPoints)
        {
            List<Dimension> _dimensionList = new List<Dimension>();

            switch (stiffenerProType)
            {
                case StiffenerProfileType.Angle:
                case StiffenerProfileType.LProfile:
                case StiffenerProfileType.MirroredLBulb:
                    {
                        _dimensionList = LProfileExtractDimension(compCurve, dimensionFontSize);
                    }
                    break;
                case StiffenerProfileType.HOLB:
                    {
                        _dimensionList = HOLBExtractDimension(compCurve, dimensionFontSize);
                    }
                    break;
                case StiffenerProfileType.Channel:
                    {
                        _dimensionList = TProfileExtractDimension(compCurve, dimensionFontSize);
                    }
                    break;
                case StiffenerProfileType.UTEE:
                    {
                        _dimensionList = UTEEExtractDimension(compCurve, dimensionFontSize);
                    }
                    break;
                case StiffenerProfileType.FLAT:
                    {
                        _dimensionList = FLATExtractDimension(compCurve, dimensionFontSize);
                    }
                    break;
                case StiffenerProfileType.NTEE:
                    {
                        _dimensionList = NTEEExtractDimension(compCurve, dimensionFontSize);
                    }
                    break;
                case StiffenerProfileType.AOTE:
                    {
                        _dimensionList = AOTEExtractDimension(compCurve, dimensionFontSize);
                    }
                    break;
                case StiffenerProfileType.AOFB:
                    {
                        _dimensionList = AOFBExtractDimension(compCurve, dimensionFontSize);
                    }
                    break;
                case StiffenerProfileType.MSTF:
                    {
                        _dimensionList = MSTFExtractDimension(compCurve, dimensionFontSize, DimensionPoints);
                    }
                    break;
                case StiffenerProfileType.PMA:
                    {
                        _dimensionList = PMAExtractDimension(compCurve, dimensionFontSize, DimensionPoints);
                    }
                    break;
            }
            return _dimensionList;
        }

        /// <summary>
        /// Dimensions an MSTF profile from named points rather than tagged curves. It needs the
        /// keys Angle, RootPoint, B_DW_E, B_TW_S and B_DW_S, and every value must be a Point3D.
        /// First come two fixed dimensions. Then, for each remaining point level with B_DW_E or
        /// B_TW_S in Y, it probes the outline and dimensions from that reference point to the hit.
        /// Each dimension is rotated by (angle - 90) degrees about RootPoint here, so a null
        /// DimensionPoints gives an empty list.
        /// </summary>
        private List<Dimension> MSTFExtractDimension(CompositeCurve compCurve, double dimensionFontSize, Dictionary<string, object> DimensionPoints)
        {
            List<Dimension> _dimensionList = new List<Dimension>();

            if (DimensionPoints != null)
            {
                Point3D _upperPoint = new Point3D();
                Point3D _lowerPoint = new Point3D();

                Dictionary<string, Point3D> dimAndPoint = new Dictionary<string, Point3D>();

                foreach (KeyValuePair<string, object> mstfRoot in DimensionPoints)
                {
                    // The cast throws if any value is not a Point3D, and a missing key below
                    // throws when it is looked up.
                    dimAndPoint.Add(mstfRoot.Key, (Point3D)mstfRoot.Value);
                }
                Point3D rootPoint_MSTF = dimAndPoint["Angle"];
                Point3D _rootPoint = dimAndPoint["RootPoint"];
                // The Angle entry is not a position: its X component carries the rotation angle in
                // degrees.
                double angle_MSTF = rootPoint_MSTF.X;

                _upperPoint = dimAndPoint["B_DW_E"];
                _lowerPoint = dimAndPoint["B_TW_S"];
                Point3D _upperPointTowardsDW = dimAndPoint["B_DW_S"];

                Point3D _dw_E = _upperPoint.Clone() as Point3D;
                Point3D _tw_S = _lowerPoint.Clone() as Point3D;
                Point3D _dw_S = _upperPointTowardsDW.Clone() as Point3D;

                Plane vDUPlane_MSTF = Plane.YZ;
                // This plane follows the direction from B_DW_E to B_DW_S. It is reused for every
                // per-point dimension below.
                vDUPlane_MSTF.Rotate(Math.Atan2(_upperPointTowardsDW.Z - _upperPoint.Z, _upperPointTowardsDW.Y - _upperPoint.Y),
                    Vector3D.AxisX, Point3D.Origin);

                Point3D textpoint_DistanceDW_MSTF = (_upperPoint + _upperPointTowardsDW) / 2.0;
                // The text is moved down in Y by a third of the Z gap between B_DW_E and B_DW_S; a
                // Z gap of 60 moves it by 20.
                textpoint_DistanceDW_MSTF.Y = textpoint_DistanceDW_MSTF.Y - Math.Abs(_upperPoint.Z - _upperPointTowardsDW.Z) / 3.0;

                LinearDim DistanceDW_MSTF = new LinearDim(vDUPlane_MSTF, _upperPoint, _upperPointTowardsDW,
                    textpoint_DistanceDW_MSTF, dimensionFontSize);

                // This dimension, the next one and the per-point dimensions below are rotated
                // by (angle - 90) about the root point.
                DistanceDW_MSTF.Rotate((angle_MSTF - 90) * Math.PI / 180, new Vector3D(1, 0, 0), _rootPoint);
                _dimensionList.Add(DistanceDW_MSTF);

                Plane vBDPlane_MSTF = Plane.YZ;

                // Subtracting π/2 makes this plane perpendicular to the B_DW_E to B_DW_S
                // direction.
                vBDPlane_MSTF.Rotate(Math.Atan2(_dw_S.Z - _dw_E.Z, _dw_S.Y - _dw_E.Y) - Math.PI / 2.0,
                    Vector3D.AxisX, Point3D.Origin);

                Point3D textDistanceBD_MST = (_tw_S + _dw_E) / 2.0;
                // The text is raised by a third of the Z gap. The extension points then add the
                // text point's whole Z to their own Z, not just that offset. For example, with
                // dw_E.Z = 0, dw_S.Z = 60 and tw_S.Z = 0, the text Z is 10, and both points move
                // to Z = 10.
                textDistanceBD_MST.Z = textDistanceBD_MST.Z + (Math.Abs(_dw_E.Z - _dw_S.Z) / 3.0);
                Point3D p1BD_MST = new Point3D(_dw_E.X, _dw_E.Y, _dw_E.Z + textDistanceBD_MST.Z);
                Point3D p2BD_MST = new Point3D(_tw_S.X, _tw_S.Y, _tw_S.Z + textDistanceBD_MST.Z);
                LinearDim DistanceBD_MST = new LinearDim(vBDPlane_MSTF, p1BD_MST, p2BD_MST, textDistanceBD_MST, dimensionFontSize);

                DistanceBD_MST.Rotate((angle_MSTF - 90) * Math.PI / 180, new Vector3D(1, 0, 0), _rootPoint);
                _dimensionList.Add(DistanceBD_MST);

                Dictionary<string, Point3D> listYCoords = new Dictionary<string, Point3D>();

                // listYCoords refers to the same dictionary as dimAndPoint, so the removals below
                // change dimAndPoint as well.
                listYCoords = dimAndPoint;

                listYCoords.Remove("B_DW_E");
                listYCoords.Remove("B_DW_S");
                listYCoords.Remove("Angle");       //Angle and RootPoint are not dimension points.
                listYCoords.Remove("RootPoint");   //Removing from the list to calculate web height dims.

                // The box diagonal serves as the probe length, so a probe starting anywhere in the
                // profile's box reaches past its far side.
                double entityDiagonal = compCurve.BoxSize.Diagonal;
                // The match on Y is exact, so only points whose Y equals B_DW_E's Y to the last
                // bit are dimensioned. B_TW_S is still in the dictionary here and joins this pass
                // if its Y matches.
                List<Point3D> pointsWithSameYCoord = listYCoords.Values.ToList().FindAll(p => p.Y == _upperPoint.Y);

                if (pointsWithSameYCoord != null)
                {
                    // Sorting by Z ascending fixes the order in which these dimensions are
                    // appended to the list.
                    List<Point3D> pointsOrderedByX = pointsWithSameYCoord.OrderBy(p => p.Z).ToList<Point3D>();
                    List<Point3D> dimPoints = new List<Point3D>();

                    foreach (var itratorPoint in pointsOrderedByX)
                    {
                        // A true flag casts the probe toward decreasing Y from each point.
                        Point3D _intersectionPoint = GetDimensioningIntersectionPointforMSTF(itratorPoint, true, entityDiagonal, compCurve);
                        dimPoints.Add(_intersectionPoint);
                    }
                    foreach (var iteratorPoint in dimPoints)
                    {
                        // This point only helps place the text. The dimension itself measures from
                        // B_DW_E to the probe hit, and its text is nudged down by an eighth of the
                        // reference Z gap.
                        Point3D _dimslinevertical_UPPER_MST = new Point3D(0, iteratorPoint.Y, _upperPoint.Z);
                        Point3D textpoint_DistanceFB_MST = (iteratorPoint + _dimslinevertical_UPPER_MST) / 2;
                        textpoint_DistanceFB_MST.Y = textpoint_DistanceFB_MST.Y - (Math.Abs(_upperPoint.Z - _upperPointTowardsDW.Z) / 8.0);
                        LinearDim Distance_B__MST = new LinearDim(vDUPlane_MSTF, _upperPoint, iteratorPoint,
                            textpoint_DistanceFB_MST, dimensionFontSize);

                        Distance_B__MST.Rotate((angle_MSTF - 90) * Math.PI / 180, new Vector3D(1, 0, 0), _rootPoint);
                        _dimensionList.Add(Distance_B__MST);
                    }
                }
                // B_TW_S is removed before the second pass so it is not dimensioned against
                // itself.
                listYCoords.Remove("B_TW_S");

                List<Point3D> pointsWithSameYCoorTW = listYCoords.Values.ToList().FindAll(p => p.Y == _lowerPoint.Y);

                if (pointsWithSameYCoorTW != null)
                {
                    List<Point3D> pointsOrderedByX = pointsWithSameYCoorTW.OrderBy(p => p.Z).ToList<Point3D>();
                    List<Point3D> dimPointsTW = new List<Point3D>();

                    foreach (var itratorPoint in pointsOrderedByX)
                    {
                        // A false flag casts the probe toward increasing Y, the opposite side from
                        // the first pass.
                        Point3D _intersectionPoint = GetDimensioningIntersectionPointforMSTF(itratorPoint, false, entityDiagonal, compCurve);
                        dimPointsTW.Add(_intersectionPoint);
                    }
                    foreach (var iteratorPoint in dimPointsTW)
                    {
                        Point3D p2DistanceFB_MST = new Point3D(0, iteratorPoint.Y, _lowerPoint.Z);
                        Point3D textpoint_DistanceFB_MST = (iteratorPoint + p2DistanceFB_MST) / 2;
                        // The text is nudged up in Y here, mirroring the downward nudge used for
                        // the upper set.
                        textpoint_DistanceFB_MST.Y = textpoint_DistanceFB_MST.Y + (Math.Abs(_upperPoint.Z - _upperPointTowardsDW.Z) / 8.0);
                        LinearDim Distance_B__MST = new LinearDim(vDUPlane_MSTF, _lowerPoint, iteratorPoint,
                            textpoint_DistanceFB_MST, dimensionFontSize);
                        Distance_B__MST.Rotate((angle_MSTF - 90) * Math.PI / 180, new Vector3D(1, 0, 0), _rootPoint);
                        _dimensionList.Add(Distance_B__MST);
                    }
                }
            }
            return _dimensionList;
        }

        /// <summary>
        /// Dimensions a PMA profile from named points. It needs B_DW_E, B_TW_S, B_DW_S, B_FB_S,
        /// B_FB_E, B_FL_S and B_FR_E, all as Point3D values. It adds five fixed dimensions and then
        /// per-point dimensions from B_DW_E and B_TW_S. The per-point pass uses Z for the matching
        /// and Y for the ordering, where the MSTF routine uses the reverse. Unlike MSTF, nothing
        /// here is rotated.
        /// </summary>
        private List<Dimension> PMAExtractDimension(CompositeCurve compCurve, double dimensionFontSize, Dictionary<string, object> DimensionPoints)
        {
            List<Dimension> _dimensionList = new List<Dimension>();

            if (DimensionPoints != null)
            {
                Point3D _upperPoint = new Point3D();
                Point3D _lowerPoint = new Point3D();
                Dictionary<string, Point3D> dimAndPoint = new Dictionary<string, Point3D>();

                foreach (KeyValuePair<string, object> mstfRoot in DimensionPoints)
                {
                    dimAndPoint.Add(mstfRoot.Key, (Point3D)mstfRoot.Value);
                }

                _upperPoint = dimAndPoint["B_DW_E"];
                _lowerPoint = dimAndPoint["B_TW_S"];

                Point3D _upperPointTowardsDW = dimAndPoint["B_DW_S"];
                Point3D _upperFLPoint = dimAndPoint["B_FB_S"];
                Point3D _lowerFLPoint = dimAndPoint["B_FB_E"];

                // _upperFRPoint holds B_FL_S, and _fr_S below is its clone; _fl_S is a clone of
                // B_FB_S.
                Point3D _upperFRPoint = dimAndPoint["B_FL_S"];
                Point3D _lowerFRPoint = dimAndPoint["B_FR_E"];

                Point3D _fl_S = _upperFLPoint.Clone() as Point3D;
                Point3D _fr_S = _upperFRPoint.Clone() as Point3D;

                Plane vDUPlane_MSTF = Plane.YZ;
                vDUPlane_MSTF.Rotate(Math.Atan2(_upperPointTowardsDW.Z - _upperPoint.Z,
                    _upperPointTowardsDW.Y - _upperPoint.Y), Vector3D.AxisX, Point3D.Origin);
                Point3D textpoint_DistanceDW_MSTF = (_upperPoint + _upperPointTowardsDW) / 2.0;

                textpoint_DistanceDW_MSTF.Z = textpoint_DistanceDW_MSTF.Z + (Math.Abs(_upperPoint.Y - _upperPointTowardsDW.Y) / 3.0);
                // This dimension measures from B_DW_E to B_FL_S. Its text sits near the midpoint
                // of B_DW_E and B_DW_S, raised in Z by a third of their Y gap.
                LinearDim DistanceDW_MSTF = new LinearDim(vDUPlane_MSTF, _upperPoint, _upperFRPoint,
                    textpoint_DistanceDW_MSTF, dimensionFontSize);
                _dimensionList.Add(DistanceDW_MSTF);

                Plane vDUPlane1_MSTF = Plane.YZ;
                // This plane follows the direction from B_DW_S to B_FL_S, matching the second
                // fixed dimension.
                vDUPlane1_MSTF.Rotate(Math.Atan2(_upperPointTowardsDW.Z - _fr_S.Z, _upperPointTowardsDW.Y - _fr_S.Y),
                    Vector3D.AxisX, Point3D.Origin);
                Point3D textpoint_DistanceDW1_MSTF = (_upperPointTowardsDW + _fr_S) / 2.0;
                textpoint_DistanceDW1_MSTF.Y = textpoint_DistanceDW1_MSTF.Y - Math.Abs(_upperPoint.Y - _upperPointTowardsDW.Y) / 8.0;
                LinearDim DistanceDW1_MSTF = new LinearDim(vDUPlane1_MSTF, _upperPointTowardsDW, _fr_S,
                    textpoint_DistanceDW1_MSTF, dimensionFontSize);
                _dimensionList.Add(DistanceDW1_MSTF);

                Plane vFlanged = Plane.YZ;

                vFlanged.Rotate(Math.Atan2(_upperFLPoint.Z - _lowerFLPoint.Z, _upperFLPoint.Y - _lowerFLPoint.Y),
                    Vector3D.AxisX, Point3D.Origin);

                Point3D textDistanceTF = (_upperFLPoint + _lowerFLPoint) / 2.0;
                // The flange dimension runs from B_FB_E to B_FB_S, with its text raised in Y by a
                // ninth of the B_DW_E to B_DW_S Y gap.
                textDistanceTF.Y = textDistanceTF.Y + Math.Abs(_upperPoint.Y - _upperPointTowardsDW.Y) / 9.0;

                LinearDim DistanceTF = new LinearDim(vFlanged, _lowerFLPoint, _upperFLPoint,
                    textDistanceTF, dimensionFontSize);

                _dimensionList.Add(DistanceTF);

                Point3D textpoint_DistanceTW = (_upperPoint + _lowerPoint) / 2.0;
                textpoint_DistanceTW.Y = textpoint_DistanceTW.Y + Math.Abs(_upperPoint.Y - _upperPointTowardsDW.Y) / 3.0;
                // Both extension points add the text point's whole Y to their own Y, the same
                // pattern as the MSTF BD dimension but along Y.
                Point3D p1TW_MST = new Point3D(_upperPoint.X, _upperPoint.Y + textpoint_DistanceTW.Y, _upperPoint.Z);
                Point3D p2TW_MST = new Point3D(_lowerPoint.X, _lowerPoint.Y + textpoint_DistanceTW.Y, _lowerPoint.Z);
                LinearDim DistanceTW_MST = new LinearDim(vFlanged, p1TW_MST, p2TW_MST,
                        textpoint_DistanceTW, dimensionFontSize);

                _dimensionList.Add(DistanceTW_MST);

                Plane vFR = Plane.YZ;

                // This plane follows the direction from B_FR_E to B_FB_S, the pair measured by the
                // last fixed dimension.
                vFR.Rotate(Math.Atan2(_fl_S.Z - _lowerFRPoint.Z, _fl_S.Y - _lowerFRPoint.Y),
                    Vector3D.AxisX, Point3D.Origin);

                Point3D textDistanceFR = (_fl_S + _lowerFRPoint) / 2.0;
                textDistanceFR.Z = textDistanceFR.Z - Math.Abs(_upperPoint.Y - _upperPointTowardsDW.Y) / 9.0;


                LinearDim DistanceFR = new LinearDim(vFR, _lowerFRPoint, _fl_S,
                    textDistanceFR, dimensionFontSize);

                _dimensionList.Add(DistanceFR);

                Dictionary<string, Point3D> listYCoords = new Dictionary<string, Point3D>();

                // As in the MSTF routine, this is the same dictionary, so the removals below also
                // change dimAndPoint.
                listYCoords = dimAndPoint;

                listYCoords.Remove("B_DW_E");
                listYCoords.Remove("B_DW_S");

                double entityDiagonal = compCurve.BoxSize.Diagonal;

                // An exact Z match with B_DW_E selects the points, and sorting by Y sets their
                // order in the list. Tagged points such as B_TW_S or B_FB_S join in if their Z
                // matches.
                List<Point3D> pointsWithSameYCoord = listYCoords.Values.ToList().FindAll(p => p.Z == _upperPoint.Z);

                if (pointsWithSameYCoord != null)
                {
                    List<Point3D> pointsOrderedByX = pointsWithSameYCoord.OrderBy(p => p.Y).ToList<Point3D>();
                    List<Point3D> dimPoints = new List<Point3D>();

                    foreach (var point in pointsOrderedByX)
                    {
                        Point3D _intersectionPoint = GetDimensioningIntersectionPointforPMA(point, true, entityDiagonal, compCurve);
                        // A probe that hits nothing yields null, and that point is left out rather
                        // than dimensioned.
                        if (_intersectionPoint != null)
                            dimPoints.Add(_intersectionPoint);
                    }
                    if (dimPoints.Count > 0)
                    {
                        foreach (var itratorPoint in dimPoints)
                        {
                            // This point is used only to place the text, which is raised in Z by
                            // an eighth of the reference Y gap. The measured span is B_DW_E to the
                            // hit.
                            Point3D p2DistanceFB_MST = new Point3D(0, _upperPoint.Y, itratorPoint.Z);
                            Point3D textpoint_DistanceFB_MST = (itratorPoint + p2DistanceFB_MST) / 2;
                            textpoint_DistanceFB_MST.Z = textpoint_DistanceFB_MST.Z + (Math.Abs(_upperPoint.Y - _upperPointTowardsDW.Y) / 8.0);
                            LinearDim Distance_B__MST = new LinearDim(vDUPlane_MSTF, _upperPoint, itratorPoint,
                                textpoint_DistanceFB_MST, dimensionFontSize);
                            _dimensionList.Add(Distance_B__MST);
                        }
                    }
                }

                listYCoords.Remove("B_TW_S");
                List<Point3D> pointsWithSameZCoordTW = listYCoords.Values.ToList().FindAll(p => p.Z == _lowerPoint.Z);

                if (pointsWithSameZCoordTW != null)
                {
                    List<Point3D> pointsOrderedByY = pointsWithSameZCoordTW.OrderBy(p => p.Y).ToList<Point3D>();
                    List<Point3D> dimPointsTW = new List<Point3D>();

                    foreach (var item in pointsOrderedByY)
                    {
                        // A false flag probes toward decreasing Z from each point level with
                        // B_TW_S.
                        Point3D _intersectionPointTW = GetDimensioningIntersectionPointforPMA(item, false, entityDiagonal, compCurve);
                        if (_intersectionPointTW != null)
                            dimPointsTW.Add(_intersectionPointTW);
                    }
                    if (dimPointsTW.Count > 0)
                    {
                        foreach (var itratorPointTW in dimPointsTW)
                        {
                            Point3D p2DistanceFB_MST = new Point3D(0, _lowerPoint.Y, itratorPointTW.Z);
                            Point3D textpoint_DistanceFB_MST = (itratorPointTW + p2DistanceFB_MST) / 2;
                            textpoint_DistanceFB_MST.Z = textpoint_DistanceFB_MST.Z - (Math.Abs(_upperPoint.Y - _upperPointTowardsDW.Y) / 8.0);
                            LinearDim Distance_B__MST = new LinearDim(vDUPlane_MSTF, _lowerPoint, itratorPointTW,
                                textpoint_DistanceFB_MST, dimensionFontSize);
                            _dimensionList.Add(Distance_B__MST);
                        }
                    }
                }
            }
            return _dimensionList;
        }

        /// <summary>
        /// Casts a straight probe of the given length along Z from origin, up when towardsTop is
        /// true and down otherwise. It collects every intersection with each sub-curve of the
        /// outline and returns one of them, or null when there is none. With towardsTop it keeps
        /// the smallest Z below the raw value length; otherwise it keeps the largest Z above
        /// -length. For an upward probe from Z = 10 with hits at 10 and 40, it returns the hit at
        /// 10, the one nearest the origin.
        /// </summary>
        private Point3D GetDimensioningIntersectionPointforPMA(Point3D origin, bool towardsTop, double length, CompositeCurve m_stiffener)
        {
            Point3D coneEndPoint = new Point3D();

            coneEndPoint.X = origin.X;
            coneEndPoint.Y = origin.Y;

            if (towardsTop)
            {
                coneEndPoint.Z = origin.Z + length;
            }
            else
            {
                coneEndPoint.Z = origin.Z - length;
            }
            Line coneUpperLine = new Line(origin, coneEndPoint);
            int upperZIndex = -1;
            int zIndex = -1;

            List<Point3D> intersectionPoints = new List<Point3D>();
            foreach (ICurve curve in m_stiffener.CurveList)
            {
                // Every sub-curve is tested against the probe separately, and one curve can
                // contribute several hits.
                Point3D[] iPoints = Curve.Intersection(curve, coneUpperLine);
                if (iPoints != null && iPoints.Count() > 0)
                {
                    intersectionPoints.AddRange(iPoints.ToList());
                }
            }
            if (intersectionPoints.Count() == 0)
                return null;
            else if (intersectionPoints.Count() >= 1)
            {
                // These bounds are the raw values length and -length, not offsets from origin.Z. A
                // hit counts for a side only if its Z is below length or above -length,
                // respectively.
                double maxUpperCoordinate = length;
                double maxLowerCoordinate = -length;
                for (int i = 0; i < intersectionPoints.Count(); i++)
                {
                    if (maxUpperCoordinate > intersectionPoints[i].Z)
                    {
                        maxUpperCoordinate = intersectionPoints[i].Z;
                        upperZIndex = i;
                    }
                    if (maxLowerCoordinate < intersectionPoints[i].Z)
                    {
                        maxLowerCoordinate = intersectionPoints[i].Z;
                        zIndex = i;
                    }
                }

                if (towardsTop)
                    return intersectionPoints[upperZIndex];
                else
                    return intersectionPoints[zIndex];
            }
            return null;
        }

        /// <summary>
        /// Works like the PMA probe but along Y. towardsTop sends the probe toward decreasing Y,
        /// and the result is the smallest Y among the hits, the one farthest along the probe.
        /// Otherwise the probe goes toward increasing Y, and the largest Y is returned. For
        /// example, from Y = 50 with length 300, a downward probe reaching Y = -250 with hits at 50
        /// and 12 returns the hit at 12.
        /// </summary>
        private Point3D GetDimensioningIntersectionPointforMSTF(Point3D origin, bool towardsTop, double length, CompositeCurve m_stiffener)
        {
            Point3D coneEndPoint = new Point3D();
            coneEndPoint.X = origin.X;
            coneEndPoint.Z = origin.Z;
            if (towardsTop)
            {
                coneEndPoint.Y = origin.Y - length;
            }
            else
            {
                coneEndPoint.Y = origin.Y + length;
            }
            Line coneUpperLine = new Line(origin, coneEndPoint);
            int upperYIndex = -1;
            int yIndex = -1;

            List<Point3D> intersectionPoints = new List<Point3D>();
            foreach (ICurve curve in m_stiffener.CurveList)
            {
                Point3D[] iPoints = Curve.Intersection(curve, coneUpperLine);
                if (iPoints != null && iPoints.Count() > 0)
                {
                    intersectionPoints.AddRange(iPoints.ToList());
                }
            }

            if (intersectionPoints.Count() == 0)
                return null;
            else if (intersectionPoints.Count() >= 1)
            {
                // As in the PMA version, the starting bounds are the raw values length and
                // -length, so only hits with Y below length, or above -length, can be chosen.
                double maxUpperCoordinate = length;
                double maxLowerCoordinate = -length;
                for (int i = 0; i < intersectionPoints.Count(); i++)
                {
                    if (maxUpperCoordinate > intersectionPoints[i].Y)
                    {
                        maxUpperCoordinate = intersectionPoints[i].Y;
                        upperYIndex = i;
                    }
                    if (maxLowerCoordinate < intersectionPoints[i].Y)
                    {
                        maxLowerCoordinate = intersectionPoints[i].Y;
                        yIndex = i;
                    }
                }
                if (towardsTop)
                    return intersectionPoints[upperYIndex];
                else
                    return intersectionPoints[yIndex];
            }
            return null;
        }

        /// <summary>
        /// Dimensions L-type profiles from sub-curves tagged dw1, dw2, fb1, fb2 and ft1, plus the
        /// optional arcs r1 and r2. SingleOrDefault throws if a tag appears on more than one curve,
        /// and reading a missing line's points throws. The linear dimensions are added in this
        /// order: depth, web thickness, flange thickness and flange width, followed by any radius
        /// dimensions.
        /// </summary>
        private List<Dimension> LProfileExtractDimension(CompositeCurve c, double dimensionFontSize)
        {
            List<Dimension> _dimensionList = new List<Dimension>();

            Line dw1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "dw1") as Line;
            Line dw2 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "dw2") as Line;
            Line fb1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "fb1") as Line;
            Line fb2 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "fb2") as Line;
            Line ft1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "ft1") as Line;
            Plane plane1 = Plane.YZ;
            // This plane follows fb1's direction and is shared by the first two dimensions.
            plane1.Rotate(Math.Atan2(fb1.StartPoint.Z - fb1.EndPoint.Z, fb1.StartPoint.Y - fb1.EndPoint.Y),
                Vector3D.AxisX, Point3D.Origin);

            Point3D dwHeightSPoint = (dw1.EndPoint + dw2.StartPoint) / 2.0;
            // The text is raised by a third of dw1's Z span. Both extension points then add the
            // text point's whole Z, so they sit at their own Z plus the text height.
            dwHeightSPoint.Z = dwHeightSPoint.Z + Math.Abs((dw1.StartPoint.Z - dw1.EndPoint.Z)) / 3.0;
            Point3D p1DW = new Point3D(dw1.EndPoint.X, dw1.EndPoint.Y, dw1.EndPoint.Z + dwHeightSPoint.Z);
            Point3D p2DW = new Point3D(dw2.StartPoint.X, dw2.StartPoint.Y, dw2.StartPoint.Z + dwHeightSPoint.Z);

            LinearDim DistanceDW = new LinearDim(plane1, p1DW, p2DW, dwHeightSPoint, dimensionFontSize);
            _dimensionList.Add(DistanceDW);

            Point3D fbTWDimPointf = (fb1.StartPoint + fb2.EndPoint) / 2.0;
            // This one measures between fb1's start and fb2's end, with its text raised by a ninth
            // of dw1's Z span.
            fbTWDimPointf.Z = fbTWDimPointf.Z + Math.Abs(dw1.StartPoint.Z - dw1.EndPoint.Z) / 9.0;
            LinearDim DistanceTW = new LinearDim(plane1, fb1.StartPoint, fb2.EndPoint,
                fbTWDimPointf, dimensionFontSize);
            _dimensionList.Add(DistanceTW);

            Plane plane2 = Plane.YZ;
            plane2.Rotate(Math.Atan2(dw1.StartPoint.Z - dw1.EndPoint.Z, dw1.StartPoint.Y - dw1.EndPoint.Y),
                Vector3D.AxisX, Point3D.Origin);
            Point3D fbTFDimPointf = (fb1.StartPoint + ft1.EndPoint) / 2.0;
            // The text Y is set from fb1's start, less a ninth of dw1's Z span. Then both
            // midpoints are moved to that Y, so the dimension measures only their Z separation
            // along plane2.
            fbTFDimPointf.Y = fb1.StartPoint.Y - Math.Abs(dw1.StartPoint.Z - dw1.EndPoint.Z) / 9.0;
            Point3D fb1MidPointf = new Point3D(fb1.MidPoint.X, fbTFDimPointf.Y, fb1.MidPoint.Z);
            Point3D ft1MidPointf = new Point3D(ft1.MidPoint.X, fbTFDimPointf.Y, ft1.MidPoint.Z);

            LinearDim DistanceTF = new LinearDim(plane2, fb1MidPointf, ft1MidPointf,
                fbTFDimPointf, dimensionFontSize);
            _dimensionList.Add(DistanceTF);


            Point3D fbWDimPointf = (dw1.StartPoint + dw1.EndPoint) / 2.0;
            fbWDimPointf.Y = fbWDimPointf.Y - Math.Abs(dw1.StartPoint.Z - dw1.EndPoint.Z) / 5.0;
            LinearDim DistanceFB = new LinearDim(plane2, dw1.StartPoint, dw1.EndPoint,
                fbWDimPointf, dimensionFontSize);
            _dimensionList.Add(DistanceFB);

            Arc r1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "r1") as Arc;
            Arc r2 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "r2") as Arc;

            if (r1 != null)
            {
                // Reverse swaps the arc's start and end on the arc inside c itself, so the profile
                // curve keeps the reversed direction after this call.
                r1.Reverse();
                RadialDim radiusR1 = new RadialDim(r1, r1.MidPoint, dimensionFontSize);
                radiusR1.CenterMarkSize = 0.00;
                radiusR1.TextPrefix = "r1=";
                Point3D midPointR1 = new Point3D((r1.StartPoint.X + r1.EndPoint.X) / 2,
                                                 (r1.StartPoint.Y + r1.EndPoint.Y) / 2,
                                                 (r1.StartPoint.Z + r1.EndPoint.Z) / 2);
                Vector3D vectorR1 = new Vector3D(r1.MidPoint, midPointR1);
                // The dimension is given a half turn about the axis from the arc's midpoint to its
                // chord midpoint, passing through the chord midpoint.
                radiusR1.TransformBy(new Rotation(Math.PI, vectorR1, midPointR1));
                _dimensionList.Add(radiusR1);
            }
            if (r2 != null)
            {
                RadialDim textRadius = new RadialDim(r2, r2.MidPoint, dimensionFontSize);
                // A half turn defined by r2's end and start points is applied to the dimension's
                // insertion point. Then the whole dimension gets the same chord-axis half turn
                // used for r1.
                textRadius.InsertionPoint.TransformBy(new Rotation(Math.PI, r2.EndPoint, r2.StartPoint));
                textRadius.CenterMarkSize = 0.00;
                Point3D midPointR2 = new Point3D((r2.StartPoint.X + r2.EndPoint.X) / 2,
                                                  (r2.StartPoint.Y + r2.EndPoint.Y) / 2,
                                                  (r2.StartPoint.Z + r2.EndPoint.Z) / 2);
                Vector3D vectorR2 = new Vector3D(r2.MidPoint, midPointR2);
                textRadius.TransformBy(new Rotation(Math.PI, vectorR2, midPointR2));
                textRadius.TextPrefix = "r2=";
                _dimensionList.Add(textRadius);
            }
            return _dimensionList;
        }

        /// <summary>
        /// Dimensions HOLB profiles, and is reused by UTEE. It requires the tags dw1, dw2, fb1 and
        /// fb2; the arcs r1, r2 and r3 are optional and change which segments are measured. Every
        /// text offset here scales with the Z gap between fb2's start and dw1's end, not with dw1's
        /// own span.
        /// </summary>
        private List<Dimension> HOLBExtractDimension(CompositeCurve c, double dimensionFontSize)
        {
            List<Dimension> _dimensionList = new List<Dimension>();

            Line dw1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "dw1") as Line;
            Line dw2 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "dw2") as Line;
            Line fb1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "fb1") as Line;
            Line fb2 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "fb2") as Line;
            Arc r1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "r1") as Arc;
            Arc r2 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "r2") as Arc;
            Arc r3 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "r3") as Arc;

            Plane plane1 = Plane.YZ;
            plane1.Rotate(Math.Atan2(fb1.StartPoint.Z - fb1.EndPoint.Z, fb1.StartPoint.Y - fb1.EndPoint.Y),
                Vector3D.AxisX, Point3D.Origin);

            Point3D dwHeightSPoint = (dw1.EndPoint + dw2.StartPoint) / 2.0;
            // The text is raised by a third of the fb2-start to dw1-end Z gap. The extension
            // points add the text point's whole Z.
            dwHeightSPoint.Z = dwHeightSPoint.Z + Math.Abs((fb2.StartPoint.Z - dw1.EndPoint.Z)) / 3.0;
            Point3D p1DW = new Point3D(dw1.EndPoint.X, dw1.EndPoint.Y, dw1.EndPoint.Z + dwHeightSPoint.Z);
            Point3D p2DW = new Point3D(dw2.StartPoint.X, dw2.StartPoint.Y, dw2.StartPoint.Z + dwHeightSPoint.Z);

            LinearDim DistanceDW = new LinearDim(plane1, p1DW, p2DW, dwHeightSPoint, dimensionFontSize);
            _dimensionList.Add(DistanceDW);

            if (r1 != null)
            {
                double r1Radius = r1.Radius;
                // With r1 present, the dimension spans from fb1's end to r1's midpoint. Its
                // displayed text is then overridden below.
                Point3D dwR1DimPoint = (fb1.EndPoint + r1.MidPoint) / 2.0;
                dwR1DimPoint.Z = dwR1DimPoint.Z + Math.Abs((fb2.StartPoint.Z - dw1.EndPoint.Z)) / 9.0;
                LinearDim DistanceR1DW = new LinearDim(plane1, fb1.EndPoint, r1.MidPoint,
                    dwR1DimPoint, dimensionFontSize);

                _dimensionList.Add(DistanceR1DW);

                // The override shows fb1's length plus r1's radius, in the current culture's
                // number format. For example, a length of 8 and a radius of 2 show "10".
                r1Radius = fb1.StartPoint.DistanceTo(fb1.EndPoint) + r1Radius;
                DistanceR1DW.TextOverride = r1Radius.ToString();
            }
            else
            {
                // Without r1, the dimension measures fb1 alone, with its text raised by the same
                // ninth.
                Point3D dwR1DimPoint = (fb1.EndPoint + fb1.StartPoint) / 2.0;
                dwR1DimPoint.Z = dwR1DimPoint.Z + Math.Abs((fb2.StartPoint.Z - dw1.EndPoint.Z)) / 9.0;
                LinearDim DistanceR1DW = new LinearDim(plane1, fb1.EndPoint, fb1.StartPoint,
                    dwR1DimPoint, dimensionFontSize);

                _dimensionList.Add(DistanceR1DW);
            }

            Plane planeFB = Plane.YZ;
            planeFB.Rotate(Math.Atan2(dw1.StartPoint.Z - dw1.EndPoint.Z, dw1.StartPoint.Y - dw1.EndPoint.Y),
                Vector3D.AxisX, Point3D.Origin);

            // Both branches measure from fb2's start to dw1's end. Only the text anchor differs:
            // near r3's midpoint when r3 exists, otherwise near fb2's end.
            if (r3 != null)
            {
                Point3D fbWDimPoint = (r3.MidPoint + dw1.EndPoint) / 2.0;
                fbWDimPoint.Y = fbWDimPoint.Y - Math.Abs(fb2.StartPoint.Z - dw1.EndPoint.Z) / 5.0;
                LinearDim DistanceFBR = new LinearDim(planeFB, fb2.StartPoint, dw1.EndPoint,
                    fbWDimPoint, dimensionFontSize);
                _dimensionList.Add(DistanceFBR);
            }
            else
            {
                Point3D fbWDimPoint = (fb2.EndPoint + dw1.EndPoint) / 2.0;
                // Here the text Y is set outright to minus a fifth of the gap, rather than offset
                // from the midpoint's Y as in the r3 branch.
                fbWDimPoint.Y = -Math.Abs(fb2.StartPoint.Z - dw1.EndPoint.Z) / 5.0;
                LinearDim DistanceFBR = new LinearDim(planeFB, fb2.StartPoint, dw1.EndPoint,
                    fbWDimPoint, dimensionFontSize);

                _dimensionList.Add(DistanceFBR);
            }


            if (r1 != null)
            {
                RadialDim d = new RadialDim(r1, r1.MidPoint, dimensionFontSize);
                d.CenterMarkSize = 0.00;
                d.TextPrefix = "r1=";
                _dimensionList.Add(d);
            }

            if (r2 != null)
            {
                // Reversing changes r2 inside c. Its insertion point is then turned half a turn
                // about the line through its new end and start points.
                r2.Reverse();
                RadialDim d = new RadialDim(r2, r2.MidPoint, dimensionFontSize);
                d.CenterMarkSize = 0.00;
                d.InsertionPoint.TransformBy(new Rotation(Math.PI, r2.EndPoint, r2.StartPoint));
                d.TextPrefix = "r2=";
                _dimensionList.Add(d);
            }

            if (r3 != null)
            {
                // r3 gets the same reversal and insertion-point turn as r2, plus the chord-axis
                // half turn used for L-profile radii.
                r3.Reverse();
                RadialDim d = new RadialDim(r3, r3.MidPoint, dimensionFontSize);
                d.CenterMarkSize = 0.00;
                d.InsertionPoint.TransformBy(new Rotation(Math.PI, r3.EndPoint, r3.StartPoint));
                Point3D midPointR3 = new Point3D((r3.StartPoint.X + r3.EndPoint.X) / 2,
                                                 (r3.StartPoint.Y + r3.EndPoint.Y) / 2,
                                                 (r3.StartPoint.Z + r3.EndPoint.Z) / 2);
                Vector3D vectorR3 = new Vector3D(r3.MidPoint, midPointR3);
                d.TransformBy(new Rotation(Math.PI, vectorR3, midPointR3));
                d.TextPrefix = "r3=";
                _dimensionList.Add(d);
            }
            return _dimensionList;

        }

        /// <summary>
        /// Dimensions profiles routed here, including Channel. It requires the tags dw1, dw2, fb1,
        /// fb2 and fbr1, while dw3, r1 and r2 are optional. It adds depth, web thickness, the
        /// fb1-to-fbr1 span and a width, then any radius dimensions. Text offsets scale with dw1's
        /// Z span.
        /// </summary>
        private List<Dimension> TProfileExtractDimension(CompositeCurve c, double dimensionFontSize)
        {
            List<Dimension> _dimensionList = new List<Dimension>();

            Line dw1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "dw1") as Line;
            Line dw2 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "dw2") as Line;
            Line fb1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "fb1") as Line;
            Line fb2 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "fb2") as Line;
            Line fbr1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "fbr1") as Line;

            Line dw3 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "dw3") as Line;
            Plane plane1 = Plane.YZ;
            plane1.Rotate(Math.Atan2(fb1.StartPoint.Z - fb1.EndPoint.Z, fb1.StartPoint.Y - fb1.EndPoint.Y),
                Vector3D.AxisX, Point3D.Origin);

            Point3D dwHeightSPoint = (dw1.EndPoint + dw2.StartPoint) / 2.0;
            dwHeightSPoint.Z = dwHeightSPoint.Z + Math.Abs((dw1.StartPoint.Z - dw1.EndPoint.Z)) / 3.0;
            Point3D p1DW = new Point3D(dw1.EndPoint.X, dw1.EndPoint.Y, dw1.EndPoint.Z + dwHeightSPoint.Z);
            Point3D p2DW = new Point3D(dw2.StartPoint.X, dw2.StartPoint.Y, dw2.StartPoint.Z + dwHeightSPoint.Z);

            LinearDim DistanceDW = new LinearDim(plane1, p1DW, p2DW, dwHeightSPoint, dimensionFontSize);
            _dimensionList.Add(DistanceDW);

            Plane plane = Plane.YZ;
            // This plane follows dw1's direction. The thickness dimension below still uses plane1,
            // and this one serves the fbr1 and width dimensions.
            plane.Rotate(Math.Atan2(dw1.StartPoint.Z - dw1.EndPoint.Z, dw1.StartPoint.Y - dw1.EndPoint.Y),
                Vector3D.AxisX, Point3D.Origin);
            Point3D fbTWDimPointf = (fb1.StartPoint + fb2.EndPoint) / 2.0;
            fbTWDimPointf.Z = fbTWDimPointf.Z + Math.Abs(dw1.StartPoint.Z - dw1.EndPoint.Z) / 9.0;
            LinearDim DistanceTW = new LinearDim(plane1, fb1.StartPoint, fb2.EndPoint,
                fbTWDimPointf, dimensionFontSize);
            _dimensionList.Add(DistanceTW);

            Point3D fbRDimPointf = (fb1.StartPoint + fbr1.EndPoint) / 2.0;
            fbRDimPointf.Y = fbRDimPointf.Y + Math.Abs(dw1.StartPoint.Z - dw1.EndPoint.Z) / 9.0;
            LinearDim DistanceFBR = new LinearDim(plane, fbr1.EndPoint, fb1.StartPoint,
                fbRDimPointf, dimensionFontSize);
            _dimensionList.Add(DistanceFBR);

            // With dw3 present, the width runs from dw3's start to dw1's end; otherwise it
            // measures dw1 alone. Both texts drop in Y by a sixth of dw1's Z span.
            if (dw3 != null)
            {
                Point3D fbWDimPointf = (dw3.StartPoint + dw1.EndPoint) / 2.0;
                fbWDimPointf.Y = fbWDimPointf.Y - Math.Abs(dw1.StartPoint.Z - dw1.EndPoint.Z) / 6.0;
                LinearDim DistanceFB = new LinearDim(plane, dw3.StartPoint, dw1.EndPoint,
                    fbWDimPointf, dimensionFontSize);
                _dimensionList.Add(DistanceFB);
            }
            else
            {
                Point3D fbWDimPointf = (dw1.StartPoint + dw1.EndPoint) / 2.0;
                fbWDimPointf.Y = fbWDimPointf.Y - Math.Abs(dw1.StartPoint.Z - dw1.EndPoint.Z) / 6.0;
                LinearDim DistanceFB = new LinearDim(plane, dw1.StartPoint, dw1.EndPoint,
                    fbWDimPointf, dimensionFontSize);
                _dimensionList.Add(DistanceFB);
            }

            Arc r1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "r1") as Arc;
            Arc r2 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "r2") as Arc;

            if (r1 != null)
            {
                // Unlike the other routines' radius dimensions, this one keeps its default centre
                // mark size.
                RadialDim d = new RadialDim(r1, r1.MidPoint, dimensionFontSize);
                d.TextPrefix = "r1=";
                _dimensionList.Add(d);
            }
            if (r2 != null)
            {
                RadialDim d = new RadialDim(r2, r2.MidPoint, dimensionFontSize);
                d.InsertionPoint.TransformBy(new Rotation(Math.PI, r2.EndPoint, r2.StartPoint));
                // r2's dimension text is drawn upside down after its insertion point is turned
                // about the r2 end-start line.
                d.UpsideDown = true;
                d.TextPrefix = "r2=";
                _dimensionList.Add(d);
            }

            return _dimensionList;
        }

        /// <summary>
        /// Uses the full HOLB dimension set and appends one more dimension across the sub-curve
        /// tagged fbr1, which must exist.
        /// </summary>
        private List<Dimension> UTEEExtractDimension(CompositeCurve c, double dimensionFontSize)
        {
            List<Dimension> _dimensionList = new List<Dimension>();

            _dimensionList = HOLBExtractDimension(c, dimensionFontSize);

            Line fbr1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "fbr1") as Line;

            Plane planeFB = Plane.YZ;
            // The plane follows fbr1's direction, with a half turn subtracted. The text is lowered
            // in Z by a third of fbr1's Y span.
            planeFB.Rotate(Math.Atan2(fbr1.StartPoint.Z - fbr1.EndPoint.Z, fbr1.StartPoint.Y - fbr1.EndPoint.Y) - Math.PI,
                Vector3D.AxisX, Point3D.Origin);
            Point3D dwHeightSPoint = (fbr1.StartPoint + fbr1.EndPoint) / 2.0;
            dwHeightSPoint.Z = dwHeightSPoint.Z - Math.Abs((fbr1.StartPoint.Y - fbr1.EndPoint.Y)) / 3.0;

            LinearDim DistanceFBR = new LinearDim(planeFB, fbr1.StartPoint, fbr1.EndPoint, dwHeightSPoint, dimensionFontSize);
            _dimensionList.Add(DistanceFBR);

            return _dimensionList;
        }

        /// <summary>
        /// Dimensions NTEE profiles from the required tags dw1, dw2, fb1, ft1 and fo1. It adds
        /// depth, the left span from fo1's end to fb1's start, ft1 and fo1 lengths, and dw1's
        /// length. Every text offset scales with dw1's Z span.
        /// </summary>
        private List<Dimension> NTEEExtractDimension(CompositeCurve c, double dimensionFontSize)
        {
            List<Dimension> _dimensionList = new List<Dimension>();

            Line dw1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "dw1") as Line;
            Line dw2 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "dw2") as Line;
            Line fb1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "fb1") as Line;
            Line ft1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "ft1") as Line;
            Line fo1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "fo1") as Line;

            Plane plane2 = Plane.YZ;
            plane2.Rotate(Math.Atan2(fb1.StartPoint.Z - fb1.EndPoint.Z, fb1.StartPoint.Y - fb1.EndPoint.Y),
                Vector3D.AxisX, Point3D.Origin);
            Point3D dwh_Dim = (dw1.EndPoint + dw2.StartPoint) / 2.0;
            // The text is raised by a third of dw1's Z span. The extension points add the text
            // point's whole Z, as in the other depth dimensions.
            dwh_Dim.Z = dwh_Dim.Z + Math.Abs((dw1.StartPoint.Z - dw1.EndPoint.Z)) / 3.0;
            Point3D p1DW_NT = new Point3D(dw1.EndPoint.X, dw1.EndPoint.Y, dw1.EndPoint.Z + dwh_Dim.Z);
            Point3D p2DW_NT = new Point3D(dw2.StartPoint.X, dw2.StartPoint.Y, dw2.StartPoint.Z + dwh_Dim.Z);

            LinearDim DistanceDW_NT = new LinearDim(plane2, p1DW_NT, p2DW_NT, dwh_Dim, dimensionFontSize);
            _dimensionList.Add(DistanceDW_NT);

            Point3D fbtw_Dim1 = (fo1.EndPoint + fb1.StartPoint) / 2.0;
            fbtw_Dim1.Z = fbtw_Dim1.Z + Math.Abs(dw1.StartPoint.Z - dw1.EndPoint.Z) / 3.0;
            LinearDim DistanceTW_NT_Left = new LinearDim(plane2, fo1.EndPoint, fb1.StartPoint,
                fbtw_Dim1, dimensionFontSize);

            _dimensionList.Add(DistanceTW_NT_Left);

            Plane plane = Plane.YZ;
            // This plane follows ft1's direction and is used for the three remaining dimensions,
            // including dw1's.
            plane.Rotate(Math.Atan2(ft1.StartPoint.Z - ft1.EndPoint.Z, ft1.StartPoint.Y - ft1.EndPoint.Y),
                Vector3D.AxisX, Point3D.Origin);

            Point3D fbf_NT_Dim = (ft1.StartPoint + ft1.EndPoint) / 2.0;
            fbf_NT_Dim.Y = fbf_NT_Dim.Y + Math.Abs(dw1.StartPoint.Z - dw1.EndPoint.Z) / 9.0;
            LinearDim DistanceF_NT = new LinearDim(plane, ft1.StartPoint, ft1.EndPoint,
                fbf_NT_Dim, dimensionFontSize);
            _dimensionList.Add(DistanceF_NT);

            Point3D fb_NT_Dim = (fo1.StartPoint + fo1.EndPoint) / 2.0;
            fb_NT_Dim.Y = fb_NT_Dim.Y + Math.Abs(dw1.StartPoint.Z - dw1.EndPoint.Z) / 9.0;
            LinearDim DistanceFB_NT_Right = new LinearDim(plane, fo1.StartPoint, fo1.EndPoint, fb_NT_Dim, dimensionFontSize);
            _dimensionList.Add(DistanceFB_NT_Right);

            Point3D twNT_Dim = (dw1.StartPoint + dw1.EndPoint) / 2.0;
            twNT_Dim.Y = twNT_Dim.Y - Math.Abs(dw1.StartPoint.Z - dw1.EndPoint.Z) / 5.0;
            LinearDim DistanceTWNT = new LinearDim(plane, dw1.StartPoint, dw1.EndPoint,
                twNT_Dim, dimensionFontSize);
            _dimensionList.Add(DistanceTWNT);


            return _dimensionList;
        }

        /// <summary>
        /// Dimensions AOTE profiles. It needs tagged lines dw1, dw2 and tw1, plus a nested
        /// composite curve tagged curve whose sub-curves at positions 1, 2 and 3 are lines. Those
        /// positions are read by index, so the nested curve's order decides which edges are
        /// measured.
        /// </summary>
        private List<Dimension> AOTEExtractDimension(CompositeCurve c, double dimensionFontSize)
        {
            List<Dimension> _dimensionList = new List<Dimension>();

            Line dw1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "dw1") as Line;
            Line dw2 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "dw2") as Line;
            CompositeCurve curve = c.CurveList.SingleOrDefault(tmp => (((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "curve")) as CompositeCurve;
            Line _ft2 = curve.CurveList[2] as Line;
            Line _ft1 = curve.CurveList[1] as Line;
            Line _fb1 = curve.CurveList[3] as Line;
            // _fb2 is a clone of _fb1, so the flange dimension below measures the same segment as
            // _fb1.
            Line _fb2 = _fb1.Clone() as Line;
            Line tw1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "tw1") as Line;
            Plane plane2 = Plane.YZ;
            // The depth dimension's plane follows tw1's direction, unlike the other routines,
            // which use fb1.
            plane2.Rotate(Math.Atan2(tw1.StartPoint.Z - tw1.EndPoint.Z, tw1.StartPoint.Y - tw1.EndPoint.Y),
                Vector3D.AxisX, Point3D.Origin);
            // The pair is reversed from the other routines: this runs from dw2's end to dw1's
            // start. The extension points still add the text point's whole Z.
            Point3D dwHeightSPoint = (dw2.EndPoint + dw1.StartPoint) / 2.0;
            dwHeightSPoint.Z = dwHeightSPoint.Z + Math.Abs((dw1.StartPoint.Z - dw1.EndPoint.Z)) / 3.0;
            Point3D p1DW_AOE = new Point3D(dw2.EndPoint.X, dw2.EndPoint.Y, dw2.EndPoint.Z + dwHeightSPoint.Z);
            Point3D p2DW_AOE = new Point3D(dw1.StartPoint.X, dw1.StartPoint.Y, dw1.StartPoint.Z + dwHeightSPoint.Z);

            LinearDim DistanceDW_AOEA = new LinearDim(plane2, p1DW_AOE, p2DW_AOE, dwHeightSPoint, dimensionFontSize);
            _dimensionList.Add(DistanceDW_AOEA);

            Plane plane1 = Plane.YZ;
            plane1.Rotate(Math.Atan2(_ft2.StartPoint.Z - _ft2.EndPoint.Z, _ft2.StartPoint.Y - _ft2.EndPoint.Y),
                Vector3D.AxisX, Point3D.Origin);
            Point3D fbftp = (_ft2.StartPoint + _fb1.EndPoint) / 2.0;
            fbftp.Z = fbftp.Z + Math.Abs((dw1.StartPoint.Z - dw1.EndPoint.Z)) / 3.0;
            // This measures from _ft2's start to _fb1's end, with its text raised by a third of
            // dw1's Z span.
            LinearDim DistanceAOEFlangeT = new LinearDim(plane1, _ft2.StartPoint, _fb1.EndPoint,
                fbftp, dimensionFontSize);
            _dimensionList.Add(DistanceAOEFlangeT);

            Point3D _B_OE_FlangeTextDim = (_ft2.StartPoint + _ft2.EndPoint) / 2.0;
            _B_OE_FlangeTextDim.Z = _B_OE_FlangeTextDim.Z + Math.Abs((dw1.StartPoint.Z - dw1.EndPoint.Z)) / 8.0;
            LinearDim DistanceAOEFlangeB = new LinearDim(plane1, _fb2.StartPoint, _fb2.EndPoint, _B_OE_FlangeTextDim, dimensionFontSize);

            _dimensionList.Add(DistanceAOEFlangeB);

            Plane plane3 = Plane.YZ;
            plane3.Rotate(Math.Atan2(_ft1.StartPoint.Z - _ft1.EndPoint.Z, _ft1.StartPoint.Y - _ft1.EndPoint.Y),
                Vector3D.AxisX, Point3D.Origin);

            Point3D _ftEE = (_ft1.StartPoint + _ft1.EndPoint) / 2;
            _ftEE.Y = _ftEE.Y + Math.Abs((dw1.StartPoint.Z - dw1.EndPoint.Z)) / 9.0;
            LinearDim DistanceFlangeE = new LinearDim(plane3, _ft1.StartPoint, _ft1.EndPoint, _ftEE, dimensionFontSize);
            _dimensionList.Add(DistanceFlangeE);

            Plane plane4 = Plane.YZ;
            plane4.Rotate(Math.Atan2(dw1.StartPoint.Z - dw1.EndPoint.Z, dw1.StartPoint.Y - dw1.EndPoint.Y),
                Vector3D.AxisX, Point3D.Origin);

            Point3D twtp = (dw1.StartPoint + dw1.EndPoint) / 2.0;
            twtp.Y = twtp.Y + Math.Abs((dw1.StartPoint.Z - dw1.EndPoint.Z)) / 9.0;
            LinearDim DistancePE = new LinearDim(plane4, dw1.StartPoint, dw1.EndPoint, twtp, dimensionFontSize);

            _dimensionList.Add(DistancePE);
            return _dimensionList;
        }

        /// <summary>
        /// Dimensions AOFB profiles from tagged lines dw1, dw2, fo1 and tw1, and from sub-curves 1
        /// and 2 of the nested curve tagged curve. Every text offset scales with the Z gap between
        /// fo1's start and dw1's end.
        /// </summary>
        private List<Dimension> AOFBExtractDimension(CompositeCurve c, double dimensionFontSize)
        {
            List<Dimension> _dimensionList = new List<Dimension>();

            Line dw1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "dw1") as Line;
            Line dw2 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "dw2") as Line;
            CompositeCurve curve = c.CurveList.SingleOrDefault(tmp => (((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "curve")) as CompositeCurve;
            Line _ft2 = curve.CurveList[2] as Line;
            Line _ft1 = curve.CurveList[1] as Line;
            Line _fo1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "fo1") as Line;
            Line tw1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "tw1") as Line;

            Plane plane1 = Plane.YZ;
            plane1.Rotate(Math.Atan2(tw1.StartPoint.Z - tw1.EndPoint.Z, tw1.StartPoint.Y - tw1.EndPoint.Y),
                Vector3D.AxisX, Point3D.Origin);
            Point3D dwHeightSPoint = (dw1.EndPoint + dw2.StartPoint) / 2.0;
            // The text is raised by a third of that gap, and the extension points add the text
            // point's whole Z.
            dwHeightSPoint.Z = dwHeightSPoint.Z + Math.Abs((_fo1.StartPoint.Z - dw1.EndPoint.Z)) / 3.0;
            Point3D p1DW_AOE = new Point3D(dw1.EndPoint.X, dw1.EndPoint.Y, dw1.EndPoint.Z + dwHeightSPoint.Z);
            Point3D p2DW_AOE = new Point3D(dw2.StartPoint.X, dw2.StartPoint.Y, dw2.StartPoint.Z + dwHeightSPoint.Z);

            LinearDim DistanceDW_AOEA = new LinearDim(plane1, p1DW_AOE, p2DW_AOE, dwHeightSPoint, dimensionFontSize);
            _dimensionList.Add(DistanceDW_AOEA);

            Plane plane3 = Plane.YZ;
            plane3.Rotate(Math.Atan2(_ft1.StartPoint.Z - _ft1.EndPoint.Z, _ft1.StartPoint.Y - _ft1.EndPoint.Y),
                Vector3D.AxisX, Point3D.Origin);
            Point3D fbftp = (_ft1.StartPoint + _ft1.EndPoint) / 2.0;
            fbftp.Y = fbftp.Y + Math.Abs((_fo1.StartPoint.Z - dw1.EndPoint.Z)) / 9.0;
            LinearDim DistanceOEFlangeT = new LinearDim(plane3, _ft1.StartPoint, _ft1.EndPoint,
                fbftp, dimensionFontSize);
            _dimensionList.Add(DistanceOEFlangeT);

            Plane plane = Plane.YZ;
            plane.Rotate(Math.Atan2(_ft2.StartPoint.Z - _ft2.EndPoint.Z, _ft2.StartPoint.Y - _ft2.EndPoint.Y),
                Vector3D.AxisX, Point3D.Origin);
            Point3D fbftp1 = (_ft2.StartPoint + _ft2.EndPoint) / 2.0;
            fbftp1.Z = fbftp1.Z + Math.Abs((_fo1.StartPoint.Z - dw1.EndPoint.Z)) / 8.0;
            LinearDim DistanceOEFlangeT1 = new LinearDim(plane, _ft2.StartPoint, _ft2.EndPoint,
                fbftp1, dimensionFontSize);
            _dimensionList.Add(DistanceOEFlangeT1);

            Plane plane4 = Plane.YZ;
            plane4.Rotate(Math.Atan2(dw1.StartPoint.Z - dw1.EndPoint.Z, dw1.StartPoint.Y - dw1.EndPoint.Y),
                Vector3D.AxisX, Point3D.Origin);
            Point3D fbftp2 = (_fo1.StartPoint + dw1.EndPoint) / 2.0;
            fbftp2.Y = fbftp2.Y - Math.Abs((_fo1.StartPoint.Z - dw1.EndPoint.Z)) / 5.0;
            // Uses a plane along dw1 for the span from fo1's start to dw1's end, with its text
            // lowered by a fifth of the gap. The next dimension, fo1's own length, reuses this
            // plane.
            LinearDim DistanceOEFlangeT2 = new LinearDim(plane4, _fo1.StartPoint, dw1.EndPoint,
                fbftp2, dimensionFontSize);
            _dimensionList.Add(DistanceOEFlangeT2);

            Point3D fbftp3 = (_fo1.StartPoint + _fo1.EndPoint) / 2.0;
            fbftp3.Y = fbftp3.Y - Math.Abs((_fo1.StartPoint.Z - dw1.EndPoint.Z)) / 8.0;
            LinearDim DistanceOEFlangeT3 = new LinearDim(plane4, _fo1.StartPoint, _fo1.EndPoint,
                fbftp3, dimensionFontSize);
            _dimensionList.Add(DistanceOEFlangeT3);

            return _dimensionList;
        }

        /// <summary>
        /// Dimensions a flat bar from the tags dw1 and dw2 only. It adds the depth across dw1's end
        /// and dw2's start, then dw1's own length.
        /// </summary>
        private List<Dimension> FLATExtractDimension(CompositeCurve c, double dimensionFontSize)
        {
            List<Dimension> _dimensionList = new List<Dimension>();

            Line dw1 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "dw1") as Line;
            Line dw2 = c.CurveList.SingleOrDefault(tmp => ((Entity)tmp).EntityData != null && ((Entity)tmp).EntityData.ToString() == "dw2") as Line;

            Plane plane1 = Plane.YZ;
            // Subtracting π/2 makes the depth dimension's plane perpendicular to dw1, while the
            // second dimension uses a plane along dw1.
            plane1.Rotate(Math.Atan2(dw1.StartPoint.Z - dw1.EndPoint.Z, dw1.StartPoint.Y - dw1.EndPoint.Y) - Math.PI / 2.0,
                Vector3D.AxisX, Point3D.Origin);
            Point3D dwHeightSPoint = (dw1.EndPoint + dw2.StartPoint) / 2.0;
            dwHeightSPoint.Z = dwHeightSPoint.Z + Math.Abs((dw1.StartPoint.Z - dw1.EndPoint.Z)) / 3.0;
            Point3D p1DW = new Point3D(dw1.EndPoint.X, dw1.EndPoint.Y, dw1.EndPoint.Z + dwHeightSPoint.Z);
            Point3D p2DW = new Point3D(dw2.StartPoint.X, dw2.StartPoint.Y, dw2.StartPoint.Z + dwHeightSPoint.Z);

            LinearDim DistanceDW = new LinearDim(plane1, p1DW, p2DW, dwHeightSPoint, dimensionFontSize);
            _dimensionList.Add(DistanceDW);

            Plane plane = Plane.YZ;
            plane.Rotate(Math.Atan2(dw1.StartPoint.Z - dw1.EndPoint.Z, dw1.StartPoint.Y - dw1.EndPoint.Y),
                Vector3D.AxisX, Point3D.Origin);

            Point3D fBARDimPoint = (dw1.StartPoint + dw1.EndPoint) / 2.0;
            // The text drops in Y by a fifth of dw1's Z span; for a span of 50 it drops by 10.
            fBARDimPoint.Y = fBARDimPoint.Y - Math.Abs(dw1.StartPoint.Z - dw1.EndPoint.Z) / 5.0;
            LinearDim DistanceFB = new LinearDim(plane, dw1.StartPoint, dw1.EndPoint,
                fBARDimPoint, dimensionFontSize);
            _dimensionList.Add(DistanceFB);

            return _dimensionList;
        }
    }
}
