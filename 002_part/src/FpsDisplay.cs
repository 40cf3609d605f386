/*
 * Draws a red frames-per-second reading centred near the top of the screen through immediate-mode
 * GUI, refreshing it from the last frame's duration every 0.05 seconds of game time.
 */
using UnityEngine;

public class FpsDisplay : MonoBehaviour
{
    private float interval = 0.05f;
    private float nextTime = 0.05f;
    public string FpsText = "";
    void Start()
    {
    }
    void Update()
    {
    }

    void OnGUI()
    {
        GUIStyle gui = GUI.skin.label;
        // Mean screen side times 0.03: 1920x1080 gives 3000/2 = 1500, then 45.
        gui.fontSize = (int)((Screen.height + Screen.width) / 2 * 0.03f);
        gui.alignment = TextAnchor.UpperCenter;
        gui.normal.textColor = Color.red;
        Color myColor = GUI.color;
        myColor.a = 0.9f;
        GUI.color = myColor;
        float Breite = Screen.width * 0.5f;
        GUI.Button(new Rect(((Screen.width / 2) - (Breite / 2)), (Screen.height * 0.2f), Breite, (Screen.height * 0.1f)), FpsText, gui);
        // Restores the shared label skin's colour.
        gui.normal.textColor = Color.white;
        if (Time.time >= nextTime)
        {
            FpsText = (1 / Time.deltaTime).ToString();
            nextTime += interval;
        }
    }
    void Main()
    {
    }
}
