/*
 * Checks one named property of a strake member type and returns an error message, or an empty
 * string when the value passes. Validate expects an object array holding the property name and
 * then the item. Only items that are StrakeMemberTypeModel are checked, and each message ends with
 * or embeds the StrakeID of the item's StrakeModel parent. Message text comes from
 * CSRSTextFileReader codes: G00075 for a missing value, G00076 for a zero value and G00079 for a
 * value over 250.
 */
using System;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using System.Collections.Generic;

namespace Csrs.DataModelEntities.Model.Modeling.Validations
{
	public class StrakeMemberTypeValidation : IValidator
	{
		StrakeMemberTypeModel m_model;
		 /// <summary>
		 /// These constants are matched against the property name with exact, case-sensitive string
		 /// equality; a name that matches none of them passes.
		 /// </summary>
		 const string m_csa1 = "a1";
		 const string m_cse1 = "e1";
		 const string m_csa2 = "a2";
		 const string m_cse2 = "e2";
		 const string m_csc = "c";
		 const string m_csd = "d";
		 const string m_csWebThickness = "WebThickness";
		 const string m_csWebMaterial = "WebMaterial";
		 const string m_csFlgPThickness = "FlgPThickness";
		 const string m_csFlgPMaterial = "FlgPMaterial";
		 const string m_csFlgSThickness = "FlgSThickness";
		 const string m_csFlgSMaterial = "FlgSMaterial";
		 const string m_csFlgBuildUp = "FlangeBuildUp";
		 const string m_csRadius = "Radius";

		public StrakeMemberTypeValidation(StrakeMemberTypeModel Model)
		{
			m_model = Model;
		}

