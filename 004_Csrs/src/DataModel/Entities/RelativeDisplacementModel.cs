/*
 * A BaseItem whose dependent model is the relative displacement model of the Root resolved from
 * the container.
 */
using System;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
	public class RelativeDisplacementModel : BaseItem
	{
		private DateTime m_lastUpdateTS;

		public RelativeDisplacementModel()
		{

		}

		public override DateTime LastUpdateTS
		{
			get { return m_lastUpdateTS; }
			set
			{
				m_lastUpdateTS = value;
				// For example, a past time set while IsValid returns false becomes DateTime.Now. A
				// future time, or any time on a valid item, is kept as given.
				if (DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0 && !this.IsValid())
				{
					m_lastUpdateTS = DateTime.Now;
				}
			}
		}

		protected override void AddDependentValidations() { }

		public override BaseItem GetDependentModel()
		{
			var parentObject = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
			return parentObject.RelativeDisplacementModel;
		}
		public override bool IsValid()
		{
			return base.IsValid();
		}
	}

}
