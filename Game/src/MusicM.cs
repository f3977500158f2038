using UnityEngine;

/// <summary>
/// Sound settings on the MusicManager object; effecton tells whether effect sounds play.
/// </summary>
public class MusicM : MonoBehaviour
{
    public bool effecton = true;
}
