/*
 * Drives an upgrade panel for the Info on the Propertybox object, reading one row per level from
 * the levellist CSV. Upgradebtn tries to pay the box1 cost of the row at the current level; on
 * success it adds that row's box2 to box5 increments to speed, employee, queue and satisfaction,
 * grants 10 gems on every tenth level, plays a sound and advances the level. BasicUpdate runs from
 * Start and after every attempt, showing current stats, the next row's increments and price,
 * progress within the current block of ten, and staff figures matching the employee count. At
 * level 100 the panel switches to its finished state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class Levelup : MonoBehaviour
{
    public GameObject Propertybox;
    public GameObject ItemFun;
    public GameObject ItemAlert;
    public GameObject Levelupsound;
    /// <summary>
    /// Info on the Propertybox object, fetched again at the start of both Upgradebtn and
    /// BasicUpdate.
    /// </summary>
    Info propertybox;
    private Property property;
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
    public GameObject box1;
    public GameObject box2;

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
    /// Set in Start after the first BasicUpdate; Upgradebtn needs it, so Start must have run before
    /// the button is pressed.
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
        propertybox = Propertybox.GetComponent<Info>();
        // The row index is the current level, so level 0 uses the first data row.
        List<Dictionary<string, object>> data = CSVReader.Read("levellist");
        // Stats change only when Usingcoin returns true for the box1 cost; in both branches the
        // arrow is hidden and the panel is redrawn.
        if (property.Usingcoin(System.Convert.ToInt32(data[propertybox.level]["box1"])))
        {
            //강화 데이터
            propertybox.speed = propertybox.speed + System.Convert.ToSingle(data[propertybox.level]["box2"]);
            propertybox.employee = propertybox.employee + System.Convert.ToInt32(data[propertybox.level]["box3"]);
            propertybox.qline = propertybox.qline + System.Convert.ToInt32(data[propertybox.level]["box4"]);
            propertybox.satisfaction = propertybox.satisfaction + System.Convert.ToSingle(data[propertybox.level]["box5"]);
            // Checked before the level rises, so the bonus comes with the upgrades from 9 to 10,
            // 19 to 20, and so on.
            if (propertybox.level % 10 == 9)
            {
                itemfun.Getitemgem(10);
                ItemAlert.SetActive(true);
                itemalert.FadeIn();
            }

            Levelupsound.GetComponent<AudioSource>().Play();
            Leveluparrow.SetActive(false);
            // Raised last, so every read above used the row for the old level.
            propertybox.level++;
            
        }
        else
        {
            Leveluparrow.SetActive(false);
        }
        // Redraws after both success and failure, so the panel always reflects the current Info.
        BasicUpdate();
    }

    public void BasicUpdate()
    {
        // The CSV is read again on every redraw; nothing is cached between calls.
        List<Dictionary<string, object>> data = CSVReader.Read("levellist");
        property = PropertyManager.GetComponent<Property>();
        propertybox = Propertybox.GetComponent<Info>();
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

        LevelGUI.text = propertybox.level.ToString();
        LevelUIGUI.text = propertybox.level.ToString();
        SpeedGUI.text = string.Format("{0:F2}",propertybox.speed)+"초";
        EmployeeGUI.text = propertybox.employee.ToString()+"명";
        QlineGUI.text = propertybox.qline.ToString()+"명";
        SatisfactionGUI.text = string.Format("{0:F1}", (propertybox.Satisfaction * 100))+"%";
        // Below 100 the row at the current level describes the next upgrade; at 100 no row is read
        // and the panel shows the finished state.
        if (propertybox.level < 100)
        {
            Speed2GUI.text = data[propertybox.level]["box2"].ToString() + "초";
            Employee2GUI.text = "+"+data[propertybox.level]["box3"].ToString() + "명";
            Qline2GUI.text = "+"+data[propertybox.level]["box4"].ToString() + "명";
            Satisfaction2GUI.text = "+"+(System.Convert.ToSingle(data[propertybox.level]["box5"])*100).ToString() + "%";

            // Rounds up to the next multiple of ten: level 13 gives (1+1)*10 = 20, and level 20
            // gives 30.
            NextBonusGUI.text = (((propertybox.level / 10) + 1) * 10).ToString();

            // Costs under 10000 are shown in 만; larger ones are divided by 10000 and shown in 억,
            // e.g. 25000 becomes 2.5억.
            if (System.Convert.ToInt32(data[propertybox.level]["box1"]) < 10000)
            {
                PriceGUI.text = data[propertybox.level]["box1"].ToString()+"만";
            }
            else
            {
                PriceGUI.text = (System.Convert.ToSingle(data[propertybox.level]["box1"])/10000).ToString() + "억";
            }

            
            // Progress within the current block of ten, e.g. level 13 fills 0.3 and level 20
            // starts again from 0.
            Container.GetComponent<HorizontalProgressBar>().Value = System.Convert.ToSingle(propertybox.level % 10) / 10;
        }
        else
        {
            Speed2GUI.text = "";
            Employee2GUI.text = "";
            Qline2GUI.text ="";
            Satisfaction2GUI.text ="";
            Summit.gameObject.SetActive(false);
            Summit2.gameObject.SetActive(true);
            NextBonus.gameObject.SetActive(false);
            Jewel.gameObject.SetActive(false);
            Container.GetComponent<HorizontalProgressBar>().Value = 1;
        }
        // Counts 1 to 3 show box1 and counts 4 and 5 show box2, with one figure shown per
        // employee; any other count leaves every figure as it was.
        if (propertybox.employee == 1)
        {
            man1.SetActive(true);
            man2.SetActive(false);
            man3.SetActive(false);
            man4.SetActive(false);
            man5.SetActive(false);
            box1.SetActive(true);
            box2.SetActive(false);
        }
        else if (propertybox.employee == 2)
        {
            man1.SetActive(true);
            man2.SetActive(true);
            man3.SetActive(false);
            man4.SetActive(false);
            man5.SetActive(false);
            box1.SetActive(true);
            box2.SetActive(false);
        }
        else if (propertybox.employee == 3)
        {
            man1.SetActive(true);
            man2.SetActive(true);
            man3.SetActive(true);
            man4.SetActive(false);
            man5.SetActive(false);
            box1.SetActive(true);
            box2.SetActive(false);
        }
        else if (propertybox.employee == 4)
        {
            man1.SetActive(true);
            man2.SetActive(true);
            man3.SetActive(true);
            man4.SetActive(true);
            man5.SetActive(false);
            box1.SetActive(false);
            box2.SetActive(true);
        }
        else if (propertybox.employee == 5)
        {
            man1.SetActive(true);
            man2.SetActive(true);
            man3.SetActive(true);
            man4.SetActive(true);
            man5.SetActive(true);
            box1.SetActive(false);
            box2.SetActive(true);
        }

        
    }
}
