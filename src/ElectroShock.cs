/*
 * Each enable picks an enemy target, strikes it with the beam for 0.25 s and after that delay
 * deals damage through its Hitpoints; disabling first cancels the pending damage.
 */
using UnityEngine;

public class ElectroShock : MonoBehaviour {

    public Salama teslaBeam;

    Transform tgt;

    public int damage = 1;
    float duration = 0.25f;

    void OnEnable()
    {
        if (GameManager.Instance != null)
            tgt = GameManager.Instance.getEnemyTarget(15000);
        if (tgt != null)
        {
            teslaBeam.Strike(tgt, duration);
            Invoke("DoDamage", duration);
        }
    }

    void DoDamage()
    {
        if(tgt != null && tgt.gameObject.activeSelf)
            tgt.gameObject.GetComponent<Hitpoints>().GotHit(damage, "Bullet");
    }

    void OnDisable()
    {
        CancelInvoke();
    }
}
