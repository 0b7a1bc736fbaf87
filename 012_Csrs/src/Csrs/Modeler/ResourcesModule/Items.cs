using Csrs.Common.Base;

namespace Csrs.Modeler.ResourcesModule
{
    /// <summary>
    /// Reads the values of a resource entity's attributes for drawing: an empty value draws as 0.
    /// </summary>
    public static class Items
    {
        public static double ConvertToDouble(DataAttribute<double> attribute) => attribute == null ? 0.0 : attribute.Value;

        public static T ConvertToEnum<T>(DataAttribute<T> attribute) => attribute == null ? default(T) : attribute.Value;
    }
}
