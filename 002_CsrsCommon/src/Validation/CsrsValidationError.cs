/*
 * A serializable record of one validation failure: its key, display name and message, plus source,
 * category, type, format, task, class, model and work-flow ids, and creation time. The
 * value-taking constructors fill the fields once, stamp the creation time with local time and
 * resolve a model id of 0 from the application context through SetModelID. The two longer ones
 * also force navigation on for warnings. GetObjectData writes the fields under fixed names, and
 * the serialization constructor reads them back by those same names. FriendlyErrorMessage rebuilds
 * its display text on every read.
 */
namespace Csrs.Common.Validation
{
    using CommonEntities.Enumeration;
    using System;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using CommonEntities;
    using Csrs.Common.Helpers;

    [Serializable]
    public partial class CsrsValidationError : ISerializable
    {
        #region Declaration
        /// <summary>
        /// Key and message start empty, not null; the other strings here start null.
        /// </summary>
        private string m_key = string.Empty;
        private string m_errorMessage = string.Empty;
        private string m_displayName;
        private bool m_allowNavigation = true;
        private string m_model;
        private string m_className;
        private string m_source;
        private EnumErrorCategory m_errorCategory;
        /// <summary>
        /// MinValue means "not stamped". The three value-taking constructors replace it with
        /// DateTime.Now; the parameterless one leaves it as MinValue.
        /// </summary>
        private DateTime m_createdAt = DateTime.MinValue;
        /// <summary>
        /// The error type is stored as description text, not as the enum, and defaults to the text
        /// for DataError.
        /// </summary>
        private string m_errorType = EnumErrorType.DataError.ToDescription();
        private string m_msgFormat;
        private string m_taskId;
        private int m_modelId;
        private int m_iWorkFlowId;
        #endregion

        #region constructors
        public CsrsValidationError()
        {
        }

