// Stand-in for the rendering side of devDept Eyeshot (display lists, glyphs, blocks and the
// OpenGL wrapper): the program's drawing code compiles against it; nothing is drawn.
using System;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public enum entityNatureType { Wire, Mesh, Solid, Surface }
    public enum colorMethodType { byEntity, byLayer, byParent }
}

namespace devDept.Eyeshot
{
    /// <summary>Glyph data of a font character.</summary>
    public class CharData
    {
    }

    /// <summary>A named group of entities.</summary>
    public class Block
    {
    }

    public partial class ViewportLayout
    {
        private static uint s_lastListName;

        /// <summary>Gives a new display-list name.</summary>
        public static void GenListName(ref uint listName) => listName = ++s_lastListName;

        public static void DelList(ref uint listName) => listName = 0;
    }
}

namespace OpenGL
{
    /// <summary>The OpenGL calls of the program's custom drawing; they draw nothing.</summary>
    public static class gl
    {
        public const uint COMPILE = 0x1300;
        public const uint LINES = 0x0001;
        public const uint CURRENT_COLOR = 0x0B00;

        public static void NewList(uint list, uint mode) { }
        public static void EndList() { }
        public static void CallList(uint list) { }
        public static void Begin(uint mode) { }
        public static void End() { }
        public static void Color4dv(double[] color) { }
        public static double[] GetDoublev(uint name, int count) => new double[count];
        public static void Enable(uint cap) { }
        public static void Disable(uint cap) { }
        public static void LineStipple(int factor, ushort pattern) { }
        public static void LineWidth(float width) { }
        public static void Color3ub(byte red, byte green, byte blue) { }
        public static void Vertex2d(double x, double y) { }
    }
}

namespace devDept.Geometry
{
    public static class PointDrawing
    {
        /// <summary>Sends the point as a vertex of the current primitive.</summary>
        public static void DrawGL(this Point3D point) { }
    }
}
