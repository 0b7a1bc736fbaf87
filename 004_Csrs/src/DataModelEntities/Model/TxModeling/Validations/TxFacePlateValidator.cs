/*
 * Checks one FacePlate property per call. Validate takes a property name. If it names Thickness or
 * Breadth and that value is zero, or names Material and that value is null, it returns the
 * property name, the G00076 error text and the face plate id. Any other case returns an empty
 * string.
 */
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.Resources;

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

		public string Validate(object value)
		{
			// A non-string argument becomes null here, so it is compared as null against each
			// property name.
			string propertyName = value as string;
			string ErrorMsg = "";
			
			
			if (propertyName == m_facePlateModel.Thickness.PropertyName && m_facePlateModel.Thickness.Value == 0)
			{
			 	ErrorMsg = m_facePlateModel.Thickness.PropertyName + " ";
				ErrorMsg = ErrorMsg + Errors.G00076 + " " + m_facePlateModel.FacePlateID.Value.ToString();
				return ErrorMsg;
			}
			if (propertyName == m_facePlateModel.Breadth.PropertyName && m_facePlateModel.Breadth.Value == 0)
			{
				ErrorMsg = m_facePlateModel.Breadth.PropertyName + " ";
				ErrorMsg = ErrorMsg + Errors.G00076 + " " + m_facePlateModel.FacePlateID.Value.ToString();
				return ErrorMsg;
			}
			if (propertyName == m_facePlateModel.Material.PropertyName && m_facePlateModel.Material.Value == null)
			{
				ErrorMsg = m_facePlateModel.Material.PropertyName + " ";
				ErrorMsg = ErrorMsg + Errors.G00076 + " " + m_facePlateModel.FacePlateID.Value.ToString();
				return ErrorMsg;
			}
			
			// An empty string tells the caller the named property passed.
			return ErrorMsg;
		}

		#endregion
	}
}
