/*
 * When Changeslider is called, fills two sliders for one floor: the popcorn count scaled against
 * 10, and the share of seats filled. A type-7 floor uses the popcorn of the floor below, and
 * counts both floors' visitors against twice its own capacity. A type-6 floor leaves both sliders
 * at their previous values.
 */
using UnityEngine;
using UnityEngine.UI;

public class Floorleftgraph : MonoBehaviour
{
    public Slider cleanslider;
    public Slider inpeopleslider;
    float proclean;
    float proinpeople;

    GameObject Floor;
    int myfloor;
    FloorInfo floorinfo;
    FloorCheck floorcheck;

    void Start()
    {
        Floor = GameObject.FindGameObjectWithTag("FloorInfo");
        floorinfo = Floor.GetComponent<FloorInfo>();
        floorcheck = GetComponent<FloorCheck>();
        // The floor index is cached once, so a later change to floorcheck.myfloor is not seen.
        myfloor = floorcheck.myfloor;
    }

    public void Changeslider()
    {
        if (floorinfo.screentype[myfloor] != 6)
        {
            if (floorinfo.screentype[myfloor] == 7)
            {
                // Example: popcorn 4 gives 0.4; popcorn 15 is clamped to 1.
                proclean = Mathf.Clamp01(floorinfo.popcorn[myfloor - 1] / 10.0f);
                // Example: 3 and 5 visitors with a capacity of 8 give 8 / 16 = 0.5.
                proinpeople = Mathf.Clamp01((floorinfo.inpeople[myfloor] + floorinfo.inpeople[myfloor - 1]) / (floorinfo.maxinpeople[myfloor] * 2.0f));
            }
            else
            {
                proclean = Mathf.Clamp01(floorinfo.popcorn[myfloor] / 10.0f);
                // The cast to float keeps the division fractional: 3 of 6 gives 0.5 instead of
                // integer 0.
                proinpeople = Mathf.Clamp01(floorinfo.inpeople[myfloor] / (float)floorinfo.maxinpeople[myfloor]);
            }
        }

        // For type 6 these fields still hold their last values, which start at zero.
        cleanslider.value = proclean;
        inpeopleslider.value = proinpeople;
    }
}
