/*
 * Holds text styles that TextStyle picks by casting its TextStyleType to an index into styles, so
 * the array order must match the enum.
 */
using System;
using UnityEngine;

namespace BraroLia
{
	[Serializable]
	public class Style
	{
		public TextStyleType type;
		public Color textColor;
		public int textSize;
		public bool useShadow = true;
		public Color shadowColor = Color.grey;
		public Vector2 shadowOffset;
		public bool useOutline = true;
		public Color outlineColor = Color.grey;
		public Vector2 outlineOffset;
	}

	public class TextStylesBase : MonoBehaviour
	{
		public Style[] styles;
	}
}
