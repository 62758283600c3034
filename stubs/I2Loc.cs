// A small working replacement for I2 Localization (I2.Loc): terms read in English from the term table the game
// ships (I2Languages.csv beside the program: a term, a comma, its translation; "\n" is a line break).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace I2.Loc
{
	[Serializable]
	public struct LocalizedString
	{
		public string mTerm;
		public static implicit operator string(LocalizedString s) => LocalizationManager.GetTermTranslation(s.mTerm);
	}

	public static class LocalizationManager
	{
		static Dictionary<string, string> terms;

		/// <summary>
		/// One fixed language from the file here. I2 translates into the current language.
		/// </summary>
		public static string GetTermTranslation(string term)
		{
			if (terms == null)
			{
				terms = new Dictionary<string, string>();
				foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "I2Languages.csv")))
				{
					int comma = line.IndexOf(',');
					if (comma > 0) terms[line.Substring(0, comma)] = line.Substring(comma + 1).Replace("\\n", "\n");
				}
			}
			return term != null && terms.TryGetValue(term, out string s) ? s : null;
		}
	}

	public class Localize : MonoBehaviour
	{
		string term;
		public string Term
		{
			get => term;
			set
			{
				term = value;
				TMPro.TextMeshPro t = GetComponent<TMPro.TextMeshPro>();
				if (t != null) t.text = LocalizationManager.GetTermTranslation(term);
			}
		}
	}
}
