/*
 * Implements the per-case internal pressure handlers used by the rule engine, along with small
 * context objects whose methods serve as filters over holds, tanks, bulkheads and additional
 * holds. All four Compute handlers share one signature and return a pressure as a double. Three of
 * them also write the reference, description and (for testing) symbols into the supplied LoadSet's
 * Calculation. Each context class holds public fields that the caller must assign before any of
 * its match methods is called, because every method reads those fields and nothing initialises
 * them here.
 */
namespace Csrs.RuleEngine
{
	using Csrs.Common;
	using Csrs.Common.Base;
	using Csrs.Common.CommonEntities.Enumeration;
	using Csrs.DataModel.Entities;
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;

	public partial class InternalPressure
	{
		private sealed partial class InternalPressureRules
		{
			/// <summary>
			/// Builds the tank testing pressure Pst. It gathers the section, the additional-hold
			/// count, the air pipe top and the relief valve pressure, then passes them to
			/// GetPstPressure. That call also returns the testing load height, which is used only
			/// as a symbol.
			/// </summary>
			internal double ComputeTankTestingPressure(InternalPressure intPressure, IntermediatePressure intermediatePressure, LoadSet loadSet,
				CompartmentInformation compartment, Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads)
			{
				SectionModel section = SectionModel.GetSectionModel(intermediatePressure.CargoHoldNumber.Value);
				// Only the number of additional holds found for this hold and compartment is
				// passed on; the hold records themselves are not used.
				int noOfAdditionalHold = InternalPressure.m_dataQueryAPI.GetAdditionalHoldMethod(intermediatePressure.CargoHoldNumber.Value,
					compartment.CompartmentNumber.Value).Count;
				double airPipeTop = compartment.AirPipeTop.Value;
				// Floors the relief valve pressure at 25 kN/m2: an input of 10 becomes 25, while
				// 40 stays 40.
				double reliefValvePressure = Math.Max(compartment.ReliefValvePressure.Value, 25.0);

				// A cargo hold carrying liquid mud ignores its own air pipe top and uses the hold
				// top instead. The hold top is read in millimetres and converted to metres plus
				// 0.76, so a hold top Z of 20000 gives 20.76.
				if (compartment.CompartmentType.Value == CompartmentType.CARGOHOLD && compartment.ContentType.Value == ContentType.LIQUIDMUD)
				{
					airPipeTop = InternalPressure.m_dataQueryAPI.GetCargoHoldTop(intermediatePressure.CargoHoldNumber.Value, false).Z.Value / 1000.0 + 0.76;
				}

				double testingLoadHeight = 0.0;
				// The air pipe height is taken as an absolute difference, so a tank top above the
				// air pipe top still gives a positive height. For example, tank top 22.0 and air
				// pipe top 20.76 give 1.24.
				double Pst = intPressure.GetPstPressure(compartment.CompartmentType.Value, compartment.ContentType.Value,
					intermediatePressure.LoadPoint.Z.Value, compartment.TankTop.Value, section.BulkheadDeckZ.Value,
					Math.Abs(airPipeTop - compartment.TankTop.Value), reliefValvePressure, section.DeckZ.Value, noOfAdditionalHold, out testingLoadHeight);

				loadSet.LoadReference.Value = InternalStaticPressureType.INTERNAL_STATIC_PRESSURE_TESTING;
				loadSet.Calculation.AddReference("1-4-6/7.1.1");

				// The description is replaced only when it does not already mention Pst, so
				// repeated calls on the same LoadSet do not overwrite it each time.
				if (!loadSet.Calculation.Description.Contains("Pst"))
				{
					loadSet.Calculation.Description = "Tank testing Pressure, Pst";
				}

				// Symbols are added only when intermediate output is on and no symbols exist yet,
				// so a LoadSet that already carries symbols keeps its existing list.
				if (Composite.IntermediateCalc && loadSet.Calculation.Symbols == null)
				{
					loadSet.Calculation.AddSymbol(compartment.TankTop, "1-4-6/Symbols", "Z top of compartment");
					loadSet.Calculation.AddSymbol(DataConvert.ConvertDoubleToString(airPipeTop, "Z top of air pipe", "m"), "1-4-6/Symbols", "Z top tank");
					loadSet.Calculation.AddSymbol(DataConvert.ConvertDoubleToString(section.BulkheadDeckZ.Value, "Z coordinate, of the bulkhead deck", "m"), "1-4-6/Symbols", "Z bulkhead deck");
					loadSet.Calculation.AddSymbol(DataConvert.ConvertDoubleToString(intermediatePressure.LoadPoint.Z.Value, "Z-co-ordinate of load point", "m"), "1-4-6/Symbols", "Z load point");
					loadSet.Calculation.AddSymbol(DataConvert.ConvertDoubleToString(testingLoadHeight, "Testing load height", "m"), "1-4-6/Table 13", "HR");
					loadSet.Calculation.AddSymbol(DataConvert.ConvertDoubleToString(Math.Abs(airPipeTop - compartment.TankTop.Value), "Height of air pipe, hair", "m"), "1-4-6/Symbols", "hair");
					loadSet.Calculation.AddSymbol(DataConvert.ConvertDoubleToString(reliefValvePressure, "Pressure relief valve, Ppv", "kN/m2"), "1-4-6/Symbols", "Ppv");
				}

				NameValueExpression.AddLoadCalcExpression(string.Format("Pressure (Pst) : {0}", Pst), EnumCategory.TRACE_LOAD_TECHNICAL, EnumPriority.LOW);
				return Pst;
			}

