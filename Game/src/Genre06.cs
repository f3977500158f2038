/*
 * Swaps a single animator's controller every 8 seconds while this object paces left and right
 * around a fixed origin. Each enable rebuilds a sixteen-entry pool and starts both coroutines. The
 * patrol snaps to the origin recorded in Awake and then alternates 40-step legs toward points 3
 * units either side. Each leg turns the object to face its direction of travel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Genre06 : MonoBehaviour
{
    public Animator main01;


    public List<Animator> mainlist;

    public Animator g0601;
    public Animator g0602;
    public Animator g0603;
    public Animator g0604;
    public Animator g0605;
    public Animator g0606;
    public Animator g0607;
    public Animator g0608;
    public Animator g0609;
    public Animator g0610;
    public Animator g0611;
    public Animator g06112;
    public Animator g06113;
    public Animator g06114;
    public Animator g06115;
    public Animator g0616;

    Quaternion left;
    Quaternion right;
    Vector3 vright;
    Vector3 vleft;

    /// <summary>
    /// Set once in Awake, so every restart of Moving snaps back to the same origin instead of
    /// drifting from wherever the last patrol stopped.
    /// </summary>
    public Vector3 startpoint;


    void Awake()
    {
        startpoint = transform.localPosition;

    }

    private void OnEnable()
    {
        StopCoroutine(Genre06start());
        StopCoroutine(Moving());

        mainlist = new List<Animator>();
        mainlist.Add(g0601);
        mainlist.Add(g0602);
        mainlist.Add(g0603);
        mainlist.Add(g0604);
        mainlist.Add(g0605);
        mainlist.Add(g0606);
        mainlist.Add(g0607);
        mainlist.Add(g0608);
        mainlist.Add(g0609);
        mainlist.Add(g0610);
        mainlist.Add(g0611);
        mainlist.Add(g06112);
        mainlist.Add(g06113);
        mainlist.Add(g06114);
        mainlist.Add(g06115);
        mainlist.Add(g0616);


        StartCoroutine(Genre06start());
        StartCoroutine(Moving());
    }

    IEnumerator Genre06start()
    {



        while (true)
        {
            // Any of the sixteen list entries (0 to 15) can be drawn.
            int j = Random.Range(0, 16);
            main01.runtimeAnimatorController = mainlist[j].runtimeAnimatorController;

            main01.SetFloat("Speed", 1.0f);


            yield return new WaitForSeconds(8.0f);

        }

    }





    IEnumerator Moving()
    {
        left = Quaternion.Euler(0, 0, 0);
        right = Quaternion.Euler(0, -180, 0);

        // The -3 target is paired with the 180° yaw and the +3 target with no rotation. Both
        // targets take y from the current position, and z is pinned to 1.
        vright = new Vector3(startpoint.x - 3.0f, transform.localPosition.y, 1);
        vleft = new Vector3(startpoint.x + 3.0f, transform.localPosition.y, 1);
        transform.localPosition = startpoint;
        while (true)
        {
            yield return new WaitForSeconds(0.02f);
            // Each leg lasts at least 2 s. At a 0.02 s frame each step closes 1% of the gap, so a
            // leg covers about a third of the remaining distance.
            for (float i = 0; i < 40; i++)
            {
                transform.rotation = right;
                transform.localPosition = Vector3.Lerp(transform.localPosition, vright, 0.5f * Time.deltaTime);
                yield return new WaitForSeconds(0.05f);

            }
            for (float i = 0; i < 40; i++)
            {
                transform.rotation = left;
                transform.localPosition = Vector3.Lerp(transform.localPosition, vleft, 0.5f * Time.deltaTime);
                yield return new WaitForSeconds(0.05f);

            }

        }


    }


}
