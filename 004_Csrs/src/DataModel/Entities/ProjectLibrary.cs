/*
 * Groups the project's library collections of materials, brackets, cutouts, end connections and
 * stiffeners under one item. Each collection starts out null and is replaced as a whole through
 * its setter, which for most lists also calls SetParent on the new collection. The last-update
 * timestamp cannot be set to a past time unless the date check is disabled. The dependent model is
 * resolved from the container's Root.
 */
using System;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.ValidationRules;

namespace Csrs.DataModel.Entities
{
    public class ProjectLibrary : BaseItem
    {
        /// <summary>
        /// All lists start out null, so callers must assign a collection before reading its items.
        /// </summary>
        public ProjectLibrary()
        {
           m_materialsList = null;
           m_bracketsList = null;
           m_cutoutsList = null;
           m_ECList = null;
           m_stiffenersList = null;
        }

        ObservableCollectionExtention<MaterialModel> m_materialsList;
        public ObservableCollectionExtention<MaterialModel> MaterialList
        {
            get { return m_materialsList; }
            set
            {
                m_materialsList = value;
                SetParent(value);
            }
        }
        ObservableCollectionExtention<BracketModel> m_bracketsList;
        public ObservableCollectionExtention<BracketModel> BracketsList
        {
            get { return m_bracketsList; }
            set
            {
                m_bracketsList = value;
                SetParent(value);
            }
        }

        ObservableCollectionExtention<CutoutModel> m_cutoutsList;
        public ObservableCollectionExtention<CutoutModel> CutoutsList
        {
            get { return m_cutoutsList; }
            set
            {
                // Unlike the other list setters, this one stores the collection without calling
                // SetParent.
                m_cutoutsList = value;
            }
        }

        ObservableCollectionExtention<EndConnectionModel> m_ECList;
        public ObservableCollectionExtention<EndConnectionModel> ECList
        {
            get { return m_ECList; }
            set
            {
                m_ECList = value;
                SetParent(value);
            }
        }

        ObservableCollectionExtention<StiffenersModel> m_stiffenersList;
        public ObservableCollectionExtention<StiffenersModel> StiffenersList
        {
            get { return m_stiffenersList; }
            set
            {
                m_stiffenersList = value;
                SetParent(value);
            }
        }

        private DateTime _lastUpdateTS;
        public override DateTime LastUpdateTS
        {
            get
            {
                return _lastUpdateTS;
            }
            // A value earlier than now is replaced by DateTime.Now unless DisableTSDateCheck()
            // returns true. For example, setting yesterday's time stores the current time, while a
            // future time is kept as given.
            set
            {
                _lastUpdateTS = value;
                if (DateTime.Compare(_lastUpdateTS, DateTime.Now) < 0 && CsrsFrameworkHelper.DisableTSDateCheck() == false)
                {
                    _lastUpdateTS = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Returns the ProjectLibrary held by the Root registered under "Root" in the container,
        /// which need not be this instance.
        /// </summary>
        public override BaseItem GetDependentModel()
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return root.ProjectLibrary;
        }

        /// <summary>
        /// Always reports valid, whatever the lists contain.
        /// </summary>
        public override bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// Three JsonIgnore aliases return the same StiffenersList collection, so JSON holds only
        /// one copy of it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<StiffenersModel> StiffenerList => StiffenersList;
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<StiffenersModel> Stiffeners => StiffenersList;
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<StiffenersModel> StiffenersModel => StiffenersList;
    }
}
