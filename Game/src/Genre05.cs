/*
 * Repeatedly shows two objects, each with a randomly drawn animator controller, swings them in a
 * rocking motion and then hides them briefly. Each cycle draws one of four controllers per object,
 * resets the objects' scale and rotation, and eases them toward opposite tilts while they grow
 * toward scale 2. It then reverses the tilts while easing back toward scale 1. Every 50-step phase
 * lasts at least 1.5 s, so a cycle including the half-second gap takes about 3.5 s or more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Genre05 : MonoBehaviour
{
    public GameObject Mainobject01;
    public GameObject Mainobject02;

    public Animator main01;
    public Animator main02;

    /// <summary>
    /// Rebuilt on each enable from g0501 to g0504; the draws below index 0 to 3, so it must hold
    /// these four entries.
    /// </summary>
    public List<Animator> mainlist;

    public Animator g0501;
    public Animator g0502;
    public Animator g0503;
    public Animator g0504;

    

    Quaternion right;
    Quaternion left;

    private Vector3 newscale;
    Vector3 startpoint;

    private void OnEnable()
    {
        StopCoroutine(Genre05start());

        mainlist = new List<Animator>();
        mainlist.Add(g0501);
        mainlist.Add(g0502);
        mainlist.Add(g0503);
        mainlist.Add(g0504);

        StartCoroutine(Genre05start());
    }



    IEnumerator Genre05start()
    {
        right = Quaternion.Euler(0, 0, -30);
        left = Quaternion.Euler(0, 0, 20);
        newscale = new Vector3(2, 2, 0);
        startpoint = transform.localPosition;
    
        while (true)
        {
            Mainobject01.SetActive(true);
            Mainobject02.SetActive(true);
            // The integer draws return 0 to 3, and each object draws on its own, so both may show
            // the same controller.
            int whoshow1 = Random.Range(0, 4);
            int whoshow2 = Random.Range(0, 4);

            main01.runtimeAnimatorController = mainlist[whoshow1].runtimeAnimatorController;
            main02.runtimeAnimatorController = mainlist[whoshow2].runtimeAnimatorController;


            main01.SetFloat("Speed", 1.0f);
            main02.SetFloat("Speed", 1.0f);

            Mainobject01.SetActive(false);
            Mainobject02.SetActive(false);

            if (whoshow1 < 4)
            {
                Mainobject01.SetActive(true);
                // Mainobject01 restarts from half size and Mainobject02 from full size, both
                // upright, so each cycle animates from a known pose rather than from where the
                // last one ended.
                Mainobject01.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
                Mainobject01.transform.rotation = Quaternion.identity;
            }

            if (whoshow2 < 4)
            {
                Mainobject02.SetActive(true);
                Mainobject02.transform.localScale = new Vector3(1, 1, 1);
                Mainobject02.transform.rotation = Quaternion.identity;
            }


            for (float i = 0; i < 50; i++)
            {
                if (whoshow1 < 4)
                {
                    // Rotation closes 0.8 × deltaTime of the gap to its tilt, and scale closes 0.5
                    // × deltaTime of the gap to 2. The pose eases toward the targets without
                    // reaching them, and the two objects lean in opposite directions.
                    Mainobject01.transform.rotation = Quaternion.Lerp(Mainobject01.transform.rotation, right, 0.8f * Time.deltaTime);
                    Mainobject01.transform.localScale = Vector3.Lerp(Mainobject01.transform.localScale, newscale, 0.5f * Time.deltaTime);
                }

                if (whoshow2 < 4)
                {
                    Mainobject02.transform.rotation = Quaternion.Lerp(Mainobject02.transform.rotation, left, 0.8f * Time.deltaTime);
                    Mainobject02.transform.localScale = Vector3.Lerp(Mainobject02.transform.localScale, newscale, 0.5f * Time.deltaTime);
                }

                yield return new WaitForSeconds(0.03f);
            }
            for (float i = 0; i < 50; i++)
            {
                if (whoshow1 < 4)
                {


                    // The second phase swaps each object's tilt target and eases its scale back
                    // toward 1, which completes the rock.
                    Mainobject01.transform.rotation = Quaternion.Lerp(Mainobject01.transform.rotation, left, 0.8f * Time.deltaTime);
                    Mainobject01.transform.localScale = Vector3.Lerp(Mainobject01.transform.localScale, new Vector3(1, 1, 1), 0.5f * Time.deltaTime);
                }

                if (whoshow2 < 4)
                {
                    Mainobject02.transform.rotation = Quaternion.Lerp(Mainobject02.transform.rotation, right, 0.8f * Time.deltaTime);
                    Mainobject02.transform.localScale = Vector3.Lerp(Mainobject02.transform.localScale,  new Vector3(1, 1, 1), 0.5f * Time.deltaTime);
                }

                yield return new WaitForSeconds(0.03f);
            }

            // Both objects stay hidden for half a second before the next draw shows them again.
            Mainobject01.SetActive(false);
            Mainobject02.SetActive(false);
            yield return new WaitForSeconds(0.5f);
        }

    }




}
