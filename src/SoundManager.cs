/*
 * Keeps one SoundManager across scene loads: the first to wake becomes Instance, and later ones
 * destroy their own object. Effect clips play as overlapping one-shots on one source, while music
 * and the ambient loop each have a source of their own.
 */
using UnityEngine;

/// <summary>
/// Persistent singleton for menu and game sounds, the music tracks and the ambient loop.
/// </summary>
public class SoundManager : MonoBehaviour {
	public AudioSource effects;
	public AudioSource music;
	public AudioSource ambient;
	public AudioClip menuClick;
	public AudioClip playerHurt;
	public AudioClip stageClear;
	public AudioClip[] tracks;
	private int track;
	public static SoundManager Instance = null;

	public void Awake() {
		if(Instance == null) {
			Instance = this;
		} else if(Instance != this) {
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}

	void Start() {
		PlayAmbient(true);
	}

	public void MenuClick() {
		effects.PlayOneShot(menuClick);
	}

	public void PlayerHurt() {
		effects.PlayOneShot(playerHurt);
	}

	public void StageClear() {
		effects.PlayOneShot(stageClear);
	}

	public void Announce(AudioClip clip) {
		effects.PlayOneShot(clip);
	}

	public void ChangeTrack() {
		// Steps the index before playing, so the first call plays tracks[1]; with 3 tracks the
		// order is 1, 2, 0. Needs at least one track.
		track = (track + 1) % tracks.Length;
		music.clip = tracks[track];
		music.Play();
	}

	public void PlayAmbient(bool on) {
		if(on) {
			ambient.Play();
		} else {
			ambient.Stop();
		}
	}
}
