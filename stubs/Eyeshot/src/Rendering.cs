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
        public EntityList Entities { get; } = new EntityList();
    }

    /// <summary>An entity that draws the block of that name, transformed (kept, not drawn).</summary>
    public class BlockReference : Entities.Entity
    {
        public BlockReference(Transformation transformation, string blockName)
        {
            Transformation = transformation; BlockName = blockName;
        }
        public Transformation Transformation { get; }
        public string BlockName { get; }
        public override object Clone() => new BlockReference(Transformation, BlockName);
    }

    public partial class ViewportLayout
    {
        private static uint s_lastListName;

        /// <summary>The named blocks that block references draw.</summary>
        public System.Collections.Generic.Dictionary<string, Block> Blocks { get; } = new System.Collections.Generic.Dictionary<string, Block>();

        /// <summary>Removes the entities, labels and blocks.</summary>
        public void Clear()
        {
            Entities.Clear(); Labels.Clear(); Blocks.Clear();
        }

        /// <summary>Gives a new display-list name.</summary>
        public static void GenListName(ref uint listName) => listName = ++s_lastListName;

        public static void DelList(ref uint listName) => listName = 0;
    }
}

namespace OpenGL
{
    /// <summary>Primitive kinds of gl.Begin.</summary>
    public enum BeginMode : uint { POINTS = 0x0000, LINES = 0x0001, LINE_STRIP = 0x0003, TRIANGLES = 0x0004, QUADS = 0x0007 }

    /// <summary>
    /// The OpenGL calls of the program's custom drawing. Nothing is drawn: the calls keep what
    /// they are given (the current colour, which GetDoublev(CURRENT_COLOR) reads back, the
    /// enabled capabilities and the display lists' state), so drawing code runs headless.
    /// </summary>
    public static class gl
    {
        public const uint COMPILE = 0x1300;
        public const uint POINTS = 0x0000;
        public const uint LINES = 0x0001;
        public const uint GL_LINES = LINES;
        public const uint CURRENT_COLOR = 0x0B00;
        public const uint GL_CURRENT_COLOR = CURRENT_COLOR;
        public const uint DEPTH_TEST = 0x0B71;
        public const uint GL_DEPTH_TEST = DEPTH_TEST;
        public const uint BLEND = 0x0BE2;
        public const uint LIGHTING = 0x0B50;
        public const uint LINE_STIPPLE = 0x0B24;
        public const uint POINT_SMOOTH = 0x0B10;
        public const uint POINT_SMOOTH_HINT = 0x0C51;
        public const uint NICEST = 0x1102;
        public const uint MODELVIEW = 0x1700;

        private static readonly double[] s_color = { 0, 0, 0, 1 };
        private static readonly System.Collections.Generic.HashSet<uint> s_enabled = new System.Collections.Generic.HashSet<uint>();

        public static void NewList(uint list, uint mode) { }
        public static void EndList() { }
        public static void CallList(uint list) { }
        public static void Begin(uint mode) { }
        public static void Begin(BeginMode mode) { }
        public static void End() { }
        public static void Color4d(double red, double green, double blue, double alpha)
        {
            s_color[0] = red; s_color[1] = green; s_color[2] = blue; s_color[3] = alpha;
        }
        public static void Color4dv(double[] color) => Color4d(color[0], color[1], color[2], color[3]);
        public static void Color3d(double red, double green, double blue) => Color4d(red, green, blue, 1);
        public static void Color3f(float red, float green, float blue) => Color4d(red, green, blue, 1);
        public static void Color3ub(byte red, byte green, byte blue) => Color4d(red / 255.0, green / 255.0, blue / 255.0, 1);
        /// <summary>The current colour for CURRENT_COLOR; zeros for any other state.</summary>
        public static double[] GetDoublev(uint name, int count)
        {
            var values = new double[count];
            if (name == CURRENT_COLOR)
                System.Array.Copy(s_color, values, System.Math.Min(count, 4));
            return values;
        }
        public static void Enable(uint cap) => s_enabled.Add(cap);
        public static void Disable(uint cap) => s_enabled.Remove(cap);
        public static bool IsEnabled(uint cap) => s_enabled.Contains(cap);
        public static uint GetError() => 0;
        public static void Hint(uint target, uint mode) { }
        public static void ClearColor(float red, float green, float blue, float alpha) { }
        public static void LineStipple(int factor, ushort pattern) { }
        public static void LineWidth(float width) { }
        public static void PointSize(float size) { }
        public static void Vertex2d(double x, double y) { }
        public static void Vertex3d(double x, double y, double z) { }
        public static void MatrixMode(uint mode) { }
        public static void LoadIdentity() { }
        public static void RasterPos2f(float x, float y) { }
        public static void PixelZoom(float xFactor, float yFactor) { }
        public static void DrawPixels(int width, int height, int format, int type, System.IntPtr pixels) { }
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
