using System;

namespace Csrs.Common.Interfaces
{
    /// <summary>
    /// common interface implemented by class to be used by serialization operations
    /// </summary>
    public interface IVersionedRoot
    {
        /// <summary>
        /// To be used to fill the version number, used for backed compatibility.
        /// </summary>
        int RootVersion { get; }

        /// <summary>
        /// Method to convert this object to the latest version of the class.
        /// </summary>
        /// <param name="fileVersion">File version is the version stored in the serialized file.</param>
        /// <param name="_currentRoot">Current sesion root will be passe to this parameter.</param>
        /// <returns>true for successful convert, false for unsucessfull.</returns>
        bool Convert(int fileVersion, IVersionedRoot _currentRoot);

        /// <summary>
        /// get the child root object.
        /// </summary>
        /// <returns></returns>
        IVersionedRoot GetChildRoot();

        /// <summary>
        /// add the content to the current object.
        /// </summary>
        /// <param name="_parentRoot"></param>
        /// <param name="_root"></param>
        /// <returns></returns>
        bool AccumulateData(IVersionedRoot _parentRoot, IVersionedRoot _root);
    }
}
