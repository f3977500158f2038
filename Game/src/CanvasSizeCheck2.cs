/*
 * Sets the object's local scale to 1 on all three axes at start.
 */
using UnityEngine;

public class CanvasSizeCheck2 : MonoBehaviour
{
    void Start()
    {
        this.transform.localScale = new Vector3(1, 1, 1);
    }

}
