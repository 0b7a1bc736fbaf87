/*
 * Prism region adapter that copies changes in a region's view collection into a NavigationPane's
 * Items. Added views are appended, removed views are taken out if present, and Replace, Move and
 * Reset changes are ignored. The region it creates is a SingleActiveRegion.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using Microsoft.Practices.Prism.Regions;
using Stema.Controls;

namespace Csrs.UserInterface.Utility
{
    public class NavPaneRegionAdapter : RegionAdapterBase<NavigationPane>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the Navpane Region...
        /// </summary>
        /// <param name="behaviorFactory"></param>
        public NavPaneRegionAdapter(IRegionBehaviorFactory behaviorFactory) : base(behaviorFactory)
        {
        }

        #endregion

        #region Methods
        #region Protected Overridable Methods

        /// <summary>
        /// Adapt method.
        /// </summary>
        /// <param name="region"></param>
        /// <param name="regionTarget"></param>
        protected override void Adapt(IRegion region, NavigationPane regionTarget)
        {
            // Subscribes once per adapted region, and the handler keeps a reference to
            // regionTarget, so every later Add or Remove on region.Views reaches that pane.
            region.Views.CollectionChanged += (sender, e) =>
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        // Each new item is cast to FrameworkElement, so an item of any other type
                        // throws InvalidCastException inside the handler.
                        foreach (FrameworkElement element in e.NewItems)
                        {
                            regionTarget.Items.Add(element);
                        }

                        break;
                    case NotifyCollectionChangedAction.Remove:
                        foreach (UIElement element in e.OldItems)
                        {
                            // The Contains check makes removing a view that is not in the pane do
                            // nothing.
                            if (regionTarget.Items.Contains(element))
                                regionTarget.Items.Remove(element);
                        }

                        break;
                    // Replace, Move and Reset land here and leave Items unchanged.
                    default:
                        return;
                }
            };
        }

        /// <summary>
        /// Creates navigation pane region.
        /// </summary>
        /// <returns></returns>
        protected override IRegion CreateRegion()
        {
            // SingleActiveRegion lets only one view be active at a time; activating a view
            // deactivates the previous one.
            return new SingleActiveRegion();
        }

        #endregion
        #endregion
    }
}
