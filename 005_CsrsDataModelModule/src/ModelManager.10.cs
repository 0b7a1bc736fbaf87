using System;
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

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        #region static methods
        #region Query Interface functions

        /// <summary>
        /// Maps bulkhead ExcelId to type for each top-deck frame that has a bulkhead.
        /// Dictionary.Add throws if two matched bulkheads share an ExcelId.
        /// </summary>
        public static Dictionary<int, BulkHeadType> GetMidBulkHeadsAndTypes()
        {
            List<int> frames1 = ProjectManager.GetDeckFrames(ModelConstHelper.TOP_DECK);
            var projectModel = GetProjectModel();
            Dictionary<int, BulkHeadType> Bulkheads = new Dictionary<int, BulkHeadType>();

            // Carriers, tankers and OTHER ships whose hull is not a tanker are searched across all
            // decks. Every other case searches the top deck first.
            if ((projectModel.ShipType == ShipType.CARRIER) ||
                (projectModel.ShipType == ShipType.TANKER) ||
                (projectModel.ShipType == ShipType.OTHER && projectModel.HullType != HullType.TANKER))
            {
                ObservableCollectionExtention<Bulkhead> allBulkHeads = ModelManager.GetModel<BulkHeadModel>().BulkheadCollection;
                foreach (int frame in frames1)
                {
                    // Takes only the first bulkhead on a frame, so any later ones on that frame
                    // are ignored.
                    Bulkhead bulkHead = allBulkHeads.FirstOrDefault(x => x.Frame == frame);

                    if (bulkHead != null)
                    {
                        // A cast of an int to a nullable enum never gives null, so this check
                        // always passes and any ExcelId is accepted as a type.
                        BulkHeadType? bulkHeadType = (BulkHeadType?)bulkHead.ExcelId;
                        if (bulkHeadType != null)
                        {
                            Bulkheads.Add(bulkHead.ExcelId, (BulkHeadType)bulkHeadType);
                        }
                    }
                }
            }
            else
            {


                ObservableCollectionExtention<Bulkhead> topDeckbulkHeads = ModelManager.GetModel<BulkHeadModel>(). BulkheadCollection.
                                               Where(x => x.Dek == ModelConstHelper.TOP_DECK).
                                               ToObservableCollectionExtn();

                ObservableCollectionExtention<Bulkhead> lowerDeckbulkHeads = ModelManager.GetModel<BulkHeadModel>().BulkheadCollection.
                                               Where(x => x.Dek == ModelConstHelper.FIRST_DECK).
                                               ToObservableCollectionExtn();


                foreach (int frame in frames1)
                {
                    Bulkhead bulkHead = topDeckbulkHeads.FirstOrDefault(x => x.Frame == frame);
                    if (bulkHead != null)
                    {
                        BulkHeadType? bulkHeadType = (BulkHeadType?)bulkHead.ExcelId;
                        if (bulkHeadType != null)
                        {
                            Bulkheads.Add(bulkHead.ExcelId, (BulkHeadType)bulkHeadType);
                        }
                    }

                    else
                    {
                        // A frame with no top-deck bulkhead falls back to a first-deck bulkhead,
                        // but only when some DHOT entry is a tween-deck bulkhead. Even then, only
                        // a first-deck bulkhead whose ExcelId is TWEENDECK_BHD is added.
                        if(ModelManager.GetModel<BulkHeadModel>().BulkHeadDHOTCollection.Any(x => x.DHOTBulkHeadPosition == BulkHeadType.TWEENDECK_BHD))
                        {
                            Bulkhead bh = lowerDeckbulkHeads.FirstOrDefault(x => x.Frame == frame);
                            if (bh != null)
                            {
                                BulkHeadType? type = (BulkHeadType?)bh.ExcelId;
                                if (type == BulkHeadType.TWEENDECK_BHD)
                                {
                                    Bulkheads.Add(bh.ExcelId, (BulkHeadType)type);
                                }
                            }
                        }
                    }

                }
            }
            return Bulkheads;
        }

        /// <summary>
        /// Looks the frame up first in BulkheadCollection and then in BulkHeadDHOTCollection, so a
        /// frame found in both gets its type from the first. Returns null when neither collection
        /// has the frame.
        /// </summary>
        public static BulkHeadType? GetBulkHeadTypeByFrameNo(int FrNo)
        {
            BulkHeadModel bulkHeadModel = ModelManager.GetModel<BulkHeadModel>();
            foreach (BulkheadInformation bulkhead in bulkHeadModel.BulkheadCollection)
            {
                if (bulkhead.Frame == FrNo)
                {
                    return (BulkHeadType)bulkhead.PositionOfCompTrans;
                }
            }
            foreach (var item in bulkHeadModel.BulkHeadDHOTCollection)
            {
                if (item.Frame == FrNo)
                {
                    return (BulkHeadType)item.DHOTBulkHeadPosition;
                }
            }
            return null;
        }

        /// <summary>
        /// When t is passed in non-null, it is returned as is and nothing is created or loaded. A
        /// null t in NEW_SHIP mode gives a fresh instance, and in TEMPLATE_SHIP mode it is loaded
        /// by type name from SQLite, falling back to a fresh instance. In any other mode a null t
        /// is returned unchanged.
        /// </summary>
        public static T GetModel<T>(T t = default(T)) where T : new()
        {
            try
            {
                // The lock serialises database access. Foreign key constraints are switched on
                // only for the duration of the load.
                lock (lockObj)
                {
                    var sqliteDBManager = Container.Resolve<ISqliteDbManager>("SqliteDBManager");
                    TurnOnOffForeignKeyConstraint(true);
                    if (ProjectManager.ShipMode == ShipModeTypes.NEW_SHIP && t == null)
                    {
                        t = new T();
                    }
                    else if (ProjectManager.ShipMode == ShipModeTypes.TEMPLATE_SHIP && t == null)
                    {
                        t = (T)sqliteDBManager.GetModel(typeof(T).Name, typeof(T));
                        if(t == null)
                        {
                            t = new T();
                        }
                    }

                    TurnOnOffForeignKeyConstraint(false);
                    return t;
                }    
            }
            catch (Exception)
            {
                // Switches the constraints back off before rethrowing, so a failed load does not
                // leave them on.
                TurnOnOffForeignKeyConstraint(false);
                throw;
            }
           
        }

        /// <summary>
        /// These getters read the sub-models off the shared "Root" resolved from the container, and
        /// they do no loading.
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
            return (Container.Resolve<Csrs.DataModel.Entities.Root>("Root")).FrTableModel;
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

        public static AssessmentModel GetAssessmentModel()
        {
            var longModelinglModel = GetLongModelingModel();
            // Builds an AssessmentSectionModel for each section but keeps none of them. The model
            // returned comes from Root.
            foreach (var Section in longModelinglModel.SectionCollection)
            {
                var assessmentsection = new AssessmentSectionModel(Section.ID);
            }
            return (Container.Resolve<Csrs.DataModel.Entities.Root>("Root")).AssessmentModel;
        }

        #endregion
        #endregion

    }
}
