using UnityEngine;

public class ApplicationSet : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        // Asks for 30 frames per second before any Update runs.
        Application.targetFrameRate = 30;
	}
}
