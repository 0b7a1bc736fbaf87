using Csrs.Common.Base;

namespace Csrs.DataModelEntities.Model.Resources
{
    /// <summary>
    /// Written from its caller (the stiffener library's AddStiffenerFromBitmap): a stiffener or PMA row of the list the
    /// bitmap adds to, with its number and the key of its dimensions that a duplicate shares.
    /// </summary>
    public interface IStiffenerRow
    {
        string _id { get; }

        DataAttribute<int> ID { get; }
    }
}
