using System.Linq;
using Csrs.BasicDataModule.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Members the stiffener library views use and none of their files holds.
    /// </summary>
    public partial class StiffenersView
    {
        /// <summary>The messenger the screen's clear requests go over.</summary>
        private IMessenger MessengerInstance => Messenger.Default;

        /// <summary>The panels take the window's height less the button bars (176), as a resize gives it.</summary>
        private void SetStiffenersViewHieght()
        {
            if (DataContext is StiffenersViewModel stiffenersViewModel && ActualHeight > 176)
            {
                stiffenersViewModel.Height = (ActualHeight - 176).ToString();
            }
        }
    }

    /// <summary>The request to clear the rule engine's cached stiffener results.</summary>
    public class RuleEngineUtility
    {
    }

    /// <summary>The request to clear the undo and redo lists.</summary>
    public class SaveUndoRedo
    {
    }

    public partial class MasterLibraryView
    {
        /// <summary>The view active in the named region.</summary>
        private object GetRegionContent(string regionName)
        {
            return m_regionmgr.Regions[regionName].ActiveViews.FirstOrDefault();
        }
    }
}
