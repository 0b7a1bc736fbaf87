using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Controls;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.HelperUtil;
using Csrs.Common.Interfaces;
using Csrs.Common.Services;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Undo;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Microsoft.Practices.Prism.Logging;
using Xunit;
using CommonAppContext = Csrs.Common.AppContext;

namespace Csrs.Tests.Common
{
    /// <summary>
    /// A hull item with one registered attribute and a rule that wants it positive.
    /// </summary>
    public class HullItem : BaseItem
    {
        public HullItem()
        {
            // The trailing "m" is the attribute's unit, which TryGetValueAs converts from in the
            // data attribute test: 5 m read as "mm" gives 5000. The other arguments are passed as
            // the base item takes them.
            Length = RegisterNewProperty<double>("Length", ValidateData, "Length", true, "m");
            // Length is assigned before the rule is added because ValidateRule reads Length.Value
            // through the item, and would find no attribute if it ran earlier.
            AddRule(new PositiveRule("Length"));
        }

        public DataAttribute<double> Length { get; private set; }

        /// <summary>
        /// The base constructor takes the checked property name, a label and the error text; the
        /// data attribute test expects exactly "must be positive" as Length.Error after setting -5.
        /// </summary>
        private class PositiveRule : Rule
        {
            public PositiveRule(string propertyName) : base(propertyName, "Length", "must be positive")
            {
            }

            public override bool ValidateRule(BaseItem baseItem)
            {
                // The cast assumes the rule is only ever added to a HullItem. The comparison is
                // strict, so a length of 0 fails as well as a negative one.
                return ((HullItem)baseItem).Length.Value > 0;
            }

            public override ValidationResult Validate(object value, CultureInfo cultureInfo)
            {
                // The binding-time Validate accepts every value whatever the culture, so the sign
                // check is made only through ValidateRule.
                return ValidationResult.ValidResult;
            }
        }
    }

    /// <summary>
    /// The data-model root that the dependency table reads models from by property name.
    /// </summary>
    public class DependencyRoot : BaseItem
    {
        /// <summary>
        /// The property name is the model name the dependency table is asked for
        /// ("FrameTableModel"); GetModelByView("frametableview") is expected to return this very
        /// instance.
        /// </summary>
        public HullItem FrameTableModel { get; set; } = new HullItem();

        /// <summary>
        /// Read by DependentPropertyValidator through the key "DeckModel-Length": the part before
        /// the dash names this property on the root.
        /// </summary>
        public HullItem DeckModel { get; set; } = new HullItem();
    }

    /// <summary>
    /// Stands in for a module's or a task's navigation and records every Navigate and UnSelect in
    /// call order, so the tests can compare the exact sequence the mediator produced.
    /// </summary>
    public class RecordingNavigation : INavigation
    {
        public List<string> Calls = new List<string>();
        public string TaskID { get; private set; }
        /// <summary>
        /// A null id is recorded as "Navigate:" with nothing after the colon, which is what the
        /// module navigation is expected to show when the mediator selects a module.
        /// </summary>
        public bool Navigate(string id = null) { Calls.Add("Navigate:" + id); TaskID = id; return true; }
        /// <summary>
        /// Selection is only equality with the last navigated id, so after UnSelect sets it to
        /// null, IsSelected() with its default null argument returns true.
        /// </summary>
        public bool IsSelected(string id = null) { return TaskID == id; }
        public void UnSelect() { Calls.Add("UnSelect"); TaskID = null; }
        /// <summary>
        /// Always reports false, whatever id is passed.
        /// </summary>
        public bool IsValid(string id = null) { return false; }
    }

    /// <summary>
    /// The application's container with the services the start registers.
    /// </summary>
    public static class CommonSetup
    {
        /// <summary>
        /// Serialises container setup and root registration between threads; both public methods
        /// take it.
        /// </summary>
        private static readonly object m_lock = new object();
        /// <summary>
        /// Kept between calls, so every RegisterRoot registers the same DependencyRoot and values a
        /// test sets on its models stay visible to later tests.
        /// </summary>
        public static object Root;

