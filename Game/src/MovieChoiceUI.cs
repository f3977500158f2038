using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the films in stock (predata 1..moviecount) six per page. Choosing one opens the floor
/// ScreenPick.tempi with the screen type picked before, or, while changemovie is set, books the
/// film for that floor from the next day on.
/// </summary>
public class MovieChoiceUI : MonoBehaviour
{
    public TextMeshProUGUI title1, title2, title3, title4, title5, title6;
    public TextMeshProUGUI power1, power2, power3, power4, power5, power6;
    public TextMeshProUGUI no1, no2, no3, no4, no5, no6;
    public TextMeshProUGUI pageGUI;
    public Button leftbtn;
    public Button rightbtn;
    public GameObject Slot1, Slot2, Slot3, Slot4, Slot5, Slot6;
    public GameObject FloorInfo;
    public GameObject ScreenPick;
    public GameObject Property;
    public GameObject Shutter;
    public GameObject BuildingManager;
    public int tempscreennum;
    public int tempcoin;
    public int sortnum;
    public int pagenum;
    public bool changemovie;
    public bool changemoviedone;
    private FloorInfo floorinfo;
    private FloorController floorcontroller;
    private ScreenPick screenpick;
    private Property property;

    void OnEnable()
    {
        floorinfo = FloorInfo.GetComponent<FloorInfo>();
        floorcontroller = FloorInfo.GetComponent<FloorController>();
        screenpick = ScreenPick.GetComponent<ScreenPick>();
        property = Property.GetComponent<Property>();
        pagenum = 1;
        Infoupdate();
    }

    private void Infoupdate()
    {
        sortnum = (pagenum - 1) * 6;
        GameObject[] slots = { Slot1, Slot2, Slot3, Slot4, Slot5, Slot6 };
        TextMeshProUGUI[] titles = { title1, title2, title3, title4, title5, title6 };
        TextMeshProUGUI[] powers = { power1, power2, power3, power4, power5, power6 };
        TextMeshProUGUI[] nos = { no1, no2, no3, no4, no5, no6 };
        for (int k = 1; k <= 6; k++)
        {
            bool shown = floorinfo.moviecount >= sortnum + k;
            slots[k - 1].SetActive(shown);
            if (shown)
            {
                titles[k - 1].text = floorcontroller.predata[sortnum + k].title;
                powers[k - 1].text = floorcontroller.predata[sortnum + k].power1.ToString("F0");
                nos[k - 1].text = (sortnum + k).ToString();
            }
        }
        leftbtn.interactable = pagenum > 1;
        rightbtn.interactable = pagenum * 6 < floorinfo.moviecount;
        pageGUI.text = pagenum.ToString() + " Page";
    }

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

    public void Choice1() { AllChoice(1); }
    public void Choice2() { AllChoice(2); }
    public void Choice3() { AllChoice(3); }
    public void Choice4() { AllChoice(4); }
    public void Choice5() { AllChoice(5); }
    public void Choice6() { AllChoice(6); }

    public void AllChoice(int k)
    {
        int key = k + sortnum;
        int floor = screenpick.tempi;
        if (key > floorinfo.moviecount)
        {
            return;
        }
        if (changemovie)
        {
            // The two-floor screen (6 below, 7 above) changes film on both halves.
            int other = floorinfo.screentype[floor] == 7 ? floor - 1 : floorinfo.screentype[floor] == 6 ? floor + 1 : floor;
            foreach (int f in new[] { floor, other })
            {
                floorcontroller.tomorrowmovie[f] = floorcontroller.predata[key];
                floorinfo.changemovie[f] = 1;
                floorinfo.changepppcheck[f] = floorinfo.ppp[f];
            }
            changemovie = false;
            gameObject.SetActive(false);
            return;
        }
        if (!property.Usingcoin(tempcoin))
        {
            return;
        }
        floorinfo.screentype[floor] = tempscreennum;
        floorinfo.opencheck[floor] = true;
        floorinfo.ppp[floor]++;
        // A floor raised by the shutter waits in notyetfloor until a film opens it.
        BuildingManager.GetComponent<BuildingInfo>().notyetfloor--;
        if (tempscreennum == 6)
        {
            // The two-floor screen: a floor is raised above this one as its upper half, type 7.
            Shutter.GetComponent<Shutter>().MakeShutter();
            BuildingManager.GetComponent<BuildingInfo>().notyetfloor--;
            floor++;
            floorinfo.screentype[floor] = 7;
            floorinfo.maxinpeople[floor] = floorinfo.maxinpeople[floor - 1];
            floorinfo.opencheck[floor] = true;
            floorinfo.ppp[floor]++;
        }
        screenpick.Changemovie(key, floor);
        for (int i = key; i < floorinfo.moviecount; i++)
        {
            floorcontroller.predata[i] = floorcontroller.predata[i + 1];
        }
        floorcontroller.predata.Remove(floorinfo.moviecount);
        floorinfo.moviecount--;
        gameObject.SetActive(false);
    }
}
