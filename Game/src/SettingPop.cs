/*
 * Drives the settings popup: it shows the player ID from SceneController, opens external pages,
 * restores purchases, starts a new game and moves the save file to and from a remote server.
 * SaveCafeData flushes the auto-save and uploads SaveData.es3 under the player's ID. LoadCafeData
 * downloads the file named by the typed key to a side file. DownloadFileCompleted then copies it
 * over the local save and uploads the result as a backup under the current ID. The save and load
 * buttons are disabled while a transfer runs and are re-enabled only when it fails.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using System.Net;
using System;
using System.ComponentModel;
using UnityEngine.UI;


public partial class SettingPop : MonoBehaviour
{
    public GameObject NetworkM;
    public GameObject Opensound;
    public GameObject Info0202a;
    public GameObject Info0202g;
    public GameObject Purchaser;
    public GameObject TutorialM;
    public Button Saveobject;
    public Button Loadobject;
    public TextMeshProUGUI tempkey;
    public InputField tempkeyinput;
    private NetworkM networkm;
    public string donstsavetempid;
    private Purchaser purchaser;
    private Tutorial tutorial;
    public Text IDtext;
    SceneController sc;
    public event DownloadDataCompletedEventHandler DownloadDataCompleted;
    // Start is called before the first frame update
    void Start()
    {
        Opensound.GetComponent<AudioSource>().Play();
        networkm = NetworkM.GetComponent<NetworkM>();
        purchaser = Purchaser.GetComponent<Purchaser>();
        tutorial = TutorialM.GetComponent<Tutorial>();
        Info0202g.SetActive(true);
    }

    /// <summary>
    /// sc is looked up again on each enable; ReNewGame and the transfer methods depend on it being
    /// set here.
    /// </summary>
    void OnEnable()
    {
        sc = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneController>();
        IDtext.text = "ID : "+ sc.ID;
    }

    /// <summary>
    /// This and the next three methods each open an external page or the mail client through
    /// Application.OpenURL.
    /// </summary>
    public void Cafe()
    {
        Application.OpenURL("http://m.cafe.naver.com/cinematycoon");
    }

    public void Mail()
    {
        Application.OpenURL("mailto:support@cinema.example");
    }

    public void Youtube()
    {
        Application.OpenURL("http://www.youtube.com/examplechannel");
    }

    public void Vote()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.lorleza.cinematycoon");
    }

    

    /// <summary>
    /// A restore is requested only while the no-ad purchase is not yet recorded.
    /// </summary>
    public void Restorebtn()
    {
        if(purchaser.noad == false)
        {
            purchaser.RestorePurchase();
        }
    }

    /// <summary>
    /// Carries the no-ad flag into SceneController, sets scnum to 13, empties SaveData.es3 and
    /// writes only this transform into it. Sync flushes that to disk before MainLoader(1) runs.
    /// </summary>
    public void ReNewGame()
    {
        if (purchaser.noad)
        {
            sc.noad = true;
        }
        sc.scnum = 13;
        ES3File file = new ES3File("SaveData.es3");
        file.Clear();
        file.Save<Transform>("myTransform", transform);
        file.Sync();

        sc.MainLoader(1);
    }

    public void SaveCafeData()
    {
        Saveobject.interactable = false;
        // The auto-save is written first so that the uploaded file holds the current state.
        ES3AutoSaveMgr.Instance.Save();

        using (WebClient webClient = new WebClient())
        {

            webClient.Credentials = new NetworkCredential("<ftp-user>", "<ftp-password>");
            webClient.UploadFileCompleted += OnFileUploadCompleted;
            // The remote file is named after the player ID, so each ID keeps a single save there.
            Uri uri = new Uri("ftp://saves.example:21/usersave/" + sc.ID + ".es3");

            webClient.UploadFileAsync(uri, "STOR", Application.persistentDataPath + "/SaveData.es3");

        }
    }

   
    /// <summary>
    /// The download is skipped when the typed key equals the ID stored in PlayerPrefs. The key is
    /// escaped before it goes into the URL.
    /// </summary>
    public void LoadCafeData()
    {
        //재로딩 시에만 불러오기
        if (PlayerPrefs.GetString("ID") != tempkeyinput.text)
        {
            Loadobject.interactable = false;
            // Create a new WebClient instance.
            WebClient myWebClient = new WebClient();
            // Concatenate the domain with the Web resource filename.


            Debug.Log(tempkeyinput.text);
            Uri uri = new Uri("http://saves.example/usersave/" + Uri.EscapeDataString(tempkeyinput.text) + ".es3");
            myWebClient.DownloadFileCompleted += DownloadFileCompleted;
            // The download goes beside the save, which it replaces only once it has arrived.
            myWebClient.DownloadFileAsync(uri, Application.persistentDataPath + "/SaveData.es3.download");
           

        }
        else
        {
            Debug.Log("동일기기");
        }
    }

    void OnFileUploadCompleted(object sender, UploadFileCompletedEventArgs e)
    {
        if (e.Error == null)
        {
            // On success the ID is shown as the key that LoadCafeData expects. The save button
            // stays disabled.
            tempkey.text = sc.ID;
            
        }
        else
        {
            Debug.Log("실패");
            Saveobject.interactable = true;
        }
    }

    void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
    {
        Debug.Log(e.Error);
        // Loadobject stays disabled on success. The backup goes to a separate remote folder, and
        // its completion is handled by OnFileUploadCompleted2.
        if (e.Error == null)
        {
            //세이브 파일있음
            System.IO.File.Copy(Application.persistentDataPath + "/SaveData.es3.download", Application.persistentDataPath + "/SaveData.es3", true);
            using (WebClient webClient = new WebClient())
            {
                webClient.Credentials = new NetworkCredential("<ftp-user>", "<ftp-password>");
                webClient.UploadFileCompleted += OnFileUploadCompleted2;
                Uri uri = new Uri("ftp://saves.example:21/backup/" + sc.ID + ".es3");
                webClient.UploadFileAsync(uri, "STOR", Application.persistentDataPath + "/SaveData.es3");
            }
          

        }
        else
        {
            Debug.Log("실패");
            Loadobject.interactable = true;
        }
    }
}
