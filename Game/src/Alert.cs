/*
 * Plays a sound, fades a CanvasGroup in over 0.2 seconds, holds it for 1.5 seconds, fades it out
 * over 0.2 seconds and deactivates the object. check tells the shared fade coroutine whether it is
 * the fade-in (false) or the fade-out (true).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Alert : MonoBehaviour
{
    public GameObject Sound;
    public CanvasGroup uiElement;
    public bool check;
    public void FadeIn()
    {
        Sound.GetComponent<AudioSource>().Play();
        StartCoroutine(FadeCanvasGroup(uiElement, uiElement.alpha, 1,0.2f));
        
        
    }

    public void FadeOut(float j)
    {
        check = true;
        StartCoroutine(FadeCanvasGroup(uiElement, uiElement.alpha, 0,j));
    }

    public IEnumerator FadeCanvasGroup(CanvasGroup cg, float start, float end, float lerpTime)
    {
        float timeStartedLerping = Time.time;

        while (true)
        {
            float timeSinceStarted = Time.time - timeStartedLerping;
            float percentageComplete = timeSinceStarted / lerpTime;

            // Mathf.Lerp clamps at 1, so the last step lands exactly on end even if the time
            // overshoots.
            cg.alpha = Mathf.Lerp(start, end, percentageComplete);

            if (percentageComplete >= 1)
            {
                break;
            }

            yield return new WaitForFixedUpdate();
        }
        // After a fade-in, FadeOut sets check to true and starts a second coroutine. That one
        // deactivates the object and resets check, so the next FadeIn behaves the same way.
        if (!check) { 
            yield return new WaitForSeconds(1.5f);
            FadeOut(0.2f);
        }
        else
        {
            gameObject.SetActive(false);
            check = false;
        }
    }
}
