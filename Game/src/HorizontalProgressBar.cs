using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar filled from 0 to 1; the fill image follows Value.
/// </summary>
public class HorizontalProgressBar : MonoBehaviour
{
    public Image Fill;
    private float value;

    public float Value
    {
        get { return value; }
        set
        {
            this.value = Mathf.Clamp01(value);
            Fill.fillAmount = this.value;
        }
    }
}
