/*
 * Represents one row in a list of column element ids, raising change notifications on set and
 * reporting per-property errors through IDataErrorInfo. Validation uses Parent, when it is the
 * containing list, to flag duplicate ids before asking the data-access layer whether the id
 * exists.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Csrs.Common.HelperUtil;

namespace Csrs.StrengthAssessmentModule.ViewModel {
    public class ColumnElementViewModel : INotifyPropertyChanged, IDataErrorInfo, IHasParent {
        private int? m_ElementId;
       
        #region CTOR
        public ColumnElementViewModel()
        {

        }

        public ColumnElementViewModel(int Id) {
            ElementId = Id;
        }
        #endregion CTOR

        public object Parent { get; set; }

        /// <summary>The element id (ElementId), as the column buckling screen reads it.</summary>
        public int? ElementID => ElementId;

        public int? ElementId {
            get { return m_ElementId; }
            set {
                m_ElementId = value;
                OnPropertyChanged("ElementId");
            }
        }

        /// <summary>
        /// Only ElementId is checked, and only when it has a value, so an empty id shows no error.
        /// </summary>
        public string this[string columnName] {
            get {
                if (columnName == "ElementId") {
                    if (ElementId.HasValue) {
                        return ValidateElementId();
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Always empty; errors surface only through the indexer.
        /// </summary>
        public string Error {
            get {
                return string.Empty;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName) {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Each row counts itself, so a count above one means a duplicate: with ids 5, 5, 7 both 5
        /// rows fail. Duplicates return before the lookup runs.
        /// </summary>
        private string ValidateElementId() {
            if (Parent != null && Parent is IList<ColumnElementViewModel>) {
                if ((Parent as IList<ColumnElementViewModel>).Where<ColumnElementViewModel>(e => e.ElementId.HasValue).Count<ColumnElementViewModel>(elem => elem.ElementId.Value.Equals(this.ElementId.Value)) > 1) {
                    return "Duplicate Element Id.";
                }
            }
            // A zero result is treated as an unknown id.
            if (new TORNENO.RuleEngineWrapper.DAC.DataAccess().elemType(this.ElementId.Value) == 0) {
                return "Element Id does not exist";
            }
            return string.Empty;
        }
    }
}
