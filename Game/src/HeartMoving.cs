/*
 * Gives the object a continuous idle wobble from three coroutines started together on enable. One
 * eases the rotation between 20° either way about z. Another bobs the object toward points 30
 * units above and below its position, and the third pulses the scale every half second. Each
 * coroutine writes a different transform property, so they run side by side without overwriting
 * one another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeartMoving : MonoBehaviour
{
    private Quaternion left;
    private Quaternion right;
    private Vector3 vup;
    private Vector3 vdown;
    private Vector3 startpoint;
    private Vector3 sscale;
    private Vector3 bscale;

    private void OnEnable()
    {
        StartCoroutine(Moving());
        StartCoroutine(Moving2());
        StartCoroutine(Moving3());
    }

    IEnumerator Moving()
    {
        left = Quaternion.Euler(0, 0, 20);
        right = Quaternion.Euler(0, 0, -20);
        startpoint = transform.localPosition;
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            for (float i = 0; i < 70; i++)
            {
                // Each step closes 3 × deltaTime of the angular gap, so the 70 steps of at least
                // 0.05 s ease most of the way toward ±20° before reversing.
                transform.rotation = Quaternion.Lerp(transform.rotation, right, 3 * Time.deltaTime);
                yield return new WaitForSeconds(0.05f);
            }
            for (float i = 0; i < 70; i++)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, left, 3 * Time.deltaTime);
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    IEnumerator Moving2()
    {
        // The bob targets and the base scale are read from the transform each time the coroutines
        // start. They therefore centre on whatever pose the object has when enabled.
        vup = new Vector3(transform.localPosition.x, transform.localPosition.y + 30, 1);
        vdown = new Vector3(transform.localPosition.x, transform.localPosition.y - 30, 1);
        startpoint = transform.localPosition;
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            for (float i = 0; i < 50; i++)
            {
                // With a factor of plain deltaTime, a 0.02 s frame closes 2% of the gap per step,
                // so 50 steps cover about 64% of it.
                transform.localPosition = Vector3.Lerp(transform.localPosition, vdown, Time.deltaTime);
                yield return new WaitForSeconds(0.05f);
            }
            for (float i = 0; i < 50; i++)
            {
                transform.localPosition = Vector3.Lerp(transform.localPosition, vup, Time.deltaTime);
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    IEnumerator Moving3()
    {
        // The pulse adds 0.02 to x and y, and both scales set z to 1 whatever the original value
        // was.
        sscale = new Vector3(transform.localScale.x + 0.02f, transform.localScale.y + 0.02f, 1);
        bscale = new Vector3(transform.localScale.x, transform.localScale.y, 1);

        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            transform.localScale = sscale;

            yield return new WaitForSeconds(0.5f);
            transform.localScale = bscale;

            yield return new WaitForSeconds(0.5f);
        }
    }
}
