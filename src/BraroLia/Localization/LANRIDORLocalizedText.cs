using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BraroLia.Localization
{
	/// <summary>
	/// Shows the string of TextKey in the current language on this object's Text. A key without a
	/// string shows as the key.
	/// </summary>
	public class LANRIDORLocalizedText : MonoBehaviour
	{
		public static Languages language = Languages.EN;

		static readonly Dictionary<Languages, Dictionary<string, string>> strings = new Dictionary<Languages, Dictionary<string, string>>
		{
			{ Languages.EN, new Dictionary<string, string>
				{
					{ "LEVEL1", "Level 1" }, { "LEVEL2", "Level 2" }, { "LEVEL3", "Level 3" },
					{ "LEVEL4", "Level 4" }, { "LEVEL5", "Level 5" }, { "LEVEL6", "Level 6" }
				}
			}
		};

		private string textKey;

		public string TextKey
		{
			get { return textKey; }
			set
			{
				textKey = value;
				Dictionary<string, string> table;
				string text;
				if (!strings.TryGetValue(language, out table) || !table.TryGetValue(value, out text))
					text = value;
				GetComponent<Text>().text = text;
			}
		}
	}
}
