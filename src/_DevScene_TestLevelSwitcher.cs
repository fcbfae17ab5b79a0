/*
 * Keeps one of testLevels active and cycles through them. actualLevel counts from 1, so a
 * StartLevel of 0 is treated as 1. SwitchTestLevel wraps from the last level to the first, so with
 * 3 levels the order is 1, 2, 3, 1.
 */
using UnityEngine;

public class _DevScene_TestLevelSwitcher : MonoBehaviour {

    public GameObject[] testLevels;

    public int StartLevel = 0;
    private int actualLevel;

	// Use this for initialization
	void Start () {
        if (StartLevel != 0)
        {
            actualLevel = StartLevel;
        }
        else
        {
            StartLevel = 1;
            actualLevel = StartLevel;
        }

        foreach (GameObject level in testLevels)
        {
            level.SetActive(false);
        }

        testLevels[actualLevel - 1].SetActive(true);
	}

    public void SwitchTestLevel()
    {
        actualLevel++;
        
        if (actualLevel > testLevels.Length)
        {
            actualLevel = 1;
        }

        foreach (GameObject level in testLevels)
        {
            level.SetActive(false);
        }

        testLevels[actualLevel - 1].SetActive(true);
    }
}
