/*
 * Makes a seat sprite shake while its floor shows screen type 5 in play mode 3. Check1 loops about
 * once per second; during such a show it walks the target point (headingx, headingy) through fixed
 * offsets, with Water1 and Water2 hidden. Update meanwhile moves the seat toward that target at 1
 * unit per second. At the end of every loop pass the seat snaps back to its start position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SeatMoving : MonoBehaviour
{
    public GameObject FloorCheck;
    public GameObject Floor;
    public GameObject Water1;
    public GameObject Water2;
    public GameObject Seat;
    private FloorInfo floorinfo;
    /// <summary>
    /// Start position, captured once in Start from the seat's local position; every heading offset
    /// is relative to it.
    /// </summary>
    public float startpointx;
    public float startpointy;
    public float headingx;
    public float headingy;
    private FloorCheck floorcheck;

    void Start()
    {
        Floor = GameObject.FindGameObjectWithTag("FloorInfo");
        floorinfo = Floor.GetComponent<FloorInfo>();
        floorcheck = FloorCheck.GetComponent<FloorCheck>();
        startpointx = Seat.transform.localPosition.x;
        startpointy = Seat.transform.localPosition.y;
        headingx = startpointx;
        headingy = startpointy;


        StartCoroutine(Check1());
    }



    void Update()
    {

        if(floorinfo.screentype[floorcheck.myfloor] == 5 && floorinfo.playmode[floorcheck.myfloor] == 3)
        {
            SeatMovement(1f);
        }
       
    }

   
    public IEnumerator Check1()
    {

        while (true)
        {
            if(floorinfo.screentype[floorcheck.myfloor] == 5 && floorinfo.playmode[floorcheck.myfloor] == 3)
            {
                Water1.gameObject.SetActive(false);
                Water2.gameObject.SetActive(false);

                // One cycle goes right 0.15 for 0.3 s, left 0.15 for 0.6 s, centre for 0.4 s, up
                // 0.1 for 0.5 s and back for 0.5 s, about 2.3 s in all before the water returns.
                headingx = startpointx+0.15f;
                yield return new WaitForSeconds(0.3f);
                headingx = startpointx-0.15f;
                yield return new WaitForSeconds(0.6f);
                headingx = startpointx;
                yield return new WaitForSeconds(0.4f);
                headingy = startpointy+0.1f;
                yield return new WaitForSeconds(0.5f);
                headingy = startpointy;
                yield return new WaitForSeconds(0.5f);

                Water1.gameObject.SetActive(true);
                Water2.gameObject.SetActive(true);
            }
            // Runs on every pass, in a show or not, so any drift left by Translate is cleared each
            // second.
            Seat.transform.localPosition = new Vector3(startpointx, startpointy , 0);
            yield return new WaitForSeconds(1f);
        }

    }

    /// <summary>
    /// Moves each axis on its own toward the heading at walkingspeed units per second. An axis
    /// within 0.01 of its target is left alone, which stops it from jittering around the target.
    /// </summary>
    private void SeatMovement(float walkingspeed)
    {
        if (Mathf.Abs(Seat.transform.localPosition.x - headingx) > 0.01)
        {
            if (Seat.transform.localPosition.x - headingx < 0.01)//왼쪽 도착지 좌->우
            {
                Seat.transform.Translate(Vector3.right * Time.deltaTime * walkingspeed);
            }

            else if (Seat.transform.localPosition.x - headingx > 0.01)//왼쪽 도착지 우->좌
            {
                Seat.transform.Translate(Vector3.left * Time.deltaTime * walkingspeed);
            }



        }
        if (Mathf.Abs(Seat.transform.localPosition.y - headingy) > 0.01)
        {
            if (Seat.transform.localPosition.y - headingy < 0.01)
            {
                Seat.transform.Translate(Vector3.up * Time.deltaTime * walkingspeed);
            }

            else if (Seat.transform.localPosition.y - headingy > 0.01)
            {
                Seat.transform.Translate(Vector3.down * Time.deltaTime * walkingspeed);
            }



        }
    }
}
