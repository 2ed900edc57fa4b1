/*
 * Caps the frame rate at 90 and shows a frame-rate reading on screen. A coroutine refreshes the
 * text every 0.2 seconds, and OnGUI draws it at a fixed rectangle.
 */
using System.Collections;
using UnityEngine;

public class Frame_Rate : MonoBehaviour
{

    [Header("OnGUI for frame rate---")]
    public Color textColor = Color.white;

    public int guiFontSize = 50;

    private float count;

    private string label = string.Empty;
    private GUIStyle style = new GUIStyle();
    void Awake()
    {
        Application.targetFrameRate = 90;
    }
    IEnumerator Start()
    {
        while (true)
        {
            // The reading comes from a single frame. A deltaTime of 0.0125 shows "80.00".
            count = 1 / Time.deltaTime;
            label = string.Format("{0:N2}", count);
            yield return new WaitForSeconds(0.2f);
        }
    }

    private void OnGUI()
    {
        style.fontSize = guiFontSize;
        style.normal.textColor = textColor;
        GUI.Label(new Rect(300, 200, 500f, 300f), label, style);
    }
}
