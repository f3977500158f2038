/*
 * Marks one spot of dirt on a floor. Start gives it a random uniform size and rotation, and Minus,
 * when it is swept, plays the broom sound if effects are on, replays the Menji particle here and
 * tells the FloorCheck two levels up to lower its count.
 */
using UnityEngine;

public class Randomme : MonoBehaviour
{
    public GameObject Menji;
    public GameObject MusicM;
    public GameObject Broomsound;

    private MusicM musicm;

    private void Start()
    {
        MusicM = GameObject.Find("MusicManager");
        musicm = MusicM.GetComponent<MusicM>();

        float randomsize = Random.Range(0.01f, 0.02f);
        transform.localScale = new Vector3(randomsize, randomsize, 0.0f);
        // The int overload of Random.Range excludes its maximum, so the angle is 0 to 359 degrees.
        transform.localRotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
    }

    public void Minus()
    {
        if (musicm.effecton)
        {
            Broomsound = GameObject.Find("Effect").transform.Find("broom").gameObject;
            Broomsound.GetComponent<AudioSource>().Play();
        }
        Menji = GameObject.Find("ParticleCanvas").transform.Find("Menji").gameObject;
        Menji.SetActive(false);
        Menji.transform.position = gameObject.transform.position;
        // Turning it off and on restarts the particle at the new position.
        Menji.SetActive(true);
        gameObject.transform.parent.parent.gameObject.GetComponent<FloorCheck>().Popcornminus();
    }



}
