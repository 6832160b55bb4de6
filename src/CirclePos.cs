/*
 * Puts this object on a circle around the player, stepping through 24 angles 15 degrees apart in
 * shuffled order and reshuffling after each full round. On stage index 0 the circle is centred on
 * GameManager's current origin instead of the player. When lookAtOrigo is set, the object turns to
 * face the player.
 */
using UnityEngine;

public class CirclePos : MonoBehaviour {
	private int angleIndex;
	public bool lookAtOrigo = true;
	private int[] rotations = new int[] {0,15,30,45,60,75,90,105,120,135,150,165,180,195,210,225,240,255,270,285,300,315,330,345};

	private int radius = 140;

	private int tutorialRadius = 140;

	void Start() {
		Vector3 tmp = transform.position;
		tmp.y = GameManager.Instance.flightHeight;
		transform.position = tmp;
		Shuffle();
	}

	public void SetRadius(int setRad) {
		radius = setRad;
	}

	public void NextPos() {
		// next angle
		angleIndex++;
		if(angleIndex >= rotations.Length) {
			angleIndex = 0;
			Shuffle();
		}

		// rotate on y and get new forward
		Quaternion q = Quaternion.Euler(0, rotations[angleIndex], 0);
		// At 90 degrees, forward (0,0,1) becomes (1,0,0), so with radius 140 the object lands 140
		// units along +x.
		Vector3 newForward = q * Vector3.forward;

		// move position
		Vector3 newPos = GameManager.Instance.getPlayerTransform().position + newForward * radius;

		if(GeneralManager.Instance.getCurrentStageIndex() == 0) {
			newPos = GameManager.Instance.getCurrentOrigo() + newForward * tutorialRadius;
		}

		Vector3 toPlayer = GameManager.Instance.getPlayerTransform().position - newPos;
			
		transform.position = newPos;

		// rotate
		if(lookAtOrigo) {
			// toPlayer always points at the player, even when the circle is centred on the origin.
			transform.rotation = Quaternion.LookRotation(toPlayer, transform.up);
		}
	}

	void Shuffle() {
		// Random.Range with int bounds excludes its maximum, so each slot swaps with itself or a
		// later slot.
		for(int i = 0; i < rotations.Length; i++) {
			int tmp = rotations[i];
			int r = Random.Range(i,rotations.Length);
			rotations[i] = rotations[r];
			rotations[r] = tmp;
		}
	}
}
