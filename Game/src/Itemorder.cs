/*
 * Places an item at x = 300 − 80 × mynum, keeping its height.
 */
using UnityEngine;

public class Itemorder : MonoBehaviour
{
    public int mynum;

    public void MyPosition()
    {
        transform.localPosition = new Vector3(300 - 80 * mynum, transform.localPosition.y, 0);
    }


}
