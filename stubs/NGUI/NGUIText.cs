// Stand-in for NGUI's NGUIText (outside code that can't be had): text measuring with a simple
// per-character metric (every glyph is half the font size wide, every line one font size high),
// word wrapping, and colour encoding.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>An image that stands for a character sequence in a bitmap font.</summary>
public class BMSymbol
{
	public string sequence = string.Empty;
	public int advance;
}

public static class NGUIText
{
	public enum Alignment
	{
		Automatic,
		Left,
		Center,
		Right,
	}

	// Settings of the label last prepared by UILabel.UpdateNGUIText.
	public static int fontSize = 16;
	public static float fontScale = 1f;
	public static float finalSpacingX;
	public static float finalSpacingY;
	public static float regionWidth = 1000000f;
	public static float regionHeight = 1000000f;
	public static bool useSymbols;

	static readonly Regex sTags = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisu]|/?sub|/?sup|/?c|url=[^\]]*|/url)\]");

	/// <summary>The text without its colour and style tags.</summary>
	public static string StripTags(string text)
	{
		return string.IsNullOrEmpty(text) ? string.Empty : sTags.Replace(text, string.Empty);
	}

	/// <summary>Makes sure the font holds the text's glyphs; the stand-in font holds them all.</summary>
	public static void Prepare(string text) { }

	/// <summary>The stand-in font has no symbols.</summary>
	public static BMSymbol GetSymbol(string text, int index, int textLength) { return null; }

	public static float GetGlyphWidth(int ch, int prev)
	{
		if (ch == '\n' || ch == '\r') return 0f;
		return fontSize * 0.5f * fontScale;
	}

	static float LineWidth(string line)
	{
		string visible = StripTags(line);
		if (visible.Length == 0) return 0f;
		float w = 0f;
		foreach (char c in visible) w += GetGlyphWidth(c, 0) + finalSpacingX;
		return w - finalSpacingX;
	}

	/// <summary>Width of the longest line and height of all lines of the text.</summary>
	public static Vector2 CalculatePrintedSize(string text)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		string[] lines = text.Split('\n');
		float w = 0f;
		foreach (string line in lines) w = Mathf.Max(w, LineWidth(line));
		float lineHeight = fontSize * fontScale;
		return new Vector2(w, lines.Length * lineHeight + (lines.Length - 1) * finalSpacingY);
	}

	/// <summary>Breaks the text into lines that fit regionWidth, at spaces where it can; keeps the lines that fit regionHeight.</summary>
	public static bool WrapText(string text, out string finalText)
	{
		List<string> lines = new List<string>();
		foreach (string para in (text ?? string.Empty).Split('\n'))
		{
			// The spaces a paragraph starts with stay, as NGUI keeps them (a label's room for an image before its text).
			int lead = para.Length - para.TrimStart(' ').Length;
			StringBuilder line = new StringBuilder(para.Substring(0, lead));
			bool first = true;
			foreach (string word in para.Substring(lead).Split(' '))
			{
				string candidate = first ? line + word : line.Length == 0 ? word : line + " " + word;
				if (line.Length > 0 && LineWidth(candidate) > regionWidth)
				{
					lines.Add(line.ToString());
					line.Length = 0;
					candidate = word;
				}
				first = false;
				// A word longer than the line is broken between characters.
				while (LineWidth(candidate) > regionWidth && StripTags(candidate).Length > 1)
				{
					int cut = candidate.Length - 1;
					while (cut > 1 && LineWidth(candidate.Substring(0, cut)) > regionWidth) cut--;
					lines.Add(candidate.Substring(0, cut));
					candidate = candidate.Substring(cut);
				}
				line.Length = 0;
				line.Append(candidate);
			}
			lines.Add(line.ToString());
		}

		float lineHeight = fontSize * fontScale;
		int fit = Mathf.Max(1, Mathf.FloorToInt((regionHeight + finalSpacingY) / (lineHeight + finalSpacingY)));
		bool fits = lines.Count <= fit;
		if (!fits) lines.RemoveRange(fit, lines.Count - fit);
		finalText = string.Join("\n", lines.ToArray());
		return fits;
	}

	/// <summary>Reads an RRGGBBAA hex colour at the offset.</summary>
	public static Color ParseColor32(string text, int offset)
	{
		uint v = uint.Parse(text.Substring(offset, 8), System.Globalization.NumberStyles.HexNumber);
		return new Color(((v >> 24) & 0xff) / 255f, ((v >> 16) & 0xff) / 255f, ((v >> 8) & 0xff) / 255f, (v & 0xff) / 255f);
	}

	/// <summary>Writes a colour as RRGGBBAA hex.</summary>
	public static string EncodeColor32(Color c)
	{
		return Byte(c.r).ToString("X2") + Byte(c.g).ToString("X2") + Byte(c.b).ToString("X2") + Byte(c.a).ToString("X2");
	}

	static int Byte(float f) { return Mathf.Clamp(Mathf.RoundToInt(f * 255f), 0, 255); }
}
