/*
 * Holds a multi-stiffener's two lists: web stiffener rows of type StiffenerModelMS and flat bar
 * entries of type StiffenersModel, each kept in one backing field. Most other properties are
 * aliases that read, and a few also replace, one of those two fields. Every alias of a list
 * therefore returns the same instance, and a change made through one is seen through all. Neither
 * field is set by the constructor, so both lists, and every alias over them, stay null until a
 * setter fills them. StiffenerModelCollection is the one separate list, created empty with the
 * object.
 */
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelEntities.Model.Resources
{
    /// <summary>
    /// A model for the model tab multi stiffener.
    /// </summary>
    public class MultiStiffenerModel : StiffenersModel
    {
        #region Private Fields
        /// <summary>
        /// Web rows; null until WebMultiStiffenerCollection, StiffenersWeb or
        /// StiffenerModelMSCollection assigns it.
        /// </summary>
        private ObservableCollectionExtention<StiffenerModelMS> m_webMultiStiffenerCollection;

        /// <summary>
        /// Flat bars; null until FlatBarCollection, StiffenersFlat or CountryStiffenerModels
        /// assigns it.
        /// </summary>
        private ObservableCollectionExtention<StiffenersModel> m_flatBarCollection;
        #endregion

        #region Constructor(s)

        /// <summary>
        /// Creates a new instance of the MultiStiffenerModel class.
        /// </summary>
        public MultiStiffenerModel(): base()
        {}

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the data attribute for the WebMultiStiffenerCollection.
        /// </summary>
        public ObservableCollectionExtention<StiffenerModelMS> WebMultiStiffenerCollection
        {
            get { return m_webMultiStiffenerCollection; }
            set { m_webMultiStiffenerCollection = value; }
        }

        /// <summary>
        /// Gets or sets the data attribute for the FlatBarCollection.
        /// </summary>
        public ObservableCollectionExtention<StiffenersModel> FlatBarCollection
        {
            get { return m_flatBarCollection; }
            set { m_flatBarCollection = value; }
        }

        // The names the stiffener library screen gives the two collections.
        public ObservableCollectionExtention<StiffenersModel> Stiffeners => FlatBarCollection;
        /// <summary>
        /// These read-only aliases read the field on each call, so after the web list is replaced
        /// they return the new list.
        /// </summary>
        public ObservableCollectionExtention<StiffenerModelMS> MSStiffeners => WebMultiStiffenerCollection;
        public ObservableCollectionExtention<StiffenerModelMS> StiffenerModelsMS => WebMultiStiffenerCollection;
        public ObservableCollectionExtention<StiffenersModel> StiffenerProfiles => FlatBarCollection;
        public ObservableCollectionExtention<StiffenerModelMS> MsRows => WebMultiStiffenerCollection;
        public ObservableCollectionExtention<StiffenerModelMS> stiffenerModelMS => WebMultiStiffenerCollection;
        public System.Collections.ObjectModel.ObservableCollection<StiffenersModel> CountryStiffenerModels
        {
            get { return FlatBarCollection; }
            // The setter builds a new ObservableCollectionExtention from value, so a later get
            // returns that new object, not the collection passed in. Handlers attached to the
            // passed-in collection hear nothing of changes made through this property.
            set { FlatBarCollection = new ObservableCollectionExtention<StiffenersModel>(value); }
        }
        public System.Collections.ObjectModel.ObservableCollection<StiffenerModelMS> StiffenerModelMSCollection
        {
            get { return WebMultiStiffenerCollection; }
            // Same as CountryStiffenerModels, for the web rows.
            set { WebMultiStiffenerCollection = new ObservableCollectionExtention<StiffenerModelMS>(value); }
        }
        /// <summary>The multi-stiffener's two kinds of member: its flat bars and its web stiffeners.</summary>
        public System.Collections.Generic.IEnumerable<StiffenersModel> PMATypes() => FlatBarCollection;
        /// <summary>
        /// Returns the live list itself, not a copy, so items added later show up in later
        /// enumerations; with no list set, this is null.
        /// </summary>
        public System.Collections.Generic.IEnumerable<StiffenerModelMS> HSTypes() => WebMultiStiffenerCollection;
        public ObservableCollectionExtention<StiffenerModelMS> MultiStiffenerModelCollection => WebMultiStiffenerCollection;
        public ObservableCollectionExtention<StiffenersModel> StiffenerModelColl => FlatBarCollection;
        public ObservableCollectionExtention<StiffenerModelMS> StiffenerModelCollMS => WebMultiStiffenerCollection;
        public ObservableCollectionExtention<StiffenerModelMS> StiffenersMS => WebMultiStiffenerCollection;
        public ObservableCollectionExtention<StiffenerModelMS> StiffenerCollectionMS => WebMultiStiffenerCollection;
        public ObservableCollectionExtention<StiffenersModel> WebStiffenerCollection => FlatBarCollection;
        public ObservableCollectionExtention<StiffenersModel> StiffenersCollection => FlatBarCollection;
        /// <summary>
        /// Unlike CountryStiffenerModels, these setters store the given instance itself, so the
        /// caller's collection and this model share it.
        /// </summary>
        public ObservableCollectionExtention<StiffenersModel> StiffenersFlat { get => FlatBarCollection; set => FlatBarCollection = value; }
        public ObservableCollectionExtention<StiffenerModelMS> StiffenersWeb { get => WebMultiStiffenerCollection; set => WebMultiStiffenerCollection = value; }
        /// <summary>The library stiffeners the multi-stiffener's web rows name.</summary>
        public ObservableCollectionExtention<StiffenersModel> StiffenerModelCollection { get; } = new ObservableCollectionExtention<StiffenersModel>();

        #endregion
    }
}
