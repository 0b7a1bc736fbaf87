/*
 * Builds the context menus for the model tree's nodes: each menu is an ObservableCollection of
 * MenuItemViewModel. Items that create folders or groups are bound to CreateIGroupCommand and all
 * other items to TreeOperationsCommand. In every item but one, the CommandParameter is the same
 * localized label used as the display Text, so the command handler receives the user-facing
 * string. Many item instances sit in several collections at once, so the same object backs entries
 * in different menus. PopulateGroupTreeContextMenuOperations reads _localizeDictionary, the auth
 * and about services and both commands, so all of them must be set before it runs.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Interfaces;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.SelectionInterfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Controls.Menus;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Documents;

namespace Csrs.FEModelModule.ViewModel
{
    public partial class ModelTreeViewModel : BaseViewModel, IGroupTreeService, IGroupTreeSync
    {
        #region public properties 

        /// <summary>
        /// These collections are assigned by PopulateGroupTreeContextMenuOperations. As
        /// auto-properties with private setters they raise no change notification when reassigned,
        /// so a binding that read a property before that method ran keeps the value it read first.
        /// </summary>
        public ObservableCollection<MenuItemViewModel> RootNodeOperations { get; private set; }
        public ObservableCollection<MenuItemViewModel> SysDefinedGroupOperations { get; private set; }
        public ObservableCollection<MenuItemViewModel> UserDefinedGroupOperations { get; private set; }
        public ObservableCollection<MenuItemViewModel> DefaultStrucSectionOperations { get; private set; }
        public ObservableCollection<MenuItemViewModel> UserDefinedFolderOperations { get; private set; }
        public ObservableCollection<MenuItemViewModel> StructSectionsFolderOperations { get; private set; }
        public ObservableCollection<MenuItemViewModel> InnerBottomAndHopperSlantFolderOperations { get; private set; }
        public ObservableCollection<MenuItemViewModel> FrameGroupOperations { get; private set; }
        public ObservableCollection<MenuItemViewModel> ScreeningGroupOperations { get; private set; }
        public ObservableCollection<MenuItemViewModel> FMSmallOpeningFolderOperations { get; private set; }
        public ObservableCollection<MenuItemViewModel> FMScreeningFolderOperations { get; private set; }
        public ObservableCollection<MenuItemViewModel> FatigueScreeningFolderOperations { get; private set; }
        public ObservableCollection<MenuItemViewModel> ColumnBucklingFolderOperations { get; private set; }
        public ObservableCollection<MenuItemViewModel> ColumnBucklingGroupOperations { get; private set; }
        public ObservableCollection<MenuItemViewModel> FatigueAssessRootFolderOperations { get; private set; }
        public ObservableCollection<MenuItemViewModel> FatigueAssessFolderOperations { get; private set; }
        public ObservableCollection<MenuItemViewModel> FatigueAssessGroupOperations { get; private set; }


        #endregion

        /// <summary>
        /// Rebuilds every menu from scratch on each call. It replaces the collection references
        /// rather than clearing and refilling existing collections, and it creates new item
        /// instances each time.
        /// </summary>
        private void PopulateGroupTreeContextMenuOperations()
        {
            // Starts empty. Because a Dictionary is a reference type, the call below works on this
            // same instance, not a copy.
            Dictionary<string, List<string>> authorizedGroupOptions = new Dictionary<string, List<string>>();
            // The configuration object is built from the auth and about services and receives this
            // view model together with the dictionary. It is used for this single call and not
            // kept.
            new LoadSetVisibilityConfiguration(_authService, _aboutService).BuildMenuVisibilityMap(this, authorizedGroupOptions);

            //root node
            var createGroup = new MenuItemViewModel()
            {
                Command = CreateIGroupCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelNewGroup"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelNewGroup"),
            };
            // Shares CreateIGroupCommand with createGroup, and the two differ only in
            // CommandParameter. The handler therefore tells a new folder from a new group by the
            // localized label it receives.
            var createFolder = new MenuItemViewModel()
            {
                Command = CreateIGroupCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelNewFolder"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelNewFolder"),
            };
            // Has no Command, so it acts only as a submenu header whose entries come from
            // ChildMenuItems.
            var createOption = new MenuItemViewModel()
            {
                Text = _localizeDictionary.GetStringLocalizedValue("labelCreate"),
            };
            // The order of these Add calls sets the display order, so "new folder" appears above
            // "new group" in the submenu.
            createOption.ChildMenuItems.Add(createFolder);
            createOption.ChildMenuItems.Add(createGroup);

            // Besides the Create submenu, this is the only entry built solely for the root menu.
            var showFullModel = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelShowFullModel"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelShowFullModel"),
            };
            // Uses the key labelImportGroups, which differs from labelImportGroup used by
            // importGroup below. The two items therefore send different parameters, and this one
            // is reused in UserDefinedFolderOperations.
            var importGroupItem = new MenuItemViewModel() 
            { 
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelImportGroups"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelImportGroups"),
            };
            // Root menu order: Create submenu, show full model, import groups. createOption is
            // also placed in UserDefinedFolderOperations, so both menus show the same submenu
            // object and the same two children.
            RootNodeOperations = new ObservableCollection<MenuItemViewModel>
            {
                createOption,
                showFullModel,
                importGroupItem
            };

            //user defined group
            var removeCurrent = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelRemoveFromCurrent"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelRemoveFromCurrent"),
            };
            // rename is reused in the FM screening folder, user folder, screening group, column
            // buckling group and fatigue screening and assessment menus.
            var rename = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelRename"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelRename"),
            };
            // delete is shared in the same way as rename, so a change to this instance shows in
            // every menu that lists Delete.
            var delete = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelDelete"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelDelete"),
            };
            // This one instance is placed in eight menus, from user and system groups through to
            // fatigue assessment groups. Setting a property on it, such as Text, changes that
            // entry in all eight.
            var addToCurrentGroup = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelAddToCurrentGroup"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelAddToCurrentGroup"),
            };
            var replaceCurrentGroup = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelReplaceCurrentGroup"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelReplaceCurrentGroup"),
            };
            var importElements = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelImportElements"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelImportElements"),
            };
            var importGroup = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelImportGroup"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelImportGroup"),
            };
            // Lists the add, remove and replace actions against the current group, followed by
            // import group.
            UserDefinedGroupOperations = new ObservableCollection<MenuItemViewModel>
            {
                addToCurrentGroup,
                removeCurrent,
                replaceCurrentGroup,
                importGroup
            };

            //system defined group
            SysDefinedGroupOperations = new ObservableCollection<MenuItemViewModel>
            {
                addToCurrentGroup,
                importElements
            };

            //defualt structure section
            var createSection = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelCreateSection"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelCreateSection"),
            };
            // The three section items are used only in DefaultStrucSectionOperations.
            var createDefaultSection = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelCreateDefaultSection"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelCreateDefaultSection"),
            };
            var importSection = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelImportSections"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelImportSections"),
            };
            // Order is create section, create default section, import sections.
            DefaultStrucSectionOperations = new ObservableCollection<MenuItemViewModel>
            {
                createSection,
                createDefaultSection,
                importSection
            };

            //struc section folder
            StructSectionsFolderOperations = new ObservableCollection<MenuItemViewModel>
            {
                addToCurrentGroup,
                removeCurrent,
                replaceCurrentGroup,
                delete,
                importElements
            };

            //inner bottom and hopper slant folder
            var addToInnerBottom = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelAddToInnerBottom"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelAddToInnerBottom"),
            };
            // The text and parameter both come from the key labelAddToHopperSlantLowerStoolPlate,
            // so renaming that key changes what the handler receives.
            var addToHopperSlant = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelAddToHopperSlantLowerStoolPlate"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelAddToHopperSlantLowerStoolPlate"),
            };
            // Carries the same label key as removeCurrent, so TreeOperationsCommand receives
            // identical input from either item. It is a separate instance, though, so editing one
            // leaves the other unchanged.
            var removeFromFolder = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelRemoveFromCurrent"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelRemoveFromCurrent"),
            };
            // The only menu that uses addToInnerBottom, addToHopperSlant and removeFromFolder.
            InnerBottomAndHopperSlantFolderOperations = new ObservableCollection<MenuItemViewModel>
            {
                addToInnerBottom,
                addToHopperSlant,
                removeFromFolder
            };

            //fm screening folder
            var addTankSearch = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelAddTankSearch"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelAddTankSearch"),
            };
            // The longest menu here, with seven entries: the shared group actions, rename, delete
            // and importElements, then addTankSearch last.
            FMScreeningFolderOperations = new ObservableCollection<MenuItemViewModel>
            {
                addToCurrentGroup,
                removeCurrent,
                replaceCurrentGroup,
                rename,
                delete,
                importElements,
                addTankSearch,
            };

            //user defined folder
            UserDefinedFolderOperations = new ObservableCollection<MenuItemViewModel>
            {
                createOption,
                delete,
                rename,
                importGroupItem
            };

            //screening and opening
            var addStructure = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelAddStructure"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelAddStructure"),
            };
            // Used only by FMSmallOpeningFolderOperations.
            var importOpeningGroup = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelImportOpeningGroup"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelImportOpeningGroup"),
            };
            // Placed in the FM small opening, frame group and hot spot menus.
            var evaluateScreening = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelEvaluateScreening"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelEvaluateScreening"),
            };
            // Same key, and so the same Text and CommandParameter, as evaluateScreening, but a
            // distinct instance used only in ScreeningGroupOperations. The command handler cannot
            // tell the two apart by parameter.
            var evaluateGroupScreening = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelEvaluateScreening"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelEvaluateScreening"),
            };
            // Used only in HotSpotFolderOperations.
            var addHotspot = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelAddHotSpot"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelAddHotSpot"),
            };

            // Same shape as the other group menus: the shared add, remove, replace, rename and
            // delete items, then this group's own evaluate item.
            ScreeningGroupOperations = new ObservableCollection<MenuItemViewModel>
            {
                addToCurrentGroup,
                removeCurrent,
                replaceCurrentGroup,
                rename,
                delete,
                evaluateGroupScreening,
            };

            // Order is add structure, import opening group, evaluate screening.
            FMSmallOpeningFolderOperations = new ObservableCollection<MenuItemViewModel>
            {
                addStructure,
                importOpeningGroup,
                evaluateScreening,
            };

            // A subset of the small opening menu with the import entry left out; both items are
            // the same instances.
            FrameGroupOperations = new ObservableCollection<MenuItemViewModel>
            {
                addStructure,
                evaluateScreening,
            };

            // Pairs addHotspot with the shared evaluateScreening instance.
            HotSpotFolderOperations = new ObservableCollection<MenuItemViewModel>
            {
                addHotspot,
                evaluateScreening,
            };

            //column buckling
            var addColumn = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelAddColumn"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelAddColumn"),
            };
            // evaluateColumn and evaluateGroupColumn below share the key labelEvaluateColumnBkling
            // and so send identical parameters. The folder menu uses one instance and the group
            // menu the other.
            var evaluateColumn = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelEvaluateColumnBkling"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelEvaluateColumnBkling"),
            };
            var evaluateGroupColumn = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelEvaluateColumnBkling"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelEvaluateColumnBkling"),
            };
            // Order is add column, then evaluate.
            ColumnBucklingFolderOperations = new ObservableCollection<MenuItemViewModel>
            {
                addColumn,
                evaluateColumn,
            };

            // Follows the group-menu pattern, ending with evaluateGroupColumn.
            ColumnBucklingGroupOperations = new ObservableCollection<MenuItemViewModel>
            {
                addToCurrentGroup,
                removeCurrent,
                replaceCurrentGroup,
                rename,
                delete,
                evaluateGroupColumn,
            };

            //fatigue
            var create = new MenuItemViewModel()
            {
                Text = _localizeDictionary.GetStringLocalizedValue("labelCreate"),
            };
            // create, newFolder and newGroup mirror createOption, createFolder and createGroup
            // with the same keys and commands, but as new instances, so the fatigue Create submenu
            // is separate from the root one.
            var newFolder = new MenuItemViewModel()
            {
                Command = CreateIGroupCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelNewFolder"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelNewFolder"),
            };
            var newGroup = new MenuItemViewModel()
            {
                Command = CreateIGroupCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelNewGroup"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelNewGroup"),
            };
            // Folder first, then group, matching the order of the root Create submenu.
            create.ChildMenuItems.Add(newFolder);
            create.ChildMenuItems.Add(newGroup);

            // Sent to CreateIGroupCommand with labelCreateGroup rather than labelNewGroup, so the
            // handler receives a string different from the plain new-group items.
            var createFatigueGroup = new MenuItemViewModel()
            {
                Command = CreateIGroupCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelCreateGroup"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelCreateGroup"),
            };
            // One instance shared by the fatigue root folder, screening folder and screening group
            // menus.
            var calculateFatigueLife = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelCalculateFatigueLife"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelCalculateFatigueLife"),
            };
            // Order is the Create submenu, then calculate fatigue life.
            FatigueAssessRootFolderOperations = new ObservableCollection<MenuItemViewModel>
            {
                create,
                calculateFatigueLife,
            };

            // Leads with createFatigueGroup, so this folder creates groups directly rather than
            // through a submenu.
            FatigueScreeningFolderOperations = new ObservableCollection<MenuItemViewModel>
            {
                createFatigueGroup,
                rename,
                delete,
                calculateFatigueLife,
            };

            // The shared group actions followed by calculate fatigue life.
            FatigueScreeningGroupOperations = new ObservableCollection<MenuItemViewModel>
            {
                addToCurrentGroup,
                removeCurrent,
                replaceCurrentGroup,
                rename,
                delete,
                calculateFatigueLife,
            };

            // The one item whose CommandParameter is the fixed string "ViewExportFile" instead of
            // a localized value. The handler gets the same parameter in every language, while the
            // shown text is still looked up with that string as the key.
            var viewExportFile = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = "ViewExportFile",
                Text = _localizeDictionary.GetStringLocalizedValue("ViewExportFile"),
            };

            // Same command and label as createGroup and newGroup, but a separate instance used
            // only in FatigueAssessFolderOperations.
            var childGroup = new MenuItemViewModel()
            {
                Command = CreateIGroupCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelNewGroup"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelNewGroup"),
            };

            // Used only in FatigueAssessGroupOperations.
            var calcRelDisp = new MenuItemViewModel()
            {
                Command = TreeOperationsCommand,
                CommandParameter = _localizeDictionary.GetStringLocalizedValue("labelCalcRelDisp"),
                Text = _localizeDictionary.GetStringLocalizedValue("labelCalcRelDisp"),
            };

            // Holds just viewExportFile. That instance is also listed in
            // FatigueAssessFolderOperations.
            FatigueExportFileOperations = new ObservableCollection<MenuItemViewModel>
            {
                viewExportFile,
            };

            // Order is new child group, then view export file.
            FatigueAssessFolderOperations = new ObservableCollection<MenuItemViewModel>
            {
                childGroup,
                viewExportFile,
            };

            // The shared group actions followed by calcRelDisp, the last menu this method builds.
            FatigueAssessGroupOperations = new ObservableCollection<MenuItemViewModel>
            {
                addToCurrentGroup,
                removeCurrent,
                replaceCurrentGroup,
                rename,
                delete,
                calcRelDisp,
            };
        }

    }
}
