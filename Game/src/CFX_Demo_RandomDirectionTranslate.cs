/*
 * Picks a random direction at Start, masks it by axis and offsets it by baseDir. Update then moves
 * the object along it at speed units per second, in local space, adding gravity if gravity is set.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour {
    public bool gravity = false;
    public float speed = 30;
    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;
    private Vector3 dir;

	// Use this for initialization
	void Start () {
        // All three components are 0 to 360, so before masking the direction never has a negative
        // part.
        dir = new Vector3(UnityEngine.Random.Range(0f, 360f),
                          UnityEngine.Random.Range(0f, 360f),
                          UnityEngine.Random.Range(0f, 360f)
                          ).normalized;

        // The default axis (0, 0, 1) keeps only z. The result is not normalized again, so its
        // length can be less than 1.
        dir.Scale(axis);
        dir += baseDir;
    }
	
	// Update is called once per frame
	void Update () {
        transform.Translate(dir * speed * Time.deltaTime);
        
        if (gravity)
            transform.Translate(Physics.gravity * Time.deltaTime);
    }
}
