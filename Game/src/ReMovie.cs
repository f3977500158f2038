/*
 * Shows known movies six to a page so the player can re-add one to the building or view its
 * details. Entries are read from floorcontroller.knownmovie starting at index 1, and
 * floorinfo.onlyplusmoviecount gives how many exist. OnEnable caches components and opens on the
 * last page; Infoupdate fills the six slots and the page buttons; the Choice buttons charge 5 gems
 * and append the slot's movie to predata; the Movietext buttons open ScreenPick for the slot's
 * movie.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ReMovie : MonoBehaviour
{

    public TextMeshProUGUI title1;
    public TextMeshProUGUI title2;
    public TextMeshProUGUI title3;
    public TextMeshProUGUI title4;
    public TextMeshProUGUI title5;
    public TextMeshProUGUI title6;

    public TextMeshProUGUI power1;
    public TextMeshProUGUI power2;
    public TextMeshProUGUI power3;
    public TextMeshProUGUI power4;
    public TextMeshProUGUI power5;
    public TextMeshProUGUI power6;

    public TextMeshProUGUI no1;
    public TextMeshProUGUI no2;
    public TextMeshProUGUI no3;
    public TextMeshProUGUI no4;
    public TextMeshProUGUI no5;
    public TextMeshProUGUI no6;

    public TextMeshProUGUI pageGUI;

    public Button leftbtn;
    public Button rightbtn;

    public GameObject Slot1;
    public GameObject Slot2;
    public GameObject Slot3;
    public GameObject Slot4;
    public GameObject Slot5;
    public GameObject Slot6;
    public GameObject Selfad;
    public GameObject ReAlert;
    public GameObject AdM;
    public GameObject Shutter;
    public GameObject FloorInfo;
    public GameObject Timer;
    public GameObject BuildingInfo;
    public GameObject ScreenPick;
    public GameObject Purchaser;
    public GameObject Strongbtnsound;
    public GameObject Opensound;
    public GameObject Property;

    private Timer timer;
    private FloorInfo floorinfo;
    private FloorController floorcontroller;
    private BuildingInfo buildinginfo;
    private MovieUnlock movieunlock;
    private Shutter shutter;
    private Alert realert;
    private Purchaser purchaser;
    private ADmanager adm;
    private Property property;

    /// <summary>
    /// Index offset of the shown page, (pagenum - 1) * 6; Addremovie and Allmovietext add a slot
    /// number to it, so they always refer to the page on screen.
    /// </summary>
    public int sortnum;
    public int pagenum;
    public int tempscreennum;
    public int tempallchoice;
    /// <summary>
    /// Slot number, 1 to 6, of the last choice that was paid for; read by Addremovie.
    /// </summary>
    public int tempi;

    public bool changemovie;
    public bool changemoviedone;



    void OnEnable()
    {
        property = Property.GetComponent<Property>();
        floorcontroller = FloorInfo.GetComponent<FloorController>();
        floorinfo = FloorInfo.GetComponent<FloorInfo>();
        timer = Timer.GetComponent<Timer>();
        adm = AdM.GetComponent<ADmanager>();
        movieunlock = ScreenPick.GetComponent<MovieUnlock>();
        buildinginfo = BuildingInfo.GetComponent<BuildingInfo>();
        purchaser = Purchaser.GetComponent<Purchaser>();

        // Found by tag on every enable, replacing any inspector value.
        Shutter = GameObject.FindGameObjectWithTag("Nextfloor");
        shutter = Shutter.GetComponent<Shutter>();

        realert = ReAlert.GetComponent<Alert>();

        sortnum = 0;

        // Opens on the last page. A count of 13 gives 13/6+1 = 3, and a count of 12 gives 3 and
        // then 2. A count of 0 stays on page 1.
        pagenum = floorinfo.onlyplusmoviecount / 6 + 1;

        if(floorinfo.onlyplusmoviecount % 6 == 0 && pagenum > 1)
        {
            pagenum--;
        }


        Infoupdate();



    }
    private void Infoupdate()
    {
        // Page 2 gives sortnum 6, so the slots show knownmovie[7] to [12], numbered 7 to 12.
        sortnum = (pagenum - 1) * 6;

        // Slot k is shown when the count exceeds sortnum + k - 1. With 8 movies on page 2, slots 1
        // and 2 show (8 > 6, 8 > 7) and slot 3 hides (8 > 8 is false).
        if (floorinfo.onlyplusmoviecount > (pagenum - 1) * 6)
        {
            Slot1.gameObject.SetActive(true);
            title1.text = floorcontroller.knownmovie[1 + sortnum].title.ToString();
            // Power is shown with no decimal places.
            power1.text = floorcontroller.knownmovie[1+sortnum].power1.ToString("F0");
            no1.text = (sortnum+1).ToString();
        }
        else
        {
            Slot1.gameObject.SetActive(false);
        }

        if (floorinfo.onlyplusmoviecount > (pagenum - 1) * 6 + 1)
        {
            Slot2.gameObject.SetActive(true);
            title2.text = floorcontroller.knownmovie[2 + sortnum].title.ToString();
            power2.text = floorcontroller.knownmovie[2 + sortnum].power1.ToString("F0");
            no2.text = (sortnum + 2).ToString();
        }
        else
        {
            Slot2.gameObject.SetActive(false);
        }

        if (floorinfo.onlyplusmoviecount > (pagenum - 1) * 6 + 2)
        {
            Slot3.gameObject.SetActive(true);
            title3.text = floorcontroller.knownmovie[3 + sortnum].title.ToString();
            power3.text = floorcontroller.knownmovie[3 + sortnum].power1.ToString("F0");
            no3.text = (sortnum + 3).ToString();
        }
        else
        {
            Slot3.gameObject.SetActive(false);
        }

        if (floorinfo.onlyplusmoviecount > (pagenum-1) * 6 +3)
        {
            Slot4.gameObject.SetActive(true);
            title4.text = floorcontroller.knownmovie[4 + sortnum].title.ToString();
            power4.text = floorcontroller.knownmovie[4 + sortnum].power1.ToString("F0");
            no4.text = (sortnum + 4).ToString();
        }
        else
        {
            Slot4.gameObject.SetActive(false);
        }

        if (floorinfo.onlyplusmoviecount > (pagenum-1)*6 + 4)
        {
            Slot5.gameObject.SetActive(true);
            title5.text = floorcontroller.knownmovie[5+sortnum].title.ToString();
            power5.text = floorcontroller.knownmovie[5 + sortnum].power1.ToString("F0");
            no5.text = (sortnum + 5).ToString();
        }
        else
        {
            Slot5.gameObject.SetActive(false);
        }

        if (floorinfo.onlyplusmoviecount > (pagenum-1)*6 + 5)
        {
            Slot6.gameObject.SetActive(true);
            title6.text = floorcontroller.knownmovie[6+sortnum].title.ToString();
            power6.text = floorcontroller.knownmovie[6 + sortnum].power1.ToString("F0");
            no6.text = (sortnum + 6).ToString();
        }
        else
        {
            Slot6.gameObject.SetActive(false);
        }


        // Six or fewer movies fit on one page, so both buttons are off.
        if (floorinfo.onlyplusmoviecount > 6)
        {
            if (pagenum > 1)
            {
                leftbtn.interactable = true;
            }
            else
            {
                leftbtn.interactable = false;
            }


            // Enabled while entries remain past this page: with 13 movies, page 2 gives 12 < 13
            // and is enabled, page 3 gives 18 and is not.
            if (pagenum*6 < floorinfo.onlyplusmoviecount)
            {
                rightbtn.interactable = true;
            }
            else
            {
                rightbtn.interactable = false;
            }
        }
        else
        {
            leftbtn.interactable = false;
            rightbtn.interactable = false;
        }


        pageGUI.text = pagenum.ToString() + " Page";
    }

    /// <summary>
    /// Nothing here stops pagenum going below 1; the left button's interactable state keeps it in
    /// range.
    /// </summary>
    public void Lefttouch()
    {
        pagenum--;
        Infoupdate();
    }

    public void Righttouch()
    {
        pagenum++;
        Infoupdate();
    }

    /// <summary>
    /// The sound plays before payment, so it also plays when gems are short; Usinggem then shows
    /// its own alert and nothing is added.
    /// </summary>
    public void AllChoice(int i)
    {
        Strongbtnsound.GetComponent<AudioSource>().Play();
        if (property.Usinggem(5))
        {
            tempi = i;
            Addremovie();
        }
    }
    /// <summary>
    /// Each ChoiceN button passes its slot number to AllChoice.
    /// </summary>
    public void Choice1()
    {
        AllChoice(1);
    }

    public void Choice2()
    {
        AllChoice(2);
    }

    public void Choice3()
    {
        AllChoice(3);
    }
    public void Choice4()
    {
        AllChoice(4);
    }
    public void Choice5()
    {
        AllChoice(5);
    }

    public void Choice6()
    {
        AllChoice(6);
    }


    private void Allmovietext(int textnum)
    {
        Opensound.GetComponent<AudioSource>().Play();
        ScreenPick.SetActive(true);
        // sortnum + textnum is the same knownmovie index the slot shows.
        movieunlock.Showresultre(sortnum+textnum);
    }

    public void Movietext1()
    {
        Allmovietext(1);
    }
    public void Movietext2()
    {
        Allmovietext(2);
    }
    public void Movietext3()
    {
        Allmovietext(3);
    }
    public void Movietext4()
    {
        Allmovietext(4);
    }
    public void Movietext5()
    {
        Allmovietext(5);
    }
    public void Movietext6()
    {
        Allmovietext(6);
    }

    public void Addremovie()
    {
        // The new movie goes one past the current count, so predata is used from index 1; with
        // moviecount 4 it is written to predata[5] and the count becomes 5.
        int pnum = floorinfo.moviecount + 1;
        floorinfo.moviecount++;
        // Uses the sortnum of the page shown now together with the slot from tempi.
        floorcontroller.predata[pnum] = floorcontroller.knownmovie[tempi + sortnum];


        ReAlert.SetActive(true);
        realert.FadeIn();
    }



}
