/*
 * Signed direction values: clockwise is 1, counterclockwise is -1, open is 0.
 */
using devDept.Geometry;

namespace Csrs.RuleEngine.ShearFlow; 

public enum Path_dir {
    CW = 1,
    CCW = -1,
    /// <summary>
    /// Being zero, Open is the default for unassigned fields.
    /// </summary>
    Open = 0,
}
