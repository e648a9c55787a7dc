/*
 * Copies a shared text style onto the Text on the same object, in the editor as well as at
 * runtime, adding or removing Shadow and Outline effects to match the style.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BraroLia
{
	[ExecuteInEditMode]
	public class TextStyle : MonoBehaviour
	{
		public TextStyleType type;
		public bool isTest = false;
		Text text;
		Shadow shadow;
		Outline outline;
		TextStylesBase styleBase;
		Style style;

		void Awake()
		{
			text = GetComponent<Text>();
			styleBase = FindObjectOfType<TextStylesBase>();
			ApplyParams();
		}

		void ApplyParams()
		{
			if (styleBase == null)
				return;
			style = styleBase.styles[(int)type];

			text.fontSize = style.textSize;
			text.color = style.textColor;

			// Outline derives from Shadow, so GetComponents<Shadow> also returns outlines. They
			// are filtered out to pick the plain shadow.
			shadow = System.Array.Find(GetComponents<Shadow>(), s => !(s is Outline));
			if (style.useShadow)
			{
				if (shadow == null)
					shadow = gameObject.AddComponent<Shadow>();
				shadow.effectColor = style.shadowColor;
				shadow.effectDistance = style.shadowOffset;
			}
			else
			{
				if (shadow != null)
					DestroyImmediate(shadow);
			}

			outline = GetComponent<Outline>();
			if (style.useOutline)
			{
				if (outline == null)
					outline = gameObject.AddComponent<Outline>();
				outline.effectColor = style.outlineColor;
				outline.effectDistance = style.outlineOffset;
			}
			else
			{
				if (outline != null)
					DestroyImmediate(outline);
			}
		}

		void Update()
		{
			// When isTest is set, the style is reapplied every frame, so edits to the shared style
			// show at once.
			if (isTest)
				ApplyParams();
		}
	}
}
