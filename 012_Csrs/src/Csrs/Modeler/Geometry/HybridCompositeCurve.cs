/*
 * Draws a composite curve that, when IsHybrid is set, can render from its own OpenGL display list
 * of line segments instead of the base curve drawing. Compile records that list from every
 * sub-curve, and Draw replays it only while the nature is Mesh, which ChangeNature sets. The
 * Selected setter and DrawSelected adjust line weight and colour, except for types whose runtime
 * name is LongStiffener. Dispose frees the list only while IsHybrid is true.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using OpenGL;
using System.Collections.Generic;
using System.Linq;
using ICurve = devDept.Geometry.ICurve;
namespace Csrs.Modeler.Geometry
{
    /// <summary>
    /// Specialized composite curve
    /// </summary>
    internal class HybridCompositeCurve : CompositeCurve
    {
        #region Restructure for representable plates

        /// <summary>
        /// Display list name that Compile fills and Draw replays in hybrid mode; Dispose deletes
        /// it.
        /// </summary>
        private uint wireDisplayList;
        private bool m_isHybrid;
        private double[] m_currentColor;
        private readonly double[] m_pink = new double[] { 1, 0, 1, 1 };
        private readonly double[] m_green = new double[] { 0, .5, 0, 1 };
        private readonly double[] m_orange = new double[] { 1, .647, 0, 1 };
        /// <summary>
        /// RGBA components from 0 to 1 that GetSelectionColor hands to gl.Color4dv; m_pink and
        /// m_orange are returned there too.
        /// </summary>
        private readonly double[] m_selPink = new double[] { 1, .8, .701, 1 };
        private readonly double[] m_selGreen = new double[] { 0, 0.75, 0, 1 };
        private readonly double[] m_selOrange = new double[] { 1, 0.550, 0, 1 };
        private readonly double[] m_selRed = new double[] { 1, 0, 0, 1 };
        internal HybridCompositeCurve() : base()
        {
            m_isHybrid = false;
        }

        public bool IsHybrid { get => m_isHybrid; set => m_isHybrid = value; }
        public string Id { get; set; }

        /// <summary>
        /// A Mesh nature makes a hybrid Draw replay the wire display list; any other nature falls
        /// back to base drawing.
        /// </summary>
        internal void ChangeNature(entityNatureType nature)
        {
            base.nature = nature;
        }
        public override void Compile(float[] pattern, float patternLen, LayerList layers, Dictionary<string, Block> blocks)
        {
            if (IsHybrid)
            {
                ViewportLayout.GenListName(ref wireDisplayList);            /// We generate a new display list name when regenerating the entity.
                gl.NewList(wireDisplayList, gl.COMPILE);                    /// then we construct the new display list
                {
                    // All sub-curves go into one list, so it covers the whole composite;
                    // base.Compile still runs afterwards either way.
                    for (int j = 0; j < CurveList.Count; j++)
                    {
                        Entity cur = (Entity)CurveList[j];
                        PlotSubCurveList(cur);
                    }
                    gl.EndList();
                }
            }
            base.Compile(pattern, patternLen, layers, blocks);
        }
        private void PlotSubCurveList(Entity _ent)
        {
            // Regenerating at tolerance 0.01 fills Vertices before DrawLine reads them; a
            // LongStiffener is not drawn itself, and its CurveList is walked recursively, so
            // nested stiffeners are flattened into the same list.
            _ent.Regen(0.01);
            if (_ent.GetType() == typeof(LongStiffener))
            {
                foreach (var curve in ((LongStiffener)_ent).CurveList)
                {
                    Entity cur = (Entity)curve;
                    PlotSubCurveList(cur);
                }
            }
            else
            {
                DrawLine(_ent);
            }
        }

        private void DrawLine(Entity _ent)
        {
            gl.Begin(gl.LINES);
            {
                // Each consecutive pair becomes its own GL_LINES segment: 3 vertices emit 4 points
                // forming segments 0-1 and 1-2, and fewer than 2 vertices emit nothing.
                for (int i = 1; i < _ent.Vertices.Count(); i++)
                {
                    Point3D point1 = _ent.Vertices[i - 1];
                    Point3D point2 = _ent.Vertices[i];

                    point1.DrawGL();
                    point2.DrawGL();
                }
            }
            gl.End();
        }

        protected override void Draw(float screenToWorld, float patternLen, Dictionary<char, CharData> charDefs)
        {
            if (IsHybrid)
            {
                // Unselected curves get weight 2 by layer on every frame, which undoes the weight
                // of 3 set while selected.
                if (!Selected && GetType().Name != "LongStiffener")
                {
                    m_currentColor = gl.GetDoublev(gl.CURRENT_COLOR, 4);
                    LineWeightMethod = colorMethodType.byLayer;
                    LineWeight = 2;
                }

                if (nature == entityNatureType.Mesh)
                {
                    gl.CallList(wireDisplayList);
                }
                else
                {
                    base.Draw(screenToWorld, patternLen, charDefs);
                }
            }
            else
            {
                base.Draw(screenToWorld, patternLen, charDefs);
            }
        }

        public override bool Selected
        {
            get => base.Selected;
            set
            {
                // The check compares the runtime type name, so only classes named LongStiffener
                // keep their own weight.
                if (GetType().Name != "LongStiffener")
                {
                    if (value)
                    {
                        LineWeight = 3;
                    }
                    else
                    {
                        LineWeight = 2;
                    }
                }
                base.Selected = value;
            }
        }

        protected override void DrawSelected(float screenToWorld, float patternLength, float[] pattern, Dictionary<char, CharData> charDefs)
        {
            if (IsHybrid)
            {
                if (GetType().Name != "LongStiffener")
                {
                    if (Selected)
                    {

                        // The colour goes into GL state just before base.DrawSelected runs.
                        gl.Color4dv(GetSelectionColor());
                        LineWeight = 3;
                    }
                }
                base.DrawSelected(screenToWorld, patternLength, pattern, charDefs);
            }
            else
            { base.DrawSelected(screenToWorld, patternLength, pattern, charDefs); }
        }

        /// <summary>
        /// Delete wire display list.
        /// </summary>
        public override void Dispose()
        {
            if (IsHybrid)
            {
                ViewportLayout.DelList(ref wireDisplayList);
            }
            base.Dispose();
        }

        private double[] GetSelectionColor()
        {
            // EntityData is matched by equality with fixed strings; null or any unmatched value
            // gives red.
            if (EntityData != null)
            {
                if (EntityData.Equals("OrdinaryStiffenerElement"))
                {
                    return m_selGreen;
                }
                else if (EntityData.Equals("HardCorner"))
                {
                    return m_pink;
                }
                else if (EntityData.Equals("StiffenedPlate"))
                {
                    return m_orange;
                }
                else
                { return m_selRed; }
            }
            else
            { return m_selRed; }
        }

        #endregion
    }
}
