/*
 * On every enable, raises its object from the local origin by ten 0.1 steps about 0.03 s apart,
 * then snaps it back and deactivates it, so the next enable replays the effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Upup : MonoBehaviour
{
    private void OnEnable()
    {
        StartCoroutine(Moving2());
    }

    IEnumerator Moving2()
    {
        transform.localPosition = new Vector3(0, 0, 1);
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.03f);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.1f, 1);
        }
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(false);
    }
}
