/*
 * Every 5 seconds hides all three objects and reactivates one chosen at random, so only one of
 * Main01, Main02 and Main03 is visible at a time. The cycle restarts on each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Genre07 : MonoBehaviour
{
    public GameObject Main01;
    public GameObject Main02;
    public GameObject Main03;

    private void OnEnable()
    {
        StopCoroutine(Genre07start());

        StartCoroutine(Genre07start());
    }

    IEnumerator Genre07start()
    {
        while (true)
        {
            Main01.SetActive(false);
            Main02.SetActive(false);
            Main03.SetActive(false);

            // The integer draw gives 0, 1 or 2, one value per object.
            int j = Random.Range(0, 3);
            if(j == 0)
            {
                Main01.SetActive(true);
            }
            else if(j == 1)
            {
                Main02.SetActive(true);
            }
            else if(j == 2)
            {
                Main03.SetActive(true);
            }

            yield return new WaitForSeconds(5f);
        }
    }
}
