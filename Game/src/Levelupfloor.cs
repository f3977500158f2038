/*
 * Drives the upgrade panel for one floor, the index held in tempi, whose stats live in per-floor
 * arrays on a FloorInfo object. Upgradebtn pays the floor1 cost scaled by the floor index, adds
 * the floor2 to floor5 increments from the row for that floor's level, caps satisfaction at 1,
 * adds 2 energy on every tenth level and advances the level. BasicUpdate then redraws current
 * stats, the next increments and price, and progress within the block. Floors reach their finished
 * state at level 10, and screen type 7 shows doubled staff and capacity figures.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Levelupfloor : MonoBehaviour
{
    public GameObject Buildinginfo;
    private BuildingInfo buildinginfo;
    public GameObject Propertyfloor;
    private Property property;
    FloorInfo propertyfloor;
    public GameObject Opensound;
    public GameObject Levelupsound;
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
    public GameObject LevelUI;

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
    TextMeshProUGUI LevelUIGUI;

    /// <summary>
    /// Index of the floor this panel edits; it also sets the price multiplier i-1.
    /// </summary>
    public int tempi;

    private void OnEnable()
    {
        // Plays the opening sound each time the panel object becomes enabled.
        Opensound.GetComponent<AudioSource>().Play();
    }

    void Start()
    {
        Opensound.GetComponent<AudioSource>().Play();
        // Replaces the inspector reference with the object tagged BuildingInfo.
        Buildinginfo = GameObject.FindGameObjectWithTag("BuildingInfo");
        buildinginfo = Buildinginfo.GetComponent<BuildingInfo>();
        // Calls BasicUpdate once for each floor from 2 to currentfloor; with currentfloor below 2
        // the body never runs.
        for (int i = 2; i < (buildinginfo.currentfloor+1); i++)
        {
            BasicUpdate();
        }
    }

    public void Upgradebtn()
    {
        int i = tempi;
        property = PropertyManager.GetComponent<Property>();
        propertyfloor = Propertyfloor.GetComponent<FloorInfo>();
        List<Dictionary<string, object>> data = CSVReader.Read("levellist");
        // The cost is floor1 times (i-1): with floor1 at 500, floor 2 pays 500 and floor 3 pays
        // 1000.
        if (property.Usingcoin(System.Convert.ToInt32(data[propertyfloor.level[i]]["floor1"])*(i-1)))
        {
            //강화 데이터
            propertyfloor.speed[i] = propertyfloor.speed[i] + System.Convert.ToSingle(data[propertyfloor.level[i]]["floor2"]);
            propertyfloor.employee[i] = propertyfloor.employee[i] + System.Convert.ToInt32(data[propertyfloor.level[i]]["floor3"]);
            propertyfloor.maxinpeople[i] = propertyfloor.maxinpeople[i] + System.Convert.ToInt32(data[propertyfloor.level[i]]["floor4"]);
            propertyfloor.satisfaction[i] = propertyfloor.satisfaction[i] + System.Convert.ToSingle(data[propertyfloor.level[i]]["floor5"]);
            // Satisfaction is capped at 1, shown as 100.0%.
            if(propertyfloor.satisfaction[i] > 1)
            {
                propertyfloor.satisfaction[i] = 1;
            }
            // Checked before the level rises, so the bonus comes with reaching level 10.
            if (propertyfloor.level[i] % 10 == 9)
            {
                // Energy is added to Property directly, with no alert.
                property.energy += 2;
            }

            Levelupsound.GetComponent<AudioSource>().Play();
            propertyfloor.level[i]++;
        }
        // Redraws whether or not the payment succeeded.
        BasicUpdate();
    }

    public void BasicUpdate()
    {
        // Uses the same floor index as Upgradebtn, so both act on one entry of each array.
        int i = tempi;
        List<Dictionary<string, object>> data = CSVReader.Read("levellist");
        property = PropertyManager.GetComponent<Property>();
        propertyfloor = Propertyfloor.GetComponent<FloorInfo>();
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

        LevelGUI.text = propertyfloor.level[i].ToString();
        SpeedGUI.text = string.Format("{0:F2}", propertyfloor.speed[i]) + "초";
        // Type 7 doubles the displayed staff and capacity while the stored values stay unchanged;
        // types above 7 leave both texts as they were.
        if(propertyfloor.screentype[i] < 7)
        {
            EmployeeGUI.text = propertyfloor.employee[i].ToString() + "명";
            QlineGUI.text = propertyfloor.maxinpeople[i].ToString() + "명";
        }
        else if(propertyfloor.screentype[i] == 7)
        {
            EmployeeGUI.text = (propertyfloor.employee[i]*2).ToString() + "명";
            QlineGUI.text = (propertyfloor.maxinpeople[i]*2).ToString() + "명";
        }
        SatisfactionGUI.text = string.Format("{0:F1}", (propertyfloor.satisfaction[i] * 100)) + "%";
        // Level 10 is the cap here, so only rows 0 to 9 are ever read.
        if (propertyfloor.level[i] < 10)
        {
            Summit.gameObject.SetActive(true);
            Summit2.gameObject.SetActive(false);
            Speed2GUI.text = data[propertyfloor.level[i]]["floor2"].ToString() + "초";
            if (propertyfloor.screentype[i] < 7)
            {
                Employee2GUI.text = "+"+data[propertyfloor.level[i]]["floor3"].ToString() + "명";
                Qline2GUI.text = "+"+data[propertyfloor.level[i]]["floor4"].ToString() + "명";
            }
            else if (propertyfloor.screentype[i] == 7)
            {
                Employee2GUI.text = "+"+(System.Convert.ToSingle(data[propertyfloor.level[i]]["floor3"])*2).ToString() + "명";
                Qline2GUI.text = "+"+(System.Convert.ToSingle(data[propertyfloor.level[i]]["floor4"])*2).ToString() + "명";
            }
            Satisfaction2GUI.text = "+"+(System.Convert.ToSingle(data[propertyfloor.level[i]]["floor5"]) * 100).ToString() + "%";

            // Same scaled cost as in Upgradebtn, so the shown price matches the charge; e.g. 6000
            // on floor 3 becomes 12000, shown as 1.2억.
            if (System.Convert.ToInt32(data[propertyfloor.level[i]]["floor1"])*(i-1) < 10000)
            {
                PriceGUI.text = (System.Convert.ToSingle(data[propertyfloor.level[i]]["floor1"])*(i-1)).ToString() + "만";
            }
            else
            {
                PriceGUI.text = (System.Convert.ToSingle(data[propertyfloor.level[i]]["floor1"])*(i-1) / 10000).ToString() + "억";
            }


            // Fill within the block, e.g. level 4 gives 0.4.
            Container.GetComponent<HorizontalProgressBar>().Value = System.Convert.ToSingle(propertyfloor.level[i] % 10) / 10;
        }
        else
        {
            Speed2GUI.text = "";
            Employee2GUI.text = "";
            Qline2GUI.text = "";
            Satisfaction2GUI.text = "";
            Summit.gameObject.SetActive(false);
            Summit2.gameObject.SetActive(true);
            Container.GetComponent<HorizontalProgressBar>().Value = 1;
        }
    }
}
