/*
 * Drives an upgrade panel for the Info on the Propertycon object, reading the con1 to con5 columns
 * of the levellist CSV row that matches the current level. Upgradebtn tries to pay the con1 cost;
 * on success it adds the con2 to con5 increments to speed, employee, queue and satisfaction,
 * grants 2 energy items on every tenth level, plays a sound and advances the level. BasicUpdate
 * runs from Start and after every attempt, redrawing current stats, the next increments and price,
 * progress within the current block of ten, and the staff figures for the employee count. Level
 * 100 is the finished state, where no next row is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class Levelupcon : MonoBehaviour
{
    public GameObject Propertycon;
    public GameObject ItemFun;
    public GameObject ItemAlert;
    public GameObject Levelupsound;

    private Property property;
    /// <summary>
    /// Info on the Propertycon object, fetched again whenever either public method runs.
    /// </summary>
    Info propertycon;
    public GameObject PropertyManager;

    public GameObject Speed;
    public GameObject Employee;
    public GameObject Qline;
    public GameObject Satisfaction;
    public GameObject Speed2;
    public GameObject Employee2;
    public GameObject Qline2;
    public GameObject Satisfaction2;
    public GameObject Level;
    public GameObject Price;
    public GameObject Container;
    public GameObject Summit;
    public GameObject Summit2;
    public GameObject NextBonus;
    public GameObject NextBonus2;
    public GameObject Jewel;
    public GameObject LevelUI;
    public GameObject Leveluparrow;

    public GameObject man1;
    public GameObject man2;
    public GameObject man3;
    public GameObject man4;
    public GameObject man5;
    public GameObject con1;
    public GameObject con2;

    TextMeshProUGUI SpeedGUI;
    TextMeshProUGUI EmployeeGUI;
    TextMeshProUGUI QlineGUI;
    TextMeshProUGUI SatisfactionGUI;
    TextMeshProUGUI Speed2GUI;
    TextMeshProUGUI Employee2GUI;
    TextMeshProUGUI Qline2GUI;
    TextMeshProUGUI Satisfaction2GUI;
    TextMeshProUGUI LevelGUI;
    TextMeshProUGUI PriceGUI;
    TextMeshProUGUI NextBonusGUI;
    TextMeshProUGUI LevelUIGUI;


    /// <summary>
    /// Assigned in Start after the first redraw; Upgradebtn relies on it, so Start must come first.
    /// </summary>
    private ItemFun itemfun;
    Alert itemalert;

    void Start()
    {
        BasicUpdate();
        itemfun = ItemFun.GetComponent<ItemFun>();
        itemalert = ItemAlert.GetComponent<Alert>();
    }

    public void Upgradebtn()
    {
        property = PropertyManager.GetComponent<Property>();
        propertycon = Propertycon.GetComponent<Info>();
        // Indexed by the current level, so level 0 reads the first row.
        List<Dictionary<string, object>> data = CSVReader.Read("levellist");
        // Increments apply only when Usingcoin returns true for the con1 cost; a failed payment
        // still hides the arrow and redraws.
        if (property.Usingcoin(System.Convert.ToInt32(data[propertycon.level]["con1"])))
        {
            //강화 데이터
            propertycon.speed = propertycon.speed + System.Convert.ToSingle(data[propertycon.level]["con2"]);
            // All four increments read the same row, because the level is raised only after them.
            propertycon.employee = propertycon.employee + System.Convert.ToInt32(data[propertycon.level]["con3"]);
            propertycon.qline = propertycon.qline + System.Convert.ToInt32(data[propertycon.level]["con4"]);
            propertycon.satisfaction = propertycon.satisfaction + System.Convert.ToSingle(data[propertycon.level]["con5"]);
            // Uses the level before it rises, so the energy bonus arrives on reaching 10, 20, 30
            // and so on.
            if (propertycon.level % 10 == 9)
            {
                itemfun.Getitemenergy(2);
                ItemAlert.SetActive(true);
                itemalert.FadeIn();
            }
            
            Leveluparrow.SetActive(false);
            Levelupsound.GetComponent<AudioSource>().Play();
            // Raised last so the reads above stay on the old row.
            propertycon.level++;
        }
        else
        {
            Leveluparrow.SetActive(false);
        }
        // Runs after both outcomes, keeping the panel in step with the Info values.
        BasicUpdate();
    }

    public void BasicUpdate()
    {
        // The CSV is read again on every call, with no caching.
        List<Dictionary<string, object>> data = CSVReader.Read("levellist");
        property = PropertyManager.GetComponent<Property>();
        propertycon = Propertycon.GetComponent<Info>();
        SpeedGUI = Speed.GetComponent<TextMeshProUGUI>();
        EmployeeGUI = Employee.GetComponent<TextMeshProUGUI>();
        QlineGUI = Qline.GetComponent<TextMeshProUGUI>();
        SatisfactionGUI = Satisfaction.GetComponent<TextMeshProUGUI>();
        Speed2GUI = Speed2.GetComponent<TextMeshProUGUI>();
        Employee2GUI = Employee2.GetComponent<TextMeshProUGUI>();
        Qline2GUI = Qline2.GetComponent<TextMeshProUGUI>();
        Satisfaction2GUI = Satisfaction2.GetComponent<TextMeshProUGUI>();
        LevelGUI = Level.GetComponent<TextMeshProUGUI>();
        PriceGUI = Price.GetComponent<TextMeshProUGUI>();
        NextBonusGUI = NextBonus2.GetComponent<TextMeshProUGUI>();
        LevelUIGUI = LevelUI.GetComponent<TextMeshProUGUI>();

        LevelGUI.text = propertycon.level.ToString();
        LevelUIGUI.text = propertycon.level.ToString();
        SpeedGUI.text = string.Format("{0:F2}", propertycon.speed) + "초";
        EmployeeGUI.text = propertycon.employee.ToString() + "명";
        QlineGUI.text = propertycon.qline.ToString() + "명";
        SatisfactionGUI.text = string.Format("{0:F1}", (propertycon.Satisfaction * 100)) + "%";
        // Below 100 the row at the current level holds the next upgrade; at 100 only the finished
        // state is drawn and no row is read.
        if (propertycon.level < 100)
        {
            Speed2GUI.text = data[propertycon.level]["con2"].ToString() + "초";
            Employee2GUI.text = "+" + data[propertycon.level]["con3"].ToString() + "명";
            Qline2GUI.text = "+" + data[propertycon.level]["con4"].ToString() + "명";
            Satisfaction2GUI.text = "+" + (System.Convert.ToSingle(data[propertycon.level]["con5"]) * 100).ToString() + "%";

            // Next multiple of ten above the level: 27 gives (2+1)*10 = 30, and 30 gives 40.
            NextBonusGUI.text = (((propertycon.level / 10) + 1) * 10).ToString();

            // Under 10000 the cost is shown in 만; otherwise it is divided by 10000 and shown in 억,
            // so 12000 shows as 1.2.
            if (System.Convert.ToInt32(data[propertycon.level]["con1"]) < 10000)
            {
                PriceGUI.text = data[propertycon.level]["con1"].ToString() + "만";
            }
            else
            {
                PriceGUI.text = (System.Convert.ToSingle(data[propertycon.level]["con1"]) / 10000).ToString() + "억";
            }


            // Fill within the current block of ten: level 27 gives 0.7, and level 30 resets to 0.
            Container.GetComponent<HorizontalProgressBar>().Value = System.Convert.ToSingle(propertycon.level % 10) / 10;
        }
        else
        {
            Speed2GUI.text = "";
            Employee2GUI.text = "";
            Qline2GUI.text = "";
            Satisfaction2GUI.text = "";
            Summit.gameObject.SetActive(false);
            Summit2.gameObject.SetActive(true);
            NextBonus.gameObject.SetActive(false);
            Jewel.gameObject.SetActive(false);
            Container.GetComponent<HorizontalProgressBar>().Value = 1;
        }
        // One figure per employee from 1 to 5; con1 shows for 1 to 3 and con2 for 4 and 5, and
        // other counts change nothing.
        if (propertycon.employee == 1)
        {
            man1.SetActive(true);
            man2.SetActive(false);
            man3.SetActive(false);
            man4.SetActive(false);
            man5.SetActive(false);
            con1.SetActive(true);
            con2.SetActive(false);
        }
        else if (propertycon.employee == 2)
        {
            man1.SetActive(true);
            man2.SetActive(true);
            man3.SetActive(false);
            man4.SetActive(false);
            man5.SetActive(false);
            con1.SetActive(true);
            con2.SetActive(false);
        }
        else if (propertycon.employee == 3)
        {
            man1.SetActive(true);
            man2.SetActive(true);
            man3.SetActive(true);
            man4.SetActive(false);
            man5.SetActive(false);
            con1.SetActive(true);
            con2.SetActive(false);
        }
        else if (propertycon.employee == 4)
        {
            man1.SetActive(true);
            man2.SetActive(true);
            man3.SetActive(true);
            man4.SetActive(true);
            man5.SetActive(false);
            con1.SetActive(false);
            con2.SetActive(true);
        }
        else if (propertycon.employee == 5)
        {
            man1.SetActive(true);
            man2.SetActive(true);
            man3.SetActive(true);
            man4.SetActive(true);
            man5.SetActive(true);
            con1.SetActive(false);
            con2.SetActive(true);
        }
    }
}
