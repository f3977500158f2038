/*
 * Shrinks the object on screens with a height-to-width ratio above 1.8. A ratio of 2.0 gives a
 * shrink of 0.1 and a scale of 0.9. The z scale is set to 0 in both branches.
 */
using UnityEngine;

public class CanvasSizeCheck : MonoBehaviour
{
    
    void Awake()
    {
        float h = Screen.height;
        float w = Screen.width;

        float screenratio = h / w;

        if (screenratio > 1.8)
        {
            float shrink = (screenratio - 1.8f) * 0.5f;

            this.transform.localScale = new Vector3(1-shrink, 1-shrink, 0);
        }
        else
        {
            this.transform.localScale = new Vector3(1, 1, 0);
        }

    }

}
