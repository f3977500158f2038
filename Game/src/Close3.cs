/*
 * Deactivates its own object five seconds after each time it is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Close3 : MonoBehaviour
{
    private void OnEnable()
    {
        StartCoroutine(Closing());
    }

    IEnumerator Closing()
    {
        yield return new WaitForSeconds(5);
        gameObject.SetActive(false);
    }

}
