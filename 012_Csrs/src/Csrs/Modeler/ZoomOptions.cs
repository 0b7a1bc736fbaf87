namespace Csrs.Modeler
{
    /// <summary>
    /// Keys of the option-panel callbacks registered on <see cref="DimensionCommunicator"/>; the
    /// name of a member is the key.
    /// </summary>
    internal enum ZoomOptions
    {
        Zoom
    }
}