			/// <summary>
			/// Handler for cases that carry no internal pressure; it returns 0 and leaves the
			/// LoadSet unchanged.
			/// </summary>
			internal double ComputeNoPressure(InternalPressure intPressure, IntermediatePressure intermediatePressure, LoadSet loadSet,
				CompartmentInformation compartment, Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads)
			{
				return 0.0;
			}

			/// <summary>
			/// Resets the expression and sets the Marsden calculation type and static bulk-cargo
			/// reference before calling GetPBSCalc. That call receives the LoadSet already
			/// configured this way.
			/// </summary>
			internal double ComputeBulkSpacePressure(InternalPressure intPressure, IntermediatePressure intermediatePressure, LoadSet loadSet,
				CompartmentInformation compartment, Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads)
			{
				double pBS = 0;
				loadSet.Calculation.Expression = null;
				loadSet.SetPressureCalcType(CalculationMethod.MARSDEN);
				loadSet.LoadReference.Value = InternalStaticPressureType.INTERNAL_STATIC_PRESSURE_BULKCARGO;
				loadSet.Calculation.AddReference("1-4-6/2.4.2");

				// The suffix is appended rather than assigned, so the existing description is
				// kept. The Contains check stops the suffix from being added twice when the
				// handler runs again on the same LoadSet.
				if (!loadSet.Calculation.Description.Contains("P_bs"))
				{
					loadSet.Calculation.Description = loadSet.Calculation.Description + " due to dry bulk cargo, P_bs";
				}

				pBS = intPressure.GetPBSCalc(intermediatePressure, loadSet, compartment);

				NameValueExpression.AddLoadCalcExpression(string.Format("Pressure (Phb) : {0}", pBS), EnumCategory.TRACE_LOAD_TECHNICAL, EnumPriority.LOW);
				return pBS;
			}

