// Stand-in for the Unity engine (UnityEngine.dll), not Unity itself: immediate-mode GUI without drawing.
// It keeps a text list of what was drawn (Engine.Drawn), and a button answers a click that the host gave.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles = new GUIStyle[0];
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static GUISkin skin;
        static Vector2? click;
        static readonly Stack<Vector2> groups = new Stack<Vector2>();

        // Host-only: a click at a GUI point (origin top left) for the next frame.
        public static void SetClick(Vector2? point) { click = point; }

        internal static void Reset()
        {
            color = Color.white;
            matrix = Matrix4x4.identity;
            skin = null;
            groups.Clear();
        }

        static Vector2 Offset { get { return groups.Count == 0 ? new Vector2(0, 0) : groups.Peek(); } }

        static Rect Record(string kind, Rect position, string label)
        {
            Rect r = new Rect(position.x + Offset.x, position.y + Offset.y, position.width, position.height);
            // Only the matrix's angle reaches the record; unlike Unity, where GUI.matrix moves and
            // turns both what is drawn and where input lands, here the rect and the click test
            // stay untransformed.
            double angle = Math.Round(Math.Atan2(matrix.m10, matrix.m00) * 180 / Math.PI, 1);
            Engine.Drawn.Add(kind + " " + label + " " + r + (angle != 0 ? " turned " + angle : ""));
            return r;
        }

        static string Label(string text, GUIStyle style)
        {
            if (!string.IsNullOrEmpty(text)) return text;
            if (style == null) return "";
            return style.name != "" ? style.name : style.normal.background ? style.normal.background.name : "";
        }

        static bool Press(Rect r)
        {
            if (click == null || !r.Contains(click.Value)) return false;
            click = null;
            return true;
        }

        public static bool Button(Rect position, string text) { return Press(Record("Button", position, text)); }
        public static bool Button(Rect position, Texture image) { return Press(Record("Button", position, image ? image.name : "")); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Press(Record("Button", position, Label(text, style))); }
        public static void Box(Rect position, string text) { Record("Box", position, text); }
        public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, Label(text, style)); }
        public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, image ? image.name : "null"); }
        /// <summary>
        /// A group here only shifts what follows; unlike Unity's BeginGroup it clips nothing, so a
        /// control outside the group's rect is still recorded and can still be clicked.
        /// </summary>
        public static void BeginGroup(Rect position) { groups.Push(new Vector2(Offset.x + position.x, Offset.y + position.y)); }
        public static void EndGroup() { groups.Pop(); }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            double r = angle * Math.PI / 180;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r), px = pivotPoint.x, py = pivotPoint.y;
            Matrix4x4 turn = new Matrix4x4 { m00 = c, m01 = -s, m03 = px - c * px + s * py, m10 = s, m11 = c, m13 = py - s * px - c * py };
            GUI.matrix = turn * GUI.matrix;
        }
    }
}
