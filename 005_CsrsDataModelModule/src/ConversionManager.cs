/*
 * Brings a saved project up to the latest data model. Older root states in the chain are filled
 * first, then the latest root converts itself from the file's version. FillOldRoot uses reflection
 * to copy stored model blobs, plus the material, stiffener and EC resource lists, from a SQLite
 * store onto a root's matching properties. The static SqliteDBManager.AddDescription flag is on
 * only while these reads run and is switched off again on both success and failure.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects;
using System.Linq;
using System.Reflection;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.DataModelEntities;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Unity;

namespace Csrs.DataModelModule
{
    public partial class ConversionManager: IConversionManager
    {
        #region Constructor
        public ConversionManager()
        {

        }
        #endregion

        #region Public Method

        /// <summary>
        /// The older states are filled before latestRoot.Convert is called, so they already hold
        /// stored data when Convert receives fileVersion.
        /// </summary>
        public void RunConversion(int fileVersion, IVersionedRoot latestRoot)
        {
            FillOldRoots(fileVersion, latestRoot);
            latestRoot.Convert(fileVersion, latestRoot);
        }

        /// <summary>
        /// Fills the old root with sqlite DB info.
        /// </summary>
        /// <param name="_root">The root.</param>
        public void FillOldRoot(IVersionedRoot _root)
        {
            try
            {
                // Only properties whose names contain "Model" are candidates. Each one's current
                // value is cast to BaseItem below, so every such property is expected to hold a
                // BaseItem.
                List<PropertyInfo> piList = _root.GetType().GetProperties().Where(p => p.Name.Contains("Model")).ToList();
                ISqliteDbManager dbManager = _unityContainer.Resolve<ISqliteDbManager>("SqliteDBManager");
                // This static flag is shared with SqliteDBManager. It stays true while the blobs
                // below are read and is reset both at the end of the try block and in the catch.
                SqliteDBManager.AddDescription = true;
                foreach (PropertyInfo property in piList)
                {
                    BaseItem item = (BaseItem)property.GetValue(_root, null);
                    // A property is replaced only when its current value is marked as data-model
                    // versioned. LongModelinglModel and AssessmentModel are always left unchanged.
                    if (item.IsDataModelVersioned && property.Name != "LongModelinglModel" &&  property.Name != "AssessmentModel")
                    {
                        // The blob is looked up by property name and read as the property's type.
                        // A null or non-BaseItem result leaves the existing value in place, and a
                        // loaded item is marked versioned before it replaces that value.
                        BaseItem dataModel = ReadBlob(dbManager, property.Name, property.PropertyType) as BaseItem;
                        if (dataModel != null)
                        {
                            ((BaseItem)dataModel).IsDataModelVersioned = true;
                            //Finally get OldRoot model populated with data
                            property.SetValue(_root, (object)dataModel, (object[])null);
                        }
                    }
                }

                #region Update Stiffener
                // This section is skipped for roots without a ProjectLibrary property or with a
                // null library. MaterialList, StiffenersList and ECList are each filled from their
                // own resource blob, but only when the library type declares that property and the
                // read returns a non-null value.
                if (_root.GetType().GetProperties().Any(x => x.Name.Equals("ProjectLibrary")))
                {
                    PropertyInfo propInfo = _root.GetType().GetProperty("ProjectLibrary");
                    Type propInfoType = propInfo.PropertyType;
                    object projectLibrary = propInfo.GetValue(_root, null);

                    if (projectLibrary != null)
                    {
                        object resources = null;

                        PropertyInfo listProperty = propInfoType.GetProperty("MaterialList");
                        if (listProperty != null)
                        {
                            resources = ReadBlob(dbManager, "MaterialResource", listProperty.PropertyType);
                            if (resources != null)
                            {
                                listProperty.SetValue(projectLibrary, resources, null);
                            }
                        }

                        listProperty = propInfoType.GetProperty("StiffenersList");
                        if (listProperty != null)
                        {
                            resources = ReadBlob(dbManager, "StiffenerResource", listProperty.PropertyType);
                            if (resources != null)
                            {
                                listProperty.SetValue(projectLibrary, resources, null);
                            }
                        }

                        listProperty = propInfoType.GetProperty("ECList");
                        if (listProperty != null)
                        {
                            resources = ReadBlob(dbManager, "ECResource", listProperty.PropertyType);
                            if (resources != null)
                            {
                                listProperty.SetValue(projectLibrary, resources, null);
                            }
                        }
                    }
                }
                #endregion

                SqliteDBManager.AddDescription = false;
            }
            catch (Exception ex)
            {
                // Any exception ends the fill for this root. The flag is cleared so it does not
                // stay on after a failure, and the message and stack trace are logged at high
                // priority instead of being rethrown.
                SqliteDBManager.AddDescription = false;
                DataModelModuleProvider.LogSystem.WriteLine("Exception Below:", EnumCategory.General, EnumPriority.High);
                DataModelModuleProvider.LogSystem.WriteLine(ex.Message, EnumCategory.General, EnumPriority.High);
                DataModelModuleProvider.LogSystem.WriteLine("Stack Trace Below:", EnumCategory.General, EnumPriority.High);
                DataModelModuleProvider.LogSystem.WriteLine(ex.StackTrace, EnumCategory.General, EnumPriority.High);
            }
        }

        /// <summary>
        /// Walks the child root chain (GetChildRoot), starting from the state just before the latest one. It
        /// fills each state whose RootVersion is at least fileVersion and stops at the first older
        /// one or at the end of the chain. For example, with fileVersion 3 and a chain of 5, 4, 3,
        /// 2, the states 5, 4 and 3 are filled.
        /// </summary>
        public void FillOldRoots(int fileVersion, IVersionedRoot latestRoot)
        {
            var tempRoot = latestRoot.GetChildRoot();
            if (tempRoot != null)
            {
                while (tempRoot.RootVersion >= fileVersion)
                {
                    FillRootSpecificSections(tempRoot);
                    tempRoot = tempRoot.GetChildRoot();
                    if (tempRoot == null)
                        break;
                }
            }
        }
        #endregion
    }
}
