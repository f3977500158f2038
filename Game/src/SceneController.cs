/*
 * Persists across scene loads and carries the login ID, password and no-ad flag that other scripts
 * read, reachable through Instance. MainLoader waits one second, then loads a scene by build index
 * while showing a loading screen whose slider follows the load.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneController : MonoBehaviour
{

    public static SceneController Instance;
    public GameObject LoadingScreen;
    public Slider slider;

    public string ID;
    public string password;

    public bool noad;


    public int scnum;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // Each Awake overwrites Instance, so the most recently woken copy wins.
        Instance = this;
    }
    public void MainLoader(int sceneIndex)
    {
        StartCoroutine(LoadAsynchronously(sceneIndex));
    }

    IEnumerator LoadAsynchronously(int sceneIndex)
    {
        yield return new WaitForSeconds(1.0f);

        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        LoadingScreen.SetActive(true);
        while (!operation.isDone)
        {
            // Unity reports progress up to 0.9 until the scene activates, so dividing by 0.9 maps
            // it to 0 to 1; 0.45 shows as 0.5.
            float progressValue = Mathf.Clamp01(operation.progress / 0.9f);
            slider.value = progressValue;
            yield return null;
        }
    }

    /// <summary>
    /// The coroutine never hides the loading screen, so this must be called once the new scene is
    /// ready.
    /// </summary>
    public void Closebar()
    {
        LoadingScreen.SetActive(false);
    }


}
