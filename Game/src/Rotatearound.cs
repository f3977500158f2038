/*
 * Spins the object in place at m_speed degrees per second about an axis that wanders from frame to
 * frame.
 */
using UnityEngine;

public class Rotatearound : MonoBehaviour {

    public float m_speed = 100f;
    float x;

    float z;

    // Use this for initialization
    void Start () {
       

    }
    void Update()
    {
        // x and z drift a little each frame. As they grow, the normalized axis tilts away from the
        // fixed 0.6 y component.
        x = x+(Time.deltaTime * Random.Range(-1.5f, 1.5f));
        z = z+(Time.deltaTime * Random.Range(-1.5f, 1.5f));
        
        transform.RotateAround(transform.position,new Vector3(x, 0.6f, z).normalized, Time.deltaTime * m_speed);
        
    }
}
