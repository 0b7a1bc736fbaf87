namespace Csrs.Common
{
    /// <summary>
    /// One choice of a drop-down: the Key it stores and the Value (text) it shows.
    /// </summary>
    public class ComboValues
    {
        public ComboValues()
        {
        }

        public ComboValues(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; set; }

        public string Value { get; set; }

        /// <summary>The Key, as the deck loading screen names it.</summary>
        public string DisplayName { get => Key; set => Key = value; }
    }
}
