/*
 * Fills the daily settlement panel each time it is enabled. It reads the day counters from Timer
 * and the day's income figures from Property, formats each amount, and charges the staff wage once
 * per payday. Income lines and their sum form the first total. Refunds and wages form the second
 * total, which is shown with a minus sign. Every amount is shown in units of 만, switching to 억 at
 * 10000.
 */
using UnityEngine;
using TMPro;

public class Dailyresult : MonoBehaviour
{
    /// <summary>
    /// Scene objects whose components are fetched again on every enable; each must carry the
    /// matching component or OnEnable throws on the first access.
    /// </summary>
    public GameObject Property;
    public GameObject Timer;
    public GameObject FloorInfo;
    public GameObject BoxInfo;
    public GameObject ConInfo;
    Property property;
    Timer timer;
    FloorInfo floorinfo;
    Info boxinfo;
    Info coninfo;

    public TextMeshProUGUI date;
    public TextMeshProUGUI dticketcoin;
    public TextMeshProUGUI dpopcorncoin;
    public TextMeshProUGUI dtipcoin;
    public TextMeshProUGUI drefundcoin;
    public TextMeshProUGUI dadcoin;
    public TextMeshProUGUI dailycustome;
    public TextMeshProUGUI payment;
    public TextMeshProUGUI total1text;
    public TextMeshProUGUI total2text;
    // Set by Timer when a day ends, so the staff pay is taken once however often this opens.
    public bool payday;

    private void OnEnable()
    {
        property = Property.GetComponent<Property>();
        timer = Timer.GetComponent<Timer>();
        floorinfo = FloorInfo.GetComponent<FloorInfo>();
        boxinfo = BoxInfo.GetComponent<Info>();
        coninfo = ConInfo.GetComponent<Info>();

        // Timer's counters are zero-based, so monthcheck 2 and weekcheck 0 display as 3 and 1;
        // daycheck 0 to 6 picks a weekday label, and any other value keeps the fallback string.
        string monthstring = (timer.monthcheck + 1).ToString();
        string weekstring = (timer.weekcheck + 1).ToString();
        string daystring = "빵";
        if (timer.daycheck == 0)
            daystring = "월";
        else if (timer.daycheck == 1)
            daystring = "화";
        else if (timer.daycheck == 2)
            daystring = "수";
        else if (timer.daycheck == 3)
            daystring = "목";
        else if (timer.daycheck == 4)
            daystring = "금";
        else if (timer.daycheck == 5)
            daystring = "토";
        else if (timer.daycheck == 6)
            daystring = "일";

        date.text = monthstring + "월 "+weekstring+"주 "+daystring+"요일";

        // Amounts are held in units of 만. Below 10000 they show with one decimal; otherwise they
        // are scaled by 0.0001 into 억 with two decimals. For example, 850 gives 850.0만 and 12345
        // gives 1.23억.
        if (property.dticketcoin < 10000)
        {
            dticketcoin.text = string.Format("{0:F1}", property.dticketcoin) + "만";
        }
        else
        {
            dticketcoin.text = string.Format("{0:F2}", property.dticketcoin * 0.0001) + "억";
        }

        if (property.dpopcorncoin < 10000)
        {
            dpopcorncoin.text = string.Format("{0:F1}", property.dpopcorncoin) + "만";
        }
        else
        {
            dpopcorncoin.text = string.Format("{0:F2}", property.dpopcorncoin * 0.0001) + "억";
        }

        if (property.dtipcoin < 10000)
        {
            dtipcoin.text = string.Format("{0:F1}", property.dtipcoin) + "만";
        }
        else
        {
            dtipcoin.text = string.Format("{0:F2}", property.dtipcoin * 0.0001) + "억";
        }

        if (property.dadcoin < 10000)
        {
            dadcoin.text = string.Format("{0:F1}", property.dadcoin) + "만";
        }
        else
        {
            dadcoin.text = string.Format("{0:F2}", property.dadcoin * 0.0001) + "억";
        }

        // The income total leaves out refunds, which go into the second total together with the
        // wages.
        double total1 = property.dticketcoin + property.dpopcorncoin + property.dtipcoin + property.dadcoin;

        if (total1 < 10000)
        {
            total1text.text = string.Format("{0:F1}", total1) + "만";
        }
        else
        {
            total1text.text = string.Format("{0:F2}", total1 * 0.0001) + "억";
        }

        if (property.drefundcoin < 10000)
        {
            drefundcoin.text = "- " + string.Format("{0:F1}", property.drefundcoin) + "만";
        }
        else
        {
            drefundcoin.text = "- " + string.Format("{0:F2}", property.drefundcoin * 0.0001) + "억";
        }

        int totalfloorpeople = 0;
        for(int i=2;i<31;i++)
        {
            totalfloorpeople+=floorinfo.employee[i];
        }

        // Each employee costs 3, so 2 at BoxInfo, 1 at ConInfo and 10 on the floors give 39, shown
        // as - 39.0만; F1 still prints one decimal for this integer.
        int mypay = (boxinfo.employee+coninfo.employee+totalfloorpeople)*3;
        // The charge uses the headcount at the moment the panel opens, not any headcount recorded
        // during the day.
        if (payday)
        {
            property.coin -= mypay;
            payday = false;
        }

        if (mypay < 10000)
        {
            payment.text = "- " + string.Format("{0:F1}", mypay) + "만";
        }
        else
        {
            payment.text = "- " + string.Format("{0:F2}", mypay * 0.0001) + "억";
        }

        // Outgoing total, e.g. a wage of 39 and refunds of 12.5 give - 51.5만.
        double total2 = mypay + property.drefundcoin;

        if (total2 < 10000)
        {
            total2text.text = "- " + string.Format("{0:F1}", total2) + "만";
        }
        else
        {
            total2text.text = "- " + string.Format("{0:F2}", total2 * 0.0001) + "억";
        }
        

        dailycustome.text = property.dailycustomer.ToString() + "명";
    }
}
