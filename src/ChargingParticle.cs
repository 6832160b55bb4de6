/*
 * Each frame drives particle emission from the player's charge percent: emission is off below 0.2,
 * and above that the rate scales with the square of the charge.
 */
using UnityEngine;

public class ChargingParticle : MonoBehaviour {
	public ParticleSystem myParticles;
	private float emissionRate = 180;
	private ParticleSystem.EmissionModule emission;
	/// <summary>
	/// MinMaxCurve is a struct, so after each change it has to be assigned back to rateOverTime.
	/// </summary>
	private ParticleSystem.MinMaxCurve rate;

	void Awake() {
		emission = myParticles.emission;
		rate = emission.rateOverTime;
	}

	void Update() {
		// toggle particle emission based on player charge and charge percent
		if(GameManager.Instance.getChargePercent() < 0.2f) {
			rate.constantMax = 0;
			emission.rateOverTime = rate;
			emission.enabled = false;
		} else {
			// A charge of 0.5 gives 0.25*180 = 45 particles per second, and a charge of 1 gives
			// 180.
			rate.constantMax = GameManager.Instance.getChargePercent() * GameManager.Instance.getChargePercent() * emissionRate;
			emission.rateOverTime = rate;
			emission.enabled = true;
		}
	}
}
