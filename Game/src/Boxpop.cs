/*
 * Each time the panel is enabled, it shows or hides four lock overlays and a level wall based on
 * theatherlevel in the LevelM component. A button handler shows the alert object and fades it in.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BackEnd;
using LitJson;


public class Boxpop : MonoBehaviour
{
    public GameObject Lock1;
    public GameObject Lock2;
    public GameObject Lock3;
    public GameObject Lock4;
    public GameObject Levelwall;
    public GameObject Lev2alert;
    public GameObject LevelM;
    Alert lev2alert;
    LevelM levelm;

    private void OnEnable()
    {
        lev2alert = Lev2alert.GetComponent<Alert>();
        levelm = LevelM.GetComponent<LevelM>();
        // All locks are switched on first, so they stay visible unless theatherlevel is at least
        // 2.
        Lock1.SetActive(true);
        Lock2.SetActive(true);
        Lock3.SetActive(true);
        Lock4.SetActive(true);
        if(levelm.theatherlevel>=2) 
        {
            Lock1.SetActive(false);
            Lock2.SetActive(false);
            Lock3.SetActive(false);
            Lock4.SetActive(false);
            Levelwall.SetActive(false);
        }
        else 
        {
            Levelwall.SetActive(true);
        }

    }

    public void Level2alertbtn()
    {
        Lev2alert.SetActive(true);
        lev2alert.FadeIn();
    }
}
