// Stand-in for Unity's immediate-mode GUI: GUI, GUISkin, GUIStyle, GUITexture and the assets that
// they draw. Nothing is rendered: each call is recorded for the frame in Engine.Drawn with its
// rectangle on the screen, and a click that host/ queued goes to the first control under it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Font : Object
    {
    }

    public enum TextAnchor { MiddleCenter }

    public enum ScaleMode { StretchToFill }

    public class GUIStyle
    {
        public string name { get; set; }
        public int fontSize;
        public Font font;
        public TextAnchor alignment;
    }

    public class GUISkin : Object
    {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

        // A blank skin has every style, made on first use.
        public GUIStyle GetStyle(string styleName)
        {
            if (!styles.TryGetValue(styleName, out GUIStyle style)) styles[styleName] = style = new GUIStyle { name = styleName };
            return style;
        }

        public GUIStyle label { get { return GetStyle("label"); } }
        public GUIStyle button { get { return GetStyle("button"); } }
        public GUIStyle toggle { get { return GetStyle("toggle"); } }
    }

    // One GUI call of a frame: its kind, style, text (a texture's name), a toggle's value and its
    // rectangle on the screen.
    public class Drawing
    {
        public string kind, style, text;
        public bool? value;
        public Rect rect;

        public override string ToString()
        {
            return kind + " " + style + " \"" + text + "\"" + (value == null ? "" : value.Value ? " on" : " off") + " at " + rect;
        }
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static Matrix4x4 matrix = Matrix4x4.identity;

        public static void DrawTexture(Rect position, Texture image)
        {
            Draw("texture", null, image == null ? null : image.name, position, null, false);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
            DrawTexture(position, image);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Draw("label", style, text, position, null, false);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return Draw("button", style, text, position, null, true);
        }

        public static bool Toggle(Rect position, bool value, string text)
        {
            return Toggle(position, value, text, skin.toggle);
        }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            return Draw("toggle", style, text, position, value, true) ? !value : value;
        }

        static bool Draw(string kind, GUIStyle style, string text, Rect position, bool? value, bool control)
        {
            Rect onScreen = new Rect(position.x * matrix.m00, position.y * matrix.m11, position.width * matrix.m00, position.height * matrix.m11);
            Engine.Drawn.Add(new Drawing { kind = kind, style = style == null ? null : style.name, text = text, value = value, rect = onScreen });
            if (!control || Engine.Click == null || !onScreen.Contains(Engine.Click.Value)) return false;
            Engine.Click = null;
            return true;
        }
    }

    // pixelInset is its rectangle on the screen, set by host/.
    public class GUITexture : Component
    {
        public Texture texture;
        public Rect pixelInset;

        public bool HitTest(Vector2 screenPosition)
        {
            return pixelInset.Contains(screenPosition);
        }
    }
}
