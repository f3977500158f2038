/*
 * Spins its object about the Z axis at 100 degrees per second of scaled time.
 */
using UnityEngine;

public class Whirl : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        transform.Rotate(new Vector3(0, 0, 100) * Time.deltaTime);
    }
}
