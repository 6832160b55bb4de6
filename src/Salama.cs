using UnityEngine;

/// <summary>
/// A lightning beam from this object to the target for the given time.
/// </summary>
public class Salama : MonoBehaviour {
	public LineRenderer beam;
	private Transform target;

	public void Strike(Transform tgt, float seconds) {
		target = tgt;
		beam.positionCount = 2;
		beam.enabled = true;
		Update();
		Invoke("EndStrike", seconds);
	}

	void Update() {
		if(beam.enabled) {
			beam.SetPosition(0, transform.position);
			beam.SetPosition(1, target.position);
		}
	}

	void EndStrike() {
		beam.enabled = false;
	}
}
