using System;
using Csrs.Common.CommonEntities.Enumeration;
using System.Windows.Forms;
using System.Windows.Controls;
using System.ComponentModel;

namespace Csrs.Interfaces
{
    /// <summary>
    /// The data attribute service gets and sets Data attributes and determines
    /// if the data attribute has a value. If the data attribute is blank,
    /// is considered unspecified and isn't an error.
    /// </summary>
    public partial interface IDataAttribute : Common.IObjectComparer<IDataAttribute>
    {
        /// <summary>
        /// Property indicating if the attribute has a value. Note that
        /// the attribute can be 0 as a numeric type and be considered
        /// as having a value. It is only when the attribute has actually
        /// been set that this property is true.
        /// </summary>
        bool HasValue { get; }

        /// <summary>
        /// Gets the attribute value.
        /// </summary>
        object GetValue { get; }

        /// <summary>
        /// Gets the type of the UI control.
        /// </summary>
        EnumInputType InputType { get; set; }

        /// <summary>
        /// Ases if the attribute has an error. This is true if the attribute value
        /// is considered invalid.
        /// </summary>
        bool HasError { get; }

        /// <summary>
        /// Gets the name of this property.
        /// </summary>
        string PropName { get; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>The display name.</value>
        string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is mandatory.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is mandatory; otherwise, <c>false</c>.
        /// </value>
        bool IsMandatory { get; set;}

        /// <summary>
        /// Gets or sets a value indicating whether this instance is applicable.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is applicable; otherwise, <c>false</c>.
        /// </value>
        bool IsApplicable { get; set; }

        /// <summary>
        /// Marks the attribute as in error; HasError is meant to report this state.
        /// </summary>
        void RaiseError();

        /// <summary>
        /// Removes the error.
        /// </summary>
        void RemoveError();

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <returns></returns>
        string GetKey();

        /// <summary>
        /// Sets an error with a message, unlike RaiseError, which takes none.
        /// </summary>
        void SetError(string errMsg);

        /// <summary>
        /// Method that returns the raw type of the encapsulated 
        /// scalar data value.
        /// </summary>
        /// <returns></returns>
        Type GetDataType();

        /// <summary>
        /// Compares with another attribute; this is separate from the comparer contract the
        /// interface inherits.
        /// </summary>
        bool IsEqual(IDataAttribute attr);
    }

    /// <summary>
    /// Interface for Numeric Data Attributes
    /// </summary>
    public interface INDataAttribute : IDataAttribute, Common.IObjectComparer<IDataAttribute>
    {
        /// <summary>
        /// Gets the value of this instance as a object
        /// </summary>
        object GetNValue { get; }
    }
}
