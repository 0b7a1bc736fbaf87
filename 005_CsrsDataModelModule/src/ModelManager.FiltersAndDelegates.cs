/*
 * Holds small predicate classes and delegate types used by ModelManager to filter model data. Each
 * predicate class keeps the value it compares against in a field, which must be set before its
 * method is called. Bulkheads and frames are matched by a shared grandparent, tanks by model id
 * and enabled flag, and reflected properties by name.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Modeler;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Prism.PubSubEvents;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        internal sealed partial class BulkheadCompartmentFilter
        {
            /// <summary>
            /// Matches when the bulkhead's grandparent equals comp's grandparent by ==. A missing
            /// Parent at either level yields null, so two items that both lack a grandparent match
            /// each other.
            /// </summary>
            internal bool IsBulkheadInCompartment(BulkheadInformation x)
            {
                return x.Parent?.Parent == comp.Parent?.Parent;
            }

            /// <summary>
            /// Same test as IsBulkheadInCompartment; the bulkhead predicates differ only in name.
            /// </summary>
            internal bool IsBulkheadInSameCompartment(BulkheadInformation x)
            {
                return x.Parent?.Parent == comp.Parent?.Parent;
            }

            internal bool IsBulkheadInCompartmentKind(BulkheadInformation x)
            {
                return x.Parent?.Parent == comp.Parent?.Parent;
            }

            internal bool IsBulkheadInSameCompartmentKind(BulkheadInformation x)
            {
                return x.Parent?.Parent == comp.Parent?.Parent;
            }
        }

        internal sealed class BallastSpaceFrameProcessor
        {
            /// <summary>
            /// Its grandparent is the reference for every frame predicate below. If comp is null,
            /// comp.Parent throws on each call.
            /// </summary>
            public CompartmentInformation comp;

            internal bool IsFrameInCompartment(FrameLocation x)
            {
                // Example: a frame whose Parent has no Parent gives null, so it matches only when
                // comp's grandparent is also null.
                return x.Parent?.Parent == comp.Parent?.Parent;
            }

            internal bool IsFrameInSameCompartment(FrameLocation x)
            {
                return x.Parent?.Parent == comp.Parent?.Parent;
            }

            internal bool IsFrameInCompartmentKind(FrameLocation x)
            {
                return x.Parent?.Parent == comp.Parent?.Parent;
            }

            internal bool IsFrameInSameCompartmentKind(FrameLocation x)
            {
                return x.Parent?.Parent == comp.Parent?.Parent;
            }
        }

        internal sealed class ModelPropertyFilter
        {
            public Root _root;

            internal bool IsModelProperty(PropertyInfo P)
            {
                // The ignore list is checked first, then a case-sensitive substring test.
                // ProjectModel and ModelId both pass unless listed in IgnoreProperties, while Name
                // fails.
                return !_root.IgnoreProperties.Contains(P.Name) && (P.Name.Contains("Model") || P.Name.Contains("ProjectLibrary"));
            }
        }

        internal sealed class GlobalActiveTankFilter
        {
            /// <summary>
            /// Defaults to 0 until set, so an unset filter keeps only enabled tanks whose ModelId
            /// is 0.
            /// </summary>
            public int ActiveModelID;

            internal bool IsActiveModelTank(TankDefinition item)
            {
                return item.ModelId == ActiveModelID && item.Enabled;
            }
        }

        internal sealed class DetectedTankFilter
        {
            public int ActiveModelID;

            internal bool IsActiveModelTankChecked(TankDefinition item)
            {
                // Same rule as GlobalActiveTankFilter: the model id must match and Enabled must be
                // true.
                return item.ModelId == ActiveModelID && item.Enabled;
            }
        }

        internal sealed class ActiveTankFilter
        {
            public int ActiveModelID;

            internal bool IsActiveModelTankSelected(TankDefinition item)
            {
                return item.ModelId == ActiveModelID && item.Enabled;
            }
        }

        internal enum BallastLoadingCondition
        {
            /// <summary>
            /// Members take the values 0, 1 and 2 in declaration order.
            /// </summary>
            NoBallast = 0,
            DpBallast, 
            NotDpBallast
        }

        #region ILIST Member

        private delegate Csrs.Common.CommonEntities.Enumeration.FrameType EppAction(SectionModel section, EPPModel epp);

        private delegate Boolean ConversionDelegate(int secID, int edgeID, NodeDisplay nodeDisplay);

        #endregion
    }
}
