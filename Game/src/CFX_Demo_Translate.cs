/*
 * At Start, turns the object to random local Euler angles. Update then moves it along axis in its
 * own space, so that start angle sets its heading.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour {
    public bool gravity = false;
    public float speed = 30;
    public Vector3 rotation = Vector3.forward;
    public Vector3 axis = Vector3.forward;
    private Vector3 dir;

	// Use this for initialization
	void Start () {
        dir = new Vector3(UnityEngine.Random.Range(0f, 360f), 
                          UnityEngine.Random.Range(0f, 360f),
                          UnityEngine.Random.Range(0f, 360f)
                          );
        // Each random angle is scaled by the matching component of rotation. The default (0, 0, 1)
        // randomizes only the z roll.
        dir.Scale(rotation);
        transform.localEulerAngles = dir;
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(axis * speed * Time.deltaTime, Space.Self);
    }
}
