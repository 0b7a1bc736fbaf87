using System;
using System.Linq;
using Csrs.Modeler.Transverse;
using Csrs.Modeler.Interfaces.Transverse;
using devDept.Eyeshot.Entities;
using devDept.Serialization;
using devDept.Geometry;

namespace Csrs.Modeler.TxExtensions
{
    /// <summary>
    /// Extension class used for Transverse segments.
    /// </summary>
    public static class SegmentExtension
    {
        /// <summary>
        /// Gets the sub curve between startPt and endPt.
        /// </summary>
        /// <param name="segment">The source segment.</param>
        /// <param name="startPoint">The start point.</param>
        /// <param name="endPoint">The end point.</param>
        /// <param name="splitSegment">The split segment.</param>
        /// <returns>True or False w.r.t split segment is valid or not.</returns>
        public static bool GetSubCurve(this ITxSegment segment, ITxNode startPoint, ITxNode endPoint, out ITxSegment splitSegment)
        {
            // The out value is set first so callers see null whenever the method returns false.
            splitSegment = null;
            var result = segment.GetEntitySubCurve(startPoint, endPoint, out IEntity subEntity);
            // A sub curve of some other entity kind is dropped to null, though the result flag can
            // still be true.
            splitSegment = (result && subEntity is ITxSegment) ? subEntity as ITxSegment : null;
            return result;
        }
        /// <summary>
        /// Gets the sub curve between startPt and endPt.
        /// </summary>
        /// <param name="segment">The source wire.</param>
        /// <param name="startPoint">The start point.</param>
        /// <param name="endPoint">The end point.</param>
        /// <param name="splitSegment">The split wire.</param>
        /// <returns>True or False w.r.t split wire is valid or not.</returns>
        public static bool GetSubCurve(this ITxWire segment, ITxNode startPoint, ITxNode endPoint, out ITxWire splitSegment)
        {
            splitSegment = null;
            var result = segment.GetEntitySubCurve(startPoint, endPoint, out IEntity subEntity);
            // A wire split that yields a non-wire entity is reported as null while the result flag
            // stays as returned.
            splitSegment = (result && subEntity is ITxWire) ? subEntity as ITxWire : null;
            return result;
        }
        /// <summary>
        /// Offsets any curve entity by the given amount along the given direction and rebuilds it
        /// as the same Tx type. Returns null for non-curves, for unsupported types, or when the
        /// offset throws.
        /// </summary>
        public static IEntity GetOffset(this IEntity segment, double amount, double xDir, double yDir, double zDir)
        {
            try
            {
                if (segment is ICurve)
                {
                    var curve = segment as ICurve;
                    ICurve tempCrv;

                    Vector3D vef = new Vector3D(xDir, yDir, zDir);
                    // The offset uses a 1e-3 tolerance. Any exception goes to the catch below and
                    // ends in null.
                    tempCrv = curve.Offset(amount, vef, 1e-3, true);
                    return GetSegment(segment, tempCrv);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged at Info level only and never rethrown.
                TxMessageManager.Log(LogLevel.Info, TxMessage.Create(ex.Message));
            }
            return null;
        }
        /// <inheritdoc/>
        public static double GetLength(this ITxWire segment)
        {
            return segment.GetEntityLength();
        }
        /// <inheritdoc/>
        public static double GetLength(this ITxSegment segment)
        {
            return segment.GetEntityLength();
        }
        /// <summary>
        /// Reverses the curve(segment).
        /// </summary>
        /// <param name="segment">The segment.</param>
        public static void Reverse(this ITxSegment segment)
        {
            // Entities that are not curves are left untouched without any error.
            if (segment is ICurve)
            {
                var iCurve = segment as ICurve;
                iCurve.Reverse();
                (iCurve as Entity).Regen(0.01);
            }
        }
        /// <summary>
        /// Gets the segment portion between startLength and endLength
        /// </summary>
        /// <param name="segment">The source segment.</param>
        /// <param name="startLength">The start length.</param>
        /// <param name="endLength">The end length.</param>
        /// <param name="subCurve">The subcurve between specified length.</param>
        /// <returns>True or False w.r.t split segment is valid or not.</returns>
        public static bool GetSegmentPortion(this ITxSegment segment, double startLength, double endLength, out ITxSegment subCurve)
        {
            // The out value is null unless a matching segment type is produced.
            subCurve = null;
            var result = segment.GetEntityPortion(startLength, endLength, out IEntity portion);
            subCurve = (result && portion is ITxSegment) ? portion as ITxSegment : null;
            return result;
        }


        /// <summary>
        /// Gets the segment portion between startLength and endLength
        /// </summary>
        /// <param name="segment">The source segment.</param>
        /// <param name="startLength">The start length.</param>
        /// <param name="endLength">The end length.</param>
        /// <param name="subCurve">The subcurve between specified length.</param>
        /// <returns>True or False w.r.t split segment is valid or not.</returns>
        public static bool GetSegmentPortion(this ITxWire segment, double startLength, double endLength, out ITxWire subCurve)
        {
            subCurve = null;
            var result = segment.GetEntityPortion(startLength, endLength, out IEntity portion);
            subCurve = (result && portion is ITxWire) ? portion as ITxWire : null;
            return result;
        }

        /// <summary>
        /// Gets the segment for the respective entity.
        /// </summary>
        /// <param name="segment">The sgement.</param>
        /// <param name="curve">The curve.</param>
        /// <returns>The segment.</returns>
        private static IEntity GetSegment(IEntity segment, ICurve curve)
        {
            IEntity result = null;
            // A null curve, or one with no individual curves, yields null.
            if (curve != null && curve.GetIndividualCurves().Count() > 0)
            {
                if (segment is ITxStiffenerProperty)
                {
                    // Stiffeners, seam lines and lines are rebuilt from the end points only, so
                    // any intermediate shape of the source curve is lost.
                    result = new TxStiffener(curve.StartPoint, curve.EndPoint);
                }
                else if (segment is ITxSeamLine)
                {
                    result = new TxSeamLine(curve.StartPoint, curve.EndPoint);
                }
                else if (segment is ITxLine)
                {
                    result = new TxLine(curve.StartPoint, curve.EndPoint);
                }
                else if (segment is ITxArc && curve is Arc)
                {
                    result = (curve as Arc).GetInstance<TxArc>();
                }
                else if (segment is ISpline && curve is Curve)
                {
                    result = new TxSpline(curve as Curve);
                }
                else if (segment is ITxWire)
                {
                    CompositeCurve compositeCurve;

                    if (curve is CompositeCurve)
                    {
                        compositeCurve = curve as CompositeCurve;
                    }
                    else if (curve != null)
                    {
                        compositeCurve = new CompositeCurve(curve);
                    }
                    else
                    {
                        return result;
                    }

                    // Order matters for the Tx wire subtypes: each subclass is checked before
                    // TxWire so the most derived type is rebuilt. A new TxWire subclass must be
                    // added above the TxWire branch.
                    if (segment is LongGeometry)
                    {
                        result = new LongGeometry(compositeCurve);
                    }
                    else if (segment is LongStrakes)
                    {
                        result = new LongStrakes(compositeCurve);
                    }
                    else if (segment is TxGeometry)
                    {
                        result = new TxGeometry(compositeCurve);
                    }
                    else if (segment is TxFacePlate)
                    {
                        result = new TxFacePlate(compositeCurve);
                    }
                    else if (segment is TxBoundary)
                    {
                        result = new TxBoundary(compositeCurve);
                    }
                    else if (segment is TxBracket)
                    {
                        result = new TxBracket(compositeCurve);
                    }
                    else if (segment is TxWire)
                    {
                        result = new TxWire(compositeCurve);
                    }
                }
            }
            // Every rebuilt entity is regenerated with a chordal tolerance of 0.01 so its render
            // data matches the new geometry.
            if (result is Entity)
            {
                (result as Entity).Regen(0.01);
            }
            return result;
        }

        /// <summary>
        /// Gets the length of segment.
        /// </summary>
        /// <param name="segment">The segment.</param>
        /// <returns>The segment length.</returns>
        public static double GetEntityLength(this IEntity segment)
        {
            if (segment is ICurve)
            {
                return (segment as ICurve).Length();
            }
            // Non-curve entities report a length of zero instead of failing.
            return 0;
        }

        /// <summary>
        /// Gets the entity sub curve.
        /// </summary>
        /// <param name="segment">The source segment.</param>
        /// <param name="startPoint">The start point.</param>
        /// <param name="endPoint">The end point.</param>
        /// <param name="splitSegment">The split seegment.</param>
        /// <returns>bool value.</returns>
        private static bool GetEntitySubCurve(this IEntity segment, ITxNode startPoint, ITxNode endPoint,
            out IEntity splitSegment)
        {
            splitSegment = null;
            var result = false;
            try
            {
                ICurve curve = segment as ICurve;
                var startPt = startPoint as Point3D;
                var endPt = endPoint as Point3D;
                // The SubCurve result is overwritten below, so success depends only on whether a
                // typed segment could be rebuilt.
                result = curve.SubCurve(startPt, endPt, out ICurve curveSegment);
                splitSegment = GetSegment(segment, curveSegment);
                result = (splitSegment != null);
            }
            catch (Exception ex)
            {
                TxMessageManager.Log(LogLevel.Info, TxMessage.Create(ex.Message));
                // Exceptions, including a null curve when the segment is not an ICurve, turn into
                // a false result.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Gets the entity portion.
        /// </summary>
        /// <param name="segment">The source segment.</param>
        /// <param name="startLength">The start length.</param>
        /// <param name="endLength">The end length.</param>
        /// <param name="subCurve">The subcurve between specified length.</param>
        /// <returns>bool value.</returns>
        private static bool GetEntityPortion(this IEntity segment, double startLength, double endLength,
            out IEntity subCurve)
        {
            subCurve = null;
            // An empty or reversed range returns false. Lengths are measured from the curve start.
            if (segment is ICurve && endLength > startLength)
            {
                ICurve curve = segment as ICurve;
                curve.GetParamFromLength(startLength, out double startParam);
                curve.GetParamFromLength(endLength, out double endParam);
                // The SubCurve success flag is ignored. A failed split shows up as a null portion
                // that GetSegment turns into null.
                curve.SubCurve(startParam, endParam, out ICurve portion);
                subCurve = GetSegment(segment, portion);
                return subCurve != null;
            }
            return false;
        }
        /// <summary>
        /// Updates the start point coordinate.
        /// </summary>
        /// <param name="segment">The source segment.</param>
        /// <param name="newCoord">The new coord.</param>
        /// <returns>True or False w.r.t segment is valid or not.</returns>
        public static bool UpdateStartPoint(this ITxSegment segment, double[] newCoord)
        {
            try
            {
                if (segment is ICurve)
                {
                    var curve = segment as ICurve;
                    var crvStPt = curve.StartPoint;
                    // The offset from the current start to the new coordinate, for example
                    // (10,0,0) to (12,5,0), gives the translation (2,5,0).
                    var translate = new Translation(Vector3D.Subtract(new Point3D(newCoord), crvStPt));
                    curve.StartPoint.TransformBy(translate);

                    // The node kept by the segment is updated separately so it stays in step with
                    // the curve's start point.
                    segment.GetStartPt().UpdateCoordinates(newCoord[0], newCoord[1], newCoord[2]);
                    (curve as Entity).Regen(0.01);
                    return true;
                }
            }
            catch (Exception ex)
            {
                TxMessageManager.Log(LogLevel.Info, TxMessage.Create(ex.Message));
            }
            return false;
        }

        /// <summary>
        /// Updates the end point coordinate.
        /// </summary>
        /// <param name="segment">The source segment.</param>
        /// <param name="newCoord">The new coord.</param>
        /// <returns>True or False w.r.t segment is valid or not.</returns>
        public static bool UpdateEndPoint(this ITxSegment segment, double[] newCoord)
        {
            try
            {
                if (segment is ICurve)
                {
                    var curve = segment as ICurve;
                    var crvEndPt = curve.EndPoint;
                    var translate = new Translation(Vector3D.Subtract(new Point3D(newCoord), crvEndPt));
                    curve.EndPoint.TransformBy(translate);

                    // Keeps the segment's end node in step with the curve end point before
                    // regenerating.
                    segment.GetEndPt().UpdateCoordinates(newCoord[0], newCoord[1], newCoord[2]);
                    (curve as Entity).Regen(0.01);
                    return true;
                }
            }
            catch (Exception ex)
            {
                TxMessageManager.Log(LogLevel.Info, TxMessage.Create(ex.Message));
            }
            return false;
        }
    }
}
