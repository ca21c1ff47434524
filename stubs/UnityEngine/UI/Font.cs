// Stand-in for the Unity engine (UI): fonts and text generation (Font, FontStyle, TextAnchor, the wrap modes,
// CharacterInfo, UIVertex, TextGenerationSettings, TextGenerator). Nothing is rasterised; text is measured with
// a fixed model that gives plausible pixel numbers:
// - a character's advance at font size s (pixels, s = font size × scaleFactor) is s for a full-width character
//   (CJK, kana, Hangul, full-width forms: code point 0x1100 and up, except 0x2000–0x2E7F punctuation/symbols),
//   0 for a line break, and round(s / 2) for every other character (Latin, digits, space);
// - a line is 1.15 × s × lineSpacing high;
// - with HorizontalWrapMode.Wrap and a width, a line breaks after its last space that fits, or before the
//   character that does not fit (full-width text breaks anywhere); "\n" always breaks;
// - with rich text on, the tags <b> <i> <size=n> <color=c> <material=m> <quad ...> and their ends take no room
//   (their characters still get zero-size quads, one per character, as the generator gives four vertices for
//   every character of the string); <size=n> sets the size inside it;
// - resizeTextForBestFit picks the largest size from resizeTextMinSize to resizeTextMaxSize that fits the box.
// Vertices are in pixels around the pivot of a box of generationExtents × scaleFactor, aligned by textAnchor,
// four per character in the order top-left, top-right, bottom-right, bottom-left.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

    public enum TextAnchor
    {
        UpperLeft = 0, UpperCenter = 1, UpperRight = 2,
        MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5,
        LowerLeft = 6, LowerCenter = 7, LowerRight = 8
    }

    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }

    public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }

    public struct CharacterInfo
    {
        public int index;
        [Obsolete("CharacterInfo.width is deprecated. Use advance instead.")]
        public float width;
        public int size;
        public FontStyle style;

        public int advance
        {
            get { return (int)Math.Round(width, MidpointRounding.AwayFromZero); }
            set { width = value; }
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector4 uv0;
        public Vector4 uv1;
        public Vector4 uv2;
        public Vector4 uv3;

        private static readonly Color32 s_DefaultColor = new Color32(255, 255, 255, 255);
        private static readonly Vector4 s_DefaultTangent = new Vector4(1.0f, 0.0f, 0.0f, -1.0f);

        public static UIVertex simpleVert = new UIVertex
        {
            position = Vector3.zero,
            normal = Vector3.back,
            tangent = s_DefaultTangent,
            color = s_DefaultColor,
            uv0 = Vector4.zero,
            uv1 = Vector4.zero,
            uv2 = Vector4.zero,
            uv3 = Vector4.zero
        };
    }

    public class Font : Object
    {
        // Size used when a call passes 0: the default size of a UI Text.
        internal const int DefaultSize = 14;

        private static Font s_Default;

        /// <summary>
        /// Never raised in this stub. Unity raises it when a dynamic font's texture is rebuilt.
        /// </summary>
        public static event Action<Font> textureRebuilt;

        public Font() { }

        public Font(string name) { this.name = name; }

        // The font a Text has when no prefab gave it one: the built-in Arial.
        internal static Font defaultFont
        {
            get
            {
                if (s_Default == null) s_Default = new Font("Arial");
                return s_Default;
            }
        }

        /// <summary>
        /// Always true here. In Unity it is false for a font whose glyphs are baked into a fixed
        /// texture.
        /// </summary>
        public bool dynamic { get { return true; } }

        public int fontSize { get { return 0; } }

        /// <summary>
        /// The model height at size 14 for every font: ceil(14 × 1.15) = ceil(16.1) = 17. Unity
        /// reads the font's own line height.
        /// </summary>
        public int lineHeight { get { return Mathf.CeilToInt(TextMeasure.LineHeight(DefaultSize, 1f)); } }

        /// <summary>
        /// Every character is reported present. Unity returns false for a character the font lacks.
        /// </summary>
        public bool HasCharacter(char c) { return true; }

        // Every glyph is always available: nothing is rasterised into a texture.
        public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal) { }

        /// <summary>
        /// Always succeeds with the model advance, even without an earlier
        /// RequestCharactersInTexture. Unity returns false for a character not yet in the font
        /// texture.
        /// </summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size = 0, FontStyle style = FontStyle.Normal)
        {
            int s = size > 0 ? size : DefaultSize;
            info = new CharacterInfo { index = ch, size = size, style = style, width = TextMeasure.Advance(ch, s) };
            return true;
        }

        /// <summary>
        /// Only gives the new font the name. Unity loads the matching installed OS font.
        /// </summary>
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font(fontname); }

        public static int GetMaxVertsForString(string str) { return str.Length * 4 + 4; }
    }

    public struct TextGenerationSettings
    {
        public Font font;
        public Color color;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public FontStyle fontStyle;
        public TextAnchor textAnchor;
        public bool alignByGeometry;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize;
        public int resizeTextMaxSize;
        public bool updateBounds;
        public VerticalWrapMode verticalOverflow;
        public HorizontalWrapMode horizontalOverflow;
        public Vector2 generationExtents;
        public Vector2 pivot;
        public bool generateOutOfBounds;
    }

    public sealed class TextGenerator : IDisposable
    {
        private List<UIVertex> m_Verts = new List<UIVertex>();
        private int m_LineCount;
        private int m_CharacterCountVisible;
        private Rect m_Extents;
        private int m_FontSizeUsedForBestFit;
        private string m_LastString;
        private TextGenerationSettings m_LastSettings;
        private bool m_HasGenerated;

        public TextGenerator() : this(50) { }

        public TextGenerator(int initialCapacity) { m_Verts = new List<UIVertex>((initialCapacity + 1) * 4); }

        public void Dispose() { }

        public void Invalidate() { m_HasGenerated = false; }

        public IList<UIVertex> verts { get { return new ReadOnlyCollection<UIVertex>(m_Verts); } }

        public int vertexCount { get { return m_Verts.Count; } }

        public int characterCount { get { return m_Verts.Count / 4; } }

        public int characterCountVisible { get { return m_CharacterCountVisible; } }

        public int lineCount { get { return m_LineCount; } }

        public Rect rectExtents { get { return m_Extents; } }

        public int fontSizeUsedForBestFit { get { return m_FontSizeUsedForBestFit; } }

        public void GetVertices(List<UIVertex> vertices)
        {
            vertices.Clear();
            vertices.AddRange(m_Verts);
        }

        public UIVertex[] GetVerticesArray() { return m_Verts.ToArray(); }

        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            settings.horizontalOverflow = HorizontalWrapMode.Overflow;
            settings.verticalOverflow = VerticalWrapMode.Overflow;
            settings.updateBounds = true;
            Populate(str, settings);
            return rectExtents.width;
        }

        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            settings.verticalOverflow = VerticalWrapMode.Overflow;
            settings.updateBounds = true;
            Populate(str, settings);
            return rectExtents.height;
        }

        /// <summary>
        /// context is ignored and nothing is logged. Unity's PopulateWithErrors logs generation
        /// problems with that object as context.
        /// </summary>
        public bool PopulateWithErrors(string str, TextGenerationSettings settings, GameObject context)
        {
            return Populate(str, settings);
        }

        /// <summary>
        /// Always returns true, even with a null font. Unity's Populate returns false when
        /// generation fails.
        /// </summary>
        public bool Populate(string str, TextGenerationSettings settings)
        {
            if (m_HasGenerated && str == m_LastString && settings.Equals(m_LastSettings)) return true;
            m_LastString = str;
            m_LastSettings = settings;
            m_HasGenerated = true;
            Generate(str ?? string.Empty, settings);
            return true;
        }

        private void Generate(string str, TextGenerationSettings settings)
        {
            float scale = settings.scaleFactor > 0 ? settings.scaleFactor : 1f;
            float lineSpacing = settings.lineSpacing == 0 ? 1f : settings.lineSpacing;
            Vector2 extents = settings.generationExtents * scale;
            bool wrap = settings.horizontalOverflow == HorizontalWrapMode.Wrap && extents.x > 0;
            int fontSize = settings.fontSize > 0 ? settings.fontSize : Font.DefaultSize;

            if (settings.resizeTextForBestFit && extents.x > 0 && extents.y > 0)
            {
                int size = Math.Max(settings.resizeTextMaxSize, settings.resizeTextMinSize);
                for (; size > settings.resizeTextMinSize; size--)
                {
                    var trial = TextMeasure.Layout(str, size, scale, lineSpacing, wrap, extents.x, settings.richText);
                    if (trial.width <= extents.x && trial.height <= extents.y) break;
                }
                fontSize = Math.Max(size, 1);
            }
            m_FontSizeUsedForBestFit = fontSize;

            var layout = TextMeasure.Layout(str, fontSize, scale, lineSpacing, wrap, extents.x, settings.richText);
            m_LineCount = layout.lines.Count;

            // The box around the pivot, and the block of lines aligned in it.
            float left = -settings.pivot.x * extents.x;
            float right = left + extents.x;
            float top = (1f - settings.pivot.y) * extents.y;
            float bottom = top - extents.y;
            int anchor = (int)settings.textAnchor;
            int column = anchor % 3, row = anchor / 3;
            float blockTop;
            if (row == 0) blockTop = top;
            else if (row == 1) blockTop = (top + bottom) / 2f + layout.height / 2f;
            else blockTop = bottom + layout.height;

            var verts = new List<UIVertex>(str.Length * 4);
            // Every vertex gets settings.color, and fontStyle, alignByGeometry and
            // generateOutOfBounds are never read. A <color> tag changes no vertex colour and
            // <b>/<i> change no width, while Unity tints and restyles the characters inside them.
            var color = (Color32)settings.color;
            float xMin = float.MaxValue, xMax = float.MinValue;
            float y = blockTop;
            int visible = 0;
            foreach (var line in layout.lines)
            {
                float x;
                if (column == 0) x = left;
                else if (column == 1) x = (left + right) / 2f - line.width / 2f;
                else x = right - line.width;
                if (line.width > 0 || layout.lines.Count == 1)
                {
                    xMin = Math.Min(xMin, x);
                    xMax = Math.Max(xMax, x + line.width);
                }
                float lineBottom = y - line.height;
                bool shown = settings.verticalOverflow == VerticalWrapMode.Overflow || extents.y <= 0 || lineBottom >= bottom - 0.001f;
                for (int i = line.start; i < line.end; i++)
                {
                    float advance = layout.advances[i];
                    float glyphTop = lineBottom + layout.sizes[i] * 1.15f;
                    AddQuad(verts, x, x + advance, glyphTop, advance > 0 ? lineBottom : glyphTop, color);
                    if (shown && advance > 0) visible++;
                    x += advance;
                }
                y = lineBottom;
            }
            if (xMin > xMax) { xMin = 0; xMax = 0; }
            m_CharacterCountVisible = visible;
            m_Verts = verts;
            m_Extents = new Rect(xMin, blockTop - layout.height, xMax - xMin, layout.height);
        }

        private static void AddQuad(List<UIVertex> verts, float x0, float x1, float y1, float y0, Color32 color)
        {
            // uv0 spans the whole 0–1 square for every quad. Unity's text vertices carry each
            // glyph's place in the font texture.
            var v = UIVertex.simpleVert;
            v.color = color;
            v.position = new Vector3(x0, y1, 0); v.uv0 = new Vector4(0, 1, 0, 0); verts.Add(v);
            v.position = new Vector3(x1, y1, 0); v.uv0 = new Vector4(1, 1, 0, 0); verts.Add(v);
            v.position = new Vector3(x1, y0, 0); v.uv0 = new Vector4(1, 0, 0, 0); verts.Add(v);
            v.position = new Vector3(x0, y0, 0); v.uv0 = new Vector4(0, 0, 0, 0); verts.Add(v);
        }
    }

    // The measurement model described at the top of this file.
    internal static class TextMeasure
    {
        private static readonly Regex s_Tag = new Regex(@"\G</?(b|i|size|color|material|quad)(=[^>]*)?(\s[^>]*)?>", RegexOptions.IgnoreCase);

        internal struct Line
        {
            public int start, end;
            public float width, height;
        }

        internal sealed class Result
        {
            public float[] advances;
            public float[] sizes;
            public List<Line> lines = new List<Line>();
            public float width, height;
        }

        internal static bool IsWide(char c)
        {
            return c >= 0x1100 && !(c >= 0x2000 && c <= 0x2E7F) && !(c >= 0xD800 && c <= 0xDFFF);
        }

        internal static float Advance(char c, float size)
        {
            if (c == '\n' || c == '\r') return 0;
            return IsWide(c) ? size : Mathf.Round(size / 2f);
        }

        internal static float LineHeight(float size, float lineSpacing) { return size * 1.15f * lineSpacing; }

        internal static Result Layout(string str, int fontSize, float scale, float lineSpacing, bool wrap, float width, bool richText)
        {
            float size = fontSize * scale;
            var r = new Result { advances = new float[str.Length], sizes = new float[str.Length] };
            var sizeStack = new Stack<float>();
            float current = size;
            for (int i = 0; i < str.Length; i++)
            {
                if (richText && str[i] == '<')
                {
                    Match m = s_Tag.Match(str, i);
                    if (m.Success)
                    {
                        string tag = m.Groups[1].Value.ToLowerInvariant();
                        if (tag == "size")
                        {
                            if (m.Value.StartsWith("</")) { if (sizeStack.Count > 0) current = sizeStack.Pop(); }
                            else
                            {
                                sizeStack.Push(current);
                                float n;
                                if (float.TryParse(m.Groups[2].Value.TrimStart('='), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out n))
                                    current = n * scale;
                            }
                        }
                        for (int k = 0; k < m.Length; k++) { r.advances[i + k] = 0; r.sizes[i + k] = current; }
                        i += m.Length - 1;
                        continue;
                    }
                }
                r.advances[i] = Advance(str[i], current);
                r.sizes[i] = current;
            }

            int lineStart = 0;
            float lineWidth = 0;
            int lastSpace = -1;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (c == '\n')
                {
                    AddLine(r, str, lineStart, i, size, lineSpacing);
                    lineStart = i + 1; lineWidth = 0; lastSpace = -1;
                    continue;
                }
                if (wrap && r.advances[i] > 0 && lineWidth + r.advances[i] > width && i > lineStart && c != ' ')
                {
                    int breakAt = lastSpace >= lineStart && !IsWide(c) ? lastSpace + 1 : i;
                    AddLine(r, str, lineStart, breakAt, size, lineSpacing);
                    lineStart = breakAt; lastSpace = -1;
                    lineWidth = 0;
                    for (int k = lineStart; k < i; k++) lineWidth += r.advances[k];
                }
                if (c == ' ') lastSpace = i;
                lineWidth += r.advances[i];
            }
            if (str.Length > 0) AddLine(r, str, lineStart, str.Length, size, lineSpacing);
            return r;
        }

        private static void AddLine(Result r, string str, int start, int end, float size, float lineSpacing)
        {
            float w = 0, tallest = 0;
            for (int k = start; k < end; k++)
            {
                w += r.advances[k];
                if (r.advances[k] > 0) tallest = Math.Max(tallest, r.sizes[k]);
            }
            // Trailing spaces take no room at the end of a line.
            for (int k = end - 1; k >= start && str[k] == ' '; k--) w -= r.advances[k];
            float h = LineHeight(tallest > 0 ? tallest : size, lineSpacing);
            r.lines.Add(new Line { start = start, end = end, width = w, height = h });
            r.width = Math.Max(r.width, w);
            r.height += h;
        }
    }
}
