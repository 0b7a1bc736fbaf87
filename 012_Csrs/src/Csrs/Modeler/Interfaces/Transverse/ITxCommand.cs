/*
 * A common command that also carries the transverse sketcher and controller it works with.
 */
using Csrs.Common.Interfaces;

namespace Csrs.Modeler.Interfaces.Transverse
{
    public interface ITxCommand : ICsrsCommand
    {
        ITxSketcher Sketcher { get; set; }

        ITxController Controller { get; set; }
    }
}
