/*
 * Structure properties with one settable boundary wire and read-only dictionaries, keyed by
 * integer ID, of openings, face plates, tripping brackets, brackets and transverse webs.
 * Horizontal stringers use their own interface, so each can carry its own transverse stiffeners.
 */
using System.Collections.Generic;

namespace Csrs.Modeler.Interfaces.Transverse
{
    public interface ITxGeometryCADModel : ITxStructureProperties
    {
        ITxWire Boundary { get; set; }

        Dictionary<int, ITxWire> Openings { get; }

        Dictionary<int, ITxWire> FacePlates { get; }

        Dictionary<int, ITxWire> TrippingBrackets { get; }
        Dictionary<int, ITxWire> Brackets { get; }

        Dictionary<int, ITxWire> TransWeb { get; }

        Dictionary<int, ITxHorizontalStringer> HorizontalStringer { get; }
    }
}
