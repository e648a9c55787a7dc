using UnityEngine;
using UnityEngine.EventSystems;

namespace BraroLia
{
	/// <summary>
	/// Moves the level panel sideways with a drag, between leftBorderX and the x it started at.
	/// </summary>
	public class SwipePanelLevel : MonoBehaviour, IDragHandler
	{
		public float leftBorderX;
		private float startX;

		private void Start()
		{
			startX = transform.position.x;
		}

		public void OnDrag(PointerEventData eventData)
		{
			Vector3 position = transform.position;
			position.x = Mathf.Clamp(position.x + eventData.delta.x, leftBorderX, startX);
			transform.position = position;
		}
	}
}
