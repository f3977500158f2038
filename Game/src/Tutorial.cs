/*
 * Runs the opening tutorial as a numbered sequence of dialogue steps, with the current step stored
 * in scnum. Start first reads the scnum of the tagged SceneManager's SceneController; any positive
 * value there skips the tutorial by deactivating this object. Otherwise Start pauses time, shows
 * the tutorial scene and opens the nickname popup. Update then moves one step forward on each left
 * click through steps 1–7 and 9–11. Each ScNN method hides every dialogue element through
 * Resettalk and then shows only its own. No Update branch starts step 1 or step 9, so Sc01 and
 * Sc09 run only when something else calls them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class Tutorial : MonoBehaviour
{
    public GameObject TutorialScene;
    public GameObject Bmusic;
    public GameObject Tmusic;
    public GameObject Nicknamepop;

    public GameObject NetworkM;
    public GameObject KFace1;
    public GameObject KFace2;
    public GameObject KFace3;

    public GameObject Fire;

    public GameObject Face1;
    public GameObject Face2;
    public GameObject Face3;
    public GameObject Face4;
    public GameObject Textback;
    public GameObject BtmPanel;
    public GameObject Talk1;
    public GameObject Talk2;
    public GameObject Talk3;

    public GameObject SceneMain;
    public GameObject Ktextback;
    public GameObject Ktalk1;
    public GameObject Ktalk2;
    public GameObject Ktalk3;
    public GameObject Ktalk4;
    public GameObject Ktalk5;
    public GameObject Ktalk6;
    public GameObject Point1;
    public GameObject Point2;

    /// <summary>
    /// Current tutorial step. 0 means not started, 1–12 are the dialogue steps, and 13 means
    /// skipped; Update reads it to choose the next step.
    /// </summary>
    public int scnum;
    public TextMeshProUGUI usernameplustext;
    /// <summary>
    /// Cached in Start and read in Sc02 for the player's nickname.
    /// </summary>
    private NetworkM networkm;

    // Start is called before the first frame update
    void Start()
    {
        Bmusic.SetActive(true);
        networkm = NetworkM.GetComponent<NetworkM>();

        // The tagged object must exist and carry a SceneController. Any positive scnum on it
        // forces this object's step to 13, so the tutorial does not run.
        if (GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneController>().scnum > 0)
        {
            scnum = 13;
            
        }
        if (scnum == 0)
        { 
            // Pausing time stops time-scaled gameplay while the dialogue is open. Update and mouse
            // input still run, so clicks keep advancing the steps.
            Time.timeScale = 0;
            SceneMain.SetActive(false);
            TutorialScene.SetActive(true);
            BtmPanel.SetActive(false);
            // The nickname popup comes before any dialogue; step 1 starts only when Sc01 is
            // called.
            Beforesc();
        }
        else
        {
            // Any nonzero starting value is normalised to 13, which has no Update branch.
            // Deactivating the object then stops Update altogether.
            scnum = 13;
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Steps 0, 8, 12 and 13 have no branch, so clicks are ignored there. At 8 the player is
        // back in the main scene until Sc09 is called.
        if(Input.GetMouseButtonDown(0))
        {
            if (scnum == 1)
            {
                Sc02();
            }
            else if(scnum == 2)
            {
                Sc03();
            }
            else if (scnum == 3)
            {
                Sc04();
            }
            else if (scnum == 4)
            {
                Sc05();
            }
            else if (scnum == 5)
            {
                Sc06();
            }
            else if (scnum == 6)
            {
                Sc07();
            }
            else if (scnum == 7)
            {
                Sc08();
            }
            else if (scnum == 9)
            {
                Sc10();
            }
            else if (scnum == 10)
            {
                Sc11();
            }
            else if (scnum == 11)
            {
                Sc12();
            }
        }
    }

    /// <summary>
    /// Hides every face, text background, speech line and the fire effect, so a step shows only
    /// what it turns on after this call.
    /// </summary>
    void Resettalk()
    {
        Face1.SetActive(false);
        Face2.SetActive(false);
        Face3.SetActive(false);
        Face4.SetActive(false);
        KFace1.SetActive(false);
        KFace2.SetActive(false);
        KFace3.SetActive(false);

        Textback.SetActive(false);
        Talk1.SetActive(false);
        Talk2.SetActive(false);
        Talk3.SetActive(false);
        
        Ktextback.SetActive(false);
        Ktalk1.SetActive(false);
        Ktalk2.SetActive(false);
        Ktalk3.SetActive(false);
        Ktalk4.SetActive(false);
        Ktalk5.SetActive(false);
        Ktalk6.SetActive(false);

        Fire.SetActive(false);
    }

    public void Beforesc()
    {
        Nicknamepop.SetActive(true);
    }

    /// <summary>
    /// Swaps the background track for the tutorial track and shows the first face over the fire
    /// effect.
    /// </summary>
    public void Sc01()
    {
        Bmusic.SetActive(false);
        Tmusic.SetActive(true);
        scnum = 1;
        Resettalk();
        Fire.SetActive(true);
        Face1.SetActive(true);
    }

    public void Sc02()
    {
        scnum = 2;
        Resettalk();
        Face2.SetActive(true);
        Textback.SetActive(true);
        Talk1.SetActive(true);
        // Builds this line at runtime with the nickname taken from NetworkM, so the nickname must
        // be set before step 2 is reached.
        usernameplustext.text = "야 !!!! 나 " + networkm.nickname + "이야 ~ \n회사에서 짤려도 할거 없을까봐? ";
    }

    public void Sc03()
    {
        scnum = 3;
        Resettalk();
        Face3.SetActive(true);
        Textback.SetActive(true);
        Talk2.SetActive(true);
    }

    public void Sc04()
    {
        scnum = 4;
        Resettalk();
        Face4.SetActive(true);
        Textback.SetActive(true);
        Talk3.SetActive(true);
    }    
    public void Sc05()
    {
        scnum = 5;
        Resettalk();
        Ktextback.SetActive(true);
        Ktalk1.SetActive(true);
        KFace1.SetActive(true);
    }

    public void Sc06()
    {
        scnum = 6;
        Resettalk();
        Ktextback.SetActive(true);
        Ktalk2.SetActive(true);
        KFace2.SetActive(true);
    }

    public void Sc07()
    {
        scnum = 7;
        Resettalk();
        Ktextback.SetActive(true);
        Ktalk3.SetActive(true);
        KFace3.SetActive(true);
    }

    /// <summary>
    /// Ends the first part of the tutorial. It hides the tutorial scene, brings back the main
    /// scene, bottom panel and Point1, restores the background music and lets time run again.
    /// </summary>
    public void Sc08()
    {
        scnum = 8;
        Resettalk();
        TutorialScene.SetActive(false);
        SceneMain.SetActive(true);
        BtmPanel.SetActive(true);
        Point1.SetActive(true);
        Tmusic.SetActive(false);
        Bmusic.SetActive(true);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Reopens the tutorial scene and pauses time again for steps 9–11.
    /// </summary>
    public void Sc09()
    {
        scnum = 9;
        Resettalk();
        TutorialScene.SetActive(true);
        Time.timeScale = 0;
        Ktextback.SetActive(true);
        Ktalk4.SetActive(true);
        KFace2.SetActive(true);
    }

    public void Sc10()
    {
        scnum = 10;
        Resettalk();
        Ktextback.SetActive(true);
        Ktalk5.SetActive(true);
        KFace1.SetActive(true);

    }

    public void Sc11()
    {
        scnum = 11;
        Resettalk();
        Ktextback.SetActive(true);
        Ktalk6.SetActive(true);
        KFace2.SetActive(true);
    }

    /// <summary>
    /// Final step. It closes the tutorial, shows Point2 and resumes time; with scnum at 12 no later
    /// click does anything.
    /// </summary>
    public void Sc12()
    {
        scnum = 12;
        Resettalk();
        TutorialScene.SetActive(false);
        Point2.SetActive(true);
        Time.timeScale = 1;
    }
}
