/*
 * Computes and pays out an offline coin reward. Calcoin measures the seconds between the server's
 * UTC time and NetworkM's quittimestamp. It hides this panel when there is no timestamp or when
 * less than 10 minutes have passed, and otherwise shows a level-scaled coin amount with the time
 * away. Getcoin credits that amount and clears the timestamp. It uses the component references
 * Calcoin caches, so Calcoin must run first.
 */
using UnityEngine;
using TMPro;

public class Idle : MonoBehaviour
{
    public GameObject NetworkM;
    public GameObject ItemFun;
    public GameObject LevelM;
    public GameObject Itemalert;
    public GameObject ItemM;

    NetworkM networkm;
    LevelM levelm;
    ItemFun itemfun;
    Alert itemalert;

    public TextMeshProUGUI co1;
    public TextMeshProUGUI co2;

    public int idlecoin;

    public void Calcoin()
    {
        networkm = this.NetworkM.GetComponent<NetworkM>();
        levelm = this.LevelM.GetComponent<LevelM>();
        itemfun = ItemM.GetComponent<ItemFun>();
        itemalert = Itemalert.GetComponent<Alert>();

        double awayseconds = 0;

        if (networkm.quittimestamp != 0)
        {
            System.DateTime currentDate = System.DateTime.Parse(BackEnd.Backend.Utils.GetServerTime().GetReturnValuetoJSON()["utcTime"].ToString());

            System.TimeSpan diff = currentDate - new System.DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
            awayseconds = (int)diff.TotalSeconds - networkm.quittimestamp;

            // Below 600 seconds no reward is offered and the panel hides itself.
            if(awayseconds < 600)
            {
                this.gameObject.SetActive(false);
                return;
            }

            // For example, 9000 seconds away gives 2 hours and 30 minutes.
            double hour = System.Math.Truncate(awayseconds / 3600);
            double min = System.Math.Truncate((awayseconds / 60) % 60);

            if (hour == 60) { hour = 0; }
            if (min == 60) { min = 0; }

            idlecoin = 0; 
                   
            // Each level pays in proportion to the 10-minute periods away, rounded to the nearest
            // integer by Convert.ToInt32 and then capped. Level 1 pays 2 per 600 s up to 300, so
            // 7200 s away yields 24, and the cap is reached after 90000 s. Level 5 and above share
            // the highest rate and cap.
            if(levelm.theatherlevel == 1)
            {                
                idlecoin = System.Convert.ToInt32(2 * (awayseconds / 600)); 
                if(idlecoin > 300)
                {
                    idlecoin = 300;
                }

            }
            else if (levelm.theatherlevel == 2)
            {
                idlecoin = System.Convert.ToInt32(5 * (awayseconds / 600));
                if (idlecoin > 500)
                {
                    idlecoin = 500;
                }

            }
            else if (levelm.theatherlevel == 3)
            {
                idlecoin = System.Convert.ToInt32(10 * (awayseconds / 600));
                if (idlecoin > 1000)
                {
                    idlecoin = 1000;
                }

            }
            else if (levelm.theatherlevel == 4)
            {
                idlecoin = System.Convert.ToInt32(15 * (awayseconds / 600));
                if (idlecoin > 2000)
                {
                      idlecoin = 2000;
                }

            }
            else if (levelm.theatherlevel >= 5)
            {
                idlecoin = System.Convert.ToInt32(20 * (awayseconds / 600));
                if (idlecoin > 5000)
                {
                    idlecoin = 5000;
                }

            }

            // The coin count is shown with thousands separators, and the hours and minutes as
            // two-digit values.
            co1.text = string.Format("{0:n0}", idlecoin)+ "만원";
            co2.text = string.Format("{0:00}", hour) + "시간 " + string.Format("{0:00}", min) + "분";
        }
        else
        {
            this.gameObject.SetActive(false);
        }
        
    }

    public void Getcoin()
    {
        itemfun.Getitemcoin(idlecoin);
        idlecoin = 0;
        // With the timestamp zeroed, a later Calcoin finds no quit time and hides the panel
        // instead of paying again.
        networkm.quittimestamp = 0;
        Itemalert.SetActive(true);
        itemalert.FadeIn();
        this.gameObject.SetActive(false);
    }
}
