/*
 * Predicates that match stiffener models by group name against PMA and MS resource entries and
 * against other stiffeners. Every comparison trims and lowercases both sides, so " Flat Bar"
 * matches "flat bar". Each matcher's public item field must be set before its method is used, for
 * example as a LINQ predicate.
 */
namespace Csrs.BasicDataModule.ViewModels
{
    using Csrs.Common.Base;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;

    using Common;
    using Csrs.Modeler;

    using Infragistics.Controls.Editors;

    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
    using Microsoft.Practices.Unity;

    using DataModel;
    using DataModel.Entities;
    using DataModelCM = DataModelEntities.Model.Resources;


    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        internal sealed partial class PmaNameFilter
        {
            /// <summary>
            /// True when any PMA entry's stiffener type equals the stiffener's group name after
            /// normalizing both; an empty PMA list gives false.
            /// </summary>
            internal bool ContainsPmaName(DataModel.Entities.StiffenersModel _stiffeners) => this.PmaResource.StiffenerModelPMA.Select(_pmaObj => _pmaObj.StiffenerType.Trim().ToLower()).Contains(_stiffeners.GroupName.Trim().ToLower());
        }

        internal sealed class PmaItemMatcher
        {
            /// <summary>
            /// Must be assigned before either method runs, since both dereference it.
            /// </summary>
            public DataModelCM.StiffenerModelPMA item;

            internal bool IsSameAsPmaItem(DataModel.Entities.StiffenersModel p) => p.GroupName.Trim().ToLower() == this.item.StiffenerType.Trim().ToLower();

            /// <summary>
            /// Uses exactly the same comparison as IsSameAsPmaItem.
            /// </summary>
            internal bool IsSameAsPmaItemByName(DataModel.Entities.StiffenersModel p) => p.GroupName.Trim().ToLower() == this.item.StiffenerType.Trim().ToLower();
        }

        internal sealed class StiffenerMatchContext
        {
            public DataModel.Entities.StiffenersModel item;

            /// <summary>
            /// A null GroupName on either stiffener throws instead of failing the match.
            /// </summary>
            internal bool IsSameAsStiffener(DataModel.Entities.StiffenersModel p) => p.GroupName.Trim().ToLower() == this.item.GroupName.Trim().ToLower() && p.GroupName.Trim().ToLower() != null;
        }

        internal sealed class MsItemMatcher
        {
            public DataModelCM.StiffenerModelMS item;

            /// <summary>
            /// For example, group name "T-Bar " matches MS stiffener type "t-bar".
            /// </summary>
            internal bool IsSameAsMsItem(DataModel.Entities.StiffenersModel p) => p.GroupName.Trim().ToLower() == this.item.StiffenerType.Trim().ToLower() && p.GroupName.Trim().ToLower() != null;
        }
    }
}
