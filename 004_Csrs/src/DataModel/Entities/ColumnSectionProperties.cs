using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.DataModel.Entities
{
	[Serializable]
	[JsonObject(IsReference = true)]
	public class ColumnSectionProperties : BaseItem
	{
		/// <summary>
		/// Holds the registered names of properties that are never validated; filled once during
		/// construction.
		/// </summary>
		private List<String> m_Prop_Allowed_Zero = new List<String>();

		#region Constructors
		/// <summary>
		/// This is the default paramaterless structure constructor
		/// </summary>
		public ColumnSectionProperties()
			: base()
		{
			// Registration must run in the constructor because every property stays null until
			// RegisterProperties assigns it.
			RegisterProperties();
		}
		#endregion

		/// <summary>
		/// Gets the Column Section
		/// </summary>
		/// <remarks>
		/// These is used to remove circular reference when serializing it,
		/// therefore is marked with the JsonIgnore attribute
		/// </remarks>
		[JsonIgnore]
		public ColumnSectionDefinition Section { get; set; }

		/// <summary>
		/// Physical sectional area
		/// </summary>
		public NDataAttribute<double> Apill { get; set; }

		/// <summary>
		/// Second moment of area about the y axis
		/// </summary>
		public NDataAttribute<double> MomentOfInertiaY { get; set; }

		/// <summary>
		/// Second moment of area about the z axis
		/// </summary>
		public NDataAttribute<double> MomentOfInertiaZ { get; set; }

		/// <summary>
		/// St. Venant's Torsional Constant.
		/// </summary>
		public NDataAttribute<double> TorsionalConstant { get; set; }

		/// <summary>
		/// Section's Polar second moment of area.
		/// Ipol = Iy + Iz
		/// </summary>
		/// <remarks> Note that this is not about the shear centre.</remarks>
		public NDataAttribute<double> Ipol { get; set; }

		/// <summary>
		/// Cwarp ( The Section's warping constant, the 6th moment. AKASectorial area coordinate Wn(su)
		/// 
		/// " For an open section, Cwarp represents the measure of bending restraint ".
		/// Cwarp =: Wns Wns dApill 
		/// where Wns = UnWarped section.
		/// </summary>
		public NDataAttribute<double> Cwarp { get; set; }

		/// <summary>
		/// Shear point 
		/// calculated by Routine 7 form CSECt5.f
		/// </summary>
		public NDataAttribute<double> ShearCentreY { get; set; }

		/// <summary>
		/// Shear Point 
		/// calculated by Routine 7 of CSECt5.f
		/// </summary>
		public NDataAttribute<double> ShearCentreZ { get; set; }

		/// <summary>
		///  Registers the section properties with their labels and units.
		/// </summary>
		private void RegisterProperties()
		{
			string resource = "Csrs.Resources.ColumnBucklingLabels";

			// The registered names ("Apill", "Iy", "Isv", "Y0", ...) are what validation errors
			// and the allowed-zero list match on, so renaming one changes both the error text and
			// the exemption lookup.
			Apill = RegisterNewNullProperty<double>("Apill", ValidateData, "AreaField".Get(resource), "AreaField".Get(resource), "cm2");
			MomentOfInertiaY = RegisterNewNullProperty<double>("Iy", ValidateData, "ConsA".Get(resource), "ConsA".Get(resource), "cm4");
			MomentOfInertiaZ = RegisterNewNullProperty<double>("Iz", ValidateData, "ConsB".Get(resource), "ConsB".Get(resource), "cm4");
			TorsionalConstant = RegisterNewNullProperty<double>("Isv", ValidateData, "ConsE".Get(resource), "ConsE".Get(resource), "cm4");
			Ipol = RegisterNewNullProperty<double>("Ipol", ValidateData, "ConsC".Get(resource), "ConsC".Get(resource), "cm4");
			Cwarp = RegisterNewNullProperty<double>("Cwarp", ValidateData, "ConsD".Get(resource), "ConsD".Get(resource), "cm6");
			ShearCentreY = RegisterNewNullProperty<double>("Y0", ValidateData, "ConsF".Get(resource), "ConsF".Get(resource), "cm");
			ShearCentreZ = RegisterNewNullProperty<double>("Z0", ValidateData, "ConsG".Get(resource), "ConsG".Get(resource), "cm");

			// Has default value
			m_Prop_Allowed_Zero.Add(ShearCentreY.Name);
			// The shear centre offsets are exempt from both checks below, so a missing, zero or
			// negative Y0/Z0 never raises an error; a symmetric section legitimately has its shear
			// centre on the axis, giving 0.
			m_Prop_Allowed_Zero.Add(ShearCentreZ.Name);

			// Every registered property is passed here so each one carries its unit; a property
			// added above must also be listed here.
			SetPropertyUnit(new string[]
			{
				Apill.Name,
				MomentOfInertiaY.Name,
				MomentOfInertiaZ.Name,
				TorsionalConstant.Name,
				Ipol.Name,
				Cwarp.Name,
				ShearCentreY.Name,
				ShearCentreZ.Name
			});
		}

		/// <summary>
		/// See <see cref="BaseItem.ValidateObject(String, CsrsValidationError)"/>.
		/// </summary>
		protected override Boolean ValidateObject(string key, CsrsValidationError ErrorInfo)
		{
			// The property check gives the property's error.
			ValidateProperty(ref key, GetItem(key), ref ErrorInfo);

			return base.ValidateObject(key, ErrorInfo);
		}

		/// <summary>
		/// Call each time need to set the whole entity to default value.
		/// </summary>
		/// <summary>The radii of gyration about y and z (sqrt(I / A)), in cm, as the section property command gives them.</summary>
		public NDataAttribute<double> RadiusOfGyrationY { get; } = new NDataAttribute<double>();
		public NDataAttribute<double> RadiusOfGyrationZ { get; } = new NDataAttribute<double>();
		public void ClearErrors() => ClearValidationErrors();
		public void ResetChanges() => ResetProperties();
		[Newtonsoft.Json.JsonIgnore]
		public new System.Collections.Generic.IEnumerable<IDataAttribute> Attributes => base.Attributes.Values;

		public void ResetProperties()
		{
			List<NDataAttribute<double>> props = new List<NDataAttribute<double>>()
			{
				Apill,
				MomentOfInertiaY,
				MomentOfInertiaZ,
				TorsionalConstant,
				Ipol,
				Cwarp,
				ShearCentreY,
				ShearCentreZ
			};

			// Set all props to null, as those values have to be calculated.
			foreach (var prop in props)
			{
				// Values go back to null rather than zero so that validation reports them as
				// missing until they are recalculated.
				prop.Nvalue = null;
				// Clearing the change record right after nulling keeps the reset itself from
				// showing up as a user edit.
				prop.RemoveError();
			}

			// Without this call the UI doesn't show the right chaged properties
			RaisePropertyChanged(props.Select(p => p.PropName).ToArray());
		}

		/// <summary>
		/// Validator the value of the property.
		/// </summary>
		/// <param name="prop"></param>
		private void ValidateProperty(ref string key, IDataAttribute prop, ref CsrsValidationError ErrorInfo)
		{
			// Names listed in m_Prop_Allowed_Zero skip validation entirely, not just the
			// greater-than-zero rule, so adding a name here also disables the missing-value error
			// for it.
			if (m_Prop_Allowed_Zero.Contains(prop.Name))
				return;

			// For those props does not have values
			if ((prop as INDataAttribute)?.GetNValue == null)
			{
				// The message is built from the property's registered name (for example "Iy"), the
				// GLC0008 text and the section name, so Section must be set before validation runs
				// or this line throws.
				String InfoString = prop.Name + Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("GLC0008")
					+ String.Format("SectionNameStag".Get("Csrs.Resources.ColumnBucklingLabels"), Section.Name.Value);

				ErrorInfo = new CsrsValidationError(prop.Name, "",
				  InfoString, "ColumnBucklingModel", false, EnumErrorType.Error, EnumErrorCategory.OtherError, "", "", 0, 0);
			}
			// Values must be greater than zero
			else if ((Double)(prop as INDataAttribute).GetNValue <= 0)
			{
				String InfoStringNotZeroValue = prop.Name + Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("GLC0006")
				+ String.Format("SectionNameStag".Get("Csrs.Resources.ColumnBucklingLabels"), Section.Name.Value);

				ErrorInfo = new CsrsValidationError(prop.Name, "",
				InfoStringNotZeroValue, "ColumnBucklingModel", false, EnumErrorType.Error, EnumErrorCategory.OtherError, "", "", 0, 0);
			}
		}
	}
}
