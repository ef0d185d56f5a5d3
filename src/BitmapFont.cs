using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Font renderer dùng bitmap gốc của game: bảng ký tự _atlas (8-bit alpha) + _gm metric. GUI.Label của Unity vẽ
/// font hệ thống (không chữ tròn), gây thiệt thòi so với game gốc ("chất" rõ rệt: chữ tròn vs chữ vuông).</summary>
public class BitmapFont
{
    /// <summary>
    /// One glyph's atlas rectangle (px, py, w, h in pixels, measured from the top-left), its
    /// drawing offset from the pen (vx, vy), and its pen advance in whole pixels.
    /// </summary>
    public struct Glyph
    {
        public int w, h, px, py;
        public float vx, vy, vw, vh;
        public int adv;
    }

    public Texture2D tex;
    public int atlasW, atlasH;
    public Dictionary<int, Glyph> glyphs = new Dictionary<int, Glyph>();   // mã unicode -> glyph
    public float ascent, lineHeight;

    static Dictionary<string, BitmapFont> cache = new Dictionary<string, BitmapFont>();

    public static BitmapFont Load(string resPath)   // vd "datas/fonts/font0" (không kèm đuôi)
    {
        BitmapFont f;
        // A cached null is returned too, so a font that failed to load is never retried for the
        // same path.
        if (cache.TryGetValue(resPath, out f)) return f;
        f = null;
        try
        {
            var gm = Resources.Load<TextAsset>(resPath + "_gm");
            var atlasTa = Resources.Load<TextAsset>(resPath + "_atlas");   // mỗi byte là alpha của 1 pixel atlas
            if (gm != null && atlasTa != null)
            {
                // Line 0 holds the atlas width and height, line 1 the ascent and line height, and
                // every following non-empty line describes one glyph.
                var lines = gm.text.Split('\n');
                var bf = new BitmapFont();
                var hdr = lines[0].Trim().Split(' ');
                bf.atlasW = int.Parse(hdr[0], System.Globalization.CultureInfo.InvariantCulture);
                bf.atlasH = int.Parse(hdr[1], System.Globalization.CultureInfo.InvariantCulture);
                var mLine = lines[1].Trim().Split(' ');
                bf.ascent = P(mLine[0]); bf.lineHeight = P(mLine[1]);
                for (int i = 2; i < lines.Length; i++)
                {
                    var ln = lines[i].Trim();
                    if (ln.Length == 0) continue;
                    var t = ln.Split(' ');
                    var g = new Glyph();
                    // Glyph fields in order: code point, w, h, px, py, vx, vy, vw, vh, advance; a
                    // line with fewer than ten fields throws and the whole font becomes null.
                    int cp = int.Parse(t[0], System.Globalization.CultureInfo.InvariantCulture);
                    g.w = int.Parse(t[1], System.Globalization.CultureInfo.InvariantCulture);
                    g.h = int.Parse(t[2], System.Globalization.CultureInfo.InvariantCulture);
                    g.px = int.Parse(t[3], System.Globalization.CultureInfo.InvariantCulture);
                    g.py = int.Parse(t[4], System.Globalization.CultureInfo.InvariantCulture);
                    g.vx = P(t[5]); g.vy = P(t[6]); g.vw = P(t[7]); g.vh = P(t[8]);
                    g.adv = Mathf.RoundToInt(P(t[9]));
                    // A repeated code point overwrites the earlier glyph.
                    bf.glyphs[cp] = g;
                }
                var raw = atlasTa.bytes;
                // The atlas holds exactly one alpha byte per pixel; a size mismatch leaves f null
                // without throwing, e.g. a 256x128 atlas needs 32768 bytes.
                if (raw.Length == bf.atlasW * bf.atlasH)
                {
                    var pix = new Color32[raw.Length];
                    // Colour stays white so that GUI.color alone tints the text.
                    for (int i = 0; i < pix.Length; i++) pix[i] = new Color32(255, 255, 255, raw[i]);
                    var tex = new Texture2D(bf.atlasW, bf.atlasH, TextureFormat.RGBA32, false);
                    // Point filtering keeps the glyph edges sharp, and Clamp stops neighbouring
                    // glyphs bleeding in at the rectangle borders.
                    tex.filterMode = FilterMode.Point; tex.wrapMode = TextureWrapMode.Clamp; tex.SetPixels32(pix); tex.Apply(false, false);
                    bf.tex = tex;
                    f = bf;
                }
            }
        }
        catch (Exception e) { Debug.LogWarning("BitmapFont load fail " + resPath + ": " + e.Message); f = null; }
        cache[resPath] = f;
        return f;
    }

    /// <summary>
    /// Invariant culture so "1.5" parses the same under a locale that uses a decimal comma.
    /// </summary>
    static float P(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

    /// <summary>
    /// Sums only advances; characters without a glyph add nothing, and an empty string gives 0.
    /// </summary>
    public int Width(string s)
    {
        int wd = 0;
        for (int i = 0; i < s.Length; i++)
        {
            Glyph g;
            if (glyphs.TryGetValue(s[i], out g)) wd += g.adv;
        }
        return wd;
    }

    /// <summary>Vẽ chuỗi. penX/penY là gốc bút theo toạ độ GUI chuẩn (góc trên-trái).</summary>
    public void Draw(string s, float penX, float penY, Color color)
    {
        // GUI.color is global IMGUI state, so it is saved here and put back after the loop.
        Color prev = GUI.color;
        GUI.color = new Color(color.r, color.g, color.b, color.a * prev.a);   // giữ alpha tổng của GUI.color
        float x = penX;
        for (int i = 0; i < s.Length; i++)
        {
            Glyph g;
            if (!glyphs.TryGetValue(s[i], out g)) continue;
            // Glyphs of zero size, such as a space, still move the pen by their advance.
            if (g.w > 0 && g.h > 0)
            {
                // làm tròn ra pixel nguyên để chữ không phai/hở do subpixel
                float dx = Mathf.Round(x + g.vx);
                // vy is subtracted, so a positive vy puts the glyph above the pen line.
                float dy = Mathf.Round(penY - g.vy);
                // src pixel tính từ trên-trái, GUI lại đặt ảnh từ trên-trái -> flip V
                Rect uv = new Rect((float)g.px / atlasW, 1f - (float)(g.py + g.h) / atlasH, (float)g.w / atlasW, (float)g.h / atlasH);
                // Target size is the glyph's pixel size, so the text is drawn at a 1:1 scale.
                GUI.DrawTextureWithTexCoords(new Rect(dx, dy, g.w, g.h), tex, uv, true);
            }
            x += g.adv;
        }
        GUI.color = prev;
    }
}
