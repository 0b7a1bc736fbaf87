/*
 * Sets up the view model behind the principal particulars screen and prepares its model for
 * editing. Initialize loads the shared model from ModelManager, or creates an empty one, and marks
 * zero-valued key inputs as user inputs. It then subscribes to the model's change and error events
 * and fills m_DecisionTable, which maps changed-property keys to recalculations and profile
 * notifications. Defaults for grab weight, maximum density and the BC notation are applied
 * according to the ship type in AppContext. Last, it attaches the handlers that keep emergency
 * ballast draught and density input type consistent with their values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.BasicDataModule.ViewModels;

public partial class PrincipleParticularsViewModel : BaseViewModel
{
	/// <summary>
	/// These dirty flags are static and public, so every instance and any other class share one
	/// value for each.
	/// </summary>
	public static bool _isPrincipleParticularsProfileViewDirty;

	public static bool _isPrincipleParticularsPlaneViewDirty;

	public static bool _isPrincipleParticularsFSDirty;

	/// <summary>
	/// Keys are change identifiers and values are the reactions to run for them; Dictionary.Add
	/// throws on a repeated key, so each key appears once.
	/// </summary>
	private Dictionary<string, Action> m_DecisionTable;

	private bool m_IsBcorMDCalculated;

	private bool m_IsMBtoMDRatio;

	private bool m_IsRuleLengthMouldedBreadthRatio;

	private bool m_RuleLengthValueRange;

	private bool m_blockCoefficientValue;

	private IUnityContainer m_unityContainer;

	private FreeboardType m_FBType;

	private EnumMP m_MPType;

	private EnumClassNotation m_BCNType;

	private IResourceProvider m_ResourceProvider;

	private string m_imageSource;

	/// <summary>
	/// Filled in Initialize with the class notation choices that apply to the current ship type.
	/// </summary>
	public List<KeyValuePair<EnumClassNotation, string>> _bCNTypeList;

	private bool m_UnladenGrabWeightEnabled = true;

	private bool m_IsBCNotationComboVisible = true;

	/// <summary>
	/// Expression-bodied, so a new list is built on every read.
	/// </summary>
	public List<KeyValuePair<AngleOfRepose, string>> AngleofReposeList => ExtensionMethods.GetValuesForComboBox<AngleOfRepose>(AngleOfRepose.LowAngle);

	public PrincipleParticularsModel PrincipleParticularModel { get; set; }

	protected override string Model => typeof(PrincipleParticularsModel).Name;

	public PrincipleParticularsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, ModelManager modelManager, IUnityContainer _unityContainer)
		: base(regionManager, eventAggregator)
	{
		m_unityContainer = _unityContainer;
		// Runs in the constructor so that the model, the resources and the handlers exist before
		// any binding reads PrincipleParticularModel.
		Initialize();
	}

	public void Initialize()
	{
		// When the ModelManager has no model yet, a fresh one is used, so PrincipleParticularModel
		// is never null after this block.
		PrincipleParticularModel = ModelManager.GetPrincipleParticularsModel();
		if (PrincipleParticularModel == null)
		{
			PrincipleParticularModel = new PrincipleParticularsModel();
		}
		// A value of 0 counts as not yet entered; for example, a new model with LPP 0 gets
		// InputType Input, while a loaded LPP of 180 keeps its stored input type.
		if (PrincipleParticularModel.LengthBetweenPerpendiculars.Value == 0)
		{
			PrincipleParticularModel.LengthBetweenPerpendiculars.InputType = EnumInputType.Input;
		}
		if (PrincipleParticularModel.ScantlingDraught.Value == 0)
		{
			PrincipleParticularModel.ScantlingDraught.InputType = EnumInputType.Input;
		}
		if (PrincipleParticularModel.MaxAheadSS.Value == 0)
		{
			PrincipleParticularModel.MaxAheadSS.InputType = EnumInputType.Input;
		}
		SetPrincipleParticularResource("Csrs.Resources.PrincipleParticulars");
		MergePrincipleParticularResource("Princ_Particulars");
		INotifyPropertyChanged notifyModel = PrincipleParticularModel;
		PrincipleParticularModel.OnRaiseError += PrincipleParticularModel_OnRaiseError;
		// Removing before adding keeps notify_PropertyChanged from being attached twice when
		// Initialize runs again on the same model.
		notifyModel.PropertyChanged -= notify_PropertyChanged;
		notifyModel.PropertyChanged += notify_PropertyChanged;
		// A new table is built on each call, which keeps the Add calls below from throwing on keys
		// added by an earlier call.
		m_DecisionTable = new Dictionary<string, Action>();
		m_DecisionTable.Add("MouldedDisp", delegate
		{
			OnMouldedDisplacementChanged();
		});
		m_DecisionTable.Add("ScantlingDraught", delegate
		{
			OnScantlingDraughtChange();
		});
		m_DecisionTable.Add("BlockCoeff", delegate
		{
			OnBlockCoefficientChanged();
		});
		// A change to either breadth or depth leads to the same block coefficient recalculation.
		m_DecisionTable.Add("MouldedBreadth", delegate
		{
			BlockCoefficientCalculation();
		});
		m_DecisionTable.Add("MouldedDepth", delegate
		{
			BlockCoefficientCalculation();
		});
		// The profile is notified first and the rule length is recomputed after it; the same order
		// holds for ExtremeLWL and FPToFEDist.
		m_DecisionTable.Add("LPP", delegate
		{
			NotifyProfileMethodProcess("LPP");
			RuleLengthCalculation();
		});
		m_DecisionTable.Add("ExtremeLWL", delegate
		{
			NotifyProfileMethodProcess("LWL");
			RuleLengthCalculation();
		});
		m_DecisionTable.Add("RudderStock", delegate
		{
			RuleLengthCalculation();
		});
		m_DecisionTable.Add("FPToFEDist", delegate
		{
			NotifyProfileMethodProcess("FPToFEDist");
			RuleLengthCalculation();
		});
		m_DecisionTable.Add("RuleLength", delegate
		{
			RuleLengthInputTypeChange();
		});
		m_DecisionTable.Add("AEToAPDist", delegate
		{
			NotifyProfileMethodProcess("DLL");
			OnAEtoAPChange();
		});
		m_DecisionTable.Add("FBLength", delegate
		{
			NotifyProfileMethodProcess("FBLength");
		});
		m_DecisionTable.Add("HBDraught", delegate
		{
			NotifyProfileMethodProcess("HBDraught");
		});
		m_DecisionTable.Add("MaxAheadSS", delegate
		{
			NotifyProfileMethodProcess("MaxAheadSS");
		});
		m_DecisionTable.Add("GrabWeight", delegate
		{
			OnUnladenGrabWeightChanged();
		});
		m_DecisionTable.Add("AdditionalCN", delegate
		{
			OnAdditionalClassNotationChanged();
		});
		m_DecisionTable.Add("BCNotation", delegate
		{
			OnBCNotationChanged();
		});
		m_DecisionTable.Add("Camber", delegate
		{
			NotifyProfileMethodProcess("Camber");
		});
		m_DecisionTable.Add("GunwaleRadius", delegate
		{
			NotifyProfileMethodProcess("GunwaleRadius");
		});
		m_DecisionTable.Add("BilgeRadius", delegate
		{
			NotifyProfileMethodProcess("BilgeRadius");
		});
		m_DecisionTable.Add("DoubleBottomHeight", delegate
		{
			NotifyProfileMethodProcess("DoubleBottomHeight");
		});
		m_DecisionTable.Add("HalfFlatInnerBottom", delegate
		{
			NotifyProfileMethodProcess("HalfFlatInnerBottom");
		});
		m_DecisionTable.Add("HopperTopheight", delegate
		{
			NotifyProfileMethodProcess("HopperTopheight");
		});
		m_DecisionTable.Add("HalfBreadthofCargoHold", delegate
		{
			NotifyProfileMethodProcess("HalfBreadthofCargoHold");
		});
		m_DecisionTable.Add("TopsideBottomHeight", delegate
		{
			NotifyProfileMethodProcess("TopsideBottomHeight");
		});
		m_DecisionTable.Add("VolHatchCoaming", delegate
		{
			NotifyProfileMethodProcess("VolHatchCoaming");
		});
		m_DecisionTable.Add("LengthofHold", delegate
		{
			NotifyProfileMethodProcess("LengthofHold");
		});
		m_DecisionTable.Add("ShadedArea", delegate
		{
			NotifyProfileMethodProcess("ShadedArea");
		});
		m_DecisionTable.Add("HopperTopWidth", delegate
		{
			NotifyProfileMethodProcess("HopperTopWidth");
		});
		m_DecisionTable.Add("ShearCentre", delegate
		{
			NotifyProfileMethodProcess("ShearCentre");
		});
		m_DecisionTable.Add("CorrugationDepth", delegate
		{
			NotifyProfileMethodProcess("CorrugationDepth");
		});
		// The choices are filtered by the ship type from AppContext and are built once per
		// Initialize call.
		_bCNTypeList = ExtensionMethods.GetValuesForComboBoxBasedonCondition<EnumClassNotation>(m_BCNType, Csrs.Common.AppContext.Current.ShipType);
		// The default grab weight is written between setLoading(true) and setLoading(false), so
		// the undo manager is flagged as loading during that assignment.
		Csrs.Common.Undo.UndoManager.setLoading(true);
		if (!PrincipleParticularModel.GrabWeight.IsDefined())
		{
			PrincipleParticularModel.GrabWeight.Value = 0.0;
		}
		Csrs.Common.Undo.UndoManager.setLoading(false);
		if (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier)
		{
			// The default density is only set when none was initialized: 1.0 for the BC-C notation,
			// otherwise 3.0.
			if (!PrincipleParticularModel.MaxDensity.IsDefined())
			{
				if (PrincipleParticularModel.BCNotation.Value == EnumClassNotation.BC_C)
				{
					PrincipleParticularModel.MaxDensity.Value = 1.0;
				}
				else
				{
					PrincipleParticularModel.MaxDensity.Value = 3.0;
				}
			}
		}
		else
		{
			// Ships other than bulk carriers always get BC notation None, and this overwrites any
			// stored notation.
			PrincipleParticularModel.BCNotation.Value = EnumClassNotation.None;
			// A positive emergency ballast draught on a non-bulk ship turns on emergency ballast
			// loading so that the two stay consistent.
			if (PrincipleParticularModel.EmergencyBalDraught.Value > 0.0)
			{
				PrincipleParticularModel.EmBalLoading.Value = true;
			}
		}
		// Falls back to HullType.None when the project has no hull type.
		HullType value = HullType.None;
		// The project model is null-checked and its nullable hull type is checked before .Value is
		// read.
		if (ModelManager.GetProjectModel() != null && ModelManager.GetProjectModel().HullType.Value.HasValue)
		{
			value = ModelManager.GetProjectModel().HullType.Value.Value;
		}
		// The ship type and the resolved hull type go to SetGrabWeight, with hull type None when
		// the project gives none.
		SetGrabWeight(Csrs.Common.AppContext.Current.ShipType, value);
		// These handlers are attached on every Initialize call and are never removed.
		PrincipleParticularModel.EmBalLoading.PropertyChanged += EmBalLoading_PropertyChanged;
		PrincipleParticularModel.MaxDensity.PropertyChanged += MaxDensity_PropertyChanged;
	}

	private void MaxDensity_PropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		// Changes to InputType are skipped, so only a change to the value reclassifies the
		// density.
		if (e.PropertyName == "InputType")
		{
			return;
		}
		// 1.0 and 3.0 are the defaults written in Initialize, so they count as Default; for
		// example, 2.5 becomes UserInput and 3.0 becomes Default.
		if (PrincipleParticularModel.MaxDensity.Value != 1.0 && PrincipleParticularModel.MaxDensity.Value != 3.0)
		{
			PrincipleParticularModel.MaxDensity.InputType = EnumInputType.UserInput;
		}
		else
		{
			PrincipleParticularModel.MaxDensity.InputType = EnumInputType.Default;
		}
	}

	/// <summary>
	/// Turning off emergency ballast loading clears the emergency ballast draught to 0.0, and
	/// turning it on leaves the draught unchanged.
	/// </summary>
	private void EmBalLoading_PropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		if (!PrincipleParticularModel.EmBalLoading.Value)
		{
			PrincipleParticularModel.EmergencyBalDraught.Value = 0.0;
		}
	}

	private void PrincipleParticularModel_OnRaiseError(string obj)
	{
		// The error text the model raises is passed on unchanged as the profile notification key.
		NotifyProfileMethodProcess(obj);
	}
}