        /// <summary>
        /// Returns the container from UnityInitializer and adds the logger and resource provider
        /// the first time. The ILoggerFacade check guards both registrations, so later calls return
        /// the container unchanged.
        /// </summary>
        public static IUnityContainer Container()
        {
            lock (m_lock)
            {
                IUnityContainer container = UnityInitializer.GetContainer();
                if (!container.IsRegistered<ILoggerFacade>())
                {
                    container.RegisterInstance<ILoggerFacade>(new CsrsLogger());
                    // The provider type is looked up by its assembly-qualified name at run time,
                    // in the Csrs.Common assembly.
                    container.RegisterType(typeof(IResourceProvider), Type.GetType("Csrs.Common.CsrsResourceProvider,Csrs.Common"));
                }
                return container;
            }
        }

        /// <summary>
        /// Registers a DependencyRoot as the "Root" the dependency table resolves, and makes the
        /// table read it afresh.
        /// </summary>
        public static void RegisterRoot()
        {
            lock (m_lock)
            {
                // Container takes m_lock again on this thread; C# lock is re-entrant, so the
                // nested acquisition does not block.
                IUnityContainer container = Container();
                Root = Root ?? new DependencyRoot();
                // Registered under the name "Root" as RootType's type, not as DependencyRoot,
                // because the table resolves "Root" by that type.
                container.RegisterInstance(RootType(), "Root", Root);
                // The reset follows the registration, so the table's fresh read finds the instance
                // just registered.
                CsrsManageDependency.Reset(ShipModeTypes.New);
            }
        }

        /// <summary>
        /// The type the table resolves "Root" by: the data model's Root, or, while that is not
        /// built, a type of that name in a test-only assembly.
        /// </summary>
        private static Type RootType()
        {
            // The full name the dependency table's root type has; it is the same in both branches
            // below.
            const string rootName = "Csrs.DataModel.Entities.Root";
            // The data model's own type, when its assembly can be loaded.
            Type rootType = Type.GetType(rootName + ",Csrs.DataModelEntities");
            if (rootType == null)
            {
                // The dynamic assembly and its handler are created at most once per application
                // domain; later calls skip straight to the second lookup.
                if (m_rootAssembly == null)
                {
                    // AssemblyBuilderAccess.Run keeps the assembly in memory only; nothing is
                    // written to disk.
                    var builder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("Csrs.Tests.RootName"), AssemblyBuilderAccess.Run);
                    // An empty public type with the data model's full name, so a type of that name
                    // exists even without the data model's assembly.
                    builder.DefineDynamicModule("Csrs.Tests.RootName").DefineType(rootName, TypeAttributes.Public).CreateType();
                    m_rootAssembly = builder;
                    // Answers a type-resolve request for exactly that name with the dynamic
                    // assembly and leaves every other name unresolved.
                    AppDomain.CurrentDomain.TypeResolve += (s, e) => e.Name == rootName ? m_rootAssembly : null;
                }
                // The same assembly-qualified lookup as before, made again now that the handler is
                // attached.
                rootType = Type.GetType(rootName + ",Csrs.DataModelEntities");
            }
            // May still be null if neither lookup finds the type; RegisterRoot passes it on as it
            // is.
            return rootType;
        }

