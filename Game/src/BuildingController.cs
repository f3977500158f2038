/*
 * Builds the floor objects at start. It sets the shutter position for the current floor, then
 * instantiates one Floor under FloorParent for each floor from 2 up to currentfloor, stores that
 * floor's number on its FloorCheck and calls the shutter's NextFloor.
 */
using UnityEngine;

public class BuildingController : MonoBehaviour
{
    public GameObject Shutter;
    public GameObject Floor;
    public GameObject FloorParent;
    public float nextshutterx;
    public float nextshuttery;
    public float floorspace;
    
    BuildingInfo buildingInfo;
    Shutter shutter;
    FloorCheck floorcheck;
    

    void Start()
    {
        buildingInfo = GetComponent<BuildingInfo>();
        shutter = Shutter.GetComponent<Shutter>();

        Setposition();

        // Floor i is placed at y = -0.47 + floorspace*(i+1); with floorspace 1 and i = 2 that
        // gives 2.53. If currentfloor is 1, no floors are created.
        for (int i = 2; i < buildingInfo.currentfloor + 1; i++)
        {

            nextshuttery = -0.47f + floorspace * (i + 1);

            GameObject floor = Instantiate(Floor, new Vector3(0, 0, 0), Quaternion.identity);
            floor.transform.parent = FloorParent.transform;
            floor.transform.localPosition = new Vector3(nextshutterx, nextshuttery, 0f);
            floorcheck = floor.GetComponent<FloorCheck>();
            floorcheck.myfloor = i;

           
        }
        shutter.NextFloor();

    }

    public void Setposition()
    {
        nextshutterx = 8.38f;
        nextshuttery = -0.47f + floorspace * buildingInfo.currentfloor;

        shutter.NextFloor();
    }

}
