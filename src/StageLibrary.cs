using UnityEngine;
using UnityEngine.UI;

public class StageLibrary : MonoBehaviour {
	public GameObject[] stages;
	public Text stageName;

	void Start() {
		Browse(0);
	}

	/// <summary>
	/// Moves "StageIndex" by dir, kept between stage 0 and the highest unlocked stage.
	/// </summary>
	public void Browse(int dir) {
		int index = Mathf.Clamp(GeneralManager.Instance.getCurrentStageIndex() + dir, 0, GeneralManager.Instance.getHighestStageUnlocked());
		PlayerPrefs.SetInt("StageIndex", index);
		stageName.text = GeneralManager.Instance.getStageName(index);
	}
}
