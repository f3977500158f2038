/*
 * Rotates the wheel each frame for spintime seconds, then, in the same coroutine, filters the
 * whole film table by star rating, hands one random code and the current week to the floor
 * controller, opens the result popup and hides the wheel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The film wheel: turns for a moment, then adds a random film whose stars are at most
/// MovieUnlock.temppicklevel to the stock and opens the result popup.
/// </summary>
public class SpinWheel : MonoBehaviour
{
    public GameObject FloorInfo;
    public GameObject Timer;
    public GameObject SpinResult;
    public float spintime = 2f;

    public void StartSpin()
    {
        // The object is activated first because Unity cannot start a coroutine on an inactive
        // object.
        gameObject.SetActive(true);
        StartCoroutine(Spin());
    }

    IEnumerator Spin()
    {
        float turned = 0f;
        while (turned < spintime)
        {
            turned += Time.deltaTime;
            transform.Rotate(new Vector3(0, 0, -720f * Time.deltaTime));
            yield return null;
        }

        FloorController floorcontroller = FloorInfo.GetComponent<FloorController>();
        FloorInfo floorinfo = FloorInfo.GetComponent<FloorInfo>();
        MovieUnlock movieunlock = SpinResult.GetComponent<MovieUnlock>();
        List<int> codes = new List<int>();
        foreach (KeyValuePair<int, Fdata> kvp in floorcontroller.totalmovie)
        {
            if (MovieUnlock.Stars(kvp.Value.power1) <= movieunlock.temppicklevel)
            {
                codes.Add(kvp.Key);
            }
        }
        // Random.Range with int bounds excludes the maximum, so every index of codes can be drawn.
        floorcontroller.PreMovieSet(codes[Random.Range(0, codes.Count)], Timer.GetComponent<Timer>().week);
        SpinResult.SetActive(true);
        movieunlock.Showresult(floorinfo.moviecount, 1);
        gameObject.SetActive(false);
    }
}
