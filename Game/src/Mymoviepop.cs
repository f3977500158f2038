/*
 * Shows the player's films six to a page. Each slot's number, power and title come from
 * FloorController's totalmovie and mymovielist, and both are read with 1-based indices. OnEnable
 * caches the components and resets to page 1. Lefttouch and Righttouch change pagenum and redraw
 * through Infoupdate, which also turns the arrow buttons on or off so the page stays in range.
 * Pressing a slot opens ScreenPick and gives MovieUnlock the film's absolute index, worked out
 * from the sortnum left by the last redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Mymoviepop : MonoBehaviour
{
    /// <summary>
    /// Per-slot labels: slot k's title, power value and list number.
    /// </summary>
    public TextMeshProUGUI title1, title2, title3, title4, title5, title6;
    public TextMeshProUGUI power1, power2, power3, power4, power5, power6;
    public TextMeshProUGUI no1, no2, no3, no4, no5, no6;
    public TextMeshProUGUI pageGUI;

    public Button usinggem, leftbtn, rightbtn;

    public GameObject Slot1, Slot2, Slot3, Slot4, Slot5, Slot6;
    public Button Slot1btn, Slot2btn, Slot3btn, Slot4btn, Slot5btn, Slot6btn;

    public GameObject FloorInfo;
    public GameObject BuildingInfo;
    public GameObject Spin;
    public GameObject ScreenPick;
    private Timer timer;
    private FloorInfo floorinfo;
    private FloorController floorcontroller;
    private BuildingInfo buildinginfo;
    private MovieUnlock movieunlock;
    /// <summary>
    /// Offset of the current page, (pagenum - 1) * 6, so slot k shows film sortnum + k.
    /// </summary>
    public int sortnum;
    public int pagenum;


    /// <summary>
    /// Runs each time the panel is shown, so the list always reopens on page 1.
    /// </summary>
    void OnEnable()
    {
        sortnum = 0;
        pagenum = 1;
        floorcontroller = this.FloorInfo.GetComponent<FloorController>();
        floorinfo = this.FloorInfo.GetComponent<FloorInfo>();
        buildinginfo = this.BuildingInfo.GetComponent<BuildingInfo>();
        movieunlock = this.ScreenPick.GetComponent<MovieUnlock>();
        Infoupdate();
    }

    private void Infoupdate()
    {
        // Page 3 gives sortnum 12, so the six slots cover films 13 to 18.
        sortnum = (pagenum - 1) * 6;
        // Every slot starts as "???" with its button off. Only films whose mymovielist entry is 1
        // get a real title and a clickable button, while power and number are filled for every
        // film on the page.
        title1.text = "???";
        title2.text = "???";
        title3.text = "???";
        title4.text = "???";
        title5.text = "???";
        title6.text = "???";
        Slot1btn.interactable = false;
        Slot2btn.interactable = false;
        Slot3btn.interactable = false;
        Slot4btn.interactable = false;
        Slot5btn.interactable = false;
        Slot6btn.interactable = false;
        // Slot1 is never deactivated here; when the page has no films its texts are just not
        // refilled.
        if (floorcontroller.totalmovienum > (pagenum - 1) * 6)
        {
            if (floorcontroller.mymovielist[1 + sortnum] == 1)
            {
                Slot1btn.interactable = true;
                title1.text = floorcontroller.totalmovie[1 + sortnum].title.ToString();
            }
            // F0 prints power1 with no decimals, e.g. 87.6 shows as 88.
            power1.text = string.Format("{0:F0}", floorcontroller.totalmovie[1 + sortnum].power1);
            no1.text = (sortnum + 1).ToString();
        }
        // Each later slot is shown only when the film count reaches it. With totalmovienum 14 on
        // page 3, slots 1 and 2 show films 13 and 14, and slots 3 to 6 are hidden.
        if (floorcontroller.totalmovienum > (pagenum - 1) * 6 + 1)
        {
            Slot2.gameObject.SetActive(true);
            if (floorcontroller.mymovielist[2 + sortnum] == 1)
            {
                Slot2btn.interactable = true;
                title2.text = floorcontroller.totalmovie[2 + sortnum].title.ToString();
            }
            power2.text = string.Format("{0:F0}", floorcontroller.totalmovie[2 + sortnum].power1);
            no2.text = (sortnum + 2).ToString();
        }
        else
        {
            Slot2.gameObject.SetActive(false);
        }
        if (floorcontroller.totalmovienum > (pagenum - 1) * 6 + 2)
        {
            Slot3.gameObject.SetActive(true);
            if (floorcontroller.mymovielist[3 + sortnum] == 1)
            {
                Slot3btn.interactable = true;
                title3.text = floorcontroller.totalmovie[3 + sortnum].title.ToString();
            }
            power3.text = string.Format("{0:F0}", floorcontroller.totalmovie[3 + sortnum].power1);
            no3.text = (sortnum + 3).ToString();
        }
        else
        {
            Slot3.gameObject.SetActive(false);
        }
        if (floorcontroller.totalmovienum > (pagenum - 1) * 6 + 3)
        {
            Slot4.gameObject.SetActive(true);
            if (floorcontroller.mymovielist[4 + sortnum] == 1)
            {
                Slot4btn.interactable = true;
                title4.text = floorcontroller.totalmovie[4 + sortnum].title.ToString();
            }
            power4.text = string.Format("{0:F0}", floorcontroller.totalmovie[4 + sortnum].power1);
            no4.text = (sortnum + 4).ToString();
        }
        else
        {
            Slot4.gameObject.SetActive(false);
        }
        if (floorcontroller.totalmovienum > (pagenum - 1) * 6 + 4)
        {
            Slot5.gameObject.SetActive(true);
            if (floorcontroller.mymovielist[5 + sortnum] == 1)
            {
                Slot5btn.interactable = true;
                title5.text = floorcontroller.totalmovie[5 + sortnum].title.ToString();
            }
            power5.text = string.Format("{0:F0}", floorcontroller.totalmovie[5 + sortnum].power1);
            no5.text = (sortnum + 5).ToString();
        }
        else
        {
            Slot5.gameObject.SetActive(false);
        }
        if (floorcontroller.totalmovienum > (pagenum - 1) * 6 + 5)
        {
            Slot6.gameObject.SetActive(true);
            if (floorcontroller.mymovielist[6 + sortnum] == 1)
            {
                Slot6btn.interactable = true;
                title6.text = floorcontroller.totalmovie[6 + sortnum].title.ToString();
            }
            power6.text = string.Format("{0:F0}", floorcontroller.totalmovie[6 + sortnum].power1);
            no6.text = (sortnum + 6).ToString();
        }
        else
        {
            Slot6.gameObject.SetActive(false);
        }

        // Arrows are offered only when there is more than one page. Right stays on while films
        // remain past this page: page 2 of 14 gives 12 < 14, so it is on; page 3 gives 18 < 14, so
        // it is off.
        if (floorcontroller.totalmovienum > 6)
        {
            if (pagenum > 1) { leftbtn.interactable = true; }
            else { leftbtn.interactable = false; }
            if (pagenum * 6 < floorcontroller.totalmovienum) { rightbtn.interactable = true; }
            else { rightbtn.interactable = false; }
        }
        else
        {
            leftbtn.interactable = false;
            rightbtn.interactable = false;
        }
        pageGUI.text = pagenum.ToString() + " Page";
    }


    /// <summary>
    /// No bounds check here; these rely on Infoupdate having disabled the button at either end.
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
    /// Turns a slot number into the film index using the current page offset, e.g. slot 2 on page 2
    /// asks for film 8. ScreenPick is activated first so MovieUnlock's object is live when it is
    /// called.
    /// </summary>
    private void Allmovietext(int textnum)
    {
        ScreenPick.SetActive(true);
        movieunlock.ShowresultTotal(textnum + sortnum);
    }
    /// <summary>
    /// One parameterless handler per slot button, so each can be wired up in the inspector.
    /// </summary>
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

}
