/*
 * Hooks the viewport to change notifications from its ship data collections and redraws from them.
 * SubscribeCollectionChanged and SubscribeWebFrameEvents attach handlers to whichever collections
 * are non-null when they run. The first attaches each handler to both ItemChanged and
 * CollectionChanged; the second attaches to ItemChanged only. Of the handlers shown, only the
 * frame spacing one acts, rebuilding the ruler from Ship2DLinesCollection after an edit to an
 * unselected row. RefreshShip separately regenerates the profile and representation layers of the
 * 2D view.
 */
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using devDept.Graphics;
using System;
using System.Windows.Controls;

namespace Csrs.Modeler.Sketcher
{
    public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
    {
        #region Event subscription

        /// <summary>
        /// Only collections already assigned when this runs are hooked up; a collection set
        /// afterwards gets no handlers unless this is called again. Each call adds the handlers
        /// anew, so calling it twice makes every handler run twice per event.
        /// </summary>
        private void SubscribeCollectionChanged()
        {
            //  Frame spacings
            if (Ship2DLinesCollection != null)
            {
                Ship2DLinesCollection.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameSpacingCollection_ItemChanged);
                // The same handler also receives collection-level changes, adapted through
                // AsCollectionChangedHandler, so adds and removals reach the method that handles
                // item edits.
                Ship2DLinesCollection.CollectionChanged += AsCollectionChangedHandler(new EventHandler<NotifyCollectionChangeEventArgs>(FrameSpacingCollection_ItemChanged));
            }

            // Frame locations
            if (Ship2DPointsCollection != null)
            {
                Ship2DPointsCollection.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameLocationCollection_ItemChanged);
                Ship2DPointsCollection.CollectionChanged += AsCollectionChangedHandler(new EventHandler<NotifyCollectionChangeEventArgs>(FrameLocationCollection_ItemChanged));
            }

            // Bulkheads
            if (CargoHoldCollectionCL != null)
            {
                // CL, CT and ST are separate collections, each with its own handler attached to
                // both events in the same way as above.
                CargoHoldCollectionCL.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(CargoHoldCollectionCL_ItemChanged);
                CargoHoldCollectionCL.CollectionChanged += AsCollectionChangedHandler(new EventHandler<NotifyCollectionChangeEventArgs>(CargoHoldCollectionCL_ItemChanged));
            }

            if (CargoHoldCollectionCT != null)
            {
                CargoHoldCollectionCT.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(CargoHoldCollectionCT_ItemChanged);
                CargoHoldCollectionCT.CollectionChanged += AsCollectionChangedHandler(new EventHandler<NotifyCollectionChangeEventArgs>(CargoHoldCollectionCT_ItemChanged));
            }

            if (CargoHoldCollectionST != null)
            {
                CargoHoldCollectionST.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(CargoHoldCollectionST_ItemChanged);
                CargoHoldCollectionST.CollectionChanged += AsCollectionChangedHandler(new EventHandler<NotifyCollectionChangeEventArgs>(CargoHoldCollectionST_ItemChanged));
            }
            
            // Web Frame Spacings
            if (WebFrameSpacingCollection != null)
            {
                // Spacing and location collections for web frames are wired the same way, each
                // with its own handler.
                WebFrameSpacingCollection.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(WebFrameSpacingCollection_ItemChanged);
                WebFrameSpacingCollection.CollectionChanged += AsCollectionChangedHandler(new EventHandler<NotifyCollectionChangeEventArgs>(WebFrameSpacingCollection_ItemChanged));

            }

