/*
 * Repeatedly pops up Main01 with a randomly chosen animator controller at a random spot and tilt,
 * then grows it. Each cycle picks one of eight controllers, places the object, resets it to half
 * size and eases it toward scale 1.8 over 50 steps. The next cycle starts immediately with no
 * pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Genre08 : MonoBehaviour
{
    public GameObject Main01;
    public Animator main01;


    public List<Animator> mainlist;

    public Animator g0801;
    public Animator g0802;
    public Animator g0805;
    public Animator g0806;
    public Animator g0807;
    public Animator g0808;
    public Animator g0809;
    public Animator g0810;

    private Quaternion randomq;
    private float randomx;
    private float randomy;

    private void OnEnable()
    {
        StopCoroutine(Genre08start());


        mainlist = new List<Animator>();

        mainlist.Add(g0801);
        mainlist.Add(g0802);
        mainlist.Add(g0805);
        mainlist.Add(g0806);
        mainlist.Add(g0807);
        mainlist.Add(g0808);
        mainlist.Add(g0809);
        mainlist.Add(g0810);

        StartCoroutine(Genre08start());

    }

    IEnumerator Genre08start()
    {
        while (true)
        {
            // The draw gives 0 to 7, one value per list entry.
            int j = Random.Range(0, 8);

            main01.runtimeAnimatorController = mainlist[j].runtimeAnimatorController;

            // The tilt is drawn between -30 and 30 degrees. The position falls inside a small
            // strip, with x from -1.5 to 0 and y from -0.9 to -0.7, at z 1.
            randomq = Quaternion.Euler(0, 0, Random.Range(-30f, 30f));
            randomx = Random.Range(-1.5f, 0);
            randomy = Random.Range(-0.9f, -0.7f);

            Main01.transform.localPosition = new Vector3(randomx, randomy, 1f);
            Main01.transform.rotation = randomq;
            Main01.transform.localScale = new Vector3(0.5f, 0.5f, 1f);

            for (float i = 0; i < 50; i++)
            {
                // Each step closes 3 × deltaTime of the gap to 1.8. At a 0.02 s frame that is 6%,
                // so after 50 steps the scale has gone from 0.5 to about 1.74 before the next
                // cycle resets it.
                Main01.transform.localScale = Vector3.Lerp(Main01.transform.localScale, new Vector3(1.8f, 1.8f, 1), 3f * Time.deltaTime);
                yield return new WaitForSeconds(0.03f);
            }
        }
    }
}
