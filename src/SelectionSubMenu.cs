using UnityEngine;

/// <summary>
/// Shows one panel at a time: 0 the selection's main panel, 1 the stages, 2 the helis. Opens on 1.
/// </summary>
public class SelectionSubMenu : MonoBehaviour {
	public GameObject[] panels;
	private int current = 1;

	void Start() {
		SwitchMenuTo(current);
	}

	public void SwitchMenuTo(int index) {
		current = index;
		for(int i = 0; i < panels.Length; i++) {
			panels[i].SetActive(i == current);
		}
	}

	public void SwitchMenu(int step) {
		SwitchMenuTo(current + step);
	}
}
