using UnityEngine;

/// <summary>
/// Start and Update are empty; Unity still calls Update every frame.
/// </summary>
public class Rotationeffect : MonoBehaviour
{

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
