/*
 * Keeps one process-wide undo and redo history of IChange entries. The newest entry sits at index
 * 0 of each stack, and each stack holds at most ten entries by default. Register records a change,
 * or adds it to an open change set; BeginChangeSet starts the set and EndChangeSet pushes it as a
 * single entry. Recording is skipped unless the current AppContext module is enabled in the module
 * table. Undo and Redo set the InUndo or InRedo flag, and the private stack reads these flags to
 * choose which side to pop and which side to push, so a change travels from undo to redo and back.
 * Stack changes raise UndoListChangedEvent or RedoListChangedEvent with a fresh snapshot.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Csrs.Common.Undo
{
    /// <summary>
    /// All state is static, so every caller shares one history.
    /// </summary>
    public class UndoManager
    {
        #region Class
        /// <summary>
        /// Two bounded stacks. The side that is pushed or popped is chosen by UndoManager.InUndo
        /// and InRedo, not by the caller.
        /// </summary>
        private class LIFOCollection<T>
        {
            #region Fields

            /// <summary>
            /// The cap applies to each stack separately. A push that exceeds it removes and
            /// disposes the oldest entry, which is at the last index.
            /// </summary>
            private int m_size;
            private ObservableCollection<T> m_undoStack = new ObservableCollection<T>();
            private ObservableCollection<T> m_redoStack = new ObservableCollection<T>();
            /// <summary>
            /// Reused by every CascadeOperation call, which clears it first and returns this same
            /// list instance.
            /// </summary>
            List<T> m_cascadelist = new List<T>();
            #endregion Fields

            #region Constructors and Destructors

            public LIFOCollection(int size = 10)
            {
                m_size = size;
            }

            #endregion Constructors and Destructors

            #region Public Properties

            public ObservableCollection<T> UndoList
            {
                get
                {
                    return m_undoStack;
                }
            }

            public ObservableCollection<T> RedoList
            {
                get
                {
                    return m_redoStack;
                }
            }

            #endregion Public Properties

            #region Public Methods and Operators

            /// <summary>
            /// Outside undo, including during redo, the entry goes onto the undo stack; during undo
            /// it goes onto the redo stack. Example with size 10: the eleventh push disposes the
            /// entry at index 10 before the cleanup and the change event run.
            /// </summary>
            public void Push(T obj)
            {
                lock (m_undoStack)
                {
                    if (!UndoManager.InUndo)
                    {
                        m_undoStack.Insert(0, obj);
                        int count = m_undoStack.Count;
                        if (count > m_size)
                        {
                            IChange change = m_undoStack[count - 1] as IChange;
                            m_undoStack.RemoveAt(count - 1);
                            change?.Dispose();
                        }
                        // If the new entry is a delete, this trims older undo entries that share
                        // its reference ids.
                        UndoListClearforDelete(0);
                        UndoManager.RaiseUndoChange();
                    }
                    else
                    {
                        m_redoStack.Insert(0, obj);
                        int count = m_redoStack.Count;
                        if (count > m_size)
                        {
                            IChange change = m_redoStack[count - 1] as IChange;
                            m_redoStack.RemoveAt(count - 1);
                            change?.Dispose();
                        }
                        RedoListClearforInsert(0);
                        UndoManager.RaiseRedoChange();
                    }
                }
            }

            /// <summary>
            /// When the newest redo entry's DisplayName contains "Insert", this finds the first
            /// older entry whose non-empty RefernceId list lies wholly inside the newest entry's
            /// ids. It removes that entry and every entry below it. Example: redo [Insert A {1,2},
            /// X {}, Y {1}, Z] becomes [Insert A, X].
            /// </summary>
            private void RedoListClearforInsert(int index)
            {
                int startindex = -1;
                for (int i = index + 1; i < m_redoStack.Count; i++)
                {
                    IChange _currentchange = m_redoStack[index] as IChange;
                    if (_currentchange.DisplayName.Contains("Insert"))
                    {

                        IChange change = m_redoStack[i] as IChange;
                        if (_currentchange.RefernceId != null && _currentchange.RefernceId.Count > 0 && change.RefernceId != null &&
                            change.RefernceId.Count > 0 && change.RefernceId.All(x => _currentchange.RefernceId.Contains(x)) && change.RefernceId.All(x => _currentchange.RefernceId.Contains(x)))
                        {
                            startindex = i;
                            int count = startindex;

                            // The loop never changes i, so removals at startindex continue until
                            // only i entries remain.
                            while (i < m_redoStack.Count)
                            {
                                m_redoStack.RemoveAt(startindex);
                                count++;
                            }

                            return;
                        }
                    }
                }
            }

            /// <summary>
            /// Does the same trimming on the undo stack, triggered when the newest entry's
            /// DisplayName contains "Delete".
            /// </summary>
            private void UndoListClearforDelete(int index)
            {
                int startindex = -1;
                for (int i = index + 1; i < m_undoStack.Count; i++)
                {
                    IChange _currentchange = m_undoStack[index] as IChange;
                    if (_currentchange.DisplayName.Contains("Delete"))
                    {

                        IChange change = m_undoStack[i] as IChange;
                        if (_currentchange.RefernceId != null && _currentchange.RefernceId.Count > 0 &&
                            change.RefernceId != null && change.RefernceId.Count > 0 && change.RefernceId.All(x => _currentchange.RefernceId.Contains(x)))
                        {
                            startindex = i;
                            int count = startindex;

                            while (i < m_undoStack.Count)
                            {
                                m_undoStack.RemoveAt(startindex);
                                count++;
                            }

                            return;
                        }
                    }
                }
            }

            /// <summary>
            /// Takes from the undo stack when InUndo is set, otherwise from the redo stack when
            /// InRedo is set. With neither flag set, or with an empty stack, it returns default(T)
            /// and raises no event.
            /// </summary>
            public T Pop()
            {
                T result = default(T);
                lock (m_undoStack)
                {
                    if (UndoManager.InUndo)
                    {
                        if (m_undoStack.Count > 0)
                        {
                            result = m_undoStack[0];
                            m_undoStack.RemoveAt(0);
                            UndoManager.RaiseUndoChange();
                        }
                        return result;
                    }
                    if (UndoManager.InRedo)
                    {
                        if (m_redoStack.Count > 0)
                        {
                            result = m_redoStack[0];
                            m_redoStack.RemoveAt(0);
                            UndoManager.RaiseRedoChange();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Disposes each entry before clearing, and the cast requires every element to be an
            /// IChange. The event is raised only if something was removed.
            /// </summary>
            public void ClearUndoList()
            {
                if (m_undoStack.Count > 0)
                {
                    foreach (T s in m_undoStack)
                    {
                        IChange change = (IChange)(object)s;
                        change?.Dispose();
                    }
                    m_undoStack.Clear();
                    UndoManager.RaiseUndoChange();
                }
            }

            public void ClearRedoList()
            {
                if (m_redoStack.Count > 0)
                {
                    foreach (T s in m_redoStack)
                    {
                        IChange change = (IChange)(object)s;
                        change?.Dispose();
                    }
                    m_redoStack.Clear();
                    UndoManager.RaiseRedoChange();
                }
            }

            /// <summary>
            /// Raises both events again after the individual clears, so listeners are notified even
            /// when both stacks were already empty.
            /// </summary>
            public void Clear()
            {
                ClearUndoList();
                ClearRedoList();
                UndoManager.RaiseUndoChange();
                UndoManager.RaiseRedoChange();
            }

            /// <summary>
            /// Removes the entries from index down to 0 on the stack the flags select and returns
            /// them oldest first, raising an event after each removal. A negative index returns an
            /// empty list. An index at or past the count throws ArgumentOutOfRangeException.
            /// </summary>
            public List<T> CascadeOperation(int index)
            {
                T result = default(T);
                m_cascadelist.Clear();
                lock (m_undoStack)
                {
                    if (UndoManager.InUndo)
                    {
                        if (m_undoStack.Count > 0)
                        {
                            while (index >= 0)
                            {
                                result = m_undoStack[index];
                                m_cascadelist.Add(result);
                                m_undoStack.RemoveAt(index);
                                UndoManager.RaiseUndoChange();
                                index--;
                            }
                        }
                        return m_cascadelist;
                    }
                    if (UndoManager.InRedo)
                    {
                        if (m_redoStack.Count > 0)
                        {
                            while (index >= 0)
                            {
                                result = m_redoStack[index];
                                m_cascadelist.Add(result);
                                m_redoStack.RemoveAt(index);
                                UndoManager.RaiseRedoChange();
                                index--;
                            }
                        }
                    }
                    return m_cascadelist;
                }
            }

            #endregion Public Methods and Operators
        }
        #endregion
        #region Members

        /// <summary>
        /// The single shared history, with the default capacity of ten per stack.
        /// </summary>
        private static LIFOCollection<IChange> m__LIFO = new LIFOCollection<IChange>();

        /// <summary>
        /// While this is non-null, Register collects changes here instead of pushing them, and
        /// EndChangeSet pushes the whole set as one entry.
        /// </summary>
        private static ChangeSet m_currentChangeSet;

        private static bool m_loading = false;

        private static bool m_inUndo = false;

        private static bool m_redo = false;

        /// <summary>
        /// Holds "Batch" after BeginChangeSet with ChangeType.Data. While it holds that value, a
        /// Data change does not automatically close a Navigation set.
        /// </summary>
        private static string m_UndoType = null;

        private static bool m_canRegister = false;

        /// <summary>
        /// Maps a module name to its undo flag. Names that are not listed count as disabled.
        /// </summary>
        private static Dictionary<string, bool> m_UndoRedoModuleList = new Dictionary<string, bool>();

        #endregion

        #region Delegates

        /// <summary>
        /// Handlers receive a snapshot of display names and stack indices, not the stack itself.
        /// </summary>
        public delegate void UndoRedoListChangeHandler(object sender, ObservableCollection<UndoRedoItem> data);

        #endregion

        #region Events

        public static event UndoRedoListChangeHandler UndoListChangedEvent;

        public static event UndoRedoListChangeHandler RedoListChangedEvent;

        #endregion

        #region Constructor
        /// <summary>
        /// Field initializers run before this body, so the module table already exists when it is
        /// filled.
        /// </summary>
        static UndoManager()
        {
            RegisterUndoRedoModule();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Register the change
        /// </summary>
        public static void Register(IChange c)
        {
            // Every registration attempt discards the redo history. This happens before the module
            // check, so it applies even when the change is then ignored.
            m__LIFO.ClearRedoList();

            #region conditions to prevent recording of uneeded info

            if (!CheckUndoRedoAvailabe(AppContext.Current.CurrentModule))
            {
                return;
            }

            #endregion

            // With no open set, the change becomes its own undo entry.
            if (m_currentChangeSet == null)
            {
                m__LIFO.Push(c);
            }
            else
            {
                m_currentChangeSet.Add(c);
                // Compares the types by their integer values. Example: with a Navigation set open
                // and m_UndoType null, registering a Data change adds it to the set and then
                // pushes the set.
                if (m_currentChangeSet.Type == ChangeType.Navigation && (int)c.Type == (int)ChangeType.Data && m_UndoType != "Batch")
                {
                    EndChangeSet();
                }
            }
        }

        public static void setLoading(bool loading = true)
        {
            m_loading = loading;
        }

        /// <summary>
        /// Builds a new snapshot on every read, so editing the result never changes the stack.
        /// StackIndex comes from IndexOf, which gives the first matching position. The getter locks
        /// the same collection that Push locks; C# locks are re-entrant, so the event raised inside
        /// Push does not block here.
        /// </summary>
        public static ObservableCollection<UndoRedoItem> UndoList
        {
            get
            {
                lock (m__LIFO.UndoList)
                {
                    ObservableCollection<UndoRedoItem> collection = new ObservableCollection<UndoRedoItem>();
                    UndoRedoItem item;
                    foreach (IChange change in m__LIFO.UndoList)
                    {
                        item = new UndoRedoItem();
                        item.DisplayName = change.DisplayName;
                        item.StackIndex = m__LIFO.UndoList.IndexOf(change).ToString();
                        collection.Add(item);
                    }
                    return new ObservableCollection<UndoRedoItem>(collection);
                }
            }
        }

        /// <summary>
        /// Builds the same snapshot for the redo stack, locking the redo collection rather than the
        /// one Push locks.
        /// </summary>
        public static ObservableCollection<UndoRedoItem> RedoList
        {
            get
            {
                lock (m__LIFO.RedoList)
                {
                    ObservableCollection<UndoRedoItem> collection = new ObservableCollection<UndoRedoItem>();
                    UndoRedoItem item;
                    foreach (IChange change in m__LIFO.RedoList)
                    {
                        item = new UndoRedoItem();
                        item.DisplayName = change.DisplayName;
                        item.StackIndex = m__LIFO.RedoList.IndexOf(change).ToString();
                        collection.Add(item);
                    }
                    return new ObservableCollection<UndoRedoItem>(collection);
                }
            }
        }

        public static bool isLoading()
        {
            return m_loading;
        }

        /// <summary>
        /// Clears and disposes both stacks, not only the undo side.
        /// </summary>
        public static void ClearUndoList()
        {
            m__LIFO.Clear();
        }

        public static void ClearRedoList()
        {
            m__LIFO.ClearRedoList();
        }

        public static bool CanRegister
        {
            get
            {
                return m_canRegister;
            }
            set
            {
                m_canRegister = value;
            }
        }

        public static bool InUndo
        {
            get
            {
                return m_inUndo;
            }
            set
            {
                m_inUndo = value;
            }
        }

        /// <summary>
        /// Reverts the newest undo entry. Because InUndo is still true during the push, the entry
        /// then moves onto the redo stack. On any exception the flag is reset and the whole undo
        /// history is disposed, and the popped entry is not put back.
        /// </summary>
        public static void Undo()
        {
            try
            {
                InUndo = true;
                IChange c = m__LIFO.Pop() as IChange;
                if (c != null)
                {
                    c.Undo();
                    m__LIFO.Push(c);
                }
                InUndo = false;
            }
            catch (Exception ex)
            {

                Logger.GetInstance().Log("Undo Operation - " + ex, Common.CommonEntities.Enumeration.EnumCategory.Exception, Common.CommonEntities.Enumeration.EnumPriority.High);
                InUndo = false;
                m__LIFO.ClearUndoList();
            }
        }

        /// <summary>
        /// Undoes every entry from index 0 through index, newest first. Example: index 2 with undo
        /// [C,B,A] gives the cascade [A,B,C], which reverses to [C,B,A]; pushing each entry after
        /// its undo leaves redo as [A,B,C], the same result as three single undos.
        /// </summary>
        public static void UndoCascade(int index)
        {
            try
            {
                InUndo = true;
                List<IChange> c = m__LIFO.CascadeOperation(index);
                if (c != null && c.Count > 0)
                {
                    // Reverses the shared cascade list in place.
                    c.Reverse();
                    foreach (IChange cascade in c)
                    {
                        cascade.Undo();
                        m__LIFO.Push(cascade);
                    }
                }
                InUndo = false;
            }
            catch (Exception ex)
            {

                Logger.GetInstance().Log("UndoCascade Operation - " + ex, Common.CommonEntities.Enumeration.EnumCategory.Exception, Common.CommonEntities.Enumeration.EnumPriority.High);
                InUndo = false;
                m__LIFO.ClearUndoList();
            }
        }
        /// <summary>
        /// Mirrors UndoCascade. With InRedo set, the entries come from the redo stack and are
        /// redone newest first. Because InUndo is false, they return to the undo stack.
        /// </summary>
        public static void RedoCascade(int index)
        {
            try
            {
                InRedo = true;
                List<IChange> c = m__LIFO.CascadeOperation(index);
                if (c != null && c.Count>0)
                {
                    c.Reverse();
                    foreach (IChange cascade in c)
                    {
                        cascade.Redo();
                        m__LIFO.Push(cascade);
                    }
                }
                InRedo = false;
            }
            catch (Exception ex)
            {

                Logger.GetInstance().Log("RedoCascade Operation - " + ex, Common.CommonEntities.Enumeration.EnumCategory.Exception, Common.CommonEntities.Enumeration.EnumPriority.High);
                InRedo = false;
                m__LIFO.ClearRedoList();
            }
        }

        /// <summary>
        /// True from BeginChangeSet until EndChangeSet, RemoveChangeSet or an automatic close in
        /// Register.
        /// </summary>
        public static bool HasSet()
        {
            return m_currentChangeSet != null;
        }

        public static bool InRedo
        {
            get
            {
                return m_redo;
            }
            set
            {
                m_redo = value;
            }
        }

        /// <summary>
        /// Pops from the redo stack, since InUndo is false and InRedo is true. The redone change is
        /// then pushed back onto the undo stack.
        /// </summary>
        public static void Redo()
        {
            try
            {
                InRedo = true;
                IChange c = m__LIFO.Pop() as IChange;
                if (c != null)
                {
                    c.Redo();
                    m__LIFO.Push(c);
                }
                InRedo = false;
            }
            catch (Exception ex)
            {

                Logger.GetInstance().Log("Redo Operation - " + ex, Common.CommonEntities.Enumeration.EnumCategory.Exception, Common.CommonEntities.Enumeration.EnumPriority.High);
                InRedo = false;
                m__LIFO.ClearRedoList();
            }
        }

        /// <summary>
        /// Opens a new set when none is open. It also replaces an open Navigation set when another
        /// Navigation set begins, and the replaced set is dropped without being pushed. Otherwise
        /// the open set stays, and later changes join it.
        /// </summary>
        public static void BeginChangeSet(string undoStr = "Undo Batch", List<string> refId = null, ChangeType _type = ChangeType.Data, ScreenType screenType = ScreenType.GUI)
        {
            if (!CheckUndoRedoAvailabe(AppContext.Current.CurrentModule))
            {
                return;
            }
            if (m_currentChangeSet == null || (m_currentChangeSet.Type == ChangeType.Navigation && _type == ChangeType.Navigation))
            {
                m_currentChangeSet = new ChangeSet(undoStr, _type, undoStr, screenType, null, refId);
            }
            // Updated even when the open set was kept, so beginning a Data set inside a Navigation
            // set stops Register from closing it automatically.
            m_UndoType = _type == ChangeType.Data ? "Batch" : null;
            m_currentChangeSet = m_currentChangeSet ?? new ChangeSet(undoStr, _type, undoStr, screenType);
        }
        /// <summary>
        /// Discards the open set and its changes without recording them, and leaves m_UndoType
        /// unchanged.
        /// </summary>
        public static void RemoveChangeSet()
        {
            m_currentChangeSet = null;
        }

        /// <summary>
        /// Pushes the open set as one undo entry and leaves batch mode. When the module is disabled
        /// it does nothing, so any open set stays open.
        /// </summary>
        public static void EndChangeSet()
        {
            if (!CheckUndoRedoAvailabe(AppContext.Current.CurrentModule))
            {
                return;
            }

            if (m_currentChangeSet != null)
            {
                m__LIFO.Push(m_currentChangeSet);
                m_currentChangeSet = null;
                m_UndoType = null;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Handlers get a null sender and a fresh snapshot. The getter runs twice here, once for
        /// the check and once for the argument.
        /// </summary>
        private static void RaiseUndoChange()
        {
            if (UndoListChangedEvent != null && UndoList != null)
            {
                UndoListChangedEvent(null, UndoList);
            }
        }

        private static void RaiseRedoChange()
        {
            if (RedoListChangedEvent != null && RedoList != null)
            {
                RedoListChangedEvent(null, RedoList);
            }
        }
        /// <summary>
        /// Method to getthe operation count from Undo/Redo pool
        /// </summary>
        public static string OpeartionCount(string Opearation)
        {
            // Returns the next sequence number for a display-name prefix by reading the newest
            // undo entry that contains it; only the undo stack is searched. Example: the newest
            // match "Plate3" with Opearation "Plate" leaves "3", so the result is "4". No match
            // gives "1".
            string Count = string.Empty;
            int lastNumber = 0;
            if (m__LIFO.UndoList.FirstOrDefault(x => x.DisplayName.Contains(Opearation)) != null)
            {
                string text = string.Empty;
                foreach (IChange change in m__LIFO.UndoList)
                {
                    if (change.DisplayName.Contains(Opearation))
                    {
                        text = change.DisplayName;
                        // Replace removes every occurrence. Convert.ToInt32 throws FormatException
                        // if what remains is not an integer, for instance when the name equals
                        // Opearation exactly.
                        text = text.Replace(Opearation, "");
                        break;
                    }
                }
                lastNumber = Convert.ToInt32(text);
                Count = (lastNumber + 1).ToString();
            }
            else
            {
                Count = (lastNumber + 1).ToString();
            }
            return Count;
        }

        /// <summary>
        /// Enables four modules and lists four as disabled. Dictionary.Add throws on a repeated
        /// name, so this runs once, from the static constructor.
        /// </summary>
        private static void RegisterUndoRedoModule()
        {
            if (m_UndoRedoModuleList != null)
            {
                m_UndoRedoModuleList.Add("BasicDataModule", true);
                m_UndoRedoModuleList.Add("LongitudinalModelingModule", true);
                m_UndoRedoModuleList.Add("LoadsModule", true);
                m_UndoRedoModuleList.Add("ResourcesModule", true);
                m_UndoRedoModuleList.Add("ReportsModule", false);
                m_UndoRedoModuleList.Add("LongitudinalAssessmentModule", false);
                m_UndoRedoModuleList.Add("TransverseModelingModule", false);
                m_UndoRedoModuleList.Add("TransverseAssessmentModule", false);
            }
        }

        /// <summary>
        /// Returns false for a null, empty or unlisted module, since a failed TryGetValue leaves
        /// result false.
        /// </summary>
        public static bool CheckUndoRedoAvailabe(string Module)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(Module))
            {
                m_UndoRedoModuleList.TryGetValue(Module, out result);
            }

            return result;
        }
        #endregion
    }
}
