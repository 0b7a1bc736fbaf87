/*
 * Manages the finite-element data models held under the container-resolved Root object: it renames
 * a model's files on disk, adds new top-level or child models with their folders, looks up models
 * and import records by id, and activates a model. Renaming runs in two phases. PrepareRenameModel
 * fills two old-to-new path dictionaries, one for base files and one for files in a "Solution"
 * subfolder, and RenameModelName then moves each listed file that exists. Adding runs through
 * AddFEDataModel, which picks the next id, and then AddModel, which creates the folder and
 * attaches the model. Activation calls DeactivateAllModels before setting the flag, and then
 * publishes ModelActivatedEvent.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common.ViewInterfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System.Text.RegularExpressions;

using ModelType = Csrs.Common.CommonEntities.Enumeration.ModelType;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {

        /// <summary>
        /// Returns true when the activated model is this very instance, or when any direct child
        /// has IsActivated set. Grandchildren are not examined.
        /// </summary>
        public static bool ChildModelActiveCheck(FEDataModel modelRename)
        {
            FEDataModel activemodel = GetActivatedFEModel();
            // Casting both sides to object forces a reference comparison and bypasses any ==
            // operator that FEDataModel might define.
            if ((object)activemodel == (object)modelRename)
            {
                return true ;
            }
            foreach (FEDataModel item in modelRename.Children)
            {
                if (item.IsActivated.Value)
                {                      
                        return true ;                  
                }
            }
            return false;
        }

        /// <summary>
        /// Base files are moved before solution files. File.Move throws if a target file already
        /// exists, and any moves already done are not undone.
        /// </summary>
        public static void RenameModelName(FEDataModel fedataModelToRename, string newModelName)
        {
            Dictionary<string, string> dictOldVsNew_Base = new Dictionary<string, string>();
            Dictionary<string, string> dictOldVsNew_Solution = new Dictionary<string, string>();

            PrepareRenameModel(fedataModelToRename, newModelName, dictOldVsNew_Base, dictOldVsNew_Solution);

            // The journal entry is always planned, even when no journal exists, so this existence
            // check is what skips missing files.
            foreach (string strOld in dictOldVsNew_Base.Keys)
            {
                if (File.Exists(strOld))
                {
                    File.Move(strOld, dictOldVsNew_Base[strOld]);
                }
            }
            foreach (string strOld in dictOldVsNew_Solution.Keys)
            {
                if (File.Exists(strOld))
                {
                    File.Move(strOld, dictOldVsNew_Solution[strOld]);
                }
            }
        }

        /// <summary>
        /// Callers can pass their own dictionaries to see the planned moves without moving
        /// anything. Dictionary.Add throws on a duplicate key, so the dictionaries should start
        /// empty.
        /// </summary>
        public static void PrepareRenameModel(FEDataModel fedataModelToRename, string newModelName,
            Dictionary<string,string> dictOldVsNew_Base, Dictionary<string, string> dictOldVsNew_Solution)
        {
            PrepareRenameBaseFiles(dictOldVsNew_Base, fedataModelToRename, newModelName);

            string strSolution = "Solution";
            string strBaseFolder = GetAbsolutePath_ModelFolder(fedataModelToRename);
            string strSolutionFolder = strBaseFolder + Path.DirectorySeparatorChar + strSolution;
            // The solution files are only scanned when the Solution subfolder exists. Otherwise
            // the solution dictionary stays empty.
            if (Directory.Exists(strSolutionFolder))
            {
                PrepareRenameSolutionFiles(dictOldVsNew_Solution, fedataModelToRename, newModelName);
            }
        }
        #region Rename Base Files
        /* The model could have two files named as Model.db and Model.db.jou. The considering scenario is that
         * If there is a *.jou file, then Model rename logic has to rename it as NewModel.db.jou. That
         * way, existing Model.db will work without the need for a repair operation.
         * similar to this, there is scenario which also has a _FIX.nas,
         * When this file is there, it has to be renamed as NewModel_FIX.nas
         */
        private static void PrepareRenameBaseFiles(Dictionary<string, string> dictOldVsNew_Base, FEDataModel fedataModelToRename, string newModelName)
        {
            // Old names use the lower-cased model name, while new names use newModelName exactly
            // as given. For model "Hull" renamed to "Deck": hull.db becomes Deck.db, hull.db.jou
            // becomes Deck.db.jou and hull_FIX.nas becomes Deck_FIX.nas, all in the same folder.
            string dbExtension = ".db";
            string journalFileExtension = ".db.jou";
            string fixFileExtension = "_FIX.nas";
            string folderPath = GetAbsolutePath_ModelFolder(fedataModelToRename);
            // These paths are joined with a literal backslash, unlike the solution paths, which
            // use Path.DirectorySeparatorChar.
            string originalModelFile = folderPath + '\\' + fedataModelToRename.ModelName.Value.ToLower() + dbExtension;
            string originalJournalFile = folderPath + '\\' + fedataModelToRename.ModelName.Value.ToLower() + journalFileExtension;
            string originalFixFile = folderPath + '\\' + fedataModelToRename.ModelName.Value.ToLower() + fixFileExtension;
            string renameModelFile = folderPath + '\\' + newModelName + dbExtension;
            string renameJouranalFile = folderPath + '\\' + newModelName + journalFileExtension;
            string renameFixFile = folderPath + '\\' + newModelName + fixFileExtension;

            // The .db and journal pairs are added unconditionally, but the _FIX.nas pair is added
            // only when that file is already on disk.
            dictOldVsNew_Base.Add(originalModelFile, renameModelFile);
            dictOldVsNew_Base.Add(originalJournalFile, renameJouranalFile);
            if (File.Exists(originalFixFile))
            {
                dictOldVsNew_Base.Add(originalFixFile, renameFixFile);
            }
        }
        #endregion

        #region Rename Solution Files
        private static void PrepareRenameSolutionFiles(Dictionary<string, string> dictOldVsNew_Solution, FEDataModel fedataModelToRename, string newModelName)
        {
            string strSolution = "Solution";
            string strBaseFolder = GetAbsolutePath_ModelFolder(fedataModelToRename);
            string strSolutionFolder = strBaseFolder + Path.DirectorySeparatorChar + strSolution;
            string strOldModelName = fedataModelToRename.ModelName.Value.ToLower();

            // Both patterns are case-insensitive and escape the old name. strRE1 matches names
            // that start with the old name followed by an underscore and at least one more
            // character: with old "hull" and new "Deck", "Hull_stress.op2" becomes
            // "Deck_stress.op2". strRE2 matches names that start with "l", then the old name, then
            // at least one character: "lhull.dat" becomes "lDeck.dat".
            string strRE1 = string.Format(@"(?i)^({0})(_.+)", Regex.Escape(strOldModelName));
            string strRE2 = string.Format(@"(?i)^(l)({0})(.+)", Regex.Escape(strOldModelName));

            // Only files directly in the Solution folder are listed, not files in its subfolders.
            // A file matching neither pattern is left out of the plan.
            string[] files = Directory.GetFiles(strSolutionFolder);
            foreach (string file in files)
            {
                string filename = Path.GetFileName(file);
                // strRE1 is tested first, so a name that fits both patterns is renamed by strRE1.
                if (Regex.IsMatch(filename, strRE1))
                {
                    string renameFile = Regex.Replace(filename, strRE1, newModelName + "$2");
                    dictOldVsNew_Solution.Add(file, strSolutionFolder + Path.DirectorySeparatorChar + renameFile);
                }
                else if (Regex.IsMatch(filename, strRE2))
                {
                    // The group is written as "${1}" rather than "$1" so that a new name beginning
                    // with a digit is not read as part of the group number.
                    string renameFile = Regex.Replace(filename, strRE2, "${1}" + newModelName + "$3");
                    dictOldVsNew_Solution.Add(file, strSolutionFolder + Path.DirectorySeparatorChar + renameFile);
                }
            }
        }
        #endregion 
        #region Helper API

        /// <summary>
        /// Returns the project folder joined directly to the ModelFolder of the model that
        /// GetParentModel returns, with no separator added. Returns an empty string when no model
        /// is found.
        /// </summary>
        public static string GetModelFolderPath(int iModelID)
        {
            string strFolderPath = string.Empty;

            FEDataModel model = GetParentModel(iModelID);

            if (model != null)
            {
                Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                strFolderPath = root.ProjectModel.ProjectFolder.Value + model.ModelFolder.Value;
            }

            return strFolderPath;
        }

        #endregion

        /// <summary>
        /// to fetch and return FEModel
        /// </summary>
        public static FEModel GetFEModel()
        {
            Root root = Container.Resolve<Root>("Root");
            // Replaces a null FEDataModels with an empty collection, so callers can enumerate or
            // add to it without a null check.
            root.FEModel.FEDataModels = root.FEModel.FEDataModels ?? new System.Collections.ObjectModel.ObservableCollection<FEDataModel>();
            return root.FEModel;
        }

        /// <summary>
        /// Method to fetch FEDataModel on the basis of model id
        /// </summary>
        /// 
        /// <param name="iModelID"></param>
        /// <returns>FEDataModel</returns>
        public static FEDataModel GetFEDataModel(int iModelID)
        {
            // Returns null when Root, FEModel or its model list is missing, or when no id matches.
            FEDataModel retval = null;

            Root root = Container.Resolve<Root>("Root");
            if (root != null && root.FEModel != null && root.FEModel.FEDataModels != null)
            {
                //for tuf module while the global model is open and any other models also present the active model should be global model only for mdb status updation
                if (GetActivatedFEModel()?.FEModelType.Value == ModelType.TUF)
                    retval = GetAllFEDataModels().FirstOrDefault(x => x.ModelId.Value == iModelID);
                else
                    retval = root.FEModel.FEDataModels.FirstOrDefault(x => x.ModelId.Value == iModelID);
            }
            return retval;
        }

        #region import fe model info

        /// <summary>
        /// Method to add the new model in list.
        /// </summary>
        /// <param name="newImportModelInfo"></param>
        public static void Add_ImportFEModelIfoModel(FEModel_ImportInfoModel newImportModelInfo)
        {
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // Appends without checking for an existing entry with the same ModelId. The lookups
            // below return the first match.
            root.FEModel.FEModel_ImportModelInfoCollectionItems.Add(newImportModelInfo);
        }

        /// <summary>
        /// Get active fe model import model
        /// </summary>
        public static FEModel_ImportInfoModel GetActive_ImportFEModelInfoModel()
        {
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // Matches on the activated model's id and returns null when no import record has that
            // id.
            return root.FEModel.FEModel_ImportModelInfoCollectionItems.FirstOrDefault(x => x.ModelId == GetActivatedFEModel().ModelId.Value);
        }

        /// <summary>
        /// Method to fetch Import FEDataModel on the basis of model id
        /// </summary>
        /// 
        /// <param name="iModelID"></param>
        /// <returns>FEModel_ImportInfoModel</returns>
        public static FEModel_ImportInfoModel GetImportFEModelInfo(int iModelID)
        {
            // Ids of zero or below return null without touching Root.
            if (iModelID > 0)
            {
                Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                return root.FEModel.FEModel_ImportModelInfoCollectionItems.FirstOrDefault(p => p.ModelId == iModelID);
            }
            return null;
        }
        #endregion

        #region Data Managmenet
        /// <summary>
        /// Method to add the new model in standalone or existing model structure
        /// </summary>
        /// <param name="model"></param>
        /// <param name="parent"></param>
        public static int AddModel(FEDataModel model, FEDataModel parent)
        {
            // Returns -1 when the path is too long, 0 when the target folder already exists (the
            // model is then not added), and otherwise the model's id.
            Root root = Container.Resolve<Root>("Root");
            // A new model starts dirty, in the Unmodified state and not activated, whichever
            // branch is taken below.
            model.IsDirty = true;
            model.ModelState.Value = FEDataModelState.Unmodified;
            model.IsActivated.Value = false;
            System.Text.StringBuilder strFolderName = new System.Text.StringBuilder(root.ProjectModel.ProjectFolder.Value);
            // A parent with a negative id stands for the base node, so the model becomes top-level
            // and its folder sits directly under the project folder.
            if (parent.ModelId.Value < 0) //Base Node
            {
                strFolderName.AppendFormat(@"\{0}", model.ModelName.Value.ToLower());
                // The 256 limit counts the whole path, including the project folder, not only the
                // new folder name.
                if (strFolderName.Length > 256) //Directory name cannot be greater than 256
                    return -1;
                if (!(Directory.Exists(strFolderName.ToString())))
                {
                    // For TUF models a close message goes out over the socket service before the
                    // other models are deactivated and the folder is created.
                    if (model.FEModelType.Value == ModelType.TUF)
                    {
                        ISocketServices iSocketServices = Container.Resolve<ISocketServices>();
                        iSocketServices.SendSocketMessage("csrs_model.close_db_for_lm_add|");
                    }
                    DeactivateAllModels(root);
                    DirectoryInfo directoryInfo = Directory.CreateDirectory(strFolderName.ToString());
                    // ModelFolder stores the path relative to the project folder, and later path
                    // building appends it to ProjectFolder.
                    model.ModelFolder.Value = GetRelativePath(root.ProjectModel.ProjectFolder.Value, directoryInfo.FullName);
                    // -1 marks the model as top-level, matching the negative id that the base node
                    // has.
                    model.ParentId.Value = -1;
                    root.FEModel.FEDataModels.Add(model);
                    return model.ModelId.Value;
                }
                return 0;
            }
            else
            {
                // A child folder is nested inside the parent's relative folder, e.g.
                // project\hull\deckmodel.
                strFolderName.AppendFormat(@"\{0}\{1}", parent.ModelFolder.Value,
                     model.ModelName.Value.ToLower());
                if (strFolderName.Length > 32000) //as Window MAX_PATH length for long path names is 32,767 characters 
                {
                    System.Windows.MessageBox.Show("Cannot save as maximum no. of characters exceeded for saving the model along with the path.", "Add Model", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return -1;
                }
                if (!(Directory.Exists(strFolderName.ToString())))
                {
                    // The second backslash-separated segment of the parent folder names the global
                    // model. For "\hull\local", Split gives "", "hull" and "local", so index 1 is
                    // "hull". First throws if no top-level model has that name.
                    if (parent.ModelFolder.Value.Trim().Split('\\').Count() > 1)
                    {
                        string globalmodel = parent.ModelFolder.Value.Trim().Split('\\')[1];
                        model.SelectedGlobalModel = root.FEModel.FEDataModels.First(p => p.ModelName == globalmodel);
                    }
                    if (model.FEModelType.Value == ModelType.TUF)
                    {
                        ISocketServices iSocketServices = Container.Resolve<ISocketServices>();
                        iSocketServices.SendSocketMessage("csrs_model.close_db_for_lm_add|");
                    }
                    DeactivateAllModels(root);
                    DirectoryInfo directoryInfo = Directory.CreateDirectory(strFolderName.ToString());
                    model.ModelFolder.Value = GetRelativePath(root.ProjectModel.ProjectFolder.Value, directoryInfo.FullName);
                    model.ParentId.Value = parent.ModelId.Value;
                    // Child models go into the parent's Children collection instead of the root
                    // list, which is why ChildModelActiveCheck walks Children.
                    parent.Children.Add(model);
                    ValidationManager.RemoveError(ValidationManager.ErrorList.Where(x => x.ErrorCode == 1016).ToList());//1016 is errorkey of no model error to clear it
                    return model.ModelId.Value;
                }
                return 0;
            }
        }



        /// <summary>
        /// Method to add a FE Model
        /// </summary>
        /// <param name="strModelName"></param>
        /// <param name="feModelType"></param>
        /// <param name="parent"></param>
        /// <param name="IsCarryoverSelected"></param>
        public static int AddFEDataModel(string strModelName, Csrs.Common.CommonEntities.Enumeration.ModelType feModelType, FEDataModel parent, bool? IsCarryoverSelected = null, bool? IsHatchcoaming = null)
        {
            // Returns 0 without adding anything when parent is null.
            int newUFrecKey = 0;
            if (parent == null) return newUFrecKey;


            ObservableCollection<FEDataModel> models = GetAllFEDataModels();
            //calculate new UFRecordKey
            if (models == null || models.Count == 0)
            {
                newUFrecKey = 1;
            }
            else
            {
                // The new id is one more than the largest id returned by GetAllFEDataModels. For
                // ids 1, 2 and 5 the new id is 6, and an empty or null list gives 1.
                newUFrecKey = models.Max(p => p.ModelId.Value) + 1;
            }

            FEDataModel model = new FEDataModel();
            model.ModelName.Value = strModelName;
            model.FEModelType.Value = feModelType;
            model.ModelId.Value = newUFrecKey;
            model.IsCarryoverLoads.Value = IsCarryoverSelected;
            model.IsHatchcoaming = IsHatchcoaming;
            // Only a -1 from AddModel is passed back. In every other case the computed id is
            // returned.
            if (AddModel(model, parent) == -1)
            {
                newUFrecKey = -1;
            }
            return newUFrecKey;
        }
        #endregion

        public static void ActivateModel(FEDataModel feModel)
        {
            Root root = Container.Resolve<Root>("Root");
            // Deactivating first, and then setting the flag, leaves feModel as the only model this
            // method marks active.
            DeactivateAllModels(root);
            feModel.IsActivated.Value = true;

            #region Dashboard
            //To remove the error added when Model was not there.
            if (ValidationManager.ErrorList.Any(x => x.Key.Equals("ActiveModelNavigationError")))
            {
                // The navigation error is cleared only when it is present, so activating a model
                // when no such error exists changes nothing in the error list.
                ValidationManager.RemoveError("ActiveModelNavigationError");
            }
            #endregion Dashboard

            #region publish event
            var eventAggregator = Container.Resolve<IEventAggregator>();
            // Publishing happens after the flag is set, so subscribers that receive the id see the
            // model already activated.
            eventAggregator.GetEvent<ModelActivatedEvent>().Publish(feModel.ModelId.Value);
            #endregion
        }

    }
}
