/*
 * Keeps a load case's analysis selection in step with its Strength and Fatigue checkboxes. One
 * handler reacts to a tick or untick: it clears or unloads load data, updates the view model's
 * analysis type and flags, and shows or hides the related task steps. It reads the load case
 * through the view model in the view's DataContext and the project settings through CurrentModel.
 * The ship type, hull type and construction year decide which TaskItem entry is toggled alongside
 * TaskItem[1]. Every call ends by clearing the project's IsRulePerformed flag, and the size-change
 * handler does nothing.
 */
namespace Csrs.LoadsModule.Views {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Csrs.LoadsModule.ViewModels;
	using System.Windows;
	using System.Windows.Controls;
	using Csrs.Common;
	using Csrs.DataModelEntities.Model;
	using Csrs.Common.CommonEntities.Enumeration;
	using Csrs.Common.Base;
	// This handler names the load case control model LoadCase, and the LDCS analysis types AnalysisType.
	using LoadCase = Csrs.DataModelEntities.Model.LoadCaseControlModel;
	using AnalysisType = Csrs.Common.CommonEntities.Enumeration.LDCSAnalysisType;
	/// <summary>
	/// Interaction logic for OTLoadCaseControlView.xaml
	/// </summary>
	public partial class OTLoadCaseControlView : BaseView {
		/// <summary>
		/// Must be wired to two-state CheckBoxes whose Content text is exactly "Strength" or
		/// "Fatigue". The match is case-sensitive, so any other text skips straight to the final
		/// flag reset.
		/// </summary>
		private void AnalysisType_Changed(object sender, System.Windows.RoutedEventArgs e)
		{
			// The "as" cast gives null for a sender that is not a CheckBox, and the Content check
			// below would then throw. IsChecked.Value also throws when the box is in its null,
			// indeterminate state.
			CheckBox UIBox = (sender as CheckBox);
			LoadCaseViewModel loadCaseViewModel = (this.DataContext as LoadCaseViewModel);
			// The four blocks each pair one label with one checked state, so a single call runs at
			// most one of them.
			if (((UIBox.Content).ToString() == @"Strength")) {
				if (!UIBox.IsChecked.Value) {
					// AnalysisTypeCheck gets Fatigue, the type that stays selected, before the
					// strength dependencies are removed and then unloaded. When no strength load
					// patterns exist, all three calls are skipped.
					if (((loadCaseViewModel.LoadCase as LoadCase).LoadPattern as IEnumerable<LoadPattern>).Any()) {
						StaticMethods.AnalysisTypeCheck(CurrentModel.CurrentProcess.processMaster, AnalysisType.Fatigue, (loadCaseViewModel.LoadCase as LoadCase));
						(loadCaseViewModel.LoadCase as LoadCase).RemoveDependency();
						(loadCaseViewModel.LoadCase as LoadCase).UnloadDependency();
					}
					// Cleared even when there were no patterns, so the view model flag always
					// follows the box.
					loadCaseViewModel.IsStrength = false;
					// This guard only covers the TaskItem[1] access. The index 2 or 3 access below
					// expects the list to hold three or four entries.
					if ((((loadCaseViewModel.LoadCase as LoadCase).TaskItem) as System.Collections.ObjectModel.Collection<TaskItem>).Count > 1) {
						//Assign related changes to UI
						(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[1] as TaskItem).IsEnabled = false;
						(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[1] as TaskItem).IsVisible = false;
						// The project condition (ShipType.All, double hull, ConstructionYear value
						// 7 or above) decides whether the strength step after TaskItem[1] lives at
						// index 3 or index 2. Only that step is hidden and disabled, as the re-tick
						// below shows and enables only it.
						if ((CurrentModel.CurrentProject.CsrsProject.ShipType == ShipType.DHOT) && (CurrentModel.CurrentProject.CsrsProject.HullType == HullType.DoubleHull) && ((int)CurrentModel.CurrentProject.CsrsProject.ConstructionYear >= (int)EnumRuleVersions.July_2020)) {
							(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[3] as TaskItem).IsVisible = false;
							(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[3] as TaskItem).IsEnabled = false;
						}
						else {
							(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[2] as TaskItem).IsVisible = false;
							(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[2] as TaskItem).IsEnabled = false;
						}
					}
				}
			}
			// A Strength tick mirrors the untick. For a DHOT, DoubleHull project whose
			// ConstructionYear is July_2020 or later, TaskItem[1] and [3] are shown and enabled.
			// For any other combination, such as a single hull, TaskItem[1] and [2] are used
			// instead.
			if (((UIBox.Content).ToString() == @"Strength")) {
				// UpdateAnalysisType runs whatever the step count, and it is passed Fatigue on a
				// Strength tick.
				if (UIBox.IsChecked.Value) {
					if ((((loadCaseViewModel.LoadCase as LoadCase).TaskItem) as System.Collections.ObjectModel.Collection<TaskItem>).Count > 1) {
						//Assign related changes to UI
						(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[1] as TaskItem).IsVisible = true;
						// ConstructionYear and EnumRuleVersions are compared through their integer
						// values, so this test depends on the two enums' numbering lining up.
						if ((CurrentModel.CurrentProject.CsrsProject.ShipType == ShipType.DHOT) && (CurrentModel.CurrentProject.CsrsProject.HullType == HullType.DoubleHull) && ((int)CurrentModel.CurrentProject.CsrsProject.ConstructionYear >= (int)EnumRuleVersions.July_2020)) {
							(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[3] as TaskItem).IsVisible = true;
						}
						else {
							(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[2] as TaskItem).IsVisible = true;
						}
						(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[1] as TaskItem).IsEnabled = true;
						if ((CurrentModel.CurrentProject.CsrsProject.ShipType == ShipType.DHOT) && (CurrentModel.CurrentProject.CsrsProject.HullType == HullType.DoubleHull) && ((int)CurrentModel.CurrentProject.CsrsProject.ConstructionYear >= (int)EnumRuleVersions.July_2020)) {
							(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[3] as TaskItem).IsEnabled = true;
						}
						else {
							(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[2] as TaskItem).IsEnabled = true;
						}
					}
					//Assgin updates to model
					loadCaseViewModel.UpdateAnalysisType(AnalysisType.Fatigue);
				}
			}
			if (((UIBox.Content).ToString() == @"Fatigue")) {
				if (!UIBox.IsChecked.Value) {
					// When fatigue load patterns exist, AnalysisTypeCheck is given Strength first.
					// Then the fatigue patterns and LoadCase1 are both emptied.
					if (((loadCaseViewModel.LoadCase as LoadCase).FatigueLoadPattern as IEnumerable<LoadPattern>).Any()) {
						StaticMethods.AnalysisTypeCheck(CurrentModel.CurrentProcess.processMaster, AnalysisType.Strength, (loadCaseViewModel.LoadCase as LoadCase));
						(((loadCaseViewModel.LoadCase as LoadCase).FatigueLoadPattern) as System.Collections.ObjectModel.Collection<LoadPattern>).Clear();
						(((loadCaseViewModel.LoadCase as LoadCase).LoadCase1) as System.Collections.ObjectModel.Collection<Csrs.DataModelEntities.Model.LoadCase>).Clear();
					}
					// Set whether or not any fatigue data was cleared above.
					loadCaseViewModel.IsFatigue = false;
					// Steps are hidden only when RedundancyAnalysis has type None. For example,
					// with PostFailure redundancy, unticking Fatigue leaves TaskItem[1] and its
					// partner step as they were.
					if (((loadCaseViewModel.LoadCase as LoadCase).RedundancyAnalysis.AnalysisType == LDCSAnalysisType.None) && ((((loadCaseViewModel.LoadCase as LoadCase).TaskItem) as System.Collections.ObjectModel.Collection<TaskItem>).Count > 1)) {
						//Assign related changes to UI
						(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[1] as TaskItem).IsVisible = false;
						if ((CurrentModel.CurrentProject.CsrsProject.ShipType == ShipType.DHOT) && (CurrentModel.CurrentProject.CsrsProject.HullType == HullType.DoubleHull) && ((int)CurrentModel.CurrentProject.CsrsProject.ConstructionYear >= (int)EnumRuleVersions.July_2020)) {
							(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[3] as TaskItem).IsVisible = false;
						}
						else {
							(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[2] as TaskItem).IsVisible = false;
						}
						(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[1] as TaskItem).IsEnabled = false;
						if ((CurrentModel.CurrentProject.CsrsProject.ShipType == ShipType.DHOT) && (CurrentModel.CurrentProject.CsrsProject.HullType == HullType.DoubleHull) && ((int)CurrentModel.CurrentProject.CsrsProject.ConstructionYear >= (int)EnumRuleVersions.July_2020)) {
							(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[3] as TaskItem).IsEnabled = false;
						}
						else {
							(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[2] as TaskItem).IsEnabled = false;
						}
					}
				}
			}
			if (((UIBox.Content).ToString() == @"Fatigue")) {
				if (UIBox.IsChecked.Value) {
					// On a Fatigue tick, the same steps are hidden only when the redundancy type
					// is PostFailure. Otherwise their visibility and enabled state are left
					// untouched.
					if (((loadCaseViewModel.LoadCase as LoadCase).RedundancyAnalysis.AnalysisType == LDCSAnalysisType.PostFailure) && ((((loadCaseViewModel.LoadCase as LoadCase).TaskItem) as System.Collections.ObjectModel.Collection<TaskItem>).Count > 1)) {
						//Assign related changes to UI
						(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[1] as TaskItem).IsVisible = false;
						if ((CurrentModel.CurrentProject.CsrsProject.ShipType == ShipType.DHOT) && (CurrentModel.CurrentProject.CsrsProject.HullType == HullType.DoubleHull) && ((int)CurrentModel.CurrentProject.CsrsProject.ConstructionYear >= (int)EnumRuleVersions.July_2020)) {
							(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[3] as TaskItem).IsVisible = false;
						}
						else {
							(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[2] as TaskItem).IsVisible = false;
						}
						(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[1] as TaskItem).IsEnabled = false;
						if ((CurrentModel.CurrentProject.CsrsProject.ShipType == ShipType.DHOT) && (CurrentModel.CurrentProject.CsrsProject.HullType == HullType.DoubleHull) && ((int)CurrentModel.CurrentProject.CsrsProject.ConstructionYear >= (int)EnumRuleVersions.July_2020)) {
							(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[3] as TaskItem).IsEnabled = false;
						}
						else {
							(((loadCaseViewModel.LoadCase as LoadCase).TaskItem as System.Collections.ObjectModel.Collection<TaskItem>)[2] as TaskItem).IsEnabled = false;
						}
					}
					//Assgin updates to model
					StaticMethods.AnalysisTypeCheck(CurrentModel.CurrentProcess.processMaster, AnalysisType.Strength, (loadCaseViewModel.LoadCase as LoadCase));
					(((loadCaseViewModel.LoadCase as LoadCase).FatigueLoadPattern) as System.Collections.ObjectModel.Collection<LoadPattern>).Clear();
					(((loadCaseViewModel.LoadCase as LoadCase).LoadCase1) as System.Collections.ObjectModel.Collection<Csrs.DataModelEntities.Model.LoadCase>).Clear();
					// AnalysisTypeCheck and the two clears run on every Fatigue tick, even when
					// those lists are empty. This differs from the untick path, which checks Any()
					// first.
					loadCaseViewModel.UpdateAnalysisType(AnalysisType.Strength);
				}
			}
			// Runs after every branch, including a label that matched none of them, so any earlier
			// rule run for the project is treated as out of date.
			loadCaseViewModel.MarineProjectViewModel.IsRulePerformed = false;
		}
		
		/// <summary>
		/// Has an empty body, so resizing the view triggers no layout or model change here.
		/// </summary>
		private void BaseView_SizeChanged(object sender, SizeChangedEventArgs e){
		}
		
		
	}
	
	
}
