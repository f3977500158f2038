/*
 * Controls the movie-pick popup. On each enable it caches the components it needs, advances the
 * tutorial past step 12, and shows or hides the level wall and the two locks by the theater level.
 * Gor either shows the alert for a level that is too low or charges gems by level, then hands the
 * chosen level to MovieUnlock and starts the spin wheel.
 */
using UnityEngine;

public class PickMoviePop : MonoBehaviour
{
    public GameObject Lev3alert;
    public GameObject Lev4alert;
    public GameObject LevelM;
    public GameObject SpinWheel;
    public GameObject SpinResult;
    public GameObject Property;
    public GameObject Levelwall;
    public GameObject Lock1;
    public GameObject Lock2;
    public GameObject Opensound;
    public GameObject Lev2alert;
    public GameObject TutorialM;
    public GameObject Point3;

    private Alert lev2alert;
    private Alert lev3alert;
    private Alert lev4alert;
    private LevelM levelm;
    private SpinWheel spinwheel;
    private MovieUnlock movieunlock;
    private Property property;
    private Tutorial tutorial;

    private void OnEnable()
    {

        lev2alert = Lev2alert.GetComponent<Alert>();
        lev3alert = Lev3alert.GetComponent<Alert>();
        lev4alert = Lev4alert.GetComponent<Alert>();
        levelm = LevelM.GetComponent<LevelM>();
        spinwheel = SpinWheel.GetComponent<SpinWheel>();
        movieunlock = SpinResult.GetComponent<MovieUnlock>();
        property = Property.GetComponent<Property>();
        tutorial = TutorialM.GetComponent<Tutorial>();
        //튜토리얼
        if(tutorial.scnum == 12)
        {
            // Shown only while the tutorial is at step 12; the step counter is then advanced so
            // this runs once.
            Point3.SetActive(true);
            tutorial.scnum++;
        }

        // Both locks are reset to shown on every enable before the level removes them. At level 3
        // the wall and Lock1 are hidden and Lock2 stays.
        Lock1.SetActive(true);
        Lock2.SetActive(true);
        if(levelm.theatherlevel >= 2)
        {
            Levelwall.SetActive(false);
        }
        else
        {
            Levelwall.SetActive(true);
        }
        if (levelm.theatherlevel >= 3)
        {
            Lock1.SetActive(false);
        }
        if (levelm.theatherlevel >= 4)
        {
            Lock2.SetActive(false);
        }
    }

    public void Level2alertbtn()
    {
        Lev2alert.SetActive(true);
        lev2alert.FadeIn();
    }

    public void Gotocafe()
    {
        Application.OpenURL("http://community.example/ArticleRead.nhn?clubid=00000000&articleid=4");
    }


    /// <summary>
    /// needlevel is the level the button requires; only 3 and 4 have their own alert and price.
    /// </summary>
    public void Gor(int needlevel)
    {
        //레벨이 부족할 경우
        if (levelm.theatherlevel < needlevel)
        {
            // Any other needlevel that is above the current level shows no alert and charges
            // nothing.
            if (needlevel == 3)
            {
                Lev3alert.SetActive(true);
                lev3alert.FadeIn();
            }
            else if (needlevel == 4)
            {
                Lev4alert.SetActive(true);
                lev4alert.FadeIn();
            }
        }
        //레벨을 충족시킨경우
        else
        {
            // Prices are 1 gem by default, 3 for level 3 and 5 for level 4.
            int movieprice = 1;
            if (needlevel == 3)
            {
                movieprice = 3;
            }
            else if (needlevel == 4)
            {
                movieprice = 5;
            }

            // Usinggem deducts on success and shows its own gem alert on shortfall, so nothing
            // else happens here when it returns false.
            if (property.Usinggem(movieprice))
            {
                Opensound.GetComponent<AudioSource>().Play();
                // Stored one above the required level, for example 4 when needlevel is 3.
                movieunlock.temppicklevel = needlevel + 1;
                gameObject.SetActive(false);
                spinwheel.StartSpin();
            }
        }
    }


}
