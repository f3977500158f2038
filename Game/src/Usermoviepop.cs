/*
 * Popup that lists player-made films fetched through NetworkM in two modes. Mode 1 (Recent) pages
 * through user films five slots at a time. Mode 2 (Popular) shows a single page of up to five
 * ranked films. Each enable resets to page 1 in Recent mode. Tapping a slot opens its details in
 * MovieUnlock. Choosing a film first goes through an ad: a Unity rewarded video, an AdMob
 * fallback, the no-ad purchase or the popup's own ad. After that, Addusermovie files the film into
 * FloorController's collections and reports it to NetworkM. mode, sortnum and tempi carry the
 * chosen slot from AllChoice to the later ad callback, so they must not change in between.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Usermoviepop : MonoBehaviour
{
    public TextMeshProUGUI title1, title2, title3, title4, title5;
    public TextMeshProUGUI power1, power2, power3, power4, power5;
    public TextMeshProUGUI no1, no2, no3, no4, no5;
    public TextMeshProUGUI pageGUI;
    public Button leftbtn, rightbtn;
    public GameObject NetworkM;
    public GameObject Slot1, Slot2, Slot3, Slot4, Slot5;
    public GameObject Property;
    public GameObject AdM;
    public Button Slot1btn, Slot2btn, Slot3btn, Slot4btn, Slot5btn;
    public Button Slotinfo1btn, Slotinfo2btn, Slotinfo3btn, Slotinfo4btn, Slotinfo5btn;
    public GameObject FloorInfo, BuildingInfo, ScreenPick, Selfad, Purchaser;
    public GameObject Strongbtnsound, Opensound;
    private Timer timer;
    private FloorInfo floorinfo;
    private FloorController floorcontroller;
    private BuildingInfo buildinginfo;
    private MovieUnlock movieunlock;
    private NetworkM networkm;
    private Dictionary<int, Fdata> usermoviedic;
    private Dictionary<int, Fdata> popmoviedic;
    private Property property;
    private Purchaser purchaser;
    private ADmanager adm;
    /// <summary>
    /// sortnum is the key offset of the first slot, (pagenum - 1) × 5. For example, page 3 gives
    /// 10, so the slots read keys 11–15.
    /// </summary>
    public int sortnum, pagenum;
    /// <summary>
    /// tempi holds the slot 1–5 picked in AllChoice until Addusermovie runs; mode is 1 for Recent
    /// and 2 for Popular.
    /// </summary>
    public int tempi, mode;

    private void OnEnable()
    {
        sortnum = 0;
        pagenum = 1;
        floorcontroller = FloorInfo.GetComponent<FloorController>();
        floorinfo = FloorInfo.GetComponent<FloorInfo>();
        buildinginfo = BuildingInfo.GetComponent<BuildingInfo>();
        movieunlock = ScreenPick.GetComponent<MovieUnlock>();
        property = Property.GetComponent<Property>();
        purchaser = Purchaser.GetComponent<Purchaser>();
        networkm = NetworkM.GetComponent<NetworkM>();
        adm = AdM.GetComponent<ADmanager>();
        // Components are fetched again on every enable before the first Recent list is drawn.
        Recent();
    }

    public void Recent()
    {
        mode = 1;
        usermoviedic = new Dictionary<int, Fdata>();
        // Dictionary keys start at 1, with slot n reading key n + sortnum. The parallel nickname
        // and indate lists are 0-based, which is why their indices subtract 1.
        usermoviedic = networkm.Usermovieget();
        Infoupdate();
    }
    public void Popular()
    {
        mode = 2;
        popmoviedic = new Dictionary<int, Fdata>();
        // Popular entries are keyed 1–5 and pair with usernicknamelist2 and indatelist2.
        popmoviedic = networkm.Popmovieget();
        Infoupdate2();
    }

    void Infoupdate()
    {
        sortnum = (pagenum - 1) * 5;

        // All slot buttons are disabled first; each slot below re-enables its button only when it
        // has a film.
        Slot1btn.interactable = false;
        Slot2btn.interactable = false;
        Slot3btn.interactable = false;
        Slot4btn.interactable = false;
        Slot5btn.interactable = false;

        // Slot k shows when usermoviecount > sortnum + k - 1. For example, with 12 films on page 3
        // (sortnum 10), slots 1 and 2 show films 11 and 12 and slots 3–5 are hidden. The number
        // label is the overall position.
        if (networkm.usermoviecount > (pagenum - 1) * 5)
        {
            Slot1.gameObject.SetActive(true);
            Slot1btn.interactable = true;
            title1.text = ("" + usermoviedic[1 + sortnum].title);
            power1.text = ("" + networkm.usernicknamelist[1 + sortnum - 1]);
            no1.text = ((sortnum + 1).ToString());
        }
        else
        {
            Slot1.gameObject.SetActive(false);
        }

        if (networkm.usermoviecount > (pagenum - 1) * 5 + 1)
        {
            Slot2.gameObject.SetActive(true);
            Slot2btn.interactable = true;
            title2.text = ("" + usermoviedic[2 + sortnum].title);
            power2.text = ("" + networkm.usernicknamelist[2 + sortnum - 1]);
            no2.text = ((sortnum + 2).ToString());
        }
        else
        {
            Slot2.gameObject.SetActive(false);
        }

        if (networkm.usermoviecount > (pagenum - 1) * 5 + 2)
        {
            Slot3.gameObject.SetActive(true);
            Slot3btn.interactable = true;
            title3.text = ("" + usermoviedic[3 + sortnum].title);
            power3.text = ("" + networkm.usernicknamelist[3 + sortnum - 1]);
            no3.text = ((sortnum + 3).ToString());
        }
        else
        {
            Slot3.gameObject.SetActive(false);
        }

        if (networkm.usermoviecount > (pagenum - 1) * 5 + 3)
        {
            Slot4.gameObject.SetActive(true);
            Slot4btn.interactable = true;
            title4.text = ("" + usermoviedic[4 + sortnum].title);
            power4.text = ("" + networkm.usernicknamelist[4 + sortnum - 1]);
            no4.text = ((sortnum + 4).ToString());
        }
        else
        {
            Slot4.gameObject.SetActive(false);
        }

        if (networkm.usermoviecount > (pagenum - 1) * 5 + 4)
        {
            Slot5.gameObject.SetActive(true);
            Slot5btn.interactable = true;
            title5.text = ("" + usermoviedic[5 + sortnum].title);
            power5.text = ("" + networkm.usernicknamelist[5 + sortnum - 1]);
            no5.text = ((sortnum + 5).ToString());
        }
        else
        {
            Slot5.gameObject.SetActive(false);
        }

        // Arrows are active only when there are more than five films. Right stays on while pagenum
        // × 5 < count: with 12 films, page 2 (10 < 12) allows it and page 3 (15) does not.
        if (networkm.usermoviecount > 5)
        {
            if (pagenum > 1)
            {
                leftbtn.interactable = true;
            }
            else
            {
                leftbtn.interactable = false;
            }
            if (pagenum * 5 < networkm.usermoviecount)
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
            leftbtn.interactable=false;
            rightbtn.interactable=false;
        }

        pageGUI.text = pagenum.ToString() + " Page";
    }

    /// <summary>
    /// Popular mode fills up to five slots on a single page, one for each film in the popular
    /// list.
    /// </summary>
    void Infoupdate2()
    {
        // The Popular list is a single page, so the offset is 0; popular lookups in Allmovietext
        // and Addusermovie use the slot number as the key.
        sortnum = 0;

        Slot1btn.interactable = false;
        Slot2btn.interactable = false;
        Slot3btn.interactable = false;
        Slot4btn.interactable = false;
        Slot5btn.interactable = false;

        if (popmoviedic.Count > 0)
        {
            Slot1.gameObject.SetActive(true);
            Slot1btn.interactable = true;
            title1.text = ("" + popmoviedic[1 + sortnum].title);
            power1.text = ("" + networkm.usernicknamelist2[1 + sortnum - 1]);
            // The label shows the rank, from 1위 to 5위, instead of a running number.
            no1.text = "1위";
        }
        else
        {
            Slot1.gameObject.SetActive(false);
        }

        if (popmoviedic.Count > 1)
        {
            Slot2.gameObject.SetActive(true);
            Slot2btn.interactable = true;
            title2.text = ("" + popmoviedic[2 + sortnum].title);
            power2.text = ("" + networkm.usernicknamelist2[2 + sortnum - 1]);
            no2.text = "2위";
        }
        else
        {
            Slot2.gameObject.SetActive(false);
        }

        if (popmoviedic.Count > 2)
        {
            Slot3.gameObject.SetActive(true);
            Slot3btn.interactable = true;
            title3.text = ("" + popmoviedic[3 + sortnum].title);
            power3.text = ("" + networkm.usernicknamelist2[3 + sortnum - 1]);
            no3.text = "3위";
        }
        else
        {
            Slot3.gameObject.SetActive(false);
        }

        if (popmoviedic.Count > 3)
        {
            Slot4.gameObject.SetActive(true);
            Slot4btn.interactable = true;
            title4.text = ("" + popmoviedic[4 + sortnum].title);
            power4.text = ("" + networkm.usernicknamelist2[4 + sortnum - 1]);
            no4.text = "4위";
        }
        else
        {
            Slot4.gameObject.SetActive(false);
        }

        if (popmoviedic.Count > 4)
        {
            Slot5.gameObject.SetActive(true);
            Slot5btn.interactable = true;
            title5.text = ("" + popmoviedic[5 + sortnum].title);
            power5.text = ("" + networkm.usernicknamelist2[5 + sortnum - 1]);
            no5.text = "5위";
        }
        else
        {
            Slot5.gameObject.SetActive(false);
        }

        leftbtn.interactable = false;
        rightbtn.interactable = false;

        pageGUI.text =  "1 페이지";
    }

    /// <summary>
    /// Stays within valid pages only because Infoupdate disables the arrows at the ends. Both
    /// arrows redraw the Recent list only.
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
    /// Recent mode adds the page offset to the slot number; Popular uses the slot number directly
    /// as the key.
    /// </summary>
    void Allmovietext(int textnum)
    {
        ScreenPick.SetActive(true);
        Opensound.GetComponent<AudioSource>().Play();
        if (mode == 1)
        {
            movieunlock.Showresultfdata(usermoviedic[textnum + sortnum]);
        }
        else
        {
            movieunlock.Showresultfdata(popmoviedic[textnum]);
        }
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

    /// <summary>
    /// The order matters. A ready rewarded video plays only without the no-ad purchase, and its
    /// result arrives later in HandleShowResult. With the purchase, the film is added at once.
    /// Otherwise, if Playadmob returns true the film is added right away without waiting for a
    /// callback; if not, the popup's own ad is shown.
    /// </summary>
    public void AllChoice(int i)
    {
        Strongbtnsound.GetComponent<AudioSource>().Play();
        tempi = i;
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        if (Advertisement.IsReady("rewardedVideo") && purchaser.noad == false)
        {
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            if(purchaser.noad == true)
            {
                Addusermovie();
            }
            else if(adm.Playadmob())
            {
                Addusermovie();
            }
            else
            {
                Showselfad();
            }    
        }
    }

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

    /// <summary>
    /// A finished video adds the film, a skipped one adds nothing, and a failure shows the popup's
    /// own ad and logs an error.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Addusermovie();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                Showselfad();
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    public void Addusermovie()
    {
        // Each count plus one is the next free index in its FloorController collection.
        int makingmoviecount = floorinfo.makingmoviecount + 1;
        int moviecount = floorinfo.moviecount + 1;
        int onlyplusmoviecount = floorinfo.onlyplusmoviecount + 1;

        if (mode == 1)
        {
            // moviecode becomes 1000 plus the new making count; for example, a making count of 4
            // gives 1005. Assigning through the indexer means Fdata is a class, so the three
            // collections below share this one object.
            usermoviedic[tempi + sortnum].moviecode = 1000 + makingmoviecount;

            floorcontroller.mymakingfilm[makingmoviecount] = usermoviedic[tempi + sortnum];
            floorcontroller.predata[moviecount] = usermoviedic[tempi + sortnum];
            floorcontroller.knownmovie[onlyplusmoviecount] = usermoviedic[tempi + sortnum];
            // Reports the chosen film's indate entry and title; the list is 0-based, hence the -
            // 1.
            networkm.Usermoviesold(networkm.indatelist[tempi + sortnum - 1], usermoviedic[tempi + sortnum].title);
        }
        else
        {
            popmoviedic[tempi].moviecode = 1000 + makingmoviecount;

            floorcontroller.mymakingfilm[makingmoviecount] = popmoviedic[tempi];
            floorcontroller.predata[moviecount] = popmoviedic[tempi];
            floorcontroller.knownmovie[onlyplusmoviecount] = popmoviedic[tempi];
            networkm.Usermoviesold(networkm.indatelist2[tempi - 1], popmoviedic[tempi].title);
        }

        ScreenPick.SetActive(true);
        // MovieUnlock receives the new index before the three FloorInfo counters are incremented
        // below.
        movieunlock.Showresult(moviecount, 1);
        floorinfo.makingmoviecount++;
        floorinfo.moviecount++;
        floorinfo.onlyplusmoviecount++;
    }

    public void Showselfad()
    {
        Selfad.SetActive(true);
    }
}
