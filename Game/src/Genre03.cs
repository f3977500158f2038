/*
 * Every three seconds, four display animators each take the controller of a randomly picked source
 * animator and get one attack flag raised for half a second. OnEnable builds the source list and
 * starts the loop; each pass swaps controllers first, then sets the flags, waits, clears every
 * flag and waits again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Four displays cycle like Genre02, but each one always plays AttackA or AttackB.
/// </summary>
public class Genre03 : MonoBehaviour
{
    /// <summary>
    /// main01 to main04 are the displays that animate; the g03 animators serve only as sources of
    /// controllers.
    /// </summary>
    public Animator main01;
    public Animator main02;
    public Animator main03;
    public Animator main04;
    public Animator g0301;
    public Animator g0302;
    public Animator g0303;
    public Animator g0304;
    public Animator g0305;
    public Animator g0306;
    public Animator g0307;
    public Animator g0308;
    public Animator g0309;
    public Animator g0310;
    public Animator g0311;
    public Animator g03012;
    
    /// <summary>
    /// Filled in OnEnable, so any contents set beforehand are replaced each time the component is
    /// enabled.
    /// </summary>
    public List<Animator> mainlist;


    private void OnEnable()
    {

        StopCoroutine(Genre03start());

        // The list holds 12 animators.
        mainlist = new List<Animator> { g0301, g0302, g0303, g0304, g0305, g0306, g0307, g0308, g0309, g0310, g0311, g03012 };
        StartCoroutine(Genre03start());

    }


    IEnumerator Genre03start()
    {
        while (true)
        {

            // The exclusive bound of 12 picks any of the twelve list entries (0..11).
            int a = Random.Range(0, 12);
            int b = Random.Range(0, 12);
            int c = Random.Range(0, 12);
            int d = Random.Range(0, 12);
            // Range(0, 2) yields only 0 or 1, so one attack flag is always set.
            int rand1 = Random.Range(0, 2);
            int rand2 = Random.Range(0, 2);
            int rand3 = Random.Range(0, 2);
            int rand4 = Random.Range(0, 2);

            // Each pick is drawn on its own, so two or more displays can end up with the same
            // source controller in one cycle.
            main01.runtimeAnimatorController = mainlist[a].runtimeAnimatorController;
            main02.runtimeAnimatorController = mainlist[b].runtimeAnimatorController;
            main03.runtimeAnimatorController = mainlist[c].runtimeAnimatorController;
            main04.runtimeAnimatorController = mainlist[d].runtimeAnimatorController;


            // The flags are set after the controller swap, so they target the parameters of the
            // newly assigned controller.
            if (rand1 == 0)
            {
                main01.SetBool("AttackA", true);
            }
            else if (rand1 == 1)
            {
                main01.SetBool("AttackB", true);
            }
            

            if (rand2 == 0)
            {
                main02.SetBool("AttackA", true);

            }
            else if (rand2 == 1)
            {
                main02.SetBool("AttackB", true);

            }
           

            if (rand3 == 0)
            {
                main03.SetBool("AttackA", true);

            }
            else if (rand3 == 1)
            {
                main03.SetBool("AttackB", true);

            }
           

            if (rand4 == 0)
            {
                main04.SetBool("AttackA", true);

            }
            else if (rand4 == 1)
            {
                main04.SetBool("AttackB", true);

            }
            

            // After 0.5 s every attack flag is cleared, then the loop waits 2.5 s for a 3 s cycle.
            yield return new WaitForSeconds(0.5f);

            // Both flags are cleared on every display whichever one was set, so no flag is still
            // true when the next cycle swaps controllers.
            main01.SetBool("AttackA", false);
            main01.SetBool("AttackB", false);
            main02.SetBool("AttackA", false);
            main02.SetBool("AttackB", false);
            main03.SetBool("AttackA", false);
            main03.SetBool("AttackB", false);
            main04.SetBool("AttackA", false);
            main04.SetBool("AttackB", false);

            yield return new WaitForSeconds(2.5f);
        }

    }
}
