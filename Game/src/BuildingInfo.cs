/*
 * Holds a building's saved counters. In Awake, the newgame flag resets the building to floor 1
 * with zero pending floors and then clears the flag.
 */
using UnityEngine;

public class BuildingInfo : MonoBehaviour
{
    public int currentfloor;
    public int notyetfloor;
    public int servertimestamp;
    public int customerno;

    public bool newgame;

    public bool destroy;
    public int destroyfloor;

    public bool buildingcheck;
    public int gotime;

    private void Awake()
    {
        if (newgame)
        {
            notyetfloor = 0;
            currentfloor = 1;
            newgame = false; 
        }
    }

}
