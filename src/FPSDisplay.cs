/*
 * Shows a smoothed FPS label at top-left: Update moves a running frame time 10% toward each
 * unscaled frame time, and OnGUI draws its reciprocal.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;
    GUIStyle style;
    Rect rect;
    string textFPS;
    Color color;
    void Awake()
    {
        this.style = new GUIStyle();
        this.color = new Color(1f, 1f, 1f, 1f);
        
    }
    void Update()
    {
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
      

        int w = Screen.width, h = Screen.height;
        this.rect = new Rect(0, 0, w, h * 2 / 200);

        this.style.alignment = TextAnchor.UpperLeft;
        // Integer math: on a 1080-pixel screen the rect is 1080*2/200 = 10 pixels tall and the
        // font size 40.
        this.style.fontSize = h * 2 / 200 * 4;
        this.style.normal.textColor = this.color;

        float fps = 1.0f / deltaTime;
        this.textFPS = string.Format("{0:0.} fps", fps);
        GUI.Label(this.rect, this.textFPS, this.style);

    }
}