        /// <summary>
        /// Reads the fields in the order below. GetValue throws for a name that isn't present, and
        /// the catch logs the error and stops, so every field after the missing one keeps its
        /// initial value. For example, a missing "m_model" leaves the format, task, class and
        /// source null, CreatedAt at MinValue and the model id 0. The work-flow id isn't among the
        /// names read, so it is always 0 after deserialization.
        /// </summary>
        public CsrsValidationError(SerializationInfo oInfo, StreamingContext oContext)
        {
            try
            {
                m_key = (string)oInfo.GetValue("_key", typeof(string));
                m_errorMessage = (string)oInfo.GetValue("_errorMessage", typeof(string));
                m_displayName = (string)oInfo.GetValue("_displayName", typeof(string));
                m_allowNavigation = (bool)oInfo.GetValue("m_allowNavigation", typeof(bool));
                m_model = (string)oInfo.GetValue("m_model", typeof(string));
                m_msgFormat = (string)oInfo.GetValue("m_msgFormat", typeof(string));
                m_createdAt = (DateTime)oInfo.GetValue("m_createdAt", typeof(DateTime));
                m_errorCategory = (EnumErrorCategory)oInfo.GetValue("m_errorCategory", typeof(EnumErrorCategory));
                m_source = oInfo.GetValue("m_source", typeof(string)) as string;
                m_errorType = oInfo.GetValue("m_errorType", typeof(string)) as string;
                m_taskId = oInfo.GetString("m_taskId");
                m_className = (string)oInfo.GetValue("m_className", typeof(string));
                m_modelId = (int)oInfo.GetValue("m_modelId", typeof(int));
            }
            catch (Exception e)
            {
                Logger.Instance.WriteLog(e.Message, EnumCategory.Exception, EnumPriority.High);
            }
        }
        /// <summary>
        /// Sets no model, source, category or class. The category stays at the enum default, and
        /// navigation is taken as given, without the warning rule the longer constructors apply.
        /// </summary>
        public CsrsValidationError(string key, string displayName, string errorMessage, bool _allowNavigation = true, int modelId = 0, int iWorkFlowID = 0)
        {
            m_displayName = displayName;
            m_key = key;
            m_errorMessage = errorMessage;
            m_allowNavigation = _allowNavigation;
            m_modelId = modelId;
            // SetModelID overwrites the value just assigned, replacing 0 with the context's model
            // id when the current module and view allow it.
            SetModelID(m_modelId);
            m_iWorkFlowId = iWorkFlowID;

            if (m_createdAt == DateTime.MinValue)
            {
                m_createdAt = DateTime.Now;
            }
        }
        /// <summary>
        /// Unlike the next constructor, it derives Source from the model text instead of taking it
        /// as a parameter.
        /// </summary>
        public CsrsValidationError(string key, string displayName, string errorMessage, string model, bool allowNavigation = true, EnumErrorType errTyp = EnumErrorType.DataError,EnumErrorCategory errCategory = EnumErrorCategory.Error, string msgFormat = null, string className = null, int modelId = 0, int iWorkFlowID = 0)
        {
            m_displayName = displayName;
            m_key = key;
            m_errorMessage = errorMessage;
            m_allowNavigation = allowNavigation;
            m_model = model;
            m_className = className;
            m_msgFormat = msgFormat;
            m_source = GlobalDictionary.Item(model) + " - " + model.ToDescription();
            m_errorType = errTyp.ToDescription();
            m_errorCategory = errCategory;
            // A warning always allows navigation: one built with allowNavigation false still
            // reports AllowNavigation as true.
            if (m_errorCategory == EnumErrorCategory.Warning)
            {
                m_allowNavigation = true;
            }

            if (m_createdAt == DateTime.MinValue)
            {
                m_createdAt = DateTime.Now;
            }
            m_modelId = modelId;
            SetModelID(m_modelId);
            m_iWorkFlowId = iWorkFlowID;
        }
        /// <summary>
        /// Takes the section text directly as Source, and is the only constructor that sets TaskID.
        /// </summary>
        public CsrsValidationError(string key, string displayName, string errorMessage, string model, string section, bool allowNavigation = true, EnumErrorType errTyp = EnumErrorType.DataError, EnumErrorCategory errCategory = EnumErrorCategory.Error, string msgFormat = null, string taskID = null, string className = null, int modelId = 0, int iWorkFlowID = 0)
        {
            m_displayName = displayName;
            m_key = key;
            m_errorMessage = errorMessage;
            m_allowNavigation = allowNavigation;
            m_model = model;
            m_className = className;
            m_msgFormat = msgFormat;
            m_source = section;
            m_errorType = errTyp.ToDescription();
            m_errorCategory = errCategory;
            if (m_errorCategory == EnumErrorCategory.Warning)
            {
                m_allowNavigation = true;
            }

            if (m_createdAt == DateTime.MinValue)
            {
                m_createdAt = DateTime.Now;
            }
            m_taskId = taskID;
            m_modelId = modelId;
            SetModelID(m_modelId);
            m_iWorkFlowId = iWorkFlowID;
        }
        #endregion


        #region Methods
        /// <summary>
        /// These names must match the ones the serialization constructor reads. The first three
        /// differ from the field names, and renaming a key on one side only makes the read fail
        /// from that field on. The writing order doesn't matter, because reads look values up by
        /// name.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("_key", m_key);
            info.AddValue("_errorMessage", m_errorMessage);
            info.AddValue("_displayName", m_displayName);
            info.AddValue("m_allowNavigation", m_allowNavigation);
            info.AddValue("m_model", m_model);
            info.AddValue("m_createdAt", m_createdAt);
            info.AddValue("m_errorCategory", m_errorCategory);
            info.AddValue("m_source", m_source);
            info.AddValue("m_errorType", m_errorType);
            info.AddValue("m_msgFormat", m_msgFormat);
            info.AddValue("m_taskId", m_taskId);
            info.AddValue("m_className", m_className);
            info.AddValue("m_modelId", m_modelId);
        }
        #endregion

