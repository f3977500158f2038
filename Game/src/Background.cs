/*
 * Shows one of three sky sprites by Timer.hour: Sky1 before 8, Sky2 from 8 to 10, Sky3 from 11.
 * Check1 polls the hour every 5 seconds and starts FadeSky when the hour crosses a boundary.
 * FadeSky cross-fades the two sprites and then deactivates every sky but the current one.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    public GameObject Timer;
    public GameObject Sky1;
    public GameObject Sky2;
    public GameObject Sky3;
    public SpriteRenderer Sky01;
    public SpriteRenderer Sky02;
    public SpriteRenderer Sky03;
    private Timer timer;
    /// <summary>
    /// The hour seen at the previous poll. Start seeds it with 6, 10 or 12, and none of these
    /// starts a fade on the first poll.
    /// </summary>
    public int prehour;

    void Start()
    {
     
        timer = Timer.GetComponent<Timer>();
        if (timer.hour < 8)
        {
            prehour = 6;
            Sky1.SetActive(true);
            Sky2.SetActive(false);
            Sky3.SetActive(false);
        }
        else if (timer.hour < 11)
        {
            prehour = 10;
            Sky1.SetActive(false);
            Sky2.SetActive(true);
            Sky3.SetActive(false);
        }
        else
        {
            prehour = 12;
            Sky1.SetActive(false);
            Sky2.SetActive(false);
            Sky3.SetActive(true);
        }
        StartCoroutine(Check1());
    }

    System.Collections.IEnumerator Check1()
    {
        while (true)
        {
            if (timer.hour < 8)
            {

                // Only a wrap from an hour above 12 into the early hours fades Sky3 back to Sky1.
                if (prehour > 12)
                {
                    Sky1.SetActive(true);
                    StartCoroutine(FadeSky(Sky03, Sky01)); 
                }
            }
            else if (timer.hour < 11)
            {
                // A fade starts only when the last poll saw hour 7. For example, a poll at 7
                // followed by one at 8 fades Sky1 into Sky2.
                if (prehour == 7)
                {
                    Sky2.SetActive(true);
                    StartCoroutine(FadeSky(Sky01, Sky02));
                }
            }
            else
            {
                if (prehour == 10)
                {
                    Sky3.SetActive(true);
                    StartCoroutine(FadeSky(Sky02, Sky03));
                }
            }
            // The hour is updated right away, so the next poll does not start the same fade again
            // while FadeSky is still running.
            prehour = timer.hour;
            yield return new WaitForSeconds(5f);
        }
    }
    /// <summary>
    /// Fades oldsky out and newsky in over 5 seconds. The alphas are then set exactly, because the
    /// loop stops just short of 1.
    /// </summary>
    public System.Collections.IEnumerator FadeSky(SpriteRenderer oldsky, SpriteRenderer newsky)
    {
        // Runs one step per frame. The ratio accumTime / 5 goes from 0 to just under 1.
        for (float accumTime = 0; accumTime < 5; accumTime += Time.deltaTime)
        {
            float lastOpacity = Mathf.Lerp(1, 0, accumTime / 5);
            float currentOpacity = Mathf.Lerp(0, 1, accumTime / 5);
            oldsky.color = new Color(1f, 1f, 1f, lastOpacity);
            newsky.color = new Color(1f, 1f, 1f, currentOpacity);
            yield return null;
        }

        oldsky.color = new Color(1f, 1f, 1f, 0);
        newsky.color = new Color(1f, 1f, 1f, 1);
        // The hour is read again at the end of the fade, and the sky left active is the one that
        // matches it.
        if (timer.hour < 8)
        {
            Sky2.SetActive(false);
            Sky3.SetActive(false);
        }
        else if (timer.hour < 11)
        {
            Sky1.SetActive(false);
            Sky3.SetActive(false);
        }
        else
        {
            Sky1.SetActive(false);
            Sky2.SetActive(false);

        }

    }

}
