/*
 * Follows visibility through the renderer callbacks. Counters are reset on every enable, so an
 * object that is enabled again starts fresh.
 */
using UnityEngine;

/// <summary>
/// Once seen and then hidden for more than removeAfter seconds, the object is disabled.
/// </summary>
public class CurrentVisibility : MonoBehaviour {
	[SerializeField]
	private bool firstTimeSeen;
	private float secondsBeenNotVisible;
	private float birthTime = 999f;
	public bool removeNotVisible;
	public bool isVisible;
	public bool doDebug;
	public float removeAfter = 4f;

	void Update() {
		if(!removeNotVisible) {
			return;
		}
		// if not visible, count the time
		if(firstTimeSeen && !isVisible) {
			// Counting starts only after the first sighting, so an object that is never seen is
			// never deactivated here.
			secondsBeenNotVisible += Time.deltaTime;
			if(secondsBeenNotVisible > removeAfter) {
				Reset();
				gameObject.SetActive(false);
			}
		}
	}

	void OnEnable() {
		birthTime = Time.time;
		Reset();
	}

	void OnBecameVisible() {
		// Being seen again restarts the count, so an object hidden for 3 s is back at 0 when it
		// reappears.
		secondsBeenNotVisible = 0;
		isVisible = true;
		firstTimeSeen = true;
		if(doDebug) {
			// In the editor, Scene view cameras also trigger these callbacks.
			Debug.Log("<color=#FFFF00FF>" + gameObject.name + " became visible</color>");
		}
	}

	void OnBecameInvisible() {
		isVisible = false;
		if(doDebug) {
			Debug.Log("<color=#FF00FFFF>" + gameObject.name + " became invisible</color>");
		}
		// Checks the same condition as Update at the moment the object leaves view.
		if(removeNotVisible && firstTimeSeen && secondsBeenNotVisible > removeAfter) {
			Reset();
			gameObject.SetActive(false);
		}
	}

	private void Reset() {
		firstTimeSeen = false;
		secondsBeenNotVisible = 0;
	}
}
