/*
 * Each frame shows the sprite for the stored VideoFXSetting and sets the image alpha: 0.2 for 0,
 * 0.7 for 1, 1 for higher values.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonVFX : MonoBehaviour {
	public Image myImage;
	public Sprite[] mySprites;
	private Color myColor = Color.white;

	void Start(){
		myColor = myImage.color;
	}

	void Update() {
		int current = PlayerPrefs.GetInt("VideoFXSetting");

		// The setting is used directly as the array index.
		myImage.sprite = mySprites[current];

		if(current > 1) {
			myColor.a = 1;
		} else if(current == 1) {
			myColor.a = 0.7f;
		} else {
			myColor.a = 0.2f;
		}

		myImage.color = myColor;
	}
}
