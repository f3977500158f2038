/*
 * Every three seconds, copies the animator controllers of two randomly chosen animators from a
 * list of 24 onto main01 and main02. Both can receive the same one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Genre01 : MonoBehaviour
{
    public Animator main01;
    public Animator main02;
    public Animator g0101;
    public Animator g0102;
    public Animator g0103;
    public Animator g0104;
    public Animator g0105;
    public Animator g0106;
    public Animator g0107;
    public Animator g0108;
    public Animator g0109;
    public Animator g0110;
    public Animator g0111;
    public Animator g0112;
    public Animator g0113;
    public Animator g0114;
    public Animator g0115;
    public Animator g0116;
    public Animator g0117;
    public Animator g0118;
    public Animator g0119;
    public Animator g0120;
    public Animator g0121;
    public Animator g0122;
    public Animator g0123;
    public Animator g0124;

    public List<Animator> mainlist;



    private void OnEnable()
    {

        StopCoroutine(Genre01start());

        // The list is rebuilt on every enable; its 24 entries match the 0 to 23 range that the
        // integer Random.Range gives with an exclusive upper bound.
        mainlist = new List<Animator> { g0101, g0102, g0103, g0104, g0105, g0106, g0107, g0108, g0109, g0110, g0111, g0112, g0113, g0114, g0115, g0116, g0117, g0118, g0119, g0120, g0121, g0122, g0123, g0124 };
        // Deactivating the object stops the running loop, and the next enable starts a new one.
        StartCoroutine(Genre01start());

    }


    IEnumerator Genre01start()
    {
        while (true)
        {

            int a = Random.Range(0, 24);
            int b = Random.Range(0, 24);

            main01.runtimeAnimatorController = mainlist[a].runtimeAnimatorController;
            main02.runtimeAnimatorController = mainlist[b].runtimeAnimatorController;
            

            yield return new WaitForSeconds(3f);
        }

    }
}
