using Csrs.Common;
using Csrs.Common.Interfaces;
using Csrs.DataModelEntities;
using Csrs.Modeler.Event;
using Csrs.Modeler.Interfaces;
using Csrs.Modeler.Interfaces.Transverse;
using Csrs.Modeler.Ruler;
using Csrs.Modeler.Transverse;
using Csrs.Modeler.Views;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.PubSubEvents;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace Csrs.Modeler.Sketcher.Transverse
{
    /// <summary>
    /// Interaction logic for TxTwoDimModelerViewPort.xaml
    /// </summary>
    public partial class TxTwoDimModelerViewPort : UserControl, Csrs.Modeler.Interfaces.Transverse.ITxSketcher, IRulerHost
    {
        /// <summary>
        /// Sets the selection mode of the Viewport
        /// </summary>
        /// <param name="mode">Mode of the selection</param>
        /// <param name="viewportMode">ViewPort Mode of the selection leftview default</param>
        private void SetSelectionMode(string mode, EViewports viewportMode = EViewports.LeftView)
        {
            EntityList entities;
            // Any value other than LeftView selects the second view and its entities.
            if (viewportMode == EViewports.LeftView)
            {
                entities = this.Entities;
            }
            else
            {
                entities = this.SecondEntities;
            }

            if (entities != null)
            {
                ViewportLayout SelectedViewportLayout;
                if (viewportMode == EViewports.LeftView)
                {
                    SelectedViewportLayout = m_modeler2dView;
                }
                else
                {
                    SelectedViewportLayout = m_modeler2dSecondView;
                }

                LayerList _layers = SelectedViewportLayout.Layers;
                List<string> _layerList = m_pickAnalyser.GetLayNames(mode);
                // Layers are matched by name, but entities store only a layer index, so names are
                // turned into indices first. A mode whose names match no layer leaves every entity
                // unpickable.
                List<int> _layerIndices = (from itm in _layers where _layerList.Contains(itm.Name) select _layers.IndexOf(itm)).ToList();
                // Iterates over a copied list of the entities. Highlight is cleared on every
                // entity, so nothing stays highlighted from the previous mode.
                entities.ToList().ForEach
                    (txt =>
                    {
                        if (_layerIndices.Contains(txt.LayerIndex))
                        {
                            txt.Highlighted = false;
                            txt.Hoverable = true;
                            txt.Selectable = true;
                        }
                        else
                        {
                            txt.Highlighted = false;
                            txt.Hoverable = false;
                            txt.Selectable = false;
                        }
                    }
                    );
            }
        }

        /// <summary>
        /// Adds entities to the layer.
        /// </summary>
        /// <param name="entity">Entity that needs to be added</param>
        /// <param name="layerName">Name of layer that has to get added</param>
        /// <param name="ViewPortLayoutView">ViewPort Mode of the selection leftview default</param>
        /// <returns>true if entity is added or returns false.</returns>
        private bool AddEntity(IEntity entity, string layerName = "Default", EViewports ViewPortLayoutView = EViewports.LeftView)
        {
            // Returns false for null and for an IEntity that is not an Eyeshot Entity, since only
            // Entity can go into an EntityList.
            if (entity != null && entity is Entity)
            {
                EntityList entities;
                // Only TopView goes to the second entity list; LeftView and every other value go
                // to the first.
                if (ViewPortLayoutView == EViewports.TopView)
                {
                    entities = this.SecondEntities;
                }
                else
                {
                    entities = this.Entities;
                }

                if (entities == null)
                    return false;

                // Adding an entity already in the list is refused and returns false, so it is
                // never added twice.
                if (entities.Contains(entity as Entity))
                    return false;

                entities.Add(entity as Entity, layerName);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes entities from the layer.
        /// </summary>
        /// <param name="entity">Entity that needs to be removed</param>
        /// <param name="viewportLayout">ViewPort Mode of the selection leftview default</param>
        /// <returns>true if entity is removed or returns false.</returns>
        private bool RemoveEntity(IEntity entity, EViewports viewportLayout = EViewports.LeftView)
        {
            if (entity != null && entity is Entity)
            {
                EntityList entities;
                // Any value other than LeftView removes from the second entity list.
                if (viewportLayout == EViewports.LeftView)
                {
                    entities = this.Entities;
                }
                else
                {
                    entities = this.SecondEntities;
                }

                if (entities != null)
                {
                    // Returns false when the entity was not in the list.
                    return entities.Remove(entity as Entity);
                }
            }

            return false;
        }
    }
}
