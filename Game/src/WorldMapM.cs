using UnityEngine;

public class WorldMapM : MonoBehaviour
{
    // The map scene starts here: its loading screen comes down.
    void Start() { SceneController.Instance.Closebar(); }

    /// <summary>
    /// Loads the main scene with index 1; index 2 is the Seoul map.
    /// </summary>
    public void Mainland()
    {
        SceneController.Instance.MainLoader(1);
    }

    public void Seoul()
    {
        SceneController.Instance.MainLoader(2);
    }
}
