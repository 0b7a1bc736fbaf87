/*
 * Draws a grey mirror image of the 2D view's entities on the Y ≤ 0 side with immediate-mode OpenGL
 * whenever drawStarBoardSide is called with bVisible true. Each entity is cloned and mirrored
 * across the ZX plane. It is drawn only if its exact type, its layer's visibility and the view's
 * display mode match one of the cases. draw and drawpts emit only geometry whose Y is at most
 * zero.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Linq;

namespace Csrs.Modeler.Geometry
{
    class StarBoardSide
    {
        /// <summary>
        /// The view whose entities, layers and display mode are read on each draw.
        /// </summary>
        private Modeler2DView viewPort;

        public StarBoardSide(Modeler2DView viewPort)
        {
            this.viewPort = viewPort;
        }

        /// <summary>
        /// Emits each consecutive vertex pair as one GL_LINES segment, so a polyline of n points
        /// gives n−1 segments. A segment is dropped when either end has Y above zero, and fewer
        /// than two points draw nothing.
        /// </summary>
        private void draw(Point3D[] pts)
        {
            OpenGL.gl.Begin(OpenGL.BeginMode.LINES);

            for (int i = 1; i < pts.Length; i++)

            {
                Point3D P1 = null; Point3D P2 = null;
                P1 = (Point3D)pts[i - 1];
                P2 = (Point3D)pts[i];

                OpenGL.gl.Color3f(0.5f, 0.5f, 0.5f);
                if (P1.Y <= 0 && P2.Y <= 0)
                {
                    P1.DrawGL();
                    P2.DrawGL();
                }

            }
            OpenGL.gl.End();
        }
        /// <summary>
        /// Draws 4-pixel grey points, skipping any with Y above zero.
        /// </summary>
        private void drawpts(Point3D[] pts)
        {
            OpenGL.gl.PointSize(4);
            OpenGL.gl.Color3f(0.5f, 0.5f, 0.5f);
            OpenGL.gl.Begin(OpenGL.BeginMode.POINTS);
            foreach (Point3D p in pts)
            {
                if (p.Y <= 0)
                {
                    OpenGL.gl.Vertex3d(p.X, p.Y, p.Z);
                }
            }
            OpenGL.gl.End();
        }


        public void drawStarBoardSide(Boolean bVisible)
        {
            // Excludes entities on InvisibleLayer; the query is evaluated lazily inside the
            // foreach below.
            var filteredList = viewPort.Entities.Where(p => p.LayerIndex != viewPort.Layers.IndexOf("InvisibleLayer"));
            if (bVisible)
            {
                foreach (Entity entity in filteredList)
                {
                    // Drawing works on a clone so the mirror transform never changes the entity
                    // the view holds. Dimensions and text are cloned but not mirrored.
                    Entity mirrorEntity = entity?.Clone() as Entity;
                    if (mirrorEntity.GetType() != typeof(LinearDim) && mirrorEntity.GetType() != typeof(devDept.Eyeshot.Entities.Text))
                    {
                        mirrorEntity.TransformBy(new Mirror(Plane.ZX));
                        mirrorEntity.Regen(0.01);
                    }

                    // Type checks use GetType() ==, so subclasses of these types match no case.
                    if (entity.GetType() == typeof(ModelGeometry))
                    {
                        if (viewPort.Layers[viewPort.Layers.IndexOf("Geometry")].Visible)
                        {
                            ModelGeometry geometry = entity as ModelGeometry;
                            // Unlocked model geometry is mirrored in every mode except SpaceMode
                            // and InputValidationMode.
                            if (viewPort.GetDisplayMode() != DisplayModeType.SpaceMode && viewPort.GetDisplayMode() != DisplayModeType.InputValidationMode
                                && !geometry.IsLocked())
                            {
                                draw(mirrorEntity.Vertices.ToArray());
                            }
                        }
                    }
                    if (entity.GetType() == typeof(LongStiffener))
                    {
                        if (viewPort.Layers[viewPort.Layers.IndexOf("Stiffener")].Visible)
                        {
                            // A stiffener with either end at Y = 0 touches the mirror plane and is
                            // skipped; continue also skips all later cases for this entity.
                            if ((mirrorEntity as CompositeCurve).StartPoint.Y == 0 || (mirrorEntity as CompositeCurve).EndPoint.Y == 0)
                            { continue; }
                            if (viewPort.GetDisplayMode() == DisplayModeType.StiffenerMode || viewPort.GetDisplayMode() == DisplayModeType.StiffenerSectionMode ||
                                viewPort.GetDisplayMode() == DisplayModeType.StiffenerSpanMode || viewPort.GetDisplayMode() == DisplayModeType.EppMode
                                || viewPort.GetDisplayMode() == DisplayModeType.StrakeMode ||
                                viewPort.GetDisplayMode() == DisplayModeType.InputValidationMode)
                            {
                                draw(mirrorEntity.Vertices.ToArray());
                            }
                        }
                    }
                    if (entity.GetType() == typeof(LongSpace))
                    {
                        LongSpace space = entity as LongSpace;

                        if (viewPort.GetDisplayMode() == DisplayModeType.SpaceMode)
                        {
                            // Spaces supply their own mirrored points through GetMirroredEntity
                            // instead of the clone, and only in SpaceMode.
                            draw(space.GetMirroredEntity());
                        }
                    }
                    if (entity.GetType() == typeof(LongStrake))
                    {
                        if (viewPort.Layers[viewPort.Layers.IndexOf("Strake")].Visible || viewPort.Layers[viewPort.Layers.IndexOf("HighlightedStrake")].Visible)
                        {
                            // Unlike stiffeners, a strake is skipped only when both of its ends
                            // are at Y = 0.
                            if ((mirrorEntity as CompositeCurve).StartPoint.Y == 0 && (mirrorEntity as CompositeCurve).EndPoint.Y == 0)
                            { continue; }
                            LongStrake strake = (LongStrake)entity;
                            if (viewPort.GetDisplayMode() == DisplayModeType.StrakeMode || viewPort.GetDisplayMode() == DisplayModeType.HullgirderResultMode || viewPort.GetDisplayMode() == DisplayModeType.InputValidationMode)
                            {
                                if (strake.StrakeType != Common.CommonEntities.Enumeration.StrakeTypes.COLLISION_STRUCT)
                                {
                                    draw(mirrorEntity.Vertices.ToArray());
                                    //For  mirroring strake traingles 

                                    double multiplier = 0.0;
                                    // The parameter for the full length is the curve's end, so the
                                    // seam marker uses the end point and end tangent. Only
                                    // outboard strakes that are not Frame get it, and
                                    // collision-structure strakes draw nothing.
                                    strake.GetParamFromLength(strake.Length(), out multiplier);
                                    Point3D tangentToUse = strake.PointAt(multiplier);
                                    if (!strake.Frame && strake.IsOutboard())
                                    {
                                        strake.DrawSeamStarBDSide(strake.Length(), tangentToUse, strake.TangentAt(multiplier));
                                    }
                                }
                            }
                        }
                    }

                    // Geometry nodes appear mirrored only in the three stiffener display modes.
                    if (entity.GetType() == typeof(CsrsPoint))
                    {
                        if (viewPort.Layers[viewPort.Layers.IndexOf("GeometryNodes")].Visible)
                        {
                            if (viewPort.GetDisplayMode() == DisplayModeType.StiffenerMode || viewPort.GetDisplayMode() == DisplayModeType.StiffenerSpanMode || viewPort.GetDisplayMode() == DisplayModeType.StiffenerSectionMode)
                            {
                                drawpts(mirrorEntity.Vertices.ToArray());
                            }
                        }
                    }

                    if (entity.GetType() == typeof(EndPointPosition) && viewPort.Layers[viewPort.Layers.IndexOf("Epp")].Visible)
                    {
                        if (viewPort.GetDisplayMode() == DisplayModeType.EppMode || viewPort.GetDisplayMode() == DisplayModeType.InputValidationMode)
                        {
                            draw(mirrorEntity.Vertices.ToArray());
                            EndPointPosition epp = (EndPointPosition)entity;

                            //For  mirroring epp hinge texts
                            double multiplier = 0.0;
                            // As with the strake seam, the hinge boundary is drawn at the curve
                            // end found from its full length.
                            epp.GetParamFromLength(epp.Length(), out multiplier);
                            Point3D tangentToUse = epp.PointAt(multiplier);
                            epp.DrawEppStrakeBoundarySBSide(epp.Length(), tangentToUse, epp.TangentAt(multiplier));
                        }
                    }
                }
            }
            else
            {
                // When hidden, nothing is drawn; only the GL clear color is set to transparent
                // black.
                OpenGL.gl.ClearColor(0, 0, 0, 0);
            }
        }
    }
}
