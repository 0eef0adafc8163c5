/*
 * Shows the world at the chosen index and hides all the others (an index out of range hides every
 * one); Instance holds the last script to run Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldManager : MonoBehaviour
{
    public static WorldManager Instance;
    public static int selectedBackgroundNumber;
    public List<GameObject> worlds = new List<GameObject>();
    public List<Color> uiButtonColorsToWorlds = new List<Color>();

    void Awake()
    {
        Instance = this;
    }

    public void ChangeBackground(int backgroundNumber)
    {
        for (int i = 0; i < worlds.Count; i++)
        {
            worlds[i].SetActive(i == backgroundNumber);
        }
    }
}