		public string Validate(object value)
		{
			// A non-array argument makes values null and the indexing below throws, and an array
			// with fewer than two elements throws as well.
			object[] values = value as object[];

			string propertyName = values[0] as string;
			// If the second element is not a BaseItem, baseItem is null and the outer else returns
			// an empty string.
			BaseItem baseItem = (values[1] as BaseItem);
			int strakeId = 1;
			string errorMsg = String.Empty;

			if ((baseItem != null) && (baseItem is StrakeMemberTypeModel))
			{
				StrakeMemberTypeModel member = baseItem as StrakeMemberTypeModel;
				Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
				// The parent is cast to StrakeModel and its ID is dereferenced, so a member whose
				// parent is not a StrakeModel throws here.
				strakeId = (member.Parent as StrakeModel).StrakeID.Value;

				if (propertyName == m_csa1)
				{
					// A null value's ToString is empty, so the returned text starts with a space.
					// For example, a missing a1 gives " " followed by the G00075 text and the
					// strake ID. The same missing-then-zero check repeats for a2, c, d and web
					// thickness.
					if (!member.DimensionA1.Value.HasValue)
					{
						errorMsg = CSRSTextFileReader.GetString("G00075") + strakeId.ToString();
						return member.DimensionA1.Value.ToString() + " " + errorMsg;
					}


					if (member.DimensionA1.Value.GetValueOrDefault() == 0)
					{
						errorMsg = CSRSTextFileReader.GetString("G00076") + strakeId.ToString();
						return member.DimensionA1.Value.ToString() + " " + errorMsg;
					}

					return string.Empty;
				}
				else if (propertyName == m_csa2)
				{
					if (!member.DimensionA2.Value.HasValue)
					{
						errorMsg = CSRSTextFileReader.GetString("G00075") + strakeId.ToString();
						return member.DimensionA2.Value.ToString() + " " + errorMsg;
					}


					if (member.DimensionA2.Value.GetValueOrDefault() == 0)
					{
						errorMsg = CSRSTextFileReader.GetString("G00076") + strakeId.ToString();
						return member.DimensionA2.Value.ToString() + " " + errorMsg;
					}

					return string.Empty;
				}
				else if (propertyName == m_cse1)
				{
					// e1 and e2 are checked only for a missing value, so zero is accepted; the
					// flange build-up and radius rules depend on zero e values.
					if (!member.DimensionE1.Value.HasValue)
					{
						errorMsg = CSRSTextFileReader.GetString("G00075") + strakeId.ToString();
						return member.DimensionE1.Value.ToString() + " " + errorMsg;
					}

					return string.Empty;
				}

				else if (propertyName == m_cse2)
				{
					if (!member.DimensionE2.Value.HasValue)
					{
						errorMsg = CSRSTextFileReader.GetString("G00075") + strakeId.ToString();
						return member.DimensionE2.Value.ToString() + " " + errorMsg;
					}

					return string.Empty;
				}
				else if (propertyName == m_csc)
				{
					if (!member.DimensionC.Value.HasValue)
					{
						errorMsg = CSRSTextFileReader.GetString("G00075") + strakeId.ToString();
						return member.DimensionC.Value.ToString() + " " + errorMsg;
					}


					if (member.DimensionC.Value.GetValueOrDefault() == 0)
					{
						errorMsg = CSRSTextFileReader.GetString("G00076") + strakeId.ToString();
						return member.DimensionC.Value.ToString() + " " + errorMsg;
					}

					return string.Empty;
				}
				else if (propertyName == m_csd)
				{
					if (!member.DimensionD.Value.HasValue)
					{
						errorMsg = CSRSTextFileReader.GetString("G00075") + strakeId.ToString();
						return member.DimensionD.Value.ToString() + " " + errorMsg;
					}

					if (member.DimensionD.Value.GetValueOrDefault() == 0)
					{
						errorMsg = CSRSTextFileReader.GetString("G00076") + strakeId.ToString();
						return member.DimensionD.Value.ToString() + " " + errorMsg;
					}

					return string.Empty;

				}
				else if (propertyName == m_csWebThickness)
				{
					if (!member.WebThickness.Value.HasValue)
					{
						errorMsg = CSRSTextFileReader.GetString("G00075") + strakeId.ToString();
						return member.WebThickness.Value.ToString() + " " + errorMsg;
					}

					if (member.WebThickness.Value.GetValueOrDefault() == 0)
					{
						errorMsg = CSRSTextFileReader.GetString("G00076") + strakeId.ToString();
						return member.WebThickness.Value.ToString() + " " + errorMsg;
					}
					else if(member.WebThickness.Value.GetValueOrDefault() > 250)
					{
						errorMsg = "Web" + string.Format(CSRSTextFileReader.GetString("G00079"), strakeId);
						return errorMsg;
					}
					else
					{
						return string.Empty;
					}
					
				}
				else if (propertyName == m_csWebMaterial)
				{
					// Only a material value of exactly 0 is rejected, and here the message has no
					// space and no value prefix.
					if (member.WebMaterial.Value == 0)
					{
						errorMsg = "Material" + CSRSTextFileReader.GetString("G00075") + strakeId.ToString();
						return errorMsg;
					}
					else
					{
						return string.Empty;
					}
				}
				else if (propertyName == m_csFlgBuildUp)
				{
					// Flange thickness is required only unless both e1 and e2 equal 0. With e1=0
					// and e2=0, a null or zero thickness falls through to the last else and
					// passes. With e1=0 and e2=5, it is an error. A null e compares unequal to 0,
					// so it counts as non-zero here.
					if (member.FlgPThickness.Value == null
						&& !(member.DimensionE1.Value == 0
							&& member.DimensionE2.Value == 0))
                    {
						errorMsg = CSRSTextFileReader.GetString("G00075") + strakeId.ToString();
						return member.FlgPThickness.Value.ToString() + " " + errorMsg;
					}
					else if (member.FlgPThickness.Value == 0
						&& !(member.DimensionE1.Value == 0
							&& member.DimensionE2.Value == 0))
                    {
						errorMsg = CSRSTextFileReader.GetString("G00076") + strakeId.ToString();
						return member.FlgPThickness.Value.ToString() + " " + errorMsg;
					}
					else if (member.FlgPThickness.Value > 250)
                    {
						errorMsg = "Flange (Build Up)" + string.Format(CSRSTextFileReader.GetString("G00079"), strakeId);
						return  errorMsg;
					}
					else
					{
						return string.Empty;
					}
				}
				else if (propertyName == m_csRadius)
				{
					// A missing or zero radius is an error only when e1 or e2 is exactly 0. For
					// example, e1=0, e2=10 and radius 0 gives an error, while e1=5 and e2=10
					// passes.
					if (member.Radius.Nvalue == null
						|| member.Radius.Value == 0)
                    {
						if (member.DimensionE1.Value == 0
							|| member.DimensionE2.Value == 0)
						{
							errorMsg = member.Radius.Value.ToString() + CSRSTextFileReader.GetString("G00075") + strakeId.ToString();
							return errorMsg;
						}
						return string.Empty;
                    }
                    else
                    {
						return string.Empty;
					}
				}
			}
			else
			{
				return string.Empty;
			}

			// Reached when the item is a member type but the property name matches no branch.
			return string.Empty;
		}
	}
}
