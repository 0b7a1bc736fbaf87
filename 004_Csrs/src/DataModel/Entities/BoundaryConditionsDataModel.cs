using System;
using Csrs.Common;
using Csrs.Common.Base;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModelEntities.Model;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Boundary conditions of one FE model.
    /// </summary>
    [Serializable]
    public class BoundaryConditionsDataModel : BaseItem
    {
        /// <summary>The FE model the conditions belong to, and the bulkhead they stand at.</summary>
        public int ModelId { get; set; }

        /// <summary>The batch re-run's name of the model the conditions are of.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int TankDefinitionId => ModelId;

        public BulkheadInformation Boundary { get; set; }
        private BoundaryConstraints m_AftConstraints;
        private BoundaryConstraints m_ForeConstraints;

        /// <summary>
        /// The kind of FE model (a ModelType name, e.g. "FOREMOST") the conditions are for.
        /// </summary>
        public string MODEL_TYPE { get; set; }

        /// <summary>
        /// The constraint at the aft end of the model, and the one at its forward end.
        /// </summary>
        public BoundaryConstraints AftConstraints
        {
            get { return m_AftConstraints; }
            set
            {
                m_AftConstraints = value;
                SetParent(value);
                NotifyPropertyChanged(nameof(AftConstraints));
            }
        }

        public BoundaryConstraints ForeConstraints
        {
            get { return m_ForeConstraints; }
            set
            {
                m_ForeConstraints = value;
                SetParent(value);
                NotifyPropertyChanged(nameof(ForeConstraints));
            }
        }

        /// <summary>
        /// Lets the views know both constraints changed, and with validate also checks them again.
        /// (The constraint check calls it by the name PropertyChanged, which the change event of
        /// the item already holds.)
        /// </summary>
        public void ConstraintsChanged(bool validate)
        {
            NotifyPropertyChanged(nameof(AftConstraints));
            NotifyPropertyChanged(nameof(ForeConstraints));
            if (validate)
            {
                AftConstraints?.ValidateData();
                ForeConstraints?.ValidateData();
            }
        }
    
        /// <summary>The hull girder loads screen's forms: the load case of the conditions and the vertical conditions at the forward and aft bulkheads.</summary>
        public int LoadCaseID { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public BoundaryConstraints VerticalToFwdBulkheadCondition => ForeConstraints;
        [Newtonsoft.Json.JsonIgnore]
        public BoundaryConstraints VerticalToAftBulkheadCondition => AftConstraints;

        /// <summary>The hull girder targets screen's forms: the first boundary conditions of the project, and the load cases (their draughts) they hold for.</summary>
        public static BoundaryConditionsDataModel GetSingletonModel() =>
            CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BoundaryConditionsModel.BoundaryConditionsDataModel?.FirstOrDefault();

        [Newtonsoft.Json.JsonIgnore]
        public List<LoadCase> BoundaryConditions => LoadCaseControlModel.GetLDCSUIModel()?.LoadCases?.ToList() ?? new List<LoadCase>();
}
}
