/*
 * Treats several Hitpoints parts as one body. Each frame it sums their positive hp; once the sum
 * hits zero it spawns debris and hides its renderers, and it does this once until reset. When
 * enabled with doReset set, it resets every part and shows the renderers again.
 */
using UnityEngine;

public class HitpointsMaster : MonoBehaviour {

    public Hitpoints[] slaveHP;
    public Renderer[] rend;
    bool killed = false;

    public GameObject debris;

    public bool doReset = true;

    void OnEnable()
    {
        if (doReset)
        {
            Reset();
        }
    }

	void Update () {
        if (killed)
            return;
		if (getTotalHP() <= 0)
        {
            killed = true;
            Destroy();
        }
    }
    int getTotalHP()
    {
        // Negative hp counts as zero, so hp 3 and -2 sum to 3, not 1.
        int hp = 0;
        foreach(Hitpoints subhp in slaveHP)
        {
            if(subhp.hp > 0)
            {
                hp += subhp.hp;
            }
        }
        return hp;
    }

    void Destroy()
    {
        Instantiate(debris, transform.position, Quaternion.identity);
        foreach(Renderer rendi in rend)
        {
            rendi.enabled = false;
        }
    }

    void Reset()
    {
        foreach (Hitpoints subhp in slaveHP)
        {
            subhp.Reset();
        }
        foreach (Renderer rendi in rend)
        {
            rendi.enabled = true;
        }
        killed = false;
    }


}
