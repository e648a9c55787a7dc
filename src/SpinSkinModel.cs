/*
 * Animates an object in unscaled time, either swinging its yaw 20 degrees either side of 180 or
 * spinning it about its forward axis.
 */
using System;
using UnityEngine;


public class SpinSkinModel : MonoBehaviour
{
	[SerializeField]
	private float speed = 1;


	private float startTime;

	private float startRandomAngle;


	private float startRotation;

	public bool kolrbanie = false;

	private void Start()
	{
		startRandomAngle = UnityEngine.Random.Range(0f, 360f);
		startRotation = this.transform.rotation.eulerAngles.x;
		speed = speed + UnityEngine.Random.Range(0.2f, 1f) * speed;

	}

	void OnEnable()
	{
		// Toggling keeps elapsed time continuous. Disabling at 10 s stores 10, and enabling at 15
		// s sets startTime to 5, so 15 − 5 resumes the count at 10.
		startTime = Time.unscaledTime - startTime;
	}
	void OnDisable()
	{
		startTime = Time.unscaledTime - startTime;
	}

	void Update()
	{
		if (kolrbanie)

			transform.rotation = Quaternion.Euler(startRotation, 180 + Mathf.Cos(startRandomAngle + speed * (Time.unscaledTime - startTime) * Mathf.Deg2Rad) * 20, 0);
		else
			transform.Rotate(Vector3.forward, speed / 10f);
	}
}
