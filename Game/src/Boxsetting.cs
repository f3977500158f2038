/*
 * Holds the box panel's chosen play mode and lets the player trade gems for items. Each gem
 * handler asks Property to spend a fixed gem cost and, only when that returns true, adds one item
 * through ItemFun and fades in the gem alert. The mode handlers set playmode to 1 through 4 and
 * play the water sound.
 */
using UnityEngine;

public class Boxsetting : MonoBehaviour
{
    public GameObject ItemM;
    public GameObject Property;
    public GameObject GemItemAlert;
    public GameObject Watersound;
    ItemFun itemfun;
    Property property;
    public bool[] boxskill;
    public int playmode;
    Alert gemitemalert;
    private void Awake()
    {
        gemitemalert = GemItemAlert.GetComponent<Alert>();
        itemfun = ItemM.GetComponent<ItemFun>();
        property = Property.GetComponent<Property>();

        // Five flags, all false after allocation; nothing in this class sets them.
        boxskill = new bool[5];

        // Mode 1 is in force until a mode button is pressed.
        playmode = 1;

    }

    public void Onskillgem1()
    {
        // Gem costs are 2, 2, 3 and 5 for item ids 1 to 4; if the spend fails, no item is added
        // and no alert appears.
        if (property.Usinggem(2))
        {
            itemfun.Itemplus(1, 1);

            GemItemAlert.SetActive(true);
            gemitemalert.FadeIn();
        }
    }
    public void Onskillgem2()
    {
        if (property.Usinggem(2))
        {
            itemfun.Itemplus(2, 1);

            GemItemAlert.SetActive(true);
            gemitemalert.FadeIn();
        }
    }
    public void Onskillgem3()
    {
        if (property.Usinggem(3))
        {
            itemfun.Itemplus(3, 1);

            GemItemAlert.SetActive(true);
            gemitemalert.FadeIn();
        }
    }
    public void Onskillgem4()
    {
        if (property.Usinggem(5))
        {
            itemfun.Itemplus(4, 1);

            GemItemAlert.SetActive(true);
            gemitemalert.FadeIn();
        }
    }

    public void mode1()
    {
        playmode = 1;
        Watersound.GetComponent<AudioSource>().Play();
    }
    public void mode2()
    {
        playmode = 2;
        Watersound.GetComponent<AudioSource>().Play();
    }

    public void mode3()
    {
        playmode = 3;
        Watersound.GetComponent<AudioSource>().Play();
    }

    public void mode4()
    {
        playmode = 4;
        Watersound.GetComponent<AudioSource>().Play();
    }

}
