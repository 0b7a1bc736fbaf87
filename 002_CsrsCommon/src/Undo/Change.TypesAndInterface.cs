using System;
using System.Collections.Generic;
using System.ComponentModel;
using Csrs.Common.Services;
using Csrs.Common.CommonEntities.Enumeration;
using System.Windows;


namespace Csrs.Common.Undo
{
    /// <summary>
    /// enum to help identify type of change.
    /// </summary>
    public enum ChangeType
    {
        /// <summary>
        /// Data marks an edited value and Navigation a screen change; undo handling can branch on
        /// this.
        /// </summary>
        Data,
        Navigation
    }

    /// <summary>
    /// enum to help identify the type of screen.
    /// </summary>
    public enum ScreenType
    {
        /// <summary>
        /// Tells which kind of screen a change was recorded on.
        /// </summary>
        Section,
        Structures,
        GUI,
        CompartmentInformationWindow
    }

    /// <summary>
    /// to identify if an operation is a undo or redo.
    /// </summary>
    public enum UndoRedoType
    {
        UndoOperation,
        RedoOperation
    }

    /// <summary>
    /// A change interface that encompasses different types of changes.
    /// </summary>
    public interface IChange : IDisposable
    {
        /// <summary>
        /// name of of the change set to be used in setting the undo/redo history.
        /// </summary>
        string UndoString { get; }

        /// <summary>
        /// name of the property being set.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// value before the change event.
        /// </summary>
        object OldValue { get; }

        /// <summary>
        /// value after the change event.
        /// </summary>
        object NewValue { get; }

        /// <summary>
        /// type of the change event.
        /// </summary>
        ChangeType Type { get; }

        /// <summary>
        /// screen for which screen the change has to be tracked.
        /// </summary>
        ScreenType ScreenType { get; }

        /// <summary>
        /// list of reference ids of the objects to keep a track on the change history.
        /// </summary>
        List<string> RefernceId { get; }

        /// <summary>
        /// Undo() methods needs to be called when you need to revert to the old changes.
        /// </summary>
        void Undo();

        /// <summary>
        /// Redo() methods needs to be called when you need to get the changes again in a undo operation.
        /// </summary>
        void Redo();

        /// <summary>
        /// settings for the current structural section viewmodel
        /// </summary>
        Dictionary<int, List<UndoRedoViewModelSettings>> UndoRedoSectionalVMSettings { get; }

        /// <summary>
        /// The dispose method will clear any bindings or memory.
        /// </summary>
        void Dispose();
    }
}
