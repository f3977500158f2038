/*
 * Manages a heart gauge that fills from hpoint and pays out an item when used. A one-second poll
 * draws the fill against a cap of theatherlevel × 30, clamps hpoint to that cap and, once full,
 * marks the heart usable and shows Heart1. Pushheart then spends the heart: Ch clears the points,
 * grants an item for the current heart type, spins through the eight sprites and lands on a random
 * new type. On a heart that is not full, Pushheart opens ChangeHeart instead, where HeartChangeBtn
 * buys a chosen type with gems.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeartM : MonoBehaviour
{
    /// <summary>
    /// Points toward the next full heart; Check1 clamps this value to theatherlevel × 30, and Ch
    /// resets it to 0.
    /// </summary>
    public int hpoint;
    /// <summary>
    /// The current heart type, from 1 to 8. NewImage keeps it in step with the shown sprite, and
    /// Giveitem receives it as the item number.
    /// </summary>
    public int myheart;
    public bool firstcheck;
    public bool abletouse;
    public GameObject LevelM;
    public GameObject ChangeHeart;
    public GameObject Property;
    public GameObject Heart1;
    public GameObject Heart2;
    public GameObject Heart3;
    public GameObject ItemM;
    public GameObject HeartAlert;
    public GameObject Heartsound;

    public Image heart;
    public Image heartback;
    public Image h1;
    public Image h2;
    public Image h3;
    public Image h4;
    public Image h5;
    public Image h6;
    public Image h7;
    public Image h8;

    /// <summary>
    /// Ch clears this flag so the fill keeps its last, full value during the sprite spin. The fill
    /// drops to the reset points only after the flag is set again.
    /// </summary>
    bool upcheck;

    LevelM levelm;
    Property property;
    ItemFun itemfun;
    Alert heartalert;


    void Start()
    {
        // A first run starts from zero points with heart type 1; otherwise the stored myheart is
        // redrawn on both images.
        if (firstcheck == true)
        {
            hpoint = 0;
            myheart = 1;
            firstcheck = false;
        }
        else
        {
            NewImage(myheart);
        }

        // These lookups must come before StartCoroutine, because Check1 reads levelm on its first
        // pass, which runs immediately.
        levelm = this.LevelM.GetComponent<LevelM>();
        property = this.Property.GetComponent<Property>();
        itemfun = ItemM.GetComponent<ItemFun>();
        heartalert = HeartAlert.GetComponent<Alert>();

        upcheck = true;
        StartCoroutine(Check1());
    }

    IEnumerator Check1()
    {
        while (true)
        {
            if (upcheck == true)
            {
                // The float divisor avoids integer division. For example, at theatherlevel 2 the
                // cap is 60, so 45 points fill the image to 0.75.
                heart.fillAmount = hpoint / (levelm.theatherlevel * 30.0f);
            }

            if (hpoint >= levelm.theatherlevel * 30)
            {
                hpoint = (levelm.theatherlevel * 30);


                // This check makes the heart usable and shows Heart1 once per fill rather than on
                // every poll.
                if (abletouse == false)
                {
                    
                    abletouse = true;
                    Heart1.SetActive(true);
                }
            }

            yield return new WaitForSeconds(1.0f);
        }
    }



    public void Pushheart()
    {
        if (abletouse)
        {
            // Because abletouse is cleared first, a second press while Ch runs opens ChangeHeart
            // instead of granting another item.
            abletouse = false;
            Heart1.SetActive(false);
            Heart2.SetActive(true);
            StartCoroutine(Ch());
        }
        else
        {
            ChangeHeart.SetActive(true);
        }
    }


    public void Giveitem(int hnum)
    {
        itemfun.Itemplus(hnum, 1);
        HeartAlert.SetActive(true);
        heartalert.FadeIn();
    }

    public void HeartChangeBtn(int wanth)
    {
        int needgem = 1;

        // Types 3, 4, 7 and 8 cost two gems, and every other value costs one. Nothing changes
        // unless Usinggem returns true.
        if (wanth == 3 || wanth == 4 || wanth == 7 || wanth == 8)
        {
            needgem = 2;   // 보석을 2점 사용
        }

        if (property.Usinggem(needgem) == true)
        {
            NewImage(wanth);
            Heart3.SetActive(true);
            ChangeHeart.SetActive(false);
            Heartsound.GetComponent<AudioSource>().Play();
        }
    }

    IEnumerator Ch()
    {
        upcheck = false;
        hpoint = 0;
        Giveitem(myheart);
        yield return new WaitForSeconds(1.0f);

        float deltatime = 0.2f;
        // Two passes over eight sprites at 0.2 s each give a 3.2 s spin.
        for (int i = 0; i < 2; i++)
        {
            heart.sprite = h1.sprite;
            yield return new WaitForSeconds(deltatime);

            heart.sprite = h2.sprite;
            yield return new WaitForSeconds(deltatime);

            heart.sprite = h3.sprite;
            yield return new WaitForSeconds(deltatime);


            heart.sprite = h4.sprite;
            yield return new WaitForSeconds(deltatime);

            heart.sprite = h5.sprite;
            yield return new WaitForSeconds(deltatime);

            heart.sprite = h6.sprite;
            yield return new WaitForSeconds(deltatime);

            heart.sprite = h7.sprite;
            yield return new WaitForSeconds(deltatime);

            heart.sprite = h8.sprite;
            yield return new WaitForSeconds(deltatime);
        }

        // The integer overload excludes its upper bound, so the result is 1 to 8, which matches
        // the cases NewImage handles.
        int mySelection = UnityEngine.Random.Range(1, 9);

        NewImage(mySelection);
        Heart2.SetActive(false);
        Heart3.SetActive(true);


        yield return new WaitForSeconds(1.0f);
        upcheck = true;


    }


    public void NewImage(int img)
    {
        // Sets both images to the chosen sprite and records the type. A value outside 1 to 8 falls
        // through every branch and leaves everything unchanged.
        if (img == 1)
        {
            heart.sprite = h1.sprite;
            heartback.sprite = h1.sprite;
            myheart = 1;

            return;
        }
        else if (img == 2)
        {
            heart.sprite = h2.sprite;
            heartback.sprite = h2.sprite;
            myheart = 2;

            return;
        }
        else if (img == 3)
        {
            heart.sprite = h3.sprite;
            heartback.sprite = h3.sprite;
            myheart = 3;
            return;
        }
        else if (img == 4)
        {
            heart.sprite = h4.sprite;
            heartback.sprite = h4.sprite;
            myheart = 4;
            return;
        }
        else if (img == 5)
        {
            heart.sprite = h5.sprite;
            heartback.sprite = h5.sprite;
            myheart = 5;
            return;
        }
        else if (img == 6)
        {
            heart.sprite = h6.sprite;
            heartback.sprite = h6.sprite;
            myheart = 6;
            return;
        }
        else if (img == 7)
        {
            heart.sprite = h7.sprite;
            heartback.sprite = h7.sprite;
            myheart = 7;
            return;
        }
        else if (img == 8)
        {
            heart.sprite = h8.sprite;
            heartback.sprite = h8.sprite;
            myheart = 8;
            return;
        }
    }

}
