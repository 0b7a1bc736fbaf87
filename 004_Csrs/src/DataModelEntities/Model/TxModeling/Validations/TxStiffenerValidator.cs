/*
 * Checks one TxStiffener property per call. Given a property name, Validate returns a message when
 * the offset value, angle or stiffener count is empty (Nvalue has no value). It also returns one
 * when spacing is empty while the count is more than one. Messages carry the G00093 text and,
 * except for spacing, the stiffener group id as the row. An empty string means the property
 * passed.
 */
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.Resources;

namespace Csrs.DataModelEntities.Model.TxModeling.Validations
{
	internal class TxStiffenerValidator : IValidator
	{
		private TxStiffener m_stiffener;
		public TxStiffenerValidator(TxStiffener _stiffener)
		{
			m_stiffener = _stiffener;
		}
		#region IValidator Members

		public string Validate(object value)
		{
			string propertyName = value as string;
			string ErrorMsg = "";
			if (propertyName == m_stiffener.StiffenerOffsetValue.PropertyName && m_stiffener.StiffenerOffsetValue.Nvalue.HasValue == false)
			{
				ErrorMsg = "Offset Value " + Errors.G00093 + " at Row" + m_stiffener.StiffenerGroupID.Value.ToString(); 
				return ErrorMsg;
			}
			if (propertyName == m_stiffener.StiffAngle.PropertyName && m_stiffener.StiffAngle.Nvalue.HasValue == false)
			{
				ErrorMsg = "Angle  " + Errors.G00093 + " at Row" + m_stiffener.StiffenerGroupID.Value.ToString();
				return ErrorMsg;
			}
			if (propertyName == m_stiffener.StiffenerCount.PropertyName && m_stiffener.StiffenerCount.Nvalue.HasValue == false)
			{
				ErrorMsg = "No of Stiffener " + Errors.G00093 + " or zero at Row" + m_stiffener.StiffenerGroupID.Value.ToString();
				return ErrorMsg;
			}
			// Spacing is needed only for more than one stiffener: with a count of 1 and empty
			// spacing the check passes, and with a count of 3 it fails.
			if (propertyName == m_stiffener.StiffenerSpacing.PropertyName && m_stiffener.StiffenerSpacing.Nvalue.HasValue == false && m_stiffener.StiffenerCount.Value > 1)
			{
				// Unlike the other messages, this one gives no row id.
				ErrorMsg = "Stiffener Spacing cannot be zero or empty as number of stiffener is greater 1";
				return ErrorMsg;
			}
			
			return ErrorMsg;
		}

		#endregion
	}
}
