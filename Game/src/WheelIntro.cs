/*
 * Shows one of five actor objects picked at random when ChoiceActor is called, and hides all five
 * in CloseActor. Awake caches the components. ChoiceActor does not hide a previously shown actor,
 * so two calls without CloseActor in between can leave two actors visible.
 */
using UnityEngine;

public class WheelIntro : MonoBehaviour
{
    public GameObject Actor1, Actor2, Actor3, Actor4, Actor5;
    private Moviec actor1;
    private Moviec actor2;
    private MoviecType2 actor3;
    private MoviecType2 actor4;
    private MoviecType2 actor5;
    private void Awake()
    {
        actor1 = Actor1.GetComponent<Moviec>();
        actor2 = Actor2.GetComponent<Moviec>();
        actor3 = Actor3.GetComponent<MoviecType2>();
        actor4 = Actor4.GetComponent<MoviecType2>();
        actor5 = Actor5.GetComponent<MoviecType2>(); 
    }

    void Update()
    {


    }

    public void ChoiceActor()
    {
        // The integer Random.Range excludes its upper bound, giving 1–5 with equal odds, so one of
        // the five branches always matches.
        int randomactor = Random.Range(1, 6);
        if (randomactor == 1)
        {
            actor1.gameObject.SetActive(true);
        }
        else if (randomactor == 2)
        {
            actor2.gameObject.SetActive(true);
        }
        else if (randomactor == 3)
        {
            actor3.gameObject.SetActive(true);
        }
        else if (randomactor == 4)
        {
            actor4.gameObject.SetActive(true);
        }
        else if (randomactor == 5)
        {
            actor5.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides every actor whichever one was shown.
    /// </summary>
    public void CloseActor()
    {
        actor1.gameObject.SetActive(false);
        actor2.gameObject.SetActive(false);
        actor3.gameObject.SetActive(false);
        actor4.gameObject.SetActive(false);
        actor5.gameObject.SetActive(false);
    }
}
