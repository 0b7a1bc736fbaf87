using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelEntities.Model.Resources
{
    /// <summary>
    /// A model for the model tab PMA.
    /// </summary>
    public class PMA : StiffenersModel
    {
        #region Private Fields

        /// <summary>
        /// The constructor leaves PMACollection null until a caller assigns it, and the setter
        /// replaces the reference outright.
        /// </summary>
        private ObservableCollectionExtention<StiffenerModelPMA> m_PMACollection;
        #endregion

        #region Constructor(s)

        /// <summary>
        /// Creates a new instance of the PMA class.
        /// </summary>
        public PMA()
        { }

        #endregion
        #region Public Properties            

        /// <summary>
        /// Gets or sets the data attribute for the PMACollection.
        /// </summary>
        public ObservableCollectionExtention<StiffenerModelPMA> PMACollection
        {
            get { return m_PMACollection; }
            set { m_PMACollection = value; }
        }

        /// <summary>The web stiffener rows under the name the PMA save-as uses.</summary>
        public ObservableCollectionExtention<StiffenerModelPMA> ListOfPMA => PMACollection;

        public System.Collections.ObjectModel.ObservableCollection<StiffenerModelPMA> UnitPma
        {
            get { return PMACollection; }
            set
            {
                PMACollection = value as ObservableCollectionExtention<StiffenerModelPMA>;
                if (PMACollection == null && value != null)
                {
                    PMACollection = new ObservableCollectionExtention<StiffenerModelPMA>();
                    foreach (StiffenerModelPMA row in value)
                        PMACollection.Add(row);
                }
            }
        }

        // The PMA's design data (the stove and ladder limits, yield stress, design thickness and k factor).
        public Csrs.Common.Base.DataAttribute<double> StoveZ1 { get; } = new Csrs.Common.Base.DataAttribute<double>();
        public Csrs.Common.Base.DataAttribute<double> Dtfs0 { get; } = new Csrs.Common.Base.DataAttribute<double>();
        public Csrs.Common.Base.DataAttribute<double> DTdesSLgreater0 { get; } = new Csrs.Common.Base.DataAttribute<double>();
        public Csrs.Common.Base.DataAttribute<double> Llower { get; } = new Csrs.Common.Base.DataAttribute<double>();
        public Csrs.Common.Base.DataAttribute<double> Lupper { get; } = new Csrs.Common.Base.DataAttribute<double>();
        public Csrs.Common.Base.DataAttribute<double> Fy { get; } = new Csrs.Common.Base.DataAttribute<double>();
        public Csrs.Common.Base.DataAttribute<double> Tdesign { get; } = new Csrs.Common.Base.DataAttribute<double>();
        public Csrs.Common.Base.DataAttribute<double> Kfactor { get; } = new Csrs.Common.Base.DataAttribute<double>();

        /// <summary>The web stiffener rows (the name the stiffener library screen uses).</summary>
        public ObservableCollectionExtention<StiffenerModelPMA> StiffenerModelPMA => PMACollection;
        public ObservableCollectionExtention<StiffenerModelPMA> TemplateNameList => PMACollection;

        #endregion
    }
}
