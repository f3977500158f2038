/*
 * Tracks two progressions for the theater: a rank from 1 to 6, raised by average satisfaction and
 * floor count, and a player level, raised from accumulated points. Start resolves the component
 * references and launches Check1, a coroutine that ticks once per second. Each tick alternates the
 * sign between a rank star and a rank title, checks the rank thresholds, turns points into a level
 * once the threshold is met, and refreshes the progress bar. Startplus and LevelChange redraw the
 * display and show alerts when rank or level rises.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LevelM : MonoBehaviour
{
    public GameObject Progress;
    public GameObject LevelupAlert;
    public GameObject StartLevelupAlert;
    public GameObject Paper;
    public GameObject Boxinfo;
    public GameObject Coninfo;
    public GameObject BuildingInfo;
    private Info boxinfo;
    private Info coninfo;
    private BuildingInfo buildinginfo;
    public GameObject StarG;
    public GameObject Leveltext;
    public GameObject Stareffect;
    /// <summary>
    /// Theater rank from 1 to 6; any other value hides every star and leaves the title text
    /// unchanged.
    /// </summary>
    public int theatherlevel;
    public GameObject ItemM;
    private ItemFun itemfun;

    public GameObject Star1; //영화표
    public GameObject Star2; //황금영화티켓
    public GameObject Star3; //전광판티켓
    public GameObject Star4; //릴로페이드
    public GameObject Star5; //만두과자
    public GameObject Star6; //오로라티켓

    public int mylevel;
    /// <summary>
    /// Ticks since the sign last swapped; the swap happens once this exceeds 5, so about every six
    /// seconds.
    /// </summary>
    public int signchange;
    /// <summary>
    /// Which face of the sign is showing: 1 means the star, 0 means the title text.
    /// </summary>
    public int signchange2;

    public int mylevelpoint;
    public TextMeshProUGUI mylevelGUI;
    public TextMeshProUGUI leveltext;
    private Slider progress;
    /// <summary>
    /// When set, Start resets rank, level and points to their starting values and then clears the
    /// flag.
    /// </summary>
    public bool firstcheck;

    Alert levelupalert;
    Alert startlevelupalert;
    
    private void Start()
    {
        if (firstcheck)
        {
            theatherlevel = 1;
            mylevel = 1;
            mylevelpoint = 0;
            firstcheck = false;
        }
        
        progress = Progress.GetComponent<Slider>();
        mylevelGUI.text = mylevel.ToString();
        levelupalert=LevelupAlert.GetComponent<Alert>();
        startlevelupalert = StartLevelupAlert.GetComponent<Alert>();
        buildinginfo = BuildingInfo.GetComponent<BuildingInfo>();
        boxinfo = Boxinfo.GetComponent<Info>();
        coninfo= Coninfo.GetComponent<Info>();
        itemfun = ItemM.GetComponent<ItemFun>();
        // Writes the title for the current rank before the first tick, because the coroutine only
        // rewrites it when the sign swaps.
        Leveleffect2();
        StartCoroutine(Check1());
    }

    //레벨별 효과
    public void Leveleffect()
    {
        // Every star is hidden first, so at most the one matching the rank stays visible.
        Star1.SetActive(false);
        Star2.SetActive(false);
        Star3.SetActive(false);
        Star4.SetActive(false);
        Star5.SetActive(false);
        Star6.SetActive(false);
        if (theatherlevel == 1) Star1.SetActive(true);
        else if (theatherlevel == 2) Star2.SetActive(true);
        else if (theatherlevel == 3) Star3.SetActive(true);
        else if (theatherlevel == 4) Star4.SetActive(true);
        else if (theatherlevel == 5) Star5.SetActive(true);
        else if (theatherlevel == 6) Star6.SetActive(true);
    }
    public void Leveleffect2()
    {
        if (theatherlevel == 1) leveltext.text = "동네 구멍가게 영화관";
        else if (theatherlevel == 2) leveltext.text = "왠지 어설픈 극장";
        else if (theatherlevel == 3) leveltext.text = "흔한 평범한 극장";
        else if (theatherlevel == 4) leveltext.text = "매일 가고싶은 멋진 극장";
        else if (theatherlevel == 5) leveltext.text = "고객만족 럭셔리 극장";
        else if (theatherlevel == 6) leveltext.text = "세계 최고의 영화관";
    }

    IEnumerator Check1()
    {
        // Endless loop, paced by the one-second wait at its end.
        for(; ; )
        {
            signchange++;
            if(signchange>5)
            {
                // Swaps the sign to the other face and redraws that face for the current rank.
                if (signchange2 == 1)
                {
                    StarG.SetActive(false);
                    Leveltext.SetActive(true);
                    Leveleffect2();
                    signchange2 = 0;
                }
                else if (signchange2 == 0)
                {
                    StarG.SetActive(true);
                    Leveltext.SetActive(false);
                    Leveleffect();
                    signchange2 = 1;
                }
                signchange = 0;
            }
            //레벨 체크
            float avgsatisfaction = (boxinfo.satisfaction * 100 + coninfo.satisfaction * 100) * 0.5f;
            // The average of the two satisfactions as a percent, e.g. 0.5 and 0.7 give 60.
            // Each branch needs the current rank, so the rank rises at most one step per tick.
            if (avgsatisfaction >= 55 && buildinginfo.currentfloor >= 4 && theatherlevel == 1) { theatherlevel = 2; Startplus(); }
            else if (avgsatisfaction >= 65 && buildinginfo.currentfloor >= 6 && theatherlevel == 2) { theatherlevel = 3; Startplus(); }
            else if (avgsatisfaction >= 80 && buildinginfo.currentfloor >= 11 && theatherlevel == 3) { theatherlevel = 4; Startplus(); }
            else if (avgsatisfaction >= 90 && buildinginfo.currentfloor >= 20 && theatherlevel == 4) { theatherlevel = 5; Startplus(); }
            else if (avgsatisfaction >= 95 && buildinginfo.currentfloor >= 25 && theatherlevel == 5) { theatherlevel = 6; Startplus(); }

            //레벨포인트 이상값방지
            if(mylevelpoint>10000)
            {
                mylevelpoint = 0;
            }
            //레벨 상승
            if (mylevelpoint >= mylevel *100)
            {
                if(mylevel>=100)
                {
                    // At level 100 or above, meeting the threshold leaves the loop and ends the
                    // coroutine, stopping the sign swaps, rank checks and bar updates.
                    break;
                }
                LevelChange();
                mylevelpoint = 0;
            }

            //프로그레스바 갱신
            progress.value = (float)mylevelpoint/ (mylevel*100);
            yield return new WaitForSeconds(1f);
        }
    }

    public void Startplus()
    {
        // Redraws whichever face is showing now, so the new rank appears at once instead of at the
        // next swap.
        if (signchange2 == 1)
        {
            Leveleffect();
        }
        else
        {
            Leveleffect2();
        }
        Stareffect.SetActive(true);
        StartLevelupAlert.SetActive(true);
        startlevelupalert.FadeIn();
    }

    public void LevelChange()
    {
        mylevel = mylevel + 1;
        // Each level gained grants 5 of the gem item.
        itemfun.Getitemgem(5);
        mylevelGUI.text = mylevel.ToString();
        LevelupAlert.SetActive(true);
        levelupalert.FadeIn();
        Paper.SetActive(true);
    }
    
}
