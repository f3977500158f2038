/*
 * Deactivates its own object one second after each time it is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Close1 : MonoBehaviour
{
    private void OnEnable()
    {
        StartCoroutine(Closing());
    }

    IEnumerator Closing()
    {
        yield return new WaitForSeconds(1);
        gameObject.SetActive(false);
    }

}
