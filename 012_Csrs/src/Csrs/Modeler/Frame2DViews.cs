/*
 * 2D frame views that limit zooming and swallow Ctrl+A, X, C and V. Each ZoomCamera override first
 * asks IsAllowedZoomFactor about m_zoomFactor, then copies Camera.ZoomFactor into it whether or
 * not the zoom ran, so the next check sees the camera's current factor. ZoomWindow runs only while
 * that factor is below 33. The four subclasses add no behaviour, and FrameViewsFactory creates one
 * per frame view kind.
 */
using System;
using System.Windows.Forms;
using Csrs.Common.CommonEntities.Enumeration;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using OpenGL;
using Point = System.Drawing.Point;
using Region = System.Drawing.Region;

namespace Csrs.Modeler
{
    class  Frame2DViews : TwoDimView
    {
        /// <summary>
        /// Starts at 0.01 until the first ZoomCamera call copies the camera's factor.
        /// </summary>
        double m_zoomFactor = 0.01;
        private bool IsAllowedZoomFactor(int dy)
        {
            // Multiplies the factor by dy when dy is non-negative and divides by dy otherwise,
            // taking the absolute value; the result must lie strictly between 0.01 and 1000.
            // Example: factor 2, dy 120 gives 240 and passes; factor 10, dy 120 gives 1200 and is
            // refused; factor 0.5, dy -120 gives about 0.004 and is refused.
            var result = Math.Abs(dy >= 0 ? (m_zoomFactor * dy) : (m_zoomFactor / dy));
            // A dy of 0 tests the factor alone, so the starting 0.01 fails the strict lower bound.
            if (dy == 0)
            {
                result = m_zoomFactor;
            }
            return (result > 0.01) && (result < 1000);
        }
        
        internal Frame2DViews()
        {
            ModelerUtil.UnlockEyeshot(this);
            var Light1 = new LightSettings(new Vector3D(1, 0.8, -0.5), System.Drawing.Color.White, System.Drawing.Color.White, false, false, false);
            var Light2 = new LightSettings(new Vector3D(-1, -0.5, 0), System.Drawing.Color.Black, System.Drawing.Color.FromArgb(115, 115, 115), true, false,false);
            var Light3 = new LightSettings(new Vector3D(-1, -0.8, 0.5), System.Drawing.Color.FromArgb(100, 100, 100), System.Drawing.Color.Black, true, false, false);
            var Light4 = new LightSettings(new Vector3D(0.3, 0.7, 0), System.Drawing.Color.WhiteSmoke, System.Drawing.Color.Black, true, true, false);

            base.Light1 = Light1;
            base.Light2 = Light2;
            base.Light3 = Light3;
            base.Light4 = Light4;
            SetRotationDisabled();
            SetZoomMode();
        }
        
        public override void ZoomCamera(Point mousePos, int dy)
        {
            if (IsAllowedZoomFactor(dy))
            {
                base.ZoomCamera(mousePos, dy); 
            }
            m_zoomFactor = Camera.ZoomFactor;
        }

        public override void ZoomCamera(int dy)
        {
            
            if (IsAllowedZoomFactor(dy))
            {
                base.ZoomCamera(dy); 
            }
            m_zoomFactor = Camera.ZoomFactor;
            
        }

        public override void ZoomCamera(int dy, double zoomSpeed)
        {
           
            if (IsAllowedZoomFactor(dy))
            {
                base.ZoomCamera(dy, zoomSpeed);   
            }
            m_zoomFactor = Camera.ZoomFactor;
        }
        public override void ZoomWindow(Point p1, Point p2)
        {
            if (Camera.ZoomFactor < 33)
            {
                base.ZoomWindow(p1, p2); 
            }   
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Marking these shortcuts handled and returning skips the base handlers, so neither
            // TwoDimView's key handling nor Eyeshot sees them.
            if ( ( e.Control && e.KeyCode == Keys.A ) || ( e.Control && e.KeyCode == Keys.X ) 
                 || ( e.Control && e.KeyCode == Keys.C ) || ( e.Control && e.KeyCode == Keys.V ))
            {
                e.Handled = true ;
                return;
            }
            base.OnKeyUp(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if ( ( e.Control && e.KeyCode == Keys.A ) || ( e.Control && e.KeyCode == Keys.X ) 
                 || ( e.Control && e.KeyCode == Keys.C ) || ( e.Control && e.KeyCode == Keys.V ))
            {
                e.Handled = true ;
                return;
            }
            base.OnKeyDown(e);
        }
    }
    internal class LongFrame2DView : Frame2DViews
    {
        public LongFrame2DView()
        {
        }
    }
    internal class WebFrame2DView : Frame2DViews
    {
        public WebFrame2DView()
        {
        }
    }
    internal class BulkHead2DView : Frame2DViews
    {
        public BulkHead2DView() { }
    }
    internal class Compartment2DView : Frame2DViews
    {
        public Compartment2DView() { }
    }
}
