using System.Collections.Generic;
using UnityEngine;

namespace BraroLia.Localization
{
	/// <summary>
	/// Lazily created singleton of the game's named float variables, saved in PlayerPrefs under
	/// their names. An unsaved variable reads as its default.
	/// </summary>
	public class LANRIDORVariables
	{
		static LANRIDORVariables instance = null;

		// start_speed and acceleration give ObstacleManager its 10 and 0.5; chanceShow is the
		// chance of an obstacle in each lane but the gap.
		private readonly Dictionary<string, float> defaults = new Dictionary<string, float>
		{
			{ "%MONEY%", 0f }, { "start_speed", 10f }, { "acceleration", 0.5f }, { "chanceShow", 0.5f }
		};

		public static LANRIDORVariables Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LANRIDORVariables();
				}
				return instance;
			}
		}

		public float GetVariable(string name)
		{
			float value;
			defaults.TryGetValue(name, out value);
			return PlayerPrefs.GetFloat(name, value);
		}

		public void SaveVariable(string name, float value)
		{
			PlayerPrefs.SetFloat(name, value);
		}
	}
}
