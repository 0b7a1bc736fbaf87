/*
 * 2D view that, while DrawPlate is set, overlays a stippled black line at the bounding-box minimum
 * of the first entity that is exactly a CompositeCurve. For profiles other than FLAT the line runs
 * across the full width at that point's screen Y. For FLAT it runs down the full height at its
 * screen X. Construction hides the toolbar and turns off planar reflections.
 */
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using OpenGL;
using Graphics = System.Drawing.Graphics;
using static OpenGL.gl;

namespace Csrs.Modeler
{
    internal class Resource2DView : TwoDimView
    {
        private const int GlLineStipple = 0x0B24 ;
        private const int GlDepthTest = 0x0B71 ;
        private const int GlLines = 0x0001 ;

        System.Drawing.Font m_coordFont = new System.Drawing.Font ( "Tahoma" , 8 ) ;

        public Resource2DView()
        {
            ToolBar.Visible = false;
            var frameRenderer = this.Rendered;
            frameRenderer.PlanarReflections = false;
        }
        internal bool DrawPlate { get; set; }
        internal StiffenerProfileType _stiffProfile { get; set; }

        protected override void DrawOverlay(float drawScale, System.Drawing.RectangleF zoomRect)
        {
            
            // Stays 0 when there are no entities, so with DrawPlate set the line is drawn at
            // coordinate 0.
            int y = 0;
            if ( Entities.Count > 0 && DrawPlate && _stiffProfile != StiffenerProfileType.FLAT )
            {
                // GetType().Equals matches the exact type only, so when entities exist but none is
                // a CompositeCurve, First throws InvalidOperationException.
                var compositeCurve  = Entities.First( p => p.GetType().Equals( typeof(CompositeCurve ) ) )
                    as CompositeCurve ;
                y = ( int )WorldToScreen( compositeCurve.BoxMin).Y ;
            }
            else if ( Entities.Count > 0 && DrawPlate && _stiffProfile == StiffenerProfileType.FLAT )
            {
                 var compositeCurve  = Entities.First( p => p.GetType().Equals( typeof(CompositeCurve ) ) )
                    as CompositeCurve ;
                // For FLAT profiles y holds the screen X, which is used below as a vertical line's
                // position.
                y = ( int )WorldToScreen( compositeCurve.BoxMin).X ;
            }

            if ( DrawPlate && _stiffProfile != StiffenerProfileType.FLAT )
            {
                LineStipple ( 1 , 0x0C0F) ;
                Enable ( GlLineStipple ) ;
                LineWidth ( 1 ) ;
                // Depth testing is switched off so the line draws over the scene. It is restored
                // afterwards with stipple disabled, so later drawing is neither stippled nor free
                // of depth testing.
                Disable(GlDepthTest);
                Color3ub ( 0 , 0 , 0 ) ;
                
                Begin ( GlLines ) ;
                Vertex2d ( 0 , y ) ;
                Vertex2d ( Size.Width , y ) ;
                End ( ) ;
                
                 Disable ( GlLineStipple ) ;
                 Enable(GlDepthTest);
            }
            else if ( DrawPlate && _stiffProfile == StiffenerProfileType.FLAT )
            {
                LineStipple ( 1 , 0x0C0F) ;
                Enable ( GlLineStipple ) ;
                LineWidth ( 1 ) ;
                Disable(GlDepthTest);
                Color3ub ( 0 , 0 , 0 ) ;
                
                Begin ( GlLines ) ;
                Vertex2d ( y , 0 ) ;
                Vertex2d ( y , Size.Height ) ;
                End ( ) ;
                
                Disable ( GlLineStipple ) ;
                Enable(GlDepthTest);
            }

        }

    }
}
