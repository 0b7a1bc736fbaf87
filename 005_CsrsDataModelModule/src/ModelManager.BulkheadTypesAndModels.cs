/*
 * Static query helpers that read the object registered in the Unity container under the name
 * "Root" and hand out its sub-models, plus lookups built on the bulkhead model.
 * GetMidBulkHeadsAndTypes walks the frame numbers of the main bulkhead collection and builds a map
 * keyed by each matched bulkhead's type, choosing which bulkheads count by ship and hull type.
 * GetBulkHeadTypeByFrameNo searches the main collection before the DHOT collection. GetModel
 * creates or loads a model under a shared lock, depending on the application's ship state. Every
 * getter resolves Root again on each call, so callers see whichever instance is registered at that
 * moment.
 */
using System;
using Csrs.Common;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Unity;
using System.Windows;
using Csrs.Stage2.Common;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Newtonsoft.Json;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Services;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        #region static methods
        #region Query Interface functions

        /// <summary>
        /// Returns a map from bulkhead type (as int) to the same type. Because the key is the type,
        /// two bulkheads of one type make Dictionary.Add throw ArgumentException. For example,
        /// frames 10 and 20 with types A and B give {(int)A: A, (int)B: B}.
        /// </summary>
        public static Dictionary<int, BulkHeadType> GetMidBulkHeadsAndTypes()
        {
            // Frame numbers are taken in collection order, and this order sets the insertion order
            // of the result.
            List<int> bulkheadFrames = GetBulkheadInformation().BHDInfoColl.Select(b => b.FrameNumber.Value).ToList();
            var projectModel = GetProjectModel();
            Dictionary<int, BulkHeadType> Bulkheads = new Dictionary<int, BulkHeadType>();

            // Carriers, DHOT ships and non-tanker OTHER ships count every bulkhead. All remaining
            // ships take the split top/lower path below.
            if ((projectModel.ShipType.Value == ShipType.CARRIER) ||
                (projectModel.ShipType.Value == ShipType.DHOT) ||
                (projectModel.ShipType.Value == ShipType.OTHER && projectModel.HullType.Value != HullType.TANKER))
            {
                ObservableCollectionExtention<BulkheadInformation> allBulkHeads = GetBulkheadInformation().BHDInfoColl;
                foreach (int frame in bulkheadFrames)
                {
                    // Only the first bulkhead at a frame is used, so a second entry on the same
                    // frame is ignored.
                    BulkheadInformation bulkHead = allBulkHeads.FirstOrDefault(x => x.FrameNumber.Value == frame);

                    if (bulkHead != null)
                    {
                        BulkHeadType? bulkHeadType = (BulkHeadType?)(int)bulkHead.TypeOfBulkHead.Value;
                        if (bulkHeadType != null)
                        {
                            Bulkheads.Add((int)bulkHead.TypeOfBulkHead.Value, (BulkHeadType)bulkHeadType);
                        }
                    }
                }
            }
            else
            {


                // Top-deck bulkheads are those whose IsLowerStool is false. They are looked up
                // first for each frame.
                ObservableCollectionExtention<BulkheadInformation> topDeckbulkHeads = GetBulkheadInformation().BHDInfoColl.
                                               Where(x => !x.IsLowerStool.Value).
                                               ToObservableCollectionExtn();

                // Lower-stool bulkheads are consulted only when no top-deck bulkhead sits at the
                // frame.
                ObservableCollectionExtention<BulkheadInformation> lowerDeckbulkHeads = GetBulkheadInformation().BHDInfoColl.
                                               Where(x => x.IsLowerStool.Value).
                                               ToObservableCollectionExtn();


                foreach (int frame in bulkheadFrames)
                {
                    BulkheadInformation bulkHead = topDeckbulkHeads.FirstOrDefault(x => x.FrameNumber.Value == frame);
                    if (bulkHead != null)
                    {
                        BulkHeadType? bulkHeadType = (BulkHeadType?)(int)bulkHead.TypeOfBulkHead.Value;
                        if (bulkHeadType != null)
                        {
                            Bulkheads.Add((int)bulkHead.TypeOfBulkHead.Value, (BulkHeadType)bulkHeadType);
                        }
                    }

                    else
                    {
                        // A lower-stool bulkhead is taken only if the DHOT collection holds any
                        // tweendeck bulkhead and the lower bulkhead at this frame is itself a
                        // tweendeck. Any other type at that frame is skipped.
                        if(GetBulkheadInformation().BhdDHOTInfoColl.Any(x => x.TypeOfBulkHead.Value == BulkHeadType.TWEENDECK_BHD))
                        {
                            BulkheadInformation bh = lowerDeckbulkHeads.FirstOrDefault(x => x.FrameNumber.Value == frame);
                            if (bh != null)
                            {
                                BulkHeadType? type = (BulkHeadType?)(int)bh.TypeOfBulkHead.Value;
                                if (type == BulkHeadType.TWEENDECK_BHD)
                                {
                                    Bulkheads.Add((int)bh.TypeOfBulkHead.Value, (BulkHeadType)type);
                                }
                            }
                        }
                    }

                }
            }
            return Bulkheads;
        }

        /// <summary>
        /// Returns the type of the first bulkhead at frame FrNo, searching BHDInfoColl before
        /// BhdDHOTInfoColl. Returns null when neither collection has that frame.
        /// </summary>
        public static BulkHeadType? GetBulkHeadTypeByFrameNo(int FrNo)
        {
            BulkheadInformationModel bulkHeadModel = GetBulkheadInformation();
            foreach (BulkheadInformation bulkhead in bulkHeadModel.BHDInfoColl)
            {
                if (bulkhead.FrameNumber.Value == FrNo)
                {
                    return (BulkHeadType)bulkhead.TypeOfBulkHead.Value;
                }
            }
            foreach (var item in bulkHeadModel.BhdDHOTInfoColl)
            {
                if (item.FrameNumber.Value == FrNo)
                {
                    return (BulkHeadType)item.TypeOfBulkHead.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// In New state a null argument becomes a fresh T. In TEMPLATE_SHIP state a null argument
        /// is loaded from SQLite by the type's name, falling back to a fresh T when nothing is
        /// stored. In any other state, or when t is non-null, t comes back unchanged.
        /// </summary>
        public static T GetModel<T>(T t = default(T)) where T : new()
        {
            try
            {
                // The static lockObj serialises model creation and loading across threads calling
                // GetModel.
                lock (lockObj)
                {
                    // The SQLite manager is resolved under the name "SqliteDBManager" on every
                    // call, before the state is checked.
                    var sqliteDBManager = Container.Resolve<ISqliteDbManager>("SqliteDBManager");
                    if (ApplicationStateService.ShipState == ShipModeTypes.New && t == null)
                    {
                        t = new T();
                    }
                    else if (ApplicationStateService.ShipState == ShipModeTypes.TEMPLATE_SHIP && t == null)
                    {
                        // The stored model is looked up by the simple class name of T, so two
                        // model types with the same name share one stored record.
                        t = (T)sqliteDBManager.GetModel(typeof(T).Name, typeof(T));
                        if(t == null)
                        {
                            t = new T();
                        }
                    }

                    return t;
                }    
            }
            catch (Exception)
            {
                throw;
            }
           
        }

        /// <summary>
        /// The sub-model getters below read one property of the container's Root and return it
        /// without creating anything.
        /// </summary>
        public static PrincipleParticularsModel GetPrincipleParticularsModel()
        {
            return (Container.Resolve<Csrs.DataModel.Entities.Root>("Root")).PrincipleParticularsModel;
        }

        public static LongModelinglModel GetLongModelingModel()
        {
            return (Container.Resolve<Csrs.DataModel.Entities.Root>("Root")).LongModelinglModel;
        }

        public static FrameTableModel GetFrameTableModel()
        {
            return (Container.Resolve<Csrs.DataModel.Entities.Root>("Root")).FrameTableModel;
        }

        public static WebFrameTableModel GetWebFrameTableModel()
        {
            return (Container.Resolve<Csrs.DataModel.Entities.Root>("Root")).WebFrameTableModel;
        }

        public static BulkheadFrameTableModel GetBulkheadFrameTable()
        {
            return (Container.Resolve<Csrs.DataModel.Entities.Root>("Root")).BulkheadFrameTableModel;
        }

        public static BulkheadInformationModel GetBulkheadInformation()
        {
            return (Container.Resolve<Csrs.DataModel.Entities.Root>("Root")).BulkheadInformationModel;
        }

        public static CompartmentInformationModel GetCompartmentInformationModel()
        {
            return (Container.Resolve<Csrs.DataModel.Entities.Root>("Root")).CompartmentInformationModel;
        }

        /// <summary>
        /// Returns Root's AssessmentModel as it stands; the loop over the long-modelling sections
        /// does not change what is returned.
        /// </summary>
        public static AssessmentModel GetAssessmentModel()
        {
            var longModelinglModel = GetLongModelingModel();
            foreach (var Section in longModelinglModel.SectionList)
            {
                var assessmentsection = new AssessmentSectionModel();
            }
            return (Container.Resolve<Csrs.DataModel.Entities.Root>("Root")).AssessmentModel;
        }

        #endregion
        #endregion

    }
}