            // Web Frame locations
            if (WebFrameLocationCollection != null)
            {
                WebFrameLocationCollection.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(WebFrameLocationCollection_ItemChanged);
                WebFrameLocationCollection.CollectionChanged += AsCollectionChangedHandler(new EventHandler<NotifyCollectionChangeEventArgs>(WebFrameLocationCollection_ItemChanged));
            }
        }

        /// <summary>
        /// Public, so callers decide when these are attached. Unlike SubscribeCollectionChanged, it
        /// listens to ItemChanged alone, so adding or removing rows in these collections raises
        /// nothing here. Null collections are skipped, and repeated calls stack handlers just as
        /// above.
        /// </summary>
        public void SubscribeWebFrameEvents()
        {
            // Frame floor spacings
            if (FrameFloorSpacing != null)
            {
                FrameFloorSpacing.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameFloorSpacingCollection_ItemChanged);
            }

            // Frame hopper spacings
            if (HopperSpacing != null)
            {
                HopperSpacing.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameHopperSpacingCollection_ItemChanged);
            }

            // Side shell spacings
            if (SideShellSpacing != null)
            {
                SideShellSpacing.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameSideShellSpacingCollection_ItemChanged);
            }

            // Top Side spacings
            if (TopSideSpacing != null)
            {
                TopSideSpacing.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameTopSideSpacingCollection_ItemChanged);
            }

            // Duct Keel spacings
            if (DuctKeelSpacing != null)
            {
                DuctKeelSpacing.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameDuctKeelSpacingCollection_ItemChanged);
            }

            // Aft Fore Deck spacings
            if (AftForeDeckSpacing != null)
            {
                AftForeDeckSpacing.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameAftForeDeckSpacingCollection_ItemChanged);
            }

            // Aft Fore Side spacings
            if (AftForeSideSpacing != null)
            {
                AftForeSideSpacing.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameAftForeSideSpacingCollection_ItemChanged);
            }

            // Lower Stool spacings
            if (LowerStoolSpacing != null)
            {
                LowerStoolSpacing.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameLowerStoolSpacingCollection_ItemChanged);
            }

            // Upper Stool spacings
            if (UpperStoolSpacing != null)
            {
                UpperStoolSpacing.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameUpperStoolSpacingCollection_ItemChanged);
            }
        }

        private void FrameFloorSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
        }

        private void FrameHopperSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
        }

        private void FrameSideShellSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
        }

        private void FrameTopSideSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
        }

        private void FrameDuctKeelSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
        }

        private void FrameAftForeDeckSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
        }

        private void FrameAftForeSideSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
        }

        private void FrameLowerStoolSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
        }

        private void FrameUpperStoolSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
        }

        private void WebFrameSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
        }

        private void WebFrameLocationCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
        }

        private void CargoHoldCollectionCL_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {

        }

        private void CargoHoldCollectionCT_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
        }

        private void CargoHoldCollectionST_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
        }

        private void BulkHeadCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
        }

        private void FrameLocationCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the frame spacing ruler from the whole Ship2DLinesCollection after a row's
        /// value changes. For example, editing a property on row 3 while row 3 is unselected calls
        /// CreateRuler, but the same edit with row 3 selected does not.
        /// </summary>
        private void FrameSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            // Changes to RowID or IsSelected are filtered out, so selecting a row or renumbering
            // rows never triggers a redraw. These are exact string matches against the event's
            // property name.
            if (e.PropertyName != "RowID" && e.PropertyName != "IsSelected")
            {
                if (Ship2DLinesCollection != null)
                {
                    // e.RowID is used directly as an index into the collection, so it must name an
                    // existing row or the lookup fails.
                    if (!Ship2DLinesCollection[e.RowID].IsSelected)
                    {
                        // The ruler is rebuilt from the full collection rather than from the
                        // single changed row.
                        CreateRuler(Ship2DLinesCollection);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Regenerates the profile layer, then the representation layer. Each layer's position is
        /// looked up in the view's layer collection at call time rather than stored, so the call
        /// still finds both layers if others are added or reordered.
        /// </summary>
        public void RefreshShip()
        {
            int profileView = this.m_frame2dView.Layers.IndexOf(profileviewLayer);
            RegenerateLayer(profileView);
            int representationView = this.m_frame2dView.Layers.IndexOf(representationLayer);
            RegenerateLayer(representationView);
        }
    }
}
