/*
 * Each frame shows the missile button's image and enables its Button only while missiles are
 * ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonMissiles : MonoBehaviour {
	public Image myImage;
	public Button myButton;

	void Start () {
	}
	
	void Update () {
		if(!GameManager.Instance.MissilesReady()) {
			myImage.enabled = false;
			myButton.enabled = false;
		} else {
			myImage.enabled = true;
			myButton.enabled = true;
		}
	}
}
