/*
 * Shows a smoothed frames-per-second label at the bottom centre of the screen.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;
    int leveys = 60;
    int korkeus = 40;

    void Update()
    {
        // Moves 10% toward each frame's time: 0.02 and a 0.03 s frame give 0.021, shown as 48 FPS.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;
        
        GUIStyle style = new GUIStyle();
        
        Rect rect = new Rect(w/2 - leveys/2, h - korkeus, leveys, korkeus);
        style.alignment = TextAnchor.UpperCenter;
        // Integer maths, so a 1080 pixel high screen gives size 21.
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(0.1f, 0.0f, 0.5f, 1.0f);
        float fps = 1.0f / deltaTime;
        float myFPS = Mathf.Round(fps);
        string text = myFPS + " FPS";
        GUI.Label(rect, text, style);
    }
}
