/*
 * Runs a looping show on five animators while this object patrols side to side. Each enable builds
 * a twelve-entry pool from the g04 animators and starts two coroutines that run together. One
 * copies randomly drawn controllers onto main01 to main05 every 8 seconds. The other swings the
 * object between points 2 units either side of its position and flips its facing at each turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Genre04 : MonoBehaviour
{
    public Animator main01;
    public Animator main02;
    public Animator main03;
    public Animator main04;
    public Animator main05;

    /// <summary>
    /// Rebuilt on every enable in the order g0401 to g0412, so index j holds g04(j+1); the draws
    /// below index 0 to 11, so it needs at least twelve entries.
    /// </summary>
    public List<Animator> mainlist;

    public Animator g0401;
    public Animator g0402;
    public Animator g0403;
    public Animator g0404;
    public Animator g0405;
    public Animator g0406;
    public Animator g0407;
    public Animator g0408;
    public Animator g0409;
    public Animator g0410;
    public Animator g0411;
    public Animator g0412;

    Quaternion left;
    Quaternion right;
    Vector3 vright;
    Vector3 vleft;

    private void OnEnable()
    {
        StopCoroutine(Genre04start());
        StopCoroutine(Moving());
        mainlist = new List<Animator>();
        mainlist.Add(g0401);
        mainlist.Add(g0402);
        mainlist.Add(g0403);
        mainlist.Add(g0404);
        mainlist.Add(g0405);
        mainlist.Add(g0406);
        mainlist.Add(g0407);
        mainlist.Add(g0408);
        mainlist.Add(g0409);
        mainlist.Add(g0410);
        mainlist.Add(g0411);
        mainlist.Add(g0412);

        StartCoroutine(Genre04start());
        StartCoroutine(Moving());
    }

    IEnumerator Genre04start()
    {



        while (true)
        {
            // Two independent draws from 0 to 11: main01 and main03 share the first, and main02,
            // main04 and main05 share the second. The two groups may land on the same controller.
            int j = Random.Range(0, 12);
            int j2 = Random.Range(0, 12);

            main01.runtimeAnimatorController = mainlist[j].runtimeAnimatorController;
            main02.runtimeAnimatorController = mainlist[j2].runtimeAnimatorController;
            main03.runtimeAnimatorController = mainlist[j].runtimeAnimatorController;
            main04.runtimeAnimatorController = mainlist[j2].runtimeAnimatorController;
            main05.runtimeAnimatorController = mainlist[j2].runtimeAnimatorController;


            // Speed is set again after every controller swap, so each 8-second cycle plays at rate
            // 1.
            main01.SetFloat("Speed", 1.0f);
            main02.SetFloat("Speed", 1.0f);
            main03.SetFloat("Speed", 1.0f);
            main04.SetFloat("Speed", 1.0f);
            main05.SetFloat("Speed", 1.0f);


            yield return new WaitForSeconds(8.0f);

        }

    }





    IEnumerator Moving()
    {
        left = Quaternion.Euler(0, 0, 0);
        right = Quaternion.Euler(0, -180, 0);

        // Targets are fixed once when the coroutine starts, so they centre on the position the
        // object held when it was last enabled.
        vright = new Vector3(transform.localPosition.x + 2, transform.localPosition.y, 0);
        vleft = new Vector3(transform.localPosition.x - 2, transform.localPosition.y, 0);

        while (true)
        {
            yield return new WaitForSeconds(0.02f);
            for (float i = 0; i < 30; i++)
            {
                transform.rotation = left;
                // Each step closes 0.5 × deltaTime of the remaining gap. At a 0.02 s frame that is
                // 1%, so the 30 steps cover roughly a quarter of the distance before the object
                // turns back.
                transform.localPosition = Vector3.Lerp(transform.localPosition, vright, 0.5f * Time.deltaTime);
                yield return new WaitForSeconds(0.05f);

            }
            for (float i = 0; i < 30; i++)
            {
                transform.rotation = right;
                transform.localPosition = Vector3.Lerp(transform.localPosition, vleft, 0.5f * Time.deltaTime);
                yield return new WaitForSeconds(0.05f);

            }

        }


    }



}
