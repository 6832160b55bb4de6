/*
 * Singleton that tracks whether a gamepad is attached and wraps the input axes and buttons that
 * menus and gameplay read. A coroutine polls joystick names once a second and flips the connected
 * flag, playing a sound and showing a short notice on each change. While connected, Update handles
 * Dash on the main menu (start or stage select) and at game over (retry), and Pause during play.
 * The query methods read Unity input directly without checking the flag, so the Joy menu scripts
 * test isConnected first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JoystickControl : MonoBehaviour {

	[SerializeField]
	bool connected = false;
	public GameObject notifierPrefab;
	/// <summary>
	/// Dead zone: a stick counts as pressed only when an axis exceeds 0.05 in magnitude.
	/// </summary>
	float treshold = 0.05f;
	Vector2 lStick = Vector2.zero;
	Vector2 rStick = Vector2.zero;
	public static JoystickControl Instance = null; // A single point of access for the class
    bool isDisabled = false; // For permanently disabling the entire script

    //Awake is always called before any Start functions
    public void Awake()
    {
        //Check if instance already exists
        if (Instance == null)

            //if not, set instance to this
            Instance = this;

        //If instance already exists and it's not this:
        else if (Instance != this)

            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a JoystickControl.
            Destroy(gameObject);
        

        //Sets this to not be destroyed when reloading scene
        DontDestroyOnLoad(gameObject);

    }

	void Start () {
        if(isDisabled) // Allows permanent disabling when needed
        {
            connected = false;
        } else
        {
            StartCoroutine(CheckForControllers());
        }
	}

	IEnumerator CheckForControllers()
	{
		while (true) {
			string[] controllers = Input.GetJoystickNames ();
			// A first name longer than 3 characters counts as a connected pad. The notice fires
			// only on the change, not on every poll.
			if (!connected && controllers.Length > 0 && controllers [0] != null && controllers [0].Length > 3) {
				connected = true;
				if (SoundManager.Instance != null) {
					SoundManager.Instance.MenuClick ();
				}
				CreateText ("GAMEPAD\nCONNECTED");
			} else if (connected) {
				// Disconnect needs an empty list or a first name shorter than 3 characters. A null
				// or exactly 3-character name leaves the state as it is.
				if (controllers.Length == 0 || (controllers [0] != null && controllers[0].Length < 3)) {
					connected = false;
					if (SoundManager.Instance != null) {
						SoundManager.Instance.PlayerHurt ();
					}
					CreateText ("GAMEPAD\nDISCONNECTED");
				}
			}
			// Polling once a second means a plug or unplug can take up to a second to register.
			yield return new WaitForSeconds (1f);
		}
	}

	void Update () {
		if (!connected) {
			return;
		}
		if (Input.GetButtonDown ("Dash")) {
			if (GeneralManager.Instance.menuPhase == MenuPhase.MainMenu) { // Dash starts the game, e.g. A on Xbox One
				if (SoundManager.Instance != null) {
					SoundManager.Instance.MenuClick ();
					SoundManager.Instance.PlayAmbient (false);
				}
				// No stage unlocked yet, go directly to the first stage
				if (GeneralManager.Instance.getHighestStageUnlocked () < 1) {
                    PlayerPrefs.SetInt("StageIndex", 0);
                    GeneralManager.Instance.GoTo ("game");
				} else {
					GeneralManager.Instance.GoTo ("select");
				}
			} else if (GeneralManager.Instance.menuPhase == MenuPhase.Game) {
				// During play, Dash acts only at game over, where it retries.
				if (GameManager.Instance.isGameOver ()) {
					GeneralManager.Instance.Retry ();
				}
			}
		}
		// Pause from gamepad
		if (Input.GetButtonDown ("Pause")) {
			// Paused is accepted too, so the same button both pauses and resumes.
			if (GeneralManager.Instance.menuPhase == MenuPhase.Game || GeneralManager.Instance.menuPhase == MenuPhase.Paused) {
				if(GameManager.Instance != null){
					GameManager.Instance.PauseToggle();
				}
			}
		}
	}

	public bool DashPressed()
	{
		return Input.GetButtonDown ("Dash");
	}

	public bool Powerup1Pressed()
	{
		return Input.GetButtonDown ("Powerup1");
	}

	public bool Powerup2Pressed()
	{
		return Input.GetButtonDown ("Powerup2");
	}

	public bool Powerup3Pressed()
	{
		return Input.GetButtonDown ("Powerup3");
	}

    /// <summary>
    /// Either axis past the dead zone counts, so drift of 0.06 on one axis is enough.
    /// </summary>
    public bool isLeftStickPressed()
    {
		return (Mathf.Abs(Input.GetAxis ("LeftStickHorizontal")) > treshold || Mathf.Abs(Input.GetAxis ("LeftStickVertical")) > treshold);
    }

	public bool isRightStickPressed()
	{
		return (Mathf.Abs(Input.GetAxis ("RightStickHorizontal")) > treshold || Mathf.Abs(Input.GetAxis ("RightStickVertical")) > treshold);
	}

	/// <summary>
	/// The is methods are true on every frame the button is held. The was methods below fire only
	/// on the frame it goes down.
	/// </summary>
	public bool isLeftTriggerPressed()
	{
		return Input.GetButton ("L2");
	}

	public bool isRightTriggerPressed()
	{
		return Input.GetButton ("R2");
	}

	public bool isLeftBumperPressed()
	{
		return Input.GetButton ("L1");
	}

	public bool isRightBumperPressed()
	{
		return Input.GetButton ("R1");
	}

	public bool wasDPadUpPressed()
	{
		return Input.GetButtonDown ("DPadUp");
	}

	public bool wasDPadDownPressed()
	{
		return Input.GetButtonDown ("DPadDown");
	}

	public bool wasDPadLeftPressed()
	{
		return Input.GetButtonDown ("DPadLeft");
	}

	public bool wasDPadRightPressed()
	{
		return Input.GetButtonDown ("DPadRight");
	}

	public bool wasLeftTriggerPressed()
	{
		return Input.GetButtonDown ("L2");
	}

	public bool wasRightTriggerPressed()
	{
		return Input.GetButtonDown ("R2");
	}

	public bool wasLeftBumperPressed()
	{
		return Input.GetButtonDown ("L1");
	}

	public bool wasRightBumperPressed()
	{
		return Input.GetButtonDown ("R1");
	}

	public bool isConnected()
	{
		return connected;
	}

	/// <summary>
	/// Vector2 is a struct, so the caller gets a copy and later calls don't change it.
	/// </summary>
	public Vector2 getLeftStick()
	{
		lStick.x = Input.GetAxis ("LeftStickHorizontal");
		lStick.y = Input.GetAxis ("LeftStickVertical");
		return lStick;
	}

	public Vector2 getRightStick()
	{
		rStick.x = Input.GetAxis ("RightStickHorizontal");
		rStick.y = Input.GetAxis ("RightStickVertical");
		return rStick;
	}

	/// <summary>
	/// Rotates 45 degrees about Y. The vertical stick value stays on y while the horizontal one
	/// splits into x and z: full right (1,0) becomes about (0.71, 0, -0.71).
	/// </summary>
	public Vector3 getRightStickDir()
	{
		Vector3 dir = new Vector3 (Input.GetAxis ("RightStickHorizontal"), Input.GetAxis ("RightStickVertical"), 0);
		dir = Quaternion.Euler (0, 45, 0) * dir;
		return dir;
	}

	/// <summary>
	/// Shows a notice only if a prefab is set and an object named Canvas exists. The notice is
	/// parented to that Canvas and destroyed after 1 second.
	/// </summary>
	void CreateText(string myText)
	{
		if (notifierPrefab && GameObject.Find ("Canvas") != null) {
			GameObject newText = Instantiate (notifierPrefab);
			Notifier notifier = newText.GetComponent<Notifier> ();
			notifier.UpdateTextImage (myText, null);

			RectTransform rectTransform = newText.GetComponent<RectTransform> ();
			rectTransform.SetParent(GameObject.Find ("Canvas").transform, false);
			rectTransform.localScale = Vector3.one;
			newText.SetActive (true);
			Destroy (newText, 1f);
		}
	}
}
