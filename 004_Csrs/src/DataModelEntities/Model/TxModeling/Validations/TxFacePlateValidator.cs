using Csrs.Common.Validation;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelEntities.Model.TxModeling.Validations
{
	public class TxFacePlateValidator : IValidator
	{
		private FacePlate m_facePlateModel;
		public TxFacePlateValidator(FacePlate _facePlate)
		{
			m_facePlateModel = _facePlate;
		}
		#region IValidator Members

		/// <summary>
		/// The value is expected to be a property name; anything other than a string becomes null
		/// and matches no check.
		/// </summary>
		public string Validate(object value)
		{
			string propertyName = value as string;
			string ErrorMsg = "";
			
			
			// Thickness and width are tested with CurrentValue == 0, while material is tested for
			// a null Value, so the empty checks differ by field.
			if (propertyName == m_facePlateModel.Thickness.PropertyName && m_facePlateModel.Thickness.CurrentValue == 0)
			{
			 	ErrorMsg = m_facePlateModel.Thickness.PropertyName + " ";
				// The message is the property name, a localized text and the row key, each
				// separated by a space.
				ErrorMsg = ErrorMsg + LocalizationMap.GetInstance().GetString("G00076") + " " + m_facePlateModel.KeyId.CurrentValue.ToString();
				return ErrorMsg;
			}
			if (propertyName == m_facePlateModel.Width.PropertyName && m_facePlateModel.Width.CurrentValue == 0)
			{
				ErrorMsg = m_facePlateModel.Width.PropertyName + " ";
				ErrorMsg = ErrorMsg + LocalizationMap.GetInstance().GetString("G00076") + " " + m_facePlateModel.KeyId.CurrentValue.ToString();
				return ErrorMsg;
			}
			if (propertyName == m_facePlateModel.MaterialName.PropertyName && m_facePlateModel.MaterialName.Value == null)
			{
				ErrorMsg = m_facePlateModel.MaterialName.PropertyName + " ";
				ErrorMsg = ErrorMsg + LocalizationMap.GetInstance().GetString("G00076") + " " + m_facePlateModel.KeyId.CurrentValue.ToString();
				return ErrorMsg;
			}
			
			return ErrorMsg;
		}

		#endregion
	}
}
