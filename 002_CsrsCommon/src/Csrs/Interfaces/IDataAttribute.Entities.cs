namespace Csrs.Interfaces
{
    /// <summary>
    /// The names the data-model entities read an attribute by.
    /// </summary>
    public partial interface IDataAttribute
    {
        /// <summary>
        /// Name of the property the attribute holds in its item.
        /// </summary>
        string PropertyName { get; }

        /// <summary>
        /// Name of the property as a grid column (the property name).
        /// </summary>
        string ColumnName { get; }

        /// <summary>
        /// Name of the property (the property name).
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The label shown for the property.
        /// </summary>
        string DisplayFieldName { get; }

        /// <summary>
        /// The name an error on the property is shown under: its label, else its property name.
        /// </summary>
        string NameForErrorDisplay { get; }

        /// <summary>
        /// The attribute's value.
        /// </summary>
        object Value { get; }

        /// <summary>
        /// The validation key of the property ("Type-Property").
        /// </summary>
        string ItemName();

        /// <summary>
        /// True for a field that only shows its value.
        /// </summary>
        bool IsReadOnly { get; }

        /// <summary>
        /// False once a check has marked the value invalid.
        /// </summary>
        bool IsValid { get; set; }

        /// <summary>The node's id, its inputs (tags) and its rule reference, as the result trees read them.</summary>
        string ID { get; set; }

        System.Collections.Generic.List<IDataAttribute> Tags { get; }

        string Code { get; set; }
    }
}
