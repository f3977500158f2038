/*
 * Checks each frame whether its floor has opened, and once it has, swaps the closed view for the
 * open one. It hides the shutter, shows W, the title text and the floor controls, then activates
 * the one poster object that matches the floor's screentype. Type 6 turns several of those
 * controls back off. The object also deactivates itself, so after the first frame in which the
 * floor is open, the swap does not repeat until it is enabled again.
 */
using System;
using UnityEngine;

public class FloorState : MonoBehaviour
{

    public GameObject Title;
    public GameObject FloorInfo;
    public GameObject FloorCheck;
    public GameObject S01;
    public GameObject S02;
    public GameObject S03;
    public GameObject S04;
    public GameObject S05;
    public GameObject S06;
    public GameObject S07;
    public GameObject Titletext;
    public GameObject Settingicon;
    public GameObject Shutter;
    public GameObject W;
    public GameObject Levelupbutton;
    public GameObject Progress;
    public GameObject Floortag;

    FloorInfo floorinfo;
    FloorCheck floorcheck;

    void Start()
    {


        // The inspector value is replaced by the object tagged FloorInfo.
        FloorInfo = GameObject.FindGameObjectWithTag("FloorInfo");
        floorinfo = FloorInfo.GetComponent<FloorInfo>();
        floorcheck = FloorCheck.GetComponent<FloorCheck>();

    }

    void Update()
    {
        // floorcheck.myfloor picks this floor's entry in every FloorInfo array.
        if (floorinfo.opencheck[floorcheck.myfloor])
        {
            Shutter.gameObject.SetActive(false);
            W.gameObject.SetActive(true);
            // Deactivating itself stops later Update calls, but the rest of this block still runs
            // in the current frame.
            gameObject.SetActive(false);
            floorcheck.Titlecheck();
            Titletext.gameObject.SetActive(true);
            Settingicon.gameObject.SetActive(true);
            Levelupbutton.gameObject.SetActive(true);
            // A screentype of 0 or above 7 activates no poster.
            if (floorinfo.screentype[floorcheck.myfloor] == 1)
            {
                S01.gameObject.SetActive(true);
            }
            else if (floorinfo.screentype[floorcheck.myfloor] == 2)
            {
                S02.gameObject.SetActive(true);
            }
            else if (floorinfo.screentype[floorcheck.myfloor] == 3)
            {
                S03.gameObject.SetActive(true);
            }
            else if (floorinfo.screentype[floorcheck.myfloor] == 4)
            {
                S04.gameObject.SetActive(true);
            }
            else if (floorinfo.screentype[floorcheck.myfloor] == 5)
            {
                S05.gameObject.SetActive(true);
            }
            else if (floorinfo.screentype[floorcheck.myfloor] == 6)
            {
                // Type 6 hides the title, progress and floor tag, and turns Settingicon and
                // Levelupbutton back off after they were shown above.
                S06.gameObject.SetActive(true);

                Title.gameObject.SetActive(false);
                Settingicon.gameObject.SetActive(false);
                Levelupbutton.gameObject.SetActive(false);
                Progress.gameObject.SetActive(false);
                Floortag.gameObject.SetActive(false);

            }
            else if (floorinfo.screentype[floorcheck.myfloor] == 7)
            {
                // Type 7 shows its poster and keeps every control shown above.
                S07.gameObject.SetActive(true);

            }




        }

    }
    
}
