using System.Linq;
using Csrs.Common;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelEntities.Model.Stage2Model.FEModel
{
    /// <summary>
    /// Where the fatigue screens find the group tree: that of the activated FE model of the open
    /// project (written from its callers).
    /// </summary>
    public class FEModelRepository
    {
        private static readonly FEModelRepository m_instance = new FEModelRepository();

        public static FEModelRepository Instance
        {
            get { return m_instance; }
        }

        /// <summary>The group tree of the activated model; an empty one while no model is activated.</summary>
        public ModelGroupData GroupTree
        {
            get
            {
                FEDataModel model = FEDataModel.Instance;
                if (model == null)
                {
                    return m_noModel;
                }
                if (model.GroupDataInfo == null)
                {
                    model.GroupDataInfo = new ModelGroupData();
                }
                return model.GroupDataInfo;
            }
        }

        private readonly ModelGroupData m_noModel = new ModelGroupData();
    }
}
