using System;
using System.Collections.Generic;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.Common.Validation
{
    /// <summary>
    /// The names the error store, the error panel and the attributes read an error by.
    /// </summary>
    public partial class CsrsValidationError
    {
        /// <summary>
        /// An error with several messages for one property (the broken rules of an attribute).
        /// </summary>
        public CsrsValidationError(string key, string displayName, IEnumerable<string> errorMessages)
            : this(key, displayName, errorMessages == null ? null : string.Join(Environment.NewLine, errorMessages))
        {
        }

        /// <summary>The shear force view's name of the error message.</summary>
        public string ErrorValidatorCol => ErrorMessage;
        /// <summary>The message and the model, as the deck loading screen names them.</summary>
        public string Message => ErrorMessage;
        public string ModelType => Model;

        /// <summary>
        /// The key of the form (task) the error belongs to, which the rule engine files its
        /// calculation errors under.
        /// </summary>
        public string FormKey
        {
            get { return m_taskId; }
        }

        /// <summary>
        /// The key the error store files the error under.
        /// </summary>
        public string ItemPath
        {
            get { return m_key; }
        }

        /// <summary>
        /// The validation key of the property in error.
        /// </summary>
        public string PropertyName
        {
            get { return m_key; }
        }

        /// <summary>
        /// The field (column) the error is shown on.
        /// </summary>
        public string FieldName
        {
            get { return m_displayName; }
        }

        public DateTime ErrorTime
        {
            get { return m_createdAt; }
        }

        public bool IsWarning
        {
            get { return m_errorCategory == EnumErrorCategory.Warning; }
        }

        /// <summary>
        /// Code of the entity the error belongs to (0 for any).
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// Shows the error in the error list, or takes it out again.
        /// </summary>
        /// <summary>The view (model) and workflow of the error under the names the fatigue screen reads.</summary>
        public string ViewName
        {
            get { return Model; }
        }

        /// <summary>The model (screen) the error belongs to, as the bulkhead frame table names it.</summary>
        public string ModuleName => Model;

        public int WorkflowID
        {
            get { return WorkFlowID; }
        }

        public void Setvisibility()
        {
            ValidationManager.AddError(this);
        }

        public void Hidevisibility()
        {
            ValidationManager.RemoveError(this);
        }
    }
}
