using Newtonsoft.Json;

namespace Csrs.Common.Base
{
    /// <summary>
    /// Common base of the data attributes: the value, label and unit as text, and the switches
    /// shared by all attributes.
    /// </summary>
    public abstract class Composite
    {
        /// <summary>
        /// True while an intermediate calculation runs on copies of the model; calculators then
        /// keep the resolved services and traceability is carried over.
        /// </summary>
        public static bool IntermediateCalc { get; set; }

        /// <summary>
        /// The application's container.
        /// </summary>
        public static IUnityContainer GetUnityContainer()
        {
            return UnityInitializer.GetContainer();
        }

        /// <summary>
        /// The value as text, or null when there is none.
        /// </summary>
        [JsonIgnore]
        public abstract string sValue { get; }

        /// <summary>
        /// The label shown for the value.
        /// </summary>
        [JsonIgnore]
        public abstract string LabelName { get; }

        /// <summary>
        /// The unit of the value.
        /// </summary>
        [JsonIgnore]
        public abstract string sUnit { get; }
    }
}