			/// <summary>
			/// The dry bulk dynamic pressure comes from GetPBDCalc, which, unlike the static bulk
			/// handler, also receives the accelerations, hull girder loads, load case and load
			/// combination factor. The dynamic reference and the two rule references are set only
			/// after that call returns.
			/// </summary>
			internal double ComputeDryBulkPressure(InternalPressure intPressure, IntermediatePressure intermediatePressure, LoadSet loadSet,
				CompartmentInformation compartment, Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads)
			{
				double pBD = 0;
				loadSet.Calculation.Expression = null;
				loadSet.SetPressureCalcType(CalculationMethod.MARSDEN);

				pBD = intPressure.GetPBDCalc(intermediatePressure, loadSet, compartment, acceleration, hullGirderLoads, loadCase, lcf);

				loadSet.DynamicLoadReference.Value = InternalDynamicPressureType.INTERNAL_DYNAMIC_PRESSURE_BULKCARGO;
				loadSet.Calculation.AddReference("1-4-6/2.4.1");
				loadSet.Calculation.AddReference("1-4-6/2.4.3");

				// Same guarded append as the static bulk handler, keyed on P_bd, so both suffixes
				// can coexist in one description.
				if (!loadSet.Calculation.Description.Contains("P_bd"))
				{
					loadSet.Calculation.Description = loadSet.Calculation.Description + " due to dry bulk cargo, P_bd";
				}

				NameValueExpression.AddLoadCalcExpression(string.Format("Pressure (Pbd) : {0}", pBD), EnumCategory.TRACE_LOAD_TECHNICAL, EnumPriority.LOW);
				return pBD;
			}

			/// <summary>Depth of Cargo in Meter. reduced by half depth</summary>
			/// <returns>double value.</returns>
			internal double SubtractDepthCorrection(double xBHD, double DepthOfCorr) => xBHD - (DepthOfCorr / 2) / 1000.0;

			/// <summary>Depth of Cargo in Meters. Increased by half depth </summary>
			/// <returns>double value.</returns>
			internal double AddDepthCorrection(double xBHD, double DepthOfCorr) => xBHD + (DepthOfCorr / 2) / 1000.0;

			/// <summary>Depth of Cargo in Meter.</summary>
			/// <returns>double value.</returns>
			internal double GetBaseBulkheadValue(double xBHD, double DepthOfCorr) => xBHD;

			/// <summary>
			/// Gets the type of the content aft cargo.
			/// </summary>
			/// <param name="chRuleDefine">The ch rule define.</param>
			/// <returns>Cargo Type</returns>
			internal CargoType GetFirstCargoType(CHRuleDefine chRuleDefine)
			{
				// An unset aft cargo type falls back to VOIDSPACE; the forward, other and
				// adjacent-hold getters below follow the same pattern for their own fields.
				if (chRuleDefine.AftCargoType.Value.HasValue)
				{
					return chRuleDefine.AftCargoType.Value.Value;
				}

				return CargoType.VOIDSPACE;
			}

			/// <summary>
			/// Gets the type of the content fwd cargo.
			/// </summary>
			/// <param name="chRuleDefine">The ch rule define.</param>
			/// <returns>Cargo Type</returns>
			internal CargoType GetSecondCargoType(CHRuleDefine chRuleDefine)
			{
				if (chRuleDefine.FwdCargoType.Value.HasValue)
				{
					return chRuleDefine.FwdCargoType.Value.Value;
				}

				return CargoType.VOIDSPACE;
			}

			/// <summary>
			/// Gets the type of the content other cargo.
			/// </summary>
			/// <param name="chRuleDefine">The ch rule define.</param>
			/// <returns>Cargo Type</returns>
			internal CargoType GetThirdCargoType(CHRuleDefine chRuleDefine)
			{
				if (chRuleDefine.OtherCargoType.Value.HasValue)
				{
					return chRuleDefine.OtherCargoType.Value.Value;
				}

				return CargoType.VOIDSPACE;
			}

			/// <summary>
			/// Gets the type of the content hold cargo.
			/// </summary>
			/// <param name="chRuleDefine">The ch rule define.</param>
			/// <returns>Cargo Type</returns>
			internal CargoType GetFourthCargoType(CHRuleDefine chRuleDefine)
			{
				if (chRuleDefine.AdjHoldCargoType.Value.HasValue)
				{
					return chRuleDefine.AdjHoldCargoType.Value.Value;
				}

				return CargoType.VOIDSPACE;
			}
		}

		/// <summary>
		/// Predicate holder for hold and tank lookups. The three hold methods each compare a hold's
		/// number with the compartment's cargo hold number and so return the same result for the
		/// same hold. IsTankInHold matches tanks by the name of _cargoHold, so that field must be
		/// set before it is used.
		/// </summary>
		internal sealed class HoldCompartmentMatcher
		{
			public CompartmentInformation compartment;
			public CargoHold _cargoHold;

