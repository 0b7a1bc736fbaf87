/*
 * Model entity for the fatigue assessment with no inputs of its own. LastUpdateTS moves past
 * timestamps forward to the current time, it adds no dependent validations, IsValid defers to the
 * base, and its dependent model is the one held by the container's Root.
 */
using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common;

namespace Csrs.DataModel.Entities
{
    public class FatigueAssessmentModel : BaseItem
    {
        private DateTime m_lastUpdateTS;
        public FatigueAssessmentModel()
            : base()
        {

        }
        public override DateTime LastUpdateTS
        {
            get { return m_lastUpdateTS; }
            set
            {
                m_lastUpdateTS = value;
                if (DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0)
                {
                    if (!CsrsFrameworkHelper.DisableTSDateCheck())
                    { m_lastUpdateTS = DateTime.Now; }
                }
            }
        }
        protected override void AddDependentValidations()
        {
        }
        public override BaseItem GetDependentModel()
        {
            // The Root is resolved from the container under the key "Root" on each call, so the
            // returned model may be a different instance from this one.
            Root objRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return objRoot.FatigueAssessmentModel;
        }
        public override bool IsValid()
        {
            return base.IsValid();
        }
    }

}
