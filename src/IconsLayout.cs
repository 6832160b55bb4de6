/*
 * Builds a grid of power-up icons by cloning a template icon, x columns by y rows. The columns are
 * centred on the template, and the template is hidden afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class IconsLayout : MonoBehaviour
{
    
    public Canvas myCanvas;
    public GameObject startIcon;
    private int id = 0;
    private Vector3 startPos;
    private int padding = 62;
    public int x = 8;
    public int y = 9;

    void Start()
    {
        Vector2 size = startIcon.GetComponent<RectTransform>().sizeDelta;

        // Spacing is the icon width minus 14, both scaled by the canvas: width 76 at scale 1 gives
        // 62.
        padding = (int)(size.x * myCanvas.scaleFactor - 14 * myCanvas.scaleFactor);
        // Shifts the start left by half the grid width: with x 8 and padding 62, that is 3.5 × 62
        // = 217 units.
        startPos = startIcon.transform.position - Vector3.right * padding * ((x - 1) / 2f); 

        for (int i = 0; i < y; i++)
        {
            for (int j = 0; j < x; j++)
            {
                GameObject spawn = Instantiate(startIcon);
                spawn.transform.SetParent(startIcon.transform.parent, false);
                // id counts across each row, so row i, column j is power-up i*x + j.
                spawn.name = "icon_" + GeneralManager.Instance.getPowerupName(id);
                Image myIcon = spawn.GetComponent<Image>();
                myIcon.sprite = GeneralManager.Instance.getPowerupIcon(id);
                spawn.transform.position = startPos + Vector3.right * padding * j - Vector3.up * padding * i;
                if (myIcon != null)
                {
                    // Slots with no sprite become fully transparent and skip the click setup
                    // below.
                    if (myIcon.sprite == null)
                    {
                        myIcon.color = Color.clear;
                    }
                    else
                    {
                        if (GeneralManager.Instance.isPowerupUnlocked(GeneralManager.Instance.getPowerupName(id)))
                        {
                            myIcon.color = Color.white;
                        }
                        else
                        {
                            // Locked power-ups are dimmed to 40% alpha. Those about to unlock also
                            // get an AnimImageAlpha, unless the power-ups purchase is owned.
                            myIcon.color = new Color (1,1,1,0.4f);
                            if (!GeneralManager.Instance.isPowerupsIAPPurchased() && GeneralManager.Instance.isPowerupAboutToUnlock(id))
                            {
                                myIcon.gameObject.AddComponent<AnimImageAlpha>();
                            }
                        }
						myIcon.raycastTarget = true;
						myIcon.gameObject.GetComponent<PowerupMenuButton> ().SetID (id);
                    }
                }

                id++;
            }
        }
        startIcon.SetActive(false);
    }

}
