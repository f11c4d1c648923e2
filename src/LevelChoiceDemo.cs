/*
 * Draws an immediate-mode menu with a day/night toggle and six level buttons, with layout scaled
 * by screen width relative to 1024 pixels. Choosing a level stores a value in LevelManager, names
 * the target scene for LoadingScreen and loads the loading scene.
 */
using UnityEngine;

public class LevelChoiceDemo : MonoBehaviour
{
    float xFactor;
    float height;
    private Rect[] rect = new Rect[6];

    // Use this for initialization
    void Start()
    {
        // On a 2048-pixel-wide screen xFactor is 2, so each button is 200 pixels square.
        xFactor = Screen.width / 1024f;
        height = 10 * xFactor;
        // Buttons stack downward in one column, starting 10*xFactor from the top, with each one
        // placed 100*xFactor below the last.
        for (int i = 0; i < 6; i++)
        {
            rect[i] = new Rect(100 * xFactor, height, 100 * xFactor, 100 * xFactor);
            height = height + 100 * xFactor;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        // The label shows the current state, and each click switches between DAY and NIGHT.
        if (GUI.Button(new Rect(500 * xFactor, 100 * xFactor, 100 * xFactor, 100 * xFactor), DayNight.DayNightState.ToString()))
        {
            if (DayNight.DayNightState == DayNight.STATE.DAY)
            {
                DayNight.DayNightState = DayNight.STATE.NIGHT;
            }
            else
            {
                DayNight.DayNightState = DayNight.STATE.DAY;
            }
        }

        for (int i = 0; i < 6; i++)
        {
            if (GUI.Button(rect[i], "Level " + i))
            {
                // Buttons 0 to 5 map to 1.1, 1.2, 1.3, 2.1, 2.2 and 3.0. Both static fields are
                // set before LoadLevel is called.
                float level = 0;
                if (i == 0)
                {
                    level = 1.1f;
                }
                else if (i == 1)
                {
                    level = 1.2f;
                }
                else if (i == 2)
                {
                    level = 1.3f;
                }
                else if (i == 3)
                {
                    level = 2.1f;
                }
                else if (i == 4)
                {
                    level = 2.2f;
                }
                else if (i == 5)
                {
                    level = 3.0f;
                }
                LevelManager.level = level;
                LoadingScreen.SceneName = "RevivePart2";
                Application.LoadLevel("LoadingScene");
            }

        }

    }





}
