// A small working replacement for TextMeshPro (TMPro): a text with its colour and sorting order, measured by its
// visible characters.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
	[RequireComponent(typeof(MeshRenderer))]
	public class TextMeshPro : MonoBehaviour, imesh
	{
		public string text = "";
		public Color color = Color.white;
		public float fontSize = 1;
		public int sortingOrder { get => GetComponent<MeshRenderer>().sortingOrder; set => GetComponent<MeshRenderer>().sortingOrder = value; }

		// the size of the text without its rich-text tags: half a font size a character, one font size a line
		public Vector2 GetPreferredValues()
		{
			// Real TextMeshPro measures the font's glyphs, not character counts.
			string[] lines = Regex.Replace(text ?? "", "<[^>]*>", "").Split('\n');
			return new Vector2(lines.Max(l => l.Length) * fontSize * 0.5f, lines.Length * fontSize);
		}
		Vector2 imesh.meshsize => GetPreferredValues();
	}
}
