/*
 * Holds a single reference to an UltimateResidualModel, null until UltimateModel is assigned; the
 * setter stores the caller's object itself, so both sides share later changes.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.ValidationRules;
using System;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public  class UltimateResultsModel: BaseItem
    {

        private UltimateResidualModel m_ultimateModel;

        public UltimateResultsModel()
        {
            m_ultimateModel = null;
        }


        #region PublicProperties

        public UltimateResidualModel UltimateModel
        {
            get { return m_ultimateModel; }
            set { m_ultimateModel = value; }
        }

        #endregion

    }
}
