/*
 * Tracks hit points for a player or enemy. GotHit subtracts damage and then either flashes a
 * damage material, shields the player, or calls Kill at zero. Kill marks the object dead, clears
 * nearby layer-11 objects, removes it from the game's target lists and spawns an explosion. Start
 * records the starting hp, adds the current wave for non-players in endless stages, and caches
 * each child renderer with its material so a flash can be undone. Optional sub-objects switch off
 * one by one as damage taken reaches each one's threshold. Reset and OnEnable ready the object for
 * reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A part that is hidden, with an explosion, once damage taken from full hp reaches its health
/// value.
/// </summary>
[System.Serializable]
public class SubGO {
	public GameObject obj;
	public int health;
}

public class Hitpoints : MonoBehaviour
{
    public bool isPlayer;
    public int hp = 3;
    /// <summary>
    /// Starting hp including any endless-wave bonus; Reset restores it, and sub-object thresholds
    /// measure damage from it.
    /// </summary>
    private int initHp = 3;
    private bool dead = false;
    public bool invisible = false;
    /// <summary>
    /// Seconds after Start before Kill is invoked; zero or less turns this off.
    /// </summary>
    public float kamikaze = 0f;
    public SubGO[] subObjects;
    private bool useSubObjects;

    public bool remove = true;

    /// <summary>
    /// Filled together in Start, so materiaalilista[i] is the original material of rendilista[i];
    /// restoring a flash depends on this pairing.
    /// </summary>
    public List<Renderer> rendilista = new List<Renderer>();
    public List<Material> materiaalilista = new List<Material>();
    public bool isBoss;
    /// <summary>
    /// Mask with only bit 11 set, selecting layer 11 for RemoveBulletsAround.
    /// </summary>
    private int bulletLayer = 1 << 11;

    /// <summary>
    /// Time of the last accepted hit; bosses ignore any hit within limitDamageRate (0.2 s) of it.
    /// </summary>
    float lastDamage;
	private float limitDamageRate = 0.2f;
	private float deathTime;

    void Start()
    {
		initHp = hp;
		// Example: enemy hp 3 on wave 4 becomes 7. initHp is raised too, so damage taken is still
		// measured from full.
		if (!isPlayer && GameManager.Instance.isEndlessStage()) {
			initHp += GameManager.Instance.getCurrentWave();
			hp += GameManager.Instance.getCurrentWave ();
		}
        Renderer[] rendis = GetComponentsInChildren<Renderer>();
        foreach (Renderer rendi in rendis)
        {
            rendilista.Add(rendi);
            materiaalilista.Add(rendi.material);
        }

        ResetSubObjects();

        if(kamikaze > 0)
        {
            Invoke("Kill", kamikaze);
        }   
    }

    /// <summary>
    /// Reactivates every part and records whether Update needs to check parts at all.
    /// </summary>
    void ResetSubObjects()
    {
        if (subObjects != null && subObjects.Length > 0)
        {
            for (int i = 0; i < subObjects.Length; i++)
            {
                subObjects[i].obj.SetActive(true);
            }
            useSubObjects = true;
        }
        else
        {
            useSubObjects = false;
        }
    }

    void UpdateSubObjects()
    {
        // Example: initHp 10 and hp 6 give damageTaken 4, so each active part with health 4 or
        // less is hidden. The activeSelf check keeps it to one explosion per part.
        int damageTaken = initHp - hp;
        for (int i = 0; i < subObjects.Length; i++)
        {
            if (subObjects[i].health <= damageTaken && subObjects[i].obj.activeSelf)
            {
                subObjects[i].obj.SetActive(false);
                PoolManager.Instance.RespawnPrefab("explosion", transform.position);
            }
        }
    }

    /// <summary>
    /// Clears the dead flag when a pooled object is reused, so Kill and GotHit work again, and puts
    /// back the materials of a hit flash that deactivation cut short.
    /// </summary>
    void OnEnable()
    {
		dead = false;
        for (int i = 0; i < rendilista.Count; i++)
        {
            rendilista[i].material = materiaalilista[i];
        }
    }

    void Update()
    {
        if (!useSubObjects)
            return;
        UpdateSubObjects();
    }

    /// <summary>
    /// Deals 999 damage to the player when Q is pressed.
    /// </summary>
    void Developer()
    {
        if (isPlayer && Input.GetKeyDown(KeyCode.Q))
        {
            Debug.Log("Q pressed");
            GotHit(999, "Developer");
        }
    }

    /// <summary>
    /// Ignored once dead. A boss also ignores the 999-damage hit from source KillAllEnemies, and
    /// any hit within 0.2 s of its last accepted hit.
    /// </summary>
    public void GotHit(int dmg, string source)
    {
        if (dead)
            return;
        if (isBoss && dmg == 999 && source == "KillAllEnemies")
            return;
        if (isBoss && Time.time < lastDamage + limitDamageRate)
            return;
        lastDamage = Time.time;
        hp -= dmg;

        PoolManager.Instance.RespawnPrefab("debris", transform.position);

        if (isPlayer)
        {
			Debug.Log("PLAYER HIT FOR " + dmg + "HP by: " + source);
            if (SoundManager.Instance != null)
            {
                SoundManager.Instance.PlayerHurt();
            }
            GameManager.Instance.ShakeCamera();
        }
        // Kill on 0 hp
		if ( hp <= 0) {
			// At zero or below the camera shakes, a second time for a player, and the object dies.
			GameManager.Instance.ShakeCamera();
			Kill();
		}
		// Invulnerability timer for player
        else if (isPlayer)
        {
            // A surviving player gets a 1.8 s shield instead of a flash. A surviving enemy flashes
            // only while active, since a coroutine cannot start on an inactive object.
            GetComponent<PlayerShieldTimer>().Shield(1.8f);
        } else if (rendilista.Count > 0 && gameObject.activeSelf)
        {
            StartCoroutine(VisualHit());
        }
    }

    public void MakeInvisible(bool status)
    {
        foreach (Renderer rendi in rendilista)
        {
            rendi.enabled = !status;
        }
    }

    /// <summary>
    /// Applies the damage material with no timed restore, unlike VisualHit. OnEnable or a later
    /// VisualHit puts the originals back.
    /// </summary>
    public void DoVisual()
    {
        if (!isPlayer && rendilista.Count > 0 && gameObject.activeSelf)
        {
            foreach (Renderer rendi in rendilista)
            {
                rendi.material = GameManager.Instance.damageMat;
            }
        }
    }

    /// <summary>
    /// Swaps in the damage material for 0.05 s, then restores each renderer by index from the
    /// paired list.
    /// </summary>
    IEnumerator VisualHit()
    {
        foreach (Renderer rendi in rendilista)
        {
            rendi.material = GameManager.Instance.damageMat;
        }

        yield return new WaitForSeconds(0.05f);

        for (int i = 0; i < rendilista.Count; i++)
        {
            rendilista[i].material = materiaalilista[i];
        }
    }

    /// <summary>
    /// Only the first call acts. If hp is still positive, as with a kamikaze timer or an outside
    /// call, hp is set to 0 and no kill is counted. Only an enemy brought to zero by damage adds a
    /// kill.
    /// </summary>
    public void Kill()
    {
		if (dead) {
			return;
		}
		dead = true;
		deathTime = Time.time;
		if (hp > 0) {
			hp = 0;
		} else if (!isPlayer) {
			GeneralManager.Instance.AddKill ();
		}
		RemoveBulletsAround (20);
		if (GameManager.Instance != null) {
			GameManager.Instance.RemoveTarget (gameObject);
			GameManager.Instance.RemoveEnemyTarget (gameObject);
		}
		PoolManager.Instance.RespawnPrefab("explosion", transform.position);
        // remove
        if (remove)
        {
            gameObject.SetActive(false);
        } 

		if (invisible) {
			MakeInvisible (true);
		}
	}

	/// <summary>
	/// Deactivates colliders on layer 11 within radius, but only those whose transform is a scene
	/// root. Child colliders of larger objects are left alone.
	/// </summary>
	void RemoveBulletsAround(float radius){
		Collider[] cols = Physics.OverlapSphere (transform.position, radius, bulletLayer);
		for (int i = 0; i < cols.Length; i++) {
			if (cols [i].transform.root == cols [i].transform) {
				cols [i].gameObject.SetActive (false);
			}
		}
	}

	public bool isDead(){
		return dead;
	}

	public float getDeathTime(){
		return deathTime;
	}

    /// <summary>
    /// Restores hp to initHp, which includes any endless-wave bonus, brings back the parts and gives
    /// the player a fresh shield before reactivating.
    /// </summary>
    public void Reset()
    {
        hp = initHp;
        dead = false;
        ResetSubObjects();
        if (isPlayer)
        {
            GetComponent<PlayerShieldTimer>().Shield(1.8f);
        }
        gameObject.SetActive(true);
    }
}
