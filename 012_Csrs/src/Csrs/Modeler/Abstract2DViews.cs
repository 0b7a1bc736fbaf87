/*
 * Base for single-viewport 2D views that keeps an interaction mode and mirrors it onto Eyeshot's
 * ActionMode, and offers overridable hooks that keep zoom centred on the world centre and switch
 * rotation off.
 */
using devDept.Eyeshot;
using devDept.Geometry;

namespace Csrs.Modeler
{
    public abstract class Abstract2DViews : SingleViewportLayout
    {


        private EMode m_interactionMode;
        /// <summary>
        /// TwoDimView.GetMouseLocation returns this point unchanged, whatever screen point it is
        /// given.
        /// </summary>
        internal  Point3D m_currentPoint;

        protected Abstract2DViews()
        {
        }
        internal bool  SnapEndPoints { get; set; }
        internal bool ViewportOrthoMode { get; set; }

        internal EMode InteractionMode
        {
            get { return m_interactionMode; }
            set { SetMode(value);}
        }

        protected virtual void SetZoomMode()
        {
            Zoom.ZoomStyle = zoomStyleType.WorldCenter; //Keeps the world center at the center while zooming using the middle mouse button
        }

        protected virtual void SetRotationDisabled()
        {
            Rotate.Enabled = false;
        }

        /// <summary>
        /// Stores the mode first, then picks the matching ActionMode. Draw and None both map to
        /// actionType.None. A value with no case keeps the stored mode but leaves ActionMode as it
        /// was.
        /// </summary>
        protected virtual void SetMode(EMode eMode)
        {
            m_interactionMode = eMode;
            switch (eMode)
            {
                case EMode.Zoom:
                    this.ActionMode = actionType.Zoom;
                    return;
                case EMode.ZoomWindow:
                    this.ActionMode = actionType.ZoomWindow;
                    return;
                case EMode.Draw:
                    this.ActionMode = actionType.None;
                    return;
                case EMode.Select:
                    this.ActionMode = actionType.SelectByPick;
                    return;
                case EMode.Pan:
                    this.ActionMode = actionType.Pan;
                    return;
                case EMode.None:
                    this.ActionMode = actionType.None;
                    return;
            }
        }
    }   
}
