/*
 * Moves the object down on screens with a height-to-width ratio above 1.8, by (ratio-1.8)*24. A
 * ratio of 2.0 lowers it 4.8 units. Local z is set to 1 in both cases.
 */
using UnityEngine;

public class CanvasPosition : MonoBehaviour
{
    void Start()
    {
        float h = Screen.height;
        float w = Screen.width;

        float screenratio = h / w;

        if (screenratio > 1.8)
        {
            float a = (screenratio - 1.8f) * 24f;
            this.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - a, 1);
        }
        else
        {
            this.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 1);
        }
        
    }

}
