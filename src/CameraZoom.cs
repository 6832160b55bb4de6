/*
 * Copies the orthographic size from GeneralManager to every camera at start. After game over, each
 * frame eases them toward a fixed size for a win or for a loss.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour {
	public Camera[] cameras;
	public float zoomSpeed = 0.8f;

	private float gameOverOrtho = 190;
	private float stageClearOrtho = 190;
	private float targetOrtho = 185;

	void Start () {
		UpdateOrtho();
	}

	public void UpdateOrtho() {
		targetOrtho = GeneralManager.Instance.getOrthoSize();

		for(int i = 0; i < cameras.Length; i++) {
			cameras[i].orthographicSize = targetOrtho;
		}
	}

	void Update () {
		if(GameManager.Instance.isGameOver()) {
			if(GameManager.Instance.didPlayerWon()) {
				// player won
				for(int i = 0; i < cameras.Length; i++) {
					// Each frame covers a deltaTime*zoomSpeed fraction of the remaining gap: at 60
					// fps that is about 1.3%, starting from 185 toward 190.
					cameras[i].orthographicSize = Mathf.Lerp(cameras[i].orthographicSize, stageClearOrtho, Time.deltaTime * zoomSpeed);
				}
			} else {
				// player loses
				for(int i = 0; i < cameras.Length; i++) {
					cameras[i].orthographicSize = Mathf.Lerp(cameras[i].orthographicSize, gameOverOrtho, Time.deltaTime * zoomSpeed);
				}
			}
		}
	}
}
