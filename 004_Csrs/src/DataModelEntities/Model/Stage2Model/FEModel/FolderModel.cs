/*
 * A group-tree node that holds a second child collection, Children, besides the tree items every
 * node carries. Children starts null. Cloning deep-copies both collections: the base copy
 * constructor clones the tree items, then this one clones each child through its own virtual
 * Clone, so every child keeps its runtime type. ChildNodes reads and writes the same collection as
 * Children.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.Practices.Unity;
using Csrs.Common.Base;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Constants;
using Csrs.Common.StructuralObjects;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Newtonsoft.Json;

namespace Csrs.DataModelEntities.Model.Stage2Model.FEModel
{
    public class FolderModel : GroupNodeModel
    {
        #region Miembros privados
        private ObservableCollection<GroupNodeModel> m_Children;
        #endregion

        #region Constructor

        public FolderModel()
            : base()
        {
            this.m_Children = null;
        }

        protected FolderModel(FolderModel folder)
            : base(folder)
        {
            // A null Children stays null in the clone rather than becoming an empty collection.
            if (folder.Children != null)
                this.Children = new ObservableCollection<GroupNodeModel>(folder.Children.ToList().Select(n => n.Clone()));
        }
        #endregion contructor

        #region Propiedades Serializables

        /// <summary>
        /// Obtiene o establece la colección de hijos del modelo de nodo de grupo.
        /// </summary>
        /// <value>
        /// La colección de hijos del modelo de nodo de grupo.
        /// </value>
        /// <summary>The import screen's name for Children.</summary>
        public ObservableCollection<GroupNodeModel> ChildNodes
        {
            get { return Children; }
            set { Children = value; }
        }

        public ObservableCollection<GroupNodeModel> Children
        {
            get
            {
                return m_Children;
            }
            set
            {
                // Change notices are raised only when a different collection instance is assigned.
                // Adding or removing items inside the existing collection raises only the
                // collection's own change events.
                if (m_Children != value)
                {
                    m_Children = value;
                    NotifyPropertyChange("Children", value);
                    this.NotifyPropertyChange("Children");
                }
            }
        }
        #endregion

        #region Overridden Method
        public override GroupNodeModel Clone()
        {
            return new FolderModel(this);
        }
        #endregion
    }
}
