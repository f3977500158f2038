/*
 * Runs the startup login for a Unity scene. Start loads the saved ID and password and starts two
 * coroutines: one drifts a cloud until the game starts, and one polls connectivity and the
 * backend. When backend initialization succeeds, BackendCallback sets initialcheck. The polling
 * loop then either creates a random custom account (no stored ID) or logs in with the stored pair.
 * A successful login saves the credentials, hands them to the SceneController and calls
 * MainLoader(1) once, setting gamestart, which ends both loops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BackEnd;
using UnityEngine.UI;
using System.Text;


public class LoginManager : MonoBehaviour
{
    public GameObject SceneController;
    /// <summary>
    /// gamestart is set only by a successful login or by the offline path, and it is what stops
    /// Check1 and breaks Check3.
    /// </summary>
    bool buttons = false;

    private bool gamestart = false;

    private string IdToken;
    public Text myID;
    public GameObject Buttons;
    public GameObject loginbtn;
    public GameObject signbtn;
    public GameObject Notstable;
    public GameObject Logo1;
    public GameObject Cloud;
    public Button login;
    public Button sign;
    public bool initialcheck = false;
    public string ID = "";
    public string password = "";
    private SceneController scenecontroller;
    void Start()
    {
        // PlayerPrefs.GetString returns an empty string for a missing key, so a first run leaves
        // ID empty and takes the sign-up branch.
        ID = PlayerPrefs.GetString("ID");
        password = PlayerPrefs.GetString("password");
        scenecontroller = SceneController.GetComponent<SceneController>();
        StartCoroutine(Check1());
        StartCoroutine(Check3());
    }
    IEnumerator Check1()
    {
        while (!gamestart)
        {
            // Moves the cloud 4 units per 0.1 s tick, about 40 units per second, and forces z to
            // 0.
            Cloud.transform.localPosition = new Vector3(Cloud.transform.localPosition.x + 4f, Cloud.transform.localPosition.y, 0f);
            yield return new WaitForSeconds(0.1f);
        }

    }
    IEnumerator Check3()
    {
        // When offline at launch the main scene still loads after 5 seconds, with the notice
        // shown.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Notstable.SetActive(true);
            yield return new WaitForSeconds(5f);
            scenecontroller.MainLoader(1);
            gamestart = true;
        }
        else
        {
            if (Backend.IsInitialized == false)
            {
                Backend.Initialize(BackendCallback);    //초기화
            }
        }
        // Each online pass waits about 9 s (0.1, then 8) plus 5 s before the next try, and longer
        // when it initializes or signs up. Offline passes only wait 5 s.
        while (true)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                yield return new WaitForSeconds(0.1f);

                if (Backend.IsInitialized == false)
                {
                    Backend.Initialize(BackendCallback);    //초기화
                    yield return new WaitForSeconds(1f);
                }
                if (ID == "" && initialcheck == true)
                {
                    Debug.Log("가입");
                    Autosignup();
                    yield return new WaitForSeconds(2f);
                }
                // Autosignup has just filled ID, so on a first run this branch logs in with the
                // new pair in the same pass.
                if (ID != "" && initialcheck == true)
                {
                    Debug.Log("로그인");
                    ACustomLogin();
                    if (gamestart == false)
                    {
                        myID.text = "ID : " + PlayerPrefs.GetString("ID");
                    }
                }

                yield return new WaitForSeconds(8f);
                // If 8 seconds pass without a login, the manual login and sign-up buttons and the
                // notice are revealed.
                if (initialcheck == true && gamestart == false)
                {
                    loginbtn.gameObject.SetActive(true);
                    signbtn.gameObject.SetActive(true);
                    Notstable.gameObject.SetActive(true);
                }
                if (gamestart == true)
                    break;
            }
            yield return new WaitForSeconds(5f);
        }
    }
    public void Autosignup()
    {
        if (Backend.IsInitialized == false)
        {
            Backend.Initialize(BackendCallback);    //초기화
        }
        ID = GenerateRandomAlphanumeric(20, true);
        password = GenerateRandomAlphanumeric(20, true);
        // The sign-up result is not checked, and nothing is saved here. ACustomLogin stores the
        // pair only after a login succeeds.
        Backend.BMember.CustomSignUp(ID, password);
    }
    public void ACustomLogin()
    {

        if (Backend.IsInitialized == false)
        {
            Backend.Initialize(BackendCallback);    //초기화
        }
        BackendReturnObject bro = Backend.BMember.CustomLogin(ID, password);
        if (bro.IsSuccess())
        {
            scenecontroller.ID = ID;
            scenecontroller.password = password;
            PlayerPrefs.SetString("ID", ID + "");
            PlayerPrefs.SetString("password", password + "");
            // The guard keeps repeated logins from calling MainLoader more than once.
            if (gamestart == false)
            {
                gamestart = true;
                scenecontroller.MainLoader(1);
            }
        }
    }



    void BackendCallback()
    {
        if (Backend.IsInitialized)
        {
            Backend.Utils.GetServerTime();
            Backend.Utils.GetServerTime();
            // initialcheck gates every sign-up and login attempt in Check3, so nothing is tried
            // until this succeeds.
            initialcheck = true;
        }
        else
        {
            Notstable.SetActive(true);
        }
    }
    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // A time scale of 0 pauses time-scaled updates while the game is hidden.
            Time.timeScale = 0f;
        }
        else //if we are ON screen again
        {
            Time.timeScale = 1f;
        }
    }

    public static void longLog(string str)
    {
        int maxLogSize = 1000;
        Debug.Log("length: " + str.Length);

        if (str.Length > maxLogSize)
        {
            Debug.Log(str.Substring(0, maxLogSize));
            // A 2500-character string logs its length and 1000 characters, then recurses on the
            // remaining 1500, and so on until a final 500-character piece.
            longLog(str.Substring(maxLogSize));
        }
        else
        {
            Debug.Log(str);
        }
    }


    public static string GenerateRandomAlphanumeric(int length = 44, bool removeMistakableChar = true)
    {
        string guidStr = System.Guid.NewGuid().ToString("N");
        // The 32 hex characters of the GUID become 32 UTF-8 bytes, which encode to 44 Base64
        // characters, so length must be at most 44 or Substring throws.
        string base64Str = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(guidStr));

        base64Str = base64Str.Substring(0, length);

        if (removeMistakableChar)
        {
            // Upper-casing before the replacements means letters like o and s are also caught as O
            // and S.
            base64Str = base64Str.ToUpper();

            System.Text.StringBuilder sb = new System.Text.StringBuilder(base64Str);
            sb.Replace("0", "2");
            sb.Replace("O", "Z");
            sb.Replace("8", "4");
            sb.Replace("S", "Y");
            sb.Replace("1", "X");
            sb.Replace("9", "6");
            base64Str = sb.ToString();
        }
        return base64Str;
    }
}
