/*
 * Sets the notice text and sprite, hiding the icon when the sprite is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class Notifier : MonoBehaviour {
	public Text myText;
	public Image myImage;

	public void UpdateTextImage(string text, Sprite sprite) {
		myText.text = text;
		myImage.sprite = sprite;
		myImage.enabled = sprite != null;
	}
}
