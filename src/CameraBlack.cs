/*
 * Keeps one instance that persists across scene loads. Blacken enables myCam, and Update disables
 * it again once delay seconds have passed.
 */
using UnityEngine;

public class CameraBlack : MonoBehaviour {
	public Camera myCam;
	public float delay = 0.01f;
	private bool blackened;
	private float timer;

	public void Awake() {
	    if(Instance == null) {
	        Instance = this;
	    } else if(Instance != this) {
	        // DontDestroyOnLoad below still runs on the duplicate.
	        Destroy(gameObject);
	    }
	    DontDestroyOnLoad(gameObject);
	}

	void Start() {
		if(myCam == null) {
			return;
		}
		Lighten();
	}

	void Update() {
		if(!blackened) {
			return;
		}
		if(Time.time > timer) {
			Lighten();
		}
	}

	public void Blacken() {
		// While already blackened, calls are ignored, so the timer is not pushed back.
		if(myCam == null || blackened) {
			return;
		}
		blackened = true;
		// A call at time 10.0 with delay 0.01 turns the camera off on the first Update after
		// 10.01.
		timer = Time.time + delay;
		myCam.enabled = true;
	}

	void Lighten() {
		if(myCam == null) {
			return;
		}
		blackened = false;
		myCam.enabled = false;
	}

	public static CameraBlack Instance = null;
}
