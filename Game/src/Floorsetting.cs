/*
 * Settings panel for the floor stored in tempi. On each enable it gets its components, shows the
 * floor's movie details, plays the open sound, and sets the gem cost and ad reward. It then
 * enables the ad buttons only when no ad is active on the floor and noad is not set. A successful
 * rewarded video, the noad path, an ADmanager fallback or paying gems each end in Onscreenad.
 * Onscreenad sets the beforead flag that FloorInfo.Playtime checks before paying the per-show
 * bonus. Removing a floor is only accepted for the top floor, and changing the movie is blocked
 * while changemovie is above zero.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Floorsetting : MonoBehaviour
{

    /// <summary>
    /// Floor index used as the key for fdataMap and for every FloorInfo array in this panel.
    /// </summary>
    public int tempi;

    public int needgem;
    public int adprofit;

    public TextMeshProUGUI title;
    public TextMeshProUGUI age;
    public TextMeshProUGUI genre;
    public TextMeshProUGUI pop;
    public TextMeshProUGUI time;
    public TextMeshProUGUI movietextUI;
    public TextMeshProUGUI schedule;
    public TextMeshProUGUI floorsign;

    public TextMeshProUGUI needgemgui;
    public TextMeshProUGUI adprofitgui;

    public GameObject FloorInfo;
    public GameObject Timer;
    public GameObject BuildingController;
    public GameObject Alert;
    public GameObject Choice;
    public GameObject ScreenChoice;
    public GameObject MC;
    public GameObject ChangeAlert;
    public GameObject Opensound;
    public GameObject AdM;
    public GameObject Purchaser;
    public GameObject Property;

    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;
    public GameObject Star4;
    public GameObject Star5;

    public Button b1;
    public Button b2;


    FloorController floorcontroller;
    BuildingInfo buildinginfo;
    ScreenPick screenpick;
    MovieChoiceUI mcui;
    FloorInfo floorinfo;
    Timer timer;
    Alert alert;
    Alert changealert;

    ADmanager adm;

    Purchaser purchaser;
    Property property;
    

    private void OnEnable()
    {

        adm = AdM.GetComponent<ADmanager>();

        buildinginfo = BuildingController.GetComponent<BuildingInfo>();
        floorcontroller = FloorInfo.GetComponent<FloorController>();
        floorinfo = FloorInfo.GetComponent<FloorInfo>();
        timer = Timer.GetComponent<Timer>();
        alert = Alert.GetComponent<Alert>();
        mcui = MC.GetComponent<MovieChoiceUI>();
        changealert = ChangeAlert.GetComponent<Alert>();
        screenpick = Choice.GetComponent<ScreenPick>();
        purchaser = Purchaser.GetComponent<Purchaser>();
        property = Property.GetComponent<Property>();


        // Shows the movie stored under tempi's floor number.
        Showresult(tempi);

        Opensound.GetComponent<AudioSource>().Play();


        needgem = tempi;
        // The gem cost equals the floor number, capped at 10: floor 7 costs 7, and floor 15 costs
        // 10.
        if (needgem > 10)
        {
            needgem = 10;
        }

        // Floor 4 gives 20, the same amount Playtime pays at each show start.
        adprofit = tempi * 5;

        adprofitgui.text = (adprofit.ToString() + " 만원");

        // When an ad is already running on this floor, or noad is set, both buttons are disabled
        // and the cost text is replaced by the in-ad label.
        if (!floorinfo.beforead[tempi] && !purchaser.noad)
        {
            b1.interactable = true;
            b2.interactable = true;
            needgemgui.text = needgem.ToString();
        }
        else
        {
            b1.interactable = false;
            b2.interactable = false;
            needgemgui.text = "광고중";
        }


    }

    public void CallScreenChoice()
    {
        // The picker receives the floor number before either branch runs.
        screenpick.tempi = tempi;
        // A floor with changemovie above zero shows the change alert instead of opening the movie
        // picker.
        if (floorinfo.changemovie[tempi] > 0)
        {
            ChangeAlert.SetActive(true);
            changealert.FadeIn();
        }
        else
        {
            mcui.changemovie = true;
            MC.SetActive(true);
        }

    }

    public void Destroyfloor()
    {
        // Only the top floor can be removed; Minusmovie just raises destroy and destroyfloor on
        // BuildingInfo.
        if (tempi == buildinginfo.currentfloor)
        {
            Minusmovie();
        }
        else
        {
            Alert.SetActive(true);
            alert.FadeIn();
        }

    }


    public void Minusmovie()
    {
        buildinginfo.destroy = true;
        buildinginfo.destroyfloor = tempi;
    }


    public void Showresult(int code)
    {


        // Gets these components again so the method also works when called outside OnEnable.
        buildinginfo = BuildingController.GetComponent<BuildingInfo>();
        floorcontroller = FloorInfo.GetComponent<FloorController>();
        timer = Timer.GetComponent<Timer>();


        // The floor sign uses tempi, while the movie fields use code.
        floorsign.text = tempi + "F";


        title.text = floorcontroller.fdataMap[code].title;
        age.text = floorcontroller.Checkage(floorcontroller.fdataMap[code].age);
        genre.text = floorcontroller.Checkgenre(floorcontroller.fdataMap[code].genre);
        pop.text = string.Format("{0:F0}", floorcontroller.fdataMap[code].power1);
        time.text = floorcontroller.fdataMap[code].time.ToString() + "분";
        schedule.text = floorcontroller.fdataMap[code].schedule.ToString() + "회 / 일";
        movietextUI.text = floorcontroller.fdataMap[code].movietext;

        CheckStar(floorcontroller.fdataMap[code].power1);

    }

    /// <summary>
    /// Exactly one star object ends up active: 35 gives Star1, 45 gives Star2, 65 gives Star3, 85
    /// gives Star4 and 90 or more gives Star5.
    /// </summary>
    public void CheckStar(float starcal)
    {
        Star1.SetActive(false);
        Star2.SetActive(false);
        Star3.SetActive(false);
        Star4.SetActive(false);
        Star5.SetActive(false);

        if (starcal < 40)
        {
            Star1.SetActive(true);
        }
        else if (starcal < 50)
        {
            Star2.SetActive(true);
        }
        else if (starcal < 70)
        {
            Star3.SetActive(true);
        }
        else if (starcal < 90)
        {
            Star4.SetActive(true);
        }
        else
        {
            Star5.SetActive(true);
        }

    }


    public void Adbutton()
    {
        ShowOptions options = new ShowOptions();

        options.resultCallback = HandleShowResult;

        // Order of choice: a ready Unity Ads rewarded video when noad is not set; with noad, the
        // ad state is set directly; otherwise ADmanager.Playadmob, applied only when it returns
        // true.
        if (Advertisement.IsReady("rewardedVideo") && !purchaser.noad)
        {
            // The reward comes later, through HandleShowResult.
            Advertisement.Show("rewardedVideo", options);
        }
        else if (purchaser.noad)
        {
            Onscreenad();
        }
        else
        {
            if (adm.Playadmob())
            {
                Onscreenad();

            }
        }
    }

    public void Usinggemadplus()
    {
        // The ad state is set only when Usinggem reports that the gems were spent.
        if (property.Usinggem(needgem))
        {
            Onscreenad();
        }
    }

    public void Onscreenad()
    {
        b1.interactable = false;
        b2.interactable = false;
        needgemgui.text = "광고중";
        // Nothing here clears this flag, so the floor keeps its bonus from this point on.
        floorinfo.beforead[tempi] = true;
    }

    private void HandleShowResult(ShowResult result)
    {
        // Skipped results change nothing, and a failure is only logged.
        switch (result)
        {
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;

            case ShowResult.Finished:
                Onscreenad();
                break;
        }
    }

}
