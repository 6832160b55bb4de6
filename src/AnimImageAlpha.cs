/*
 * Pulses the Image's alpha between 0.4 and 1 as 0.4 + 0.6·|sin(time·3)|, one pulse about every
 * 1.05 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimImageAlpha : MonoBehaviour {
	private Image myImage;
	private float speed = 3f;

	void Start() {
		myImage = GetComponent<Image>();
	}

	void Update() {
		Color myColor = myImage.color;
		myColor.a = 0.4f + 0.6f * Mathf.Abs(Mathf.Sin(Time.time * speed));
		myImage.color = myColor;
	}
}
