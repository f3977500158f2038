/*
 * Shows timed reward offers and pays them out after an ad. Check10 polls every 10 seconds while
 * the device is online and theatherlevel is above 1. It shows a gem offer when gems are below 11,
 * otherwise a coin offer when coins are below 500, and hides it again after 15 seconds. The button
 * calls Adshow, which tries Unity Ads first, then skips the ad for noad buyers, then falls back to
 * ADmanager's AdMob video. tempoption records which offer is open, so the gem or coin reward can
 * be granted later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using TMPro;

public class Adpop10 : MonoBehaviour
{
    public GameObject Property;
    public GameObject Purchaser;
    public GameObject AD;
    public GameObject coinAD;
    public GameObject AdM;
    public GameObject Selfad;
    public GameObject ItemFun;
    public GameObject Itemalert;
    public GameObject LevelM;
    private LevelM levelm;
    private Property property;
    private Purchaser purchaser;
    private ADmanager adm;
    private ItemFun itemfun;
    private Alert itemalert;
    
    public TextMeshProUGUI gem;
    public TextMeshProUGUI coin;
    public int gemi;
    public int coini;

    /// <summary>
    /// Set while an offer is on screen. The reward paths clear it as soon as the reward is granted.
    /// </summary>
    public bool adon = false;
    /// <summary>
    /// 1 means the gem offer and 2 means the coin offer. Adshow and HandleShowResult read it to
    /// choose Getitemgem or Getitemcoin.
    /// </summary>
    public int tempoption;
    // Start is called before the first frame update
    void Start()
    {
        levelm = LevelM.GetComponent<LevelM>();
        property = Property.GetComponent<Property>();
        purchaser = Purchaser.GetComponent<Purchaser>();
        adm = AdM.GetComponent<ADmanager>();
        itemfun = ItemFun.GetComponent<ItemFun>();
        itemalert = Itemalert.GetComponent<Alert>();
        StartCoroutine(Check10());
    }

    IEnumerator Check10()
    {
        while (true)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (property.gem < 11 && adon == false && levelm.theatherlevel > 1)
                {
                    adon = true;
                    tempoption = 1;
                    AD.SetActive(true);
                    // The integer Random.Range excludes its upper bound, so the gem reward is 5 to
                    // 10.
                    gemi = Random.Range(5, 11);
                    gem.text = "X  " + gemi.ToString();
                    yield return new WaitForSeconds(15f);
                    AD.SetActive(false);
                    adon = false;
                    // The coroutine waits here after the offer closes, so the next offer comes at
                    // least 310 seconds later, counting the 10-second poll.
                    yield return new WaitForSeconds(300f);

                }
                else if (property.coin < 500 && adon==false && levelm.theatherlevel > 1)
                {
                    adon = true;
                    tempoption = 2;
                    coinAD.SetActive(true);
                    int multiple = 0;
                    if (levelm.theatherlevel == 1) multiple = 20;
                    else if (levelm.theatherlevel == 2) multiple = 50;
                    else if (levelm.theatherlevel == 3) multiple = 100;
                    else if (levelm.theatherlevel == 4) multiple = 200;
                    else if (levelm.theatherlevel >= 5) multiple = 500;
                    // The base is 1 to 4, times the level's multiple. At level 3 the multiple is
                    // 100, so the reward is 100, 200, 300 or 400.
                    coini = Random.Range(1, 5)* multiple;
                    coin.text = coini.ToString()+"만원";
                    yield return new WaitForSeconds(15f);
                    coinAD.SetActive(false);
                    adon = false;
                    yield return new WaitForSeconds(150f);
                }
            
            }
            yield return new WaitForSeconds(10f);
        }
    }
    public void Adshow()
    {
        // The rewardedVideo placement plays only for players who have not bought noad. The reward
        // then waits for HandleShowResult.
        if (Advertisement.IsReady("rewardedVideo")&&!purchaser.noad)
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else if (purchaser.noad)
        {
            // noad buyers get the reward straight away, without watching an ad.
            if (tempoption == 1) itemfun.Getitemgem(gemi);
            else if (tempoption == 2) itemfun.Getitemcoin(coini);
            Itemalert.SetActive(true);
            itemalert.FadeIn();
            AD.SetActive(false);
            coinAD.SetActive(false);
            adon = false;
        }
        else
        {
            // Playadmob returns true as soon as it starts the AdMob video, so the reward is
            // granted right then, not when the video ends.
            if (adm.Playadmob())
            {
                if (tempoption == 1) itemfun.Getitemgem(gemi);
                else if (tempoption == 2) itemfun.Getitemcoin(coini);
                Itemalert.SetActive(true);
                itemalert.FadeIn();
                AD.SetActive(false);
                coinAD.SetActive(false);
                adon = false;
            }
            else
            {
                // Neither ad network has a video ready, so the player's own ad is shown instead.
                Showselfad();

            }
        }
      
    }
    void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
    {
        switch (result)
        {
            case UnityEngine.Advertisements.ShowResult.Failed:
                Showselfad();
                Debug.LogError("The ad failed to be shown.");
                break;
            // A skipped video grants nothing and leaves the offer open.
            case UnityEngine.Advertisements.ShowResult.Skipped:
                Debug.LogError("스킵하였습니다");
                break;
            case UnityEngine.Advertisements.ShowResult.Finished:
                Debug.Log("광고재생완료");
                if (tempoption == 1) itemfun.Getitemgem(gemi);
                else if (tempoption == 2) itemfun.Getitemcoin(coini);
                Itemalert.SetActive(true);
                itemalert.FadeIn();
              
                AD.SetActive(false);
                coinAD.SetActive(false);
                adon = false;
                break;
        }
    }

    /// <summary>
    /// Activates Selfad and hides the gem offer object AD.
    /// </summary>
    public void Showselfad() {
        Selfad.SetActive(true);
        AD.SetActive(false);
    }
}
