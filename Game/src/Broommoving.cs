/*
 * Plays a sweeping animation each time the object is enabled, then deactivates it. The object
 * rocks between -20 and +20 degrees around z while it eases half a unit left and then right at a
 * fixed local y of -0.4. It does this for eight cycles. Re-enabling starts the coroutine again
 * from scratch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Broommoving : MonoBehaviour
{
    Quaternion left;
    Quaternion right;
    Vector3 vright;
    Vector3 vleft;
    Vector3 startpoint;

    private void OnEnable()
    {
        StartCoroutine(Moving());
    }

    IEnumerator Moving()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.01f);


            left = Quaternion.Euler(0, 0, 20);
            right = Quaternion.Euler(0, 0, -20);
            // The targets are taken from the x position at the start of the run, so the sweep
            // stays centred on where the object stood then.
            vright = new Vector3(transform.localPosition.x + 0.5f, -0.4f, 0);
            vleft = new Vector3(transform.localPosition.x - 0.5f, -0.4f, 0);
            startpoint = transform.localPosition;

            // One cycle is four 15-step phases with 0.03 s waits, about 1.8 s, so eight cycles
            // take roughly 14.4 s or more.
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 15; j++)
                {
                    // Each Lerp covers a fraction of the remaining gap that depends on frame time:
                    // with deltaTime 0.02, rotation closes 30% of the gap per step and position
                    // closes 10%.
                    transform.rotation = Quaternion.Lerp(transform.rotation, right, 15 * Time.deltaTime);
                    transform.localPosition = Vector3.Lerp(transform.localPosition, vleft, 5 * Time.deltaTime);
                    yield return new WaitForSeconds(0.03f);
                }
                for (int j = 0; j < 15; j++)
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation, left, 15 * Time.deltaTime);
                    yield return new WaitForSeconds(0.03f);
                }
                for (int j = 0; j < 15; j++)
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation, right, 15 * Time.deltaTime);
                    transform.localPosition = Vector3.Lerp(transform.localPosition, vright, 5 * Time.deltaTime);
                    yield return new WaitForSeconds(0.03f);
                }
                for (int j = 0; j < 15; j++)
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation, left, 15 * Time.deltaTime);
                    yield return new WaitForSeconds(0.03f);
                }
            }
            StopCoroutine(Moving());
            // Deactivating the object stops its coroutines, so the outer loop does not repeat
            // until OnEnable runs again.
            gameObject.SetActive(false);
        }
    }

}