			internal bool IsHoldInCompartment(CargoHold o)
			{
				return o.HoldNumber.Value == compartment.CargoHoldNumber.Value;
			}

			internal bool IsHoldInSameCompartment(CargoHold o)
			{
				return o.HoldNumber.Value == compartment.CargoHoldNumber.Value;
			}

			internal bool IsHoldInCompartmentGroup(CargoHold o)
			{
				return o.HoldNumber.Value == compartment.CargoHoldNumber.Value;
			}

			internal bool IsTankInHold(CargoTank p)
			{
				return p.CargoHoldName.Value == _cargoHold.Name;
			}
		}

		/// <summary>
		/// Has the same shape as HoldCompartmentMatcher. The hold filters key on the compartment's
		/// cargo hold number, and the tank filter keys on the assigned cargo hold's name.
		/// </summary>
		internal sealed class DynamicPressureLoadContext
		{
			public CompartmentInformation compartment;
			public CargoHold _cargoHold;

			internal bool IsHoldInFilteredCompartment(CargoHold o)
			{
				return o.HoldNumber.Value == compartment.CargoHoldNumber.Value;
			}

			internal bool IsHoldInFilteredGroup(CargoHold o)
			{
				return o.HoldNumber.Value == compartment.CargoHoldNumber.Value;
			}

			internal bool IsHoldInFilteredSet(CargoHold o)
			{
				return o.HoldNumber.Value == compartment.CargoHoldNumber.Value;
			}

			internal bool IsFilteredTankInHold(CargoTank p)
			{
				return p.CargoHoldName.Value == _cargoHold.Name;
			}
		}

		/// <summary>
		/// Matches bulkheads by frame number against the stored aft or forward frame attribute.
		/// Each method reads only its own field, so only the field in use needs to be set.
		/// </summary>
		internal sealed class BulkheadFrameContext
		{
			public DataAttribute<int> _aftBHDFrameNumber;
			public DataAttribute<int> _fwdBHDFrameNumber;

			internal bool MatchesAftBulkhead(BulkheadInformation a)
			{
				return a.FrameNumber.Value == _aftBHDFrameNumber.Value;
			}

			internal bool MatchesForwardBulkhead(BulkheadInformation a)
			{
				return a.FrameNumber.Value == _fwdBHDFrameNumber.Value;
			}
		}

		internal sealed class AdditionalHoldContext
		{
			public SectionModel _section;
			public CargoHold _cargoHold;

			/// <summary>
			/// Tests whether the section's frame falls inside the hold using a half-open range, aft
			/// frame inclusive and forward frame exclusive. For a hold spanning frames 100 to 120,
			/// a section at frame 100 matches and one at frame 120 does not.
			/// </summary>
			internal bool IsHoldWithinSection(CargoHold o)
			{
				int? aftFrame = o.AftFrameNumber.Value;
				int sectionFrame = _section.FrameNumber.Value;
				// The hold frames are nullable, and a lifted comparison with null is false. A hold
				// missing either its aft or forward frame therefore never matches.
				if (aftFrame <= sectionFrame)
				{
					int? fwdFrame = o.FwdFrameNumber.Value;
					sectionFrame = _section.FrameNumber.Value;
					return fwdFrame > sectionFrame;
				}

				return false;
			}

			internal bool MatchesAdditionalHold(AdditionalHold a)
			{
				// Matches additional holds to the stored cargo hold by name using Equals, so
				// _cargoHold must be assigned first.
				return a.CargoHoldName.Value.Equals(_cargoHold.Name);
			}
		}

		internal sealed partial class AdjacentHoldContext
		{
			/// <summary>
			/// Carries the section and the current and adjacent cargo holds for the rest of this
			/// partial class; the caller assigns them.
			/// </summary>
			public SectionModel _section;
			public CargoHold _currentCargoHold;
			public CargoHold _adjCargoHold;
		}
	}
}
