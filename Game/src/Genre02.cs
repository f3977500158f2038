/*
 * Every three seconds, gives main01 and main02 the controllers of two randomly picked animators
 * from a list of five. Each animator independently sets AttackA, sets AttackB, or leaves both
 * false. All attack flags go back to false after half a second, and the loop waits the remaining
 * 2.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Genre02 : MonoBehaviour
{
    public Animator main01;
    public Animator main02;
    public Animator g0201;
    public Animator g0202;
    public Animator g0203;
    public Animator g0204;
    public Animator g0205;
    public List<Animator> mainlist;


    private void OnEnable()
    {

        StopCoroutine(Genre02start());

        mainlist = new List<Animator> { g0201, g0202, g0203, g0204, g0205 };
        StartCoroutine(Genre02start());

    }


    IEnumerator Genre02start()
    {
        while (true)
        {

            // The integer Random.Range excludes its upper bound, so the picks are 0 to 4 for the
            // five entries and 0 to 2 for the three attack choices.
            int a = Random.Range(0, 5);
            int b = Random.Range(0, 5);
            int rand1 = Random.Range(0, 3);
            int rand2 = Random.Range(0, 3);

            main01.runtimeAnimatorController = mainlist[a].runtimeAnimatorController;
            main02.runtimeAnimatorController = mainlist[b].runtimeAnimatorController;

            // Only one flag is set to true, because both were cleared at the end of the previous
            // loop and start out false.
            if (rand1 == 0)
            {
                main01.SetBool("AttackA", true);
            }
            else if (rand1 == 1)
            {
                main01.SetBool("AttackB", true);
            }
            else if (rand1 == 2)
            {
                main01.SetBool("AttackA", false);
                main01.SetBool("AttackB", false);
            }

            if (rand2 == 0)
            {
                main02.SetBool("AttackA", true);
                
            }
            else if (rand2 == 1)
            {
                main02.SetBool("AttackB", true);
                
            }
            else if (rand2 == 2)
            {
                main02.SetBool("AttackA", false);
                main02.SetBool("AttackB", false);
            }


            yield return new WaitForSeconds(0.5f);

            // Clearing every flag here keeps each attack to a half-second pulse before the next
            // pick.
            main01.SetBool("AttackA", false);
            main01.SetBool("AttackB", false);
            main02.SetBool("AttackA", false);
            main02.SetBool("AttackB", false);

            yield return new WaitForSeconds(2.5f);
        }

    }
}