        #region Properties
        public string ErrorMessage
        {
            get { return (m_errorMessage); }
        }


        /// <summary>
        /// The setter doesn't go through SetModelID, so a 0 set here stays 0.
        /// </summary>
        public int ModelId
        {
            get { return (m_modelId); }
            set
            {
                m_modelId = value;
            }
        }

        /// <summary>
        /// Built again on each read, so it reflects the current display name, message and format.
        /// </summary>
        public string FriendlyErrorMessage
        {
            get
            {
                return GetFriendlyErrorMessage();

            }
        }

        /// <summary>
        /// The setter is internal, so only code in this assembly can change the key after
        /// construction.
        /// </summary>
        public string Key
        {
            get { return (m_key); }
            internal set { m_key = value; }
        }

        /// <summary>The key (the yielding screen finds its errors by it).</summary>
        public string MessageKey => Key;

        public string DisplayName
        {
            get { return (m_displayName); }
            internal set { m_displayName = value; }
        }

        public bool AllowNavigation
        {
            get { return m_allowNavigation; }
        }


        public string Model
        {
            get { return m_model; }
            internal set { m_model = value; }
        }

        public string ClassName
        {
            get { return m_className; }
            internal set { m_className = value; }
        }

        /// <summary>
        /// Source is the only text field with a public setter, so any holder can replace the value
        /// the constructors derived.
        /// </summary>
        public string Source
        {
            get { return m_source; }
            set
            {
                m_source = value;
            }
        }

        public EnumErrorCategory ErrorCategory
        {
            get { return m_errorCategory; }
        }

        public DateTime CreatedAt
        {
            get { return m_createdAt; }
        }
        public string ErrorType
        {
            get { return m_errorType; }
        }

        public string MsgFormat
        {
            get { return m_msgFormat; }
        }

        public string TaskID
        {
            get { return m_taskId; }
        }
        public int WorkFlowID
        {
            get
            {
                return m_iWorkFlowId;
            }
            set { m_iWorkFlowId = value; }
        }

        /// <summary>
        /// A nonzero id passes through unchanged. For 0, the context's ModelID is used unless the
        /// current module is BasicDataModule or the current view is AddModelView or
        /// ImportModelView, in which case it stays 0. For example, with 0 passed, module "X", view
        /// "Y" and context ModelID 12, the stored id becomes 12.
        /// </summary>
        private void SetModelID(int iModelID)
        {
            if (iModelID == 0)
            {
                if (Csrs.Common.AppContext.Current.CurrentModule != "BasicDataModule"
                    && Csrs.Common.AppContext.Current.CurrentView != "AddModelView"
                    && Csrs.Common.AppContext.Current.CurrentView != "ImportModelView")
                    iModelID = Csrs.Common.AppContext.Current.ModelID;
            }
            m_modelId = iModelID;
        }

        /// <summary>
        /// GetFriendlyErrorMessage
        /// </summary>
        private string GetFriendlyErrorMessage()
        {
            string friendlyMessage = string.Empty;

            // With a display name containing "<S>", the message is wrapped in <S> tags. For
            // example, "Plate <S>" and "too thin" give "Plate <S><S> too thin</S>". Otherwise the
            // two are joined by a space, giving "Plate too thin". A null display name gives " too
            // thin", with a leading space.
            if (!string.IsNullOrEmpty(m_displayName) && m_displayName.Contains("<S>"))
            {
                friendlyMessage = m_displayName + "<S> " + m_errorMessage + "</S>";
            }
            else
            {
                friendlyMessage = m_displayName + " " + m_errorMessage;
            }

            // The format is applied last, and {0} receives the whole composed text. For example,
            // "Check: {0}" gives "Check: Plate too thin". A format that refers to an index above
            // 0, such as "{1}", makes string.Format throw FormatException.
            if (!string.IsNullOrEmpty(m_msgFormat))
            {
                friendlyMessage = string.Format(m_msgFormat, friendlyMessage);
            }

            return friendlyMessage;
        }
        #endregion

    }
}