        /// <summary>
        /// Set once by RootType and read by the TypeResolve handler.
        /// </summary>
        private static Assembly m_rootAssembly;
    }

    /// <summary>
    /// Shares the "Common" collection so it never runs alongside the other classes that change the
    /// same static state.
    /// </summary>
    [Collection("Common")]
    public class CommonNavigationTests
    {
        [Fact]
        public void SelectTaskSelectsModuleThenTaskAndUnselectsTheModuleLeft()
        {
            // Each module has two navigations, registered under the module key followed by
            // "ModuleNavigation" and "TaskNavigation"; the mediator is expected to find them by
            // those names.
            var container = CommonSetup.Container();
            var basicModule = new RecordingNavigation();
            var basicTasks = new RecordingNavigation();
            var loadsModule = new RecordingNavigation();
            var loadsTasks = new RecordingNavigation();
            container.RegisterInstance<INavigation>("BasicDataModuleModuleNavigation", basicModule);
            container.RegisterInstance<INavigation>("BasicDataModuleTaskNavigation", basicTasks);
            container.RegisterInstance<INavigation>("LoadsModuleModuleNavigation", loadsModule);
            container.RegisterInstance<INavigation>("LoadsModuleTaskNavigation", loadsTasks);
            var mediator = new NavigationMediator();

            // Both selections report true because the recording navigations always return true
            // from Navigate.
            Assert.True(mediator.SelectTask("BasicDataModule", "FrameTable"));
            Assert.True(mediator.SelectTask("LoadsModule", "Draught"));

            // The module navigation was called once with no task id; it was never unselected.
            Assert.Equal(new[] { "Navigate:" }, basicModule.Calls);
            // Selecting a task in a different module unselects the task navigation of the module
            // that was left, after its earlier navigation to FrameTable.
            Assert.Equal(new[] { "Navigate:FrameTable", "UnSelect" }, basicTasks.Calls);
            Assert.Equal(new[] { "Navigate:Draught" }, loadsTasks.Calls);
            // The application context records the module of the last selection.
            Assert.Equal("LoadsModule", CommonAppContext.Current.CurrentModule);
            // A module with no registered navigation cannot be selected.
            Assert.False(mediator.SelectModule("UnknownModule"));
        }

        [Fact]
        public void DependencyTableLooksUpViewsTasksAndModels()
        {
            CommonSetup.Container();
            // Lookups by model depend on the ship type in AppContext: the same CargoTankModel maps
            // to CargoHoldView for a bulk carrier and to CargoTankView for DHOTWithCorr.
            CommonAppContext.Current.ShipType = ShipType.BulkCarrier;
            Assert.Equal("CargoHoldView", CsrsManageDependency.GetViewByModel("CargoTankModel"));
            CommonAppContext.Current.ShipType = ShipType.DHOTWithCorr;
            Assert.Equal("CargoTankView", CsrsManageDependency.GetViewByModel("CargoTankModel"));
            Assert.Equal("CargoTank", CsrsManageDependency.GetTaskNameKey("CargoTankModel"));
            // View names are matched regardless of case: "shearforceview" finds ShearForceModel.
            Assert.Equal("ShearForceModel", CsrsManageDependency.GetModelNameByView("shearforceview"));
            Assert.Equal(9, CsrsManageDependency.GetWorkflowByView("ShearForceView"));
            Assert.Equal("LoadsModule", CsrsManageDependency.GetModuleKey("DraughtModel"));
            // A view with no workflow step gives null rather than a number.
            Assert.Null(CsrsManageDependency.GetWorkflowByView("MaterialsView"));
            // The reverse lookup maps a workflow step number back to its view.
            Assert.Equal("FrameTableView", CsrsManageDependency.GetViewbyWorkFlow(3));
            // Deck loading is step 12, after the cargo step; bow impact keeps 23.
            Assert.Equal("DeckLoadingView", CsrsManageDependency.GetViewbyWorkFlow(12));
            Assert.Equal("BowImpactView", CsrsManageDependency.GetViewbyWorkFlow(23));
        }

        [Fact]
        public void DependencyTableSetsAndClearsDirtyFlags()
        {
            // Registers the shared DependencyRoot and makes the table read it again, so the models
            // below are the ones the table returns.
            CommonSetup.RegisterRoot();
            var root = (DependencyRoot)CommonSetup.Root;
            HullItem frames = root.FrameTableModel;
            var notified = new List<string>();
            Action<string, bool> notify = (view, dirty) => notified.Add(view + "=" + dirty);
            // The callback gets the view name and its new dirty state; it is unsubscribed in the
            // finally block so later tests do not add to this list.
            CsrsManageDependency.SubscribeView(new[] { "FrameTableView" }, notify);
            try
            {
                // Case is ignored here too, and the model returned is the root's own instance.
                Assert.Same(frames, CsrsManageDependency.GetModelByView("frametableview"));

                // A model never touched is neither marked dirty nor announced.
                CsrsManageDependency.TriggerViews(new[] { "FrameTableModel" });
                Assert.False(frames.IsDirty);
                Assert.Empty(notified);

                // Setting a value first gives the model something to be dirty about.
                frames.Length.Value = 3;
                // SetDirty only marks the model; no view is told until TriggerViews.
                CsrsManageDependency.SetDirty(new[] { "FrameTableModel" });
                Assert.True(frames.IsDirty);
                Assert.Empty(notified);
                // TriggerViews announces the dirty model's views with true; RemoveDirty by view
                // name clears the model and announces false, giving the two entries in this order.
                CsrsManageDependency.TriggerViews(new[] { "FrameTableModel" });
                CsrsManageDependency.RemoveDirty("FrameTableView");
                Assert.False(frames.IsDirty);
                Assert.Equal(new[] { "FrameTableView=True", "FrameTableView=False" }, notified);
            }
            finally
            {
                CsrsManageDependency.UnsubscribeView(new[] { "FrameTableView" }, notify);
            }
        }
    }

    [Collection("Common")]
    public class CommonDataAttributeTests
    {
        [Fact]
        public void SettingAValueValidatesItAndNotifiesTheParent()
        {
            CommonSetup.Container();
            var hull = new HullItem();
            var changed = new List<string>();
            // PropertyChanged is raised on the parent item with the attribute's name when the
            // attribute's value changes.
            hull.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // A value that breaks the rule is still stored (HasValue is true); the rule's text
            // becomes the attribute's error.
            hull.Length.Value = -5;
            Assert.Contains("Length", changed);
            Assert.True(hull.Length.HasValue);
            Assert.True(hull.Length.HasError);
            Assert.Equal("must be positive", hull.Length.Error);
            // HasPropertyCheck reports false for Length here.
            Assert.False(hull.HasPropertyCheck("Length"));

            // A valid value clears the error and moves the old value into PrevValue.
            hull.Length.Value = 5;
            Assert.False(hull.Length.HasError);
            Assert.Equal(-5.0, hull.Length.PrevValue);
            // The attribute is registered in metres, so 5 m read in millimetres gives 5 × 1000 =
            // 5000.
            Assert.True(hull.Length.TryGetValueAs("mm", out double millimetres));
            Assert.Equal(5000.0, millimetres, 6);
        }
    }

    [Collection("Common")]
    public class CommonUnitsTests
    {
        [Fact]
        public void ConvertsByFactorsAndTemperatureDelegatesAndRefusesMixedTypes()
        {
            // The second argument is the unit to convert to and the third the unit converted from:
            // 2 m gives 2000 mm.
            Assert.True(UnitsConverter.TryConvert(2, "mm", "m", out double mm));
            Assert.Equal(2000.0, mm, 6);
            // The same unit on both sides returns the value unchanged.
            Assert.True(UnitsConverter.TryConvert(3, "kNm", "kNm", out double same));
            Assert.Equal(3.0, same);
            // Temperature goes through conversion functions, not factors: 100 °C gives 100 × 9 / 5
            // + 32 = 212 °F.
            Assert.True(UnitsConverter.TryConvert(100, "F", "C", out double fahrenheit));
            Assert.Equal(212.0, fahrenheit, 6);
            // 25 °C is expected as 298 K, which is 25 + 273.
            Assert.True(UnitsConverter.TryConvert(25, "K", "C", out double kelvin));
            Assert.Equal(298.0, kelvin, 6);
            // A force and a length cannot be converted into one another, so the call reports
            // false.
            Assert.False(UnitsConverter.TryConvert(1, "kN", "m", out _));
            // An empty unit name is refused as well.
            Assert.False(UnitsConverter.TryConvert(1, "", "m", out _));
        }
    }

    [Collection("Common")]
    public class CommonValidatorTests
    {
        [Fact]
        public void FieldValidatorsReturnN0000OrTheErrorText()
        {
            // Each field validator returns "N0000" for an accepted value and some other text
            // otherwise. The maximum is inclusive: 10 against a maximum of 10 passes.
            Assert.Equal("N0000", new MaxValueValidation(10).Validate(10));
            Assert.NotEqual("N0000", new MaxValueValidation(10).Validate(10.5));
            // An empty string passes the minimum check; text such as "0.5" is read as a number and
            // compared.
            Assert.Equal("N0000", new MinValueValidation(1).Validate(""));
            Assert.NotEqual("N0000", new MinValueValidation(1).Validate("0.5"));
            // The range is inclusive at its upper end: 5 in 1 to 5 passes, 6 fails.
            Assert.Equal("N0000", new RangeValidation(1, 5).Validate(5));
            Assert.NotEqual("N0000", new RangeValidation(1, 5).Validate(6));
            // Four characters against a limit of three fail.
            Assert.NotEqual("N0000", new MaxCharValidation(3).Validate("abcd"));
            // A frame range passes only when its start is below its end; the reversed pair fails.
            Assert.Equal("N0000", new FrameRangeValidator().Validate(new double[] { 3, 5 }));
            Assert.NotEqual("N0000", new FrameRangeValidator().Validate(new double[] { 5, 3 }));
            // A negative value fails the zero-or-negative check; PositiveOrZero accepts 0.
            Assert.NotEqual("N0000", GenericFieldValidators.ValidateForZeroOrNegative(-1));
            Assert.Equal("N0000", GenericFieldValidators.PositiveOrZero(0));

            // A project folder that does not exist yet is made.
            string folder = Path.Combine(Path.GetTempPath(), "P" + Guid.NewGuid().ToString("N"));
            // The validator accepts the path and creates the folder, which the next assertion
            // checks.
            Assert.Equal("N0000", GenericFieldValidators.ValidateFolderName(folder));
            Assert.True(Directory.Exists(folder));
            // Removes the folder it made, which is still empty.
            Directory.Delete(folder);
        }

        [Fact]
        public void ShipDependentKeyValueValidators()
        {
            CommonSetup.Container();
            // The range for a key is given as "min,max" text, and values are checked as
            // "key,value" text.
            ShipDependentKeyValueValidator.AddDependencyKeyValueRangeValidator("BulkCarrier", "10,20");
            Assert.Equal("N0000", ShipDependentKeyValueValidator.ValidateDependentKeyValueRange("BulkCarrier,15"));
            Assert.NotEqual("N0000", ShipDependentKeyValueValidator.ValidateDependentKeyValueRange("BulkCarrier,25"));
            // A key with no registered range passes whatever its value.
            Assert.Equal("N0000", ShipDependentKeyValueValidator.ValidateDependentKeyValueRange("Other,25"));
            ShipDependentKeyValueValidator.AddDependencyKeyValueValidator("Rule", "2012");
            // A value other than the registered one returns the text "Error", not a code.
            Assert.Equal("Error", ShipDependentKeyValueValidator.ValidateDependentKeyValue("Rule,2010"));
            Assert.Equal("N0000", ShipDependentKeyValueValidator.ValidateDependentKeyValue("Rule,2012"));
        }

        [Fact]
        public void DependentPropertyValidatorChecksTheDependentModelProperty()
        {
            // The validator reads the model off the shared root, so the root is registered first.
            CommonSetup.RegisterRoot();
            // The key property is valid only while the dependent model property has no error.
            DependentPropertyValidator.AddDependentKeyChildProperties("Frame-Spacing", "DeckModel-Length");
            HullItem hull = ((DependencyRoot)CommonSetup.Root).DeckModel;
            hull.Length.Value = 7;
            // With a valid length on DeckModel the key passes; a negative length makes the key
            // fail with "E0000".
            Assert.Equal("N0000", DependentPropertyValidator.Validate("Frame-Spacing"));
            hull.Length.Value = -7;
            Assert.Equal("E0000", DependentPropertyValidator.Validate("Frame-Spacing"));
            // The reverse lookup returns the model part of every key tied to the property.
            Assert.Equal(new[] { "Frame" }, DependentPropertyValidator.GetDependentModel("DeckModel-Length"));
            // The shared root keeps its models between tests, so the length is put back to a valid
            // value.
            hull.Length.Value = 7;
        }

        [Fact]
        public void ErrorStoreKeepsOneErrorPerPathAndRaisesItsChangeEvent()
        {
            // ValidationManager is static, so errors from earlier tests are cleared before
            // counting.
            ValidationManager.ClearError();
            var lists = new List<ObservableCollection<CsrsValidationError>>();
            ValidationManager.ErrorListChangeHandler handler = (s, list) => lists.Add(list);
            ValidationManager.AddErrorListChangeHandler(handler);
            try
            {
                ValidationManager.AddError(new CsrsValidationError("Hull-Length", "Length", "too short"));
                // A second error on the same path replaces the first: the count stays at 1 and the
                // newer message wins.
                ValidationManager.AddError(new CsrsValidationError("Hull-Length", "Length", "still too short"));
                Assert.Equal(1, ValidationManager.ErrorCount);
                Assert.Equal("still too short", ValidationManager.GetError("Hull-Length").ErrorMessage);
                ValidationManager.RemoveError("Hull-Length");
                Assert.Equal(0, ValidationManager.ErrorCount);
                // The two adds and the remove each raise the change event once, giving three
                // lists; the last one, after the remove, is empty.
                Assert.Equal(3, lists.Count);
                Assert.Empty(lists.Last());
            }
            finally
            {
                // Removed in finally so the handler never outlives the test, even after a failed
                // assertion.
                ValidationManager.RemoveErrorListChangeHandler(handler);
            }
        }
    }

    [Collection("Common")]
    public class CommonUndoTests
    {
        [Fact]
        public void ChangeSetUndoesAndRedoesAsOneEntry()
        {
            CommonSetup.Container();
            // Undo is recorded in BasicDataModule; the module name decides whether Register keeps
            // a change at all.
            CommonAppContext.Current.CurrentModule = "BasicDataModule";
            // The undo manager is static, so both lists are emptied before counting entries.
            UndoManager.ClearUndoList();
            UndoManager.ClearRedoList();
            int x = 1, y = 1;
            // Changes registered between BeginChangeSet and EndChangeSet become one undo entry,
            // which is why a single entry holds both x and y.
            UndoManager.BeginChangeSet("Edit frame");
            x = 2;
            // The first action restores the old value and the second applies the new one; the
            // variable is already changed when the change is registered.
            UndoManager.Register(new Change("x", "Set x", 1, () => x = 1, () => x = 2));
            y = 3;
            UndoManager.Register(new Change("y", "Set y", 1, () => y = 1, () => y = 3));
            UndoManager.EndChangeSet();
            Assert.Single(UndoManager.UndoList);

            // One undo runs both restore actions and moves the entry onto the redo list.
            UndoManager.Undo();
            Assert.Equal((1, 1), (x, y));
            Assert.Empty(UndoManager.UndoList);
            Assert.Single(UndoManager.RedoList);

            // Redo reapplies both values and moves the entry back onto the undo list.
            UndoManager.Redo();
            Assert.Equal((2, 3), (x, y));
            Assert.Single(UndoManager.UndoList);

            // Modules without undo record nothing.
            CommonAppContext.Current.CurrentModule = "ReportsModule";
            // A change registered while ReportsModule is current leaves the undo list at one
            // entry.
            UndoManager.Register(new Change("z", "Set z", 0, () => { }));
            Assert.Single(UndoManager.UndoList);
        }
    }

    [Collection("Common")]
    public class CommonServicesTests
    {
        [Fact]
        public void LogWritesToTheLog4NetFileAtTheSetLevel()
        {
            CommonSetup.Container();
            // A unique file name in the temporary folder, so parallel runs cannot share a log
            // file.
            string file = Path.Combine(Path.GetTempPath(), "csrs-common-" + Guid.NewGuid().ToString("N") + ".log");
            // The layout writes only the level and message, which is what the text assertions
            // below match.
            var appender = new log4net.Appender.FileAppender
            {
                File = file,
                Layout = new log4net.Layout.PatternLayout("%level %message%newline"),
                LockingModel = new log4net.Appender.FileAppender.MinimalLock()
            };
            appender.ActivateOptions();
            // BasicConfigurator attaches the appender to the root logger, so the program's loggers
            // write to it.
            log4net.Config.BasicConfigurator.Configure(appender);
            // At INFO the information message below is written.
            CsrsLogger.SetLogingLevel("INFO");
            CsrsFrameworkHelper.Log("frame table saved", EnumCategory.Info, EnumPriority.Low);
            // An exception is logged at error level with its message text.
            Logger.LogManager.LogException(new InvalidOperationException("bad frame"), EnumCategory.Error, EnumPriority.Medium);
            // Raising the level to ERROR stops the following information message from being
            // written.
            Logger.LogConfigurator.SetLogLevel("ERROR");
            CsrsFrameworkHelper.Log("hidden", EnumCategory.Info, EnumPriority.Low);
            ((log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository()).Root.RemoveAppender(appender);
            appender.Close();

            string text = File.ReadAllText(file);
            Assert.Contains("INFO frame table saved", text);
            Assert.Contains("ERROR bad frame", text);
            Assert.DoesNotContain("hidden", text);
            File.Delete(file);
        }

        /// <summary>
        /// The type copied through ObjectDeepCopy, with a list inside it so the copy of a nested
        /// reference can be checked.
        /// </summary>
        [Serializable]
        public class Frame
        {
            public int Number { get; set; }
            public List<double> Spacings { get; set; }
        }

        [Fact]
        public void EvaluatesExpressionsAndDeepCopiesObjects()
        {
            // Evaluate returns an object, so the numeric result is converted before comparing: 2 ×
            // (3 + 4) = 14.
            Assert.Equal(14, Convert.ToInt32(CsrsFrameworkHelper.Evaluate("2 * (3 + 4)")));
            // Comparisons joined with "and" evaluate to a boolean.
            Assert.Equal(true, CsrsFrameworkHelper.Evaluate("5 > 3 and 1 < 2"));

            var frame = new Frame { Number = 7, Spacings = new List<double> { 0.8, 0.85 } };
            var copy = (Frame)CsrsFrameworkHelper.ObjectDeepCopy(frame, typeof(Frame));
            Assert.NotSame(frame, copy);
            // Not only the object but its list is a new instance, with equal contents.
            Assert.NotSame(frame.Spacings, copy.Spacings);
            Assert.Equal(7, copy.Number);
            Assert.Equal(frame.Spacings, copy.Spacings);
        }

        [Fact]
        public void ProjectDataRoundTripsThroughJsonAsLoadedData()
        {
            var hull = new HullItem();
            hull.Length.Value = 12.5;
            // The item is serialized to bytes and read back by its type.
            byte[] bytes = JsonHelper.Serialize(hull);

            var read = (HullItem)JsonHelper.Deserialize(bytes, typeof(HullItem));
            Assert.Equal(12.5, read.Length.Value);
            // Loaded values are not user changes: the previous value is the loaded one.
            Assert.Equal(12.5, read.Length.PrevValue);
            // The flag that marks serialization in progress is false again once both calls have
            // returned.
            Assert.False(JsonHelper.IsSerializingOrDeserializing);
        }

        [Fact]
        public void ProjectDataReadsBackOnlyTheProgramsOwnTypes()
        {
            CommonSetup.Container();
            var hull = new HullItem();
            hull.Length.Value = 12.5;
            // A list of plain objects keeps each element's concrete type: the element comes back
            // as a HullItem with its length.
            var read = (List<object>)JsonHelper.Deserialize(JsonHelper.Serialize(new List<object> { hull }), typeof(List<object>));
            Assert.Equal(12.5, ((HullItem)read[0]).Length.Value);

            // A type named in the file that is none of the program's is refused: nothing is read.
            byte[] foreign = JsonHelper.Serialize(new List<object> { new System.Text.StringBuilder("x") });
            // When the data names a type that is not one of the program's, the result is expected
            // not to be a List<object>.
            Assert.IsNotType<List<object>>(JsonHelper.Deserialize(foreign, typeof(List<object>)));
            // The same holds for the models stored in a project file.
            Assert.ThrowsAny<Exception>(() => Csrs.DataModelModule.ObjectUtil.ByteToObject(Csrs.DataModelModule.ObjectUtil.ObjectToByte(new List<object> { new System.Text.StringBuilder("x") }), typeof(List<object>)));
        }

        [Fact]
        public void RecentAndRecoveredProjectListsAndUserPreferencesPersist()
        {
            // A unique project name keeps this test's entries apart from anything already in the
            // persisted lists.
            string name = "P" + Guid.NewGuid().ToString("N");
            string db = Path.Combine(Path.GetTempPath(), name + ".db");
            RecentProjectService.SaveOverride(name, db, new List<string> { "Model1" });
            // Saved twice under the same database path; the list is expected to hold one entry for
            // it, and at most five entries overall.
            RecentProjectService.SaveOverride(name, db, new List<string> { "Model1" });
            var recent = RecentProjectService.GetRecentProjects();
            Assert.Single(recent, p => p.ProjectDBFileName == db);
            Assert.True(recent.Count <= 5);
            // Removes the entry by its database path.
            RecentProjectService.RemoveOnlyBookMark(db);
            Assert.DoesNotContain(RecentProjectService.GetRecentProjects(), p => p.ProjectDBFileName == db);

            // An empty file is created at the database path before the recovered-project calls and
            // deleted in finally.
            File.WriteAllText(db, "");
            try
            {
                RecoveredProjectService.SaveOverride(name, db);
                // Saving the same name twice leaves one recovered entry with that name.
                RecoveredProjectService.SaveOverride(name, db);
                Assert.Single(RecoveredProjectService.GetRecoveredProjects(), p => p.Name == name);
                RecoveredProjectService.Remove(name);
                Assert.DoesNotContain(RecoveredProjectService.GetRecoveredProjects(), p => p.Name == name);
            }
            finally
            {
                File.Delete(db);
            }

            UserPreferenceService.UserPreferences.ApplicationTheme = "Office2010Blue";
            // Saves the preference; the non-public static Load is then called by reflection to
            // read it back.
            UserPreferenceService.Save();
            var saved = UserPreferenceService.UserPreferences;
            typeof(UserPreferenceService).GetMethod("Load", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            // After Load the preferences are a new object, and the theme saved before is expected
            // in it.
            Assert.NotSame(saved, UserPreferenceService.UserPreferences);
            Assert.Equal("Office2010Blue", UserPreferenceService.UserPreferences.ApplicationTheme);
        }

        [Fact]
        public void WorkerPoolRunsActionsInSequenceAndInParallelWithProgress()
        {
            // The same checks run once in sequence and once in parallel with two tasks at a time.
            foreach (bool parallel in new[] { false, true })
            {
                int done = 0;
                var progress = new List<int>();
                var pool = new BackgroundWorkerPool { IsParallel = parallel, ParallelTaskCount = 2 };
                // Four actions each increment the counter with Interlocked, because in parallel
                // mode two can run at once.
                pool.SetActionsTodo(Enumerable.Range(0, 4).Select(i => (Action)(() => Interlocked.Increment(ref done))).ToList());
                var finished = new ManualResetEventSlim();
                // The handler may run on another thread, so the progress list is locked on every
                // access.
                pool.ProgressChangedEvent((s, e) => { lock (progress) progress.Add(e.ProgressPercentage); });
                pool.RunWorkerCompletedEvent((s, e) => finished.Set());
                pool.Start();
                pool.WaitToComplete();
                // The completion handler must have run within five seconds, after which all four
                // actions are counted.
                Assert.True(finished.Wait(5000));
                Assert.Equal(4, done);
                // Waits up to five seconds for a progress report of 100 before asserting it.
                SpinWait.SpinUntil(() => { lock (progress) return progress.Contains(100); }, 5000);
                lock (progress) Assert.Contains(100, progress);
                if (!parallel)
                {
                    // Only the sequential run checks the remaining time, expecting zero when all
                    // work is done.
                    Assert.Equal(TimeSpan.Zero, pool.TimeLeft.Value);
                }
            }
        }

        [Fact]
        public void SecurityCheckFollowsTheSecurityReqSetting()
        {
            var settings = System.Configuration.ConfigurationManager.AppSettings;
            // The expected code comes from the SecurityReq setting: "S0003" when it parses as
            // true, and "N0000" when it is false, missing or not a boolean.
            string expected = bool.TryParse(settings["SecurityReq"], out bool required) && required ? "S0003" : "N0000";
            Assert.Equal(expected, new CsrsSecurity().LicenseCheck());
        }

        [Fact]
        public void EnumValuesForComboBoxesUseTheLocalizeLabels()
        {
            // The extension is called on a value of the enum and returns key/label pairs for all
            // the values it lists.
            var profiles = StiffenerProfileType.FLAT.GetValuesForComboBox<StiffenerProfileType>();
            Assert.Contains(new KeyValuePair<StiffenerProfileType, string>(StiffenerProfileType.FLAT, "Flat Bar"), profiles);
            // LANG is listed with an empty label.
            Assert.Contains(profiles, p => p.Key == StiffenerProfileType.LANG && p.Value == string.Empty);

            var shipTypes = ShipType.BulkCarrier.GetValuesForComboBox<ShipType>();
            // None and DHOT are left out of the ship types, leaving three entries.
            Assert.DoesNotContain(shipTypes, p => p.Key == ShipType.None || p.Key == ShipType.DHOT);
            Assert.Equal(3, shipTypes.Count);
        }
    }
}
