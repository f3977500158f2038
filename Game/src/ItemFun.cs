/*
 * Timed boosts run on one shared clock. Update advances itemtime while itemtimeon is set. Each
 * Item method checks its skill flag, records the current itemtime as the boost's start, and starts
 * the matching Itemplay coroutine. That coroutine raises the flag, redraws its countdown until the
 * duration passes, then clears the flag and its start time, repacks the icons with Reorder and
 * stops the clock through Resettime once no boost is left. Separately, Getitemcoin, Getitemgem and
 * Getitemenergy log rewards through Itemplus using rows from the itemfile CSV, while Item9 to
 * Item11 credit the amounts to Property.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
  
/// <summary>
/// Runs eight timed boosts, each with a top-bar icon, countdown text and fill, and records coin,
/// gem and energy rewards in itemlist. Boosts 1 to 4 set boxskill slots 1 to 4, and boosts 5 to 8
/// set conskill slots 1 to 4.
/// </summary>
public class ItemFun : MonoBehaviour
{
    /// <summary>
    /// Scene objects assigned in the inspector. Start reads their components into the private
    /// fields below, so every Item and Itemplay method needs Start to have run first.
    /// </summary>
    public GameObject Purchaser;
    public GameObject Floorinfo;
    public GameObject Boxinfo;
    public GameObject Coninfo;
    public GameObject Property;
    public GameObject Alreadyalert;
    public GameObject Pmusic;
    public GameObject Bmusic;
    public GameObject CusM;

    /// <summary>
    /// Top-bar icon objects, one per boost. Each is active only while its boost runs, and its
    /// Itemorder component places it by its mynum slot.
    /// </summary>
    public GameObject Topitem1;
    public GameObject Topitem2;
    public GameObject Topitem3;
    public GameObject Topitem4;
    public GameObject Topitem5;
    public GameObject Topitem6;
    public GameObject Topitem7;
    public GameObject Topitem8;

    private Itemorder topitem1;
    private Itemorder topitem2;
    private Itemorder topitem3;
    private Itemorder topitem4;
    private Itemorder topitem5;
    private Itemorder topitem6;
    private Itemorder topitem7;
    private Itemorder topitem8;

    /// <summary>
    /// Fill images for the eight icons. Each Itemplay coroutine drains its image's fillAmount from
    /// 1 toward 0 as the boost runs.
    /// </summary>
    public Image itopitem1;
    public Image itopitem2;
    public Image itopitem3;
    public Image itopitem4;
    public Image itopitem5;
    public Image itopitem6;
    public Image itopitem7;
    public Image itopitem8;

    public bool i1;
    public bool i2;
    public bool i3;
    public bool i4;
    public bool i5;
    public bool i6;
    public bool i7;
    public bool i8;

    /// <summary>
    /// The itemtime value when each boost began, or 0 when idle. A running boost is held at 0.1 or
    /// above, so Start, Reorder and Resettime can treat any positive value as active.
    /// </summary>
    public float starttime1;
    public float starttime2;
    public float starttime3;
    public float starttime4;
    public float starttime5;
    public float starttime6;
    public float starttime7;
    public float starttime8;

    /// <summary>
    /// Length of each boost in seconds, measured on itemtime. A boost ends on the first half-second
    /// tick where its start plus this length is no longer above itemtime.
    /// </summary>
    public int itemtime1;
    public int itemtime2;
    public int itemtime3;
    public int itemtime4;
    public int itemtime5;
    public int itemtime6;
    public int itemtime7;
    public int itemtime8;

    /// <summary>
    /// Number of icons currently shown. A new icon takes this value as its slot and then raises it
    /// by one.
    /// </summary>
    public int nowitem;
    /// <summary>
    /// Last key used in itemlist. Itemplus raises it before each Add.
    /// </summary>
    public int itemlistnum;

    /// <summary>
    /// Seconds on the shared boost clock. Start times and end checks all use this value, not
    /// Unity's scene time.
    /// </summary>
    public float itemtime;
    public bool itemtimeon;

    /// <summary>
    /// When true, Start creates a new empty itemlist and resets the key counter. When false, both
    /// keep whatever values they already have.
    /// </summary>
    public bool firstcheck;

    private Purchaser purchaser;
    private FloorInfo floorinfo;
    private Info boxinfo;
    private Info coninfo;
    private Property property;
    private Totalcus totalcus;

    public TextMeshProUGUI time1;
    public TextMeshProUGUI time2;
    public TextMeshProUGUI time3;
    public TextMeshProUGUI time4;
    public TextMeshProUGUI time5;
    public TextMeshProUGUI time6;
    public TextMeshProUGUI time7;
    public TextMeshProUGUI time8;

    public GameObject Set;
    private Consetting conset;
    private Boxsetting boxset;

    private Alert alreadyalert;
    
    /// <summary>
    /// Reward log keyed by itemlistnum, so entries come in the order they were added.
    /// </summary>
    public Dictionary<int,Itemdata> itemlist;

    /// <summary>
    /// CSV rows read in Start. Each row maps column names to values, and Itemplus reads the title
    /// and effect columns of the row whose index equals the item code.
    /// </summary>
    List<Dictionary<string, object>> itemfile;

    // Start is called before the first frame update
    void Start()
    {
        // Boost 3 sets walkingspeed on this component while it runs.
        totalcus = CusM.GetComponent<Totalcus>();
        // itemfile rows are indexed by item code, so rows 9, 10 and 11 must exist for Itemplus.
        itemfile = CSVReader.Read("itemfile");


        // itemlist is created only on the first run, and the key counter starts from 0 with it.
        if (firstcheck == true)
        {
            itemlist = new Dictionary<int, Itemdata>();
            firstcheck = false;

            itemlistnum = 0;
        }

        // The slot count starts at zero before resumed boosts each claim the next slot below.
        nowitem = 0;

        purchaser = Purchaser.GetComponent<Purchaser>();
        floorinfo = Floorinfo.GetComponent<FloorInfo>();
        boxinfo = Boxinfo.GetComponent<Info>();
        coninfo = Coninfo.GetComponent<Info>();
        conset = Set.GetComponent<Consetting>();
        boxset = Set.GetComponent<Boxsetting>();

        topitem1 = Topitem1.GetComponent<Itemorder>();
        topitem2 = Topitem2.GetComponent<Itemorder>();
        topitem3 = Topitem3.GetComponent<Itemorder>();
        topitem4 = Topitem4.GetComponent<Itemorder>();
        topitem5 = Topitem5.GetComponent<Itemorder>();
        topitem6 = Topitem6.GetComponent<Itemorder>();
        topitem7 = Topitem7.GetComponent<Itemorder>();
        topitem8 = Topitem8.GetComponent<Itemorder>();

        property = Property.GetComponent<Property>();
        alreadyalert = Alreadyalert.GetComponent<Alert>();
        
        // A nonzero start time means a boost was running. Its coroutine resumes against itemtime,
        // so the remaining time carries over.
        if(starttime1>0) StartCoroutine(Itemplay1());
        if (starttime2 > 0) StartCoroutine(Itemplay2());
        if (starttime3 > 0) StartCoroutine(Itemplay3());
        if (starttime4 > 0) StartCoroutine(Itemplay4());
        if (starttime5 > 0) StartCoroutine(Itemplay5());
        if (starttime6 > 0) StartCoroutine(Itemplay6());
        if (starttime7 > 0) StartCoroutine(Itemplay7());
        if (starttime8 > 0) StartCoroutine(Itemplay8());

    }
    /// <summary>
    /// Coin rewards are logged under item code 9.
    /// </summary>
    public void Getitemcoin(double howmany)
    {
        Itemplus(9, howmany);
    }
    /// <summary>
    /// Gem rewards are logged under item code 10.
    /// </summary>
    public void Getitemgem(double howmany)
    {
        Itemplus(10, howmany);
    }
    /// <summary>
    /// Energy rewards are logged under item code 11.
    /// </summary>
    public void Getitemenergy(double howmany)
    {
        Itemplus(11, howmany);
    }

    /// <summary>
    /// Builds a display string for the amount, then adds an Itemdata entry holding the code as
    /// text, the row's title and effect, that string and the raw amount.
    /// </summary>
    public void Itemplus(int code,double howmany)
    {
        
        // Keys rise by one per reward so each entry is unique. Dictionary.Add throws if a key
        // repeats.
        itemlistnum++;
        string time;
        
        // Coin amounts of 10000 or more are shown divided by 10000 with the larger unit. Smaller
        // amounts get thousands separators. Example: 25000 shows as 2.5.
        if (code == 9)
        {
            if (howmany >= 10000)
            {
                time = (howmany/10000).ToString() + "억";
            }
            else
            {
                // The n0 format rounds to a whole number and inserts group separators. Example:
                // 3500 becomes 3,500 before the unit is added.
                time = String.Format("{0:n0}",howmany) + "만원";
            }
        }
        else
        {
            // Gem and energy amounts show the plain count with a unit suffix.
            time = howmany.ToString() + "개";
        }
        

        // itemfile is indexed by position, so code 9 reads the tenth row. A code beyond the last
        // row throws before anything is added.
        itemlist.Add(itemlistnum, new Itemdata(code.ToString(), itemfile[code]["title"].ToString(), itemfile[code]["effect"].ToString(), time, howmany));
    }
    
    void Update()
    {
        // itemtime is one clock shared by all boosts. It advances only while a boost runs, and
        // Resettime zeroes it once none remain.
        if(itemtimeon == true)
        {
            itemtime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Returns true and shows the alert when the boost is already active, and returns false when it
    /// starts. Item2 to Item8 follow the same pattern.
    /// </summary>
    public bool Item1()
    {
        // The skill flag doubles as the running marker. Itemplay1 sets it and clears it only when
        // the boost ends.
        if (boxset.boxskill[1] == false)
        {
            // The start is stamped on the shared clock. When no boost is running, itemtime is 0
            // here, and Itemplay1 then moves the start to 0.1.
            starttime1 = itemtime;
            StartCoroutine(Itemplay1());
            return false;
        }
        else
        {
            Alreadyalert.SetActive(true);
            alreadyalert.FadeIn();
            return true;
        }
    }

    public bool Item2()
    {
        if (boxset.boxskill[2] == false)
        {
            starttime2 = itemtime;
            StartCoroutine(Itemplay2());
            return false;
        }
        else
        {
            Alreadyalert.SetActive(true);
            alreadyalert.FadeIn();
            return true;
        }
    }

    public bool Item3()
    {
        if (boxset.boxskill[3] == false)
        {
            starttime3 = itemtime;
            StartCoroutine(Itemplay3());
            return false;
        }
        else
        {
            Alreadyalert.SetActive(true);
            alreadyalert.FadeIn();
            return true;
        }
    }

    public bool Item4()
    {
        if (boxset.boxskill[4] == false)
        {
            starttime4 = itemtime;
            StartCoroutine(Itemplay4());
            return false;
        }
        else
        {
            Alreadyalert.SetActive(true);
            alreadyalert.FadeIn();
            return true;
        }
    }

    public bool Item5()
    {
        if (conset.conskill[1] == false)
        {
            starttime5 = itemtime;
            StartCoroutine(Itemplay5());
            return false;
        }
        else
        {
            Alreadyalert.SetActive(true);
            alreadyalert.FadeIn();
            return true;
        }
    }

    public bool Item6()
    {
        if (conset.conskill[2] == false)
        {
            starttime6 = itemtime;
            StartCoroutine(Itemplay6());
            return false;
        }
        else
        {
            Alreadyalert.SetActive(true);
            alreadyalert.FadeIn();
            return true;
        }
    }

    public bool Item7()
    {
        if (conset.conskill[3] == false )
        {
            starttime7 = itemtime;
            StartCoroutine(Itemplay7());
            return false;
        }
        else
        {
            Alreadyalert.SetActive(true);
            alreadyalert.FadeIn();
            return true;
        }
    }

    public bool Item8()
    {
        if (conset.conskill[4] == false )
        {
            starttime8 = itemtime;
            StartCoroutine(Itemplay8());
            return false;
        }
        else
        {
            Alreadyalert.SetActive(true);
            alreadyalert.FadeIn();
            return true;
        }
    }

    /// <summary>
    /// Item9 to Item11 pass amounts straight to Property. Logging them in itemlist is done
    /// separately through the Getitem methods.
    /// </summary>
    public void Item9(double i)
    {
        property.Plusbigcoin(i);
    }
    public void Item10(int i)
    {
        property.Plusgem(i);
    }
    public void Item11(int i)
    {
        property.Plusenergy(i);
    }


    /// <summary>
    /// While this runs, boxskill[1] is true. Info uses that flag to halve the box office service
    /// time.
    /// </summary>
    public IEnumerator Itemplay1()
    {
        Topitem1.SetActive(true);
        // nowitem counts the icons shown. The new icon takes the next slot and gives one back when
        // it finishes.
        topitem1.mynum = nowitem++;
        topitem1.MyPosition();
        itemtimeon = true;
        // A start time of 0 means idle to Reorder and Resettime, so a boost starting at itemtime 0
        // is moved to 0.1 to count as running.
        if(starttime1==0)starttime1=0.1f;
        boxset.boxskill[1] = true;
        while (starttime1 + itemtime1 > itemtime)
        {
            // Example: a boost started at 10 and lasting 300 has 175 seconds left at 135, shown as
            // 02:55.
            float lefttime = starttime1 + itemtime1 - itemtime;
            double minute = Math.Truncate(lefttime / 60);
            double sec = Math.Truncate(lefttime % 60);
            if(sec == 60) { sec = 0;}
            
            // The position is redrawn on every tick, so a slot change made by Reorder when another
            // boost ends is picked up here.
            topitem1.MyPosition();
            // The fill drains from 1 to 0 over the boost length.
            itopitem1.fillAmount = 1-((itemtime - starttime1) / itemtime1);
            time1.text = String.Format("{0:00}", minute) + ":" + String.Format("{0:00}", sec);
            // The countdown refreshes twice a second.
            yield return new WaitForSeconds(0.5f);
        }
        // The end steps run in a set order. The flag is cleared, the slot count is lowered and the
        // start is zeroed before the icon is hidden and Reorder and Resettime run.
        boxset.boxskill[1] = false;
        nowitem -= 1;
        starttime1 = 0;
        Topitem1.SetActive(false);
        // Reorder runs before Resettime. Reorder reads the start times, and Resettime relies on
        // them all being zero.
        Reorder();
        Resettime();
    }

    /// <summary>
    /// Same flow as Itemplay1, driving boxskill[2].
    /// </summary>
    public IEnumerator Itemplay2()
    {
        Topitem2.SetActive(true);
        topitem2.mynum = nowitem++;
        topitem2.MyPosition();
        itemtimeon = true;
        boxset.boxskill[2] = true;
        if (starttime2 == 0) starttime2 = 0.1f;
        while (starttime2 + itemtime2 > itemtime)
        {
            float lefttime = starttime2 + itemtime2 - itemtime;
            double minute = Math.Truncate(lefttime / 60);
            double sec = Math.Truncate(lefttime % 60);
            if (sec == 60) { sec = 0; }
            
            topitem2.MyPosition();
            itopitem2.fillAmount = 1 - ((itemtime - starttime2) / itemtime2);
            time2.text = String.Format("{0:00}", minute) + ":" + String.Format("{0:00}", sec);
            yield return new WaitForSeconds(0.5f);
        }
        boxset.boxskill[2] = false;
        nowitem -= 1;
        starttime2 = 0;
        Topitem2.SetActive(false);
        Reorder();
        Resettime();
    }

    public IEnumerator Itemplay3()
    {
        Topitem3.SetActive(true);
        topitem3.mynum = nowitem++;
        topitem3.MyPosition();
        itemtimeon = true;
        // While boxskill[3] is true, Inviting multiplies the spawn wait by 0.2.
        boxset.boxskill[3] = true;
        // Boost 3 also swaps the background music and sets walking speed to 3. Both are restored
        // when it ends.
        Bmusic.SetActive(false);
        Pmusic.SetActive(true);
        totalcus.walkingspeed = 3;
        if (starttime3 == 0) starttime3 = 0.1f;
        while (starttime3 + itemtime3 > itemtime)
        {
            float lefttime = starttime3 + itemtime3 - itemtime;
            double minute = Math.Truncate(lefttime / 60);
            double sec = Math.Truncate(lefttime % 60);
            if (sec == 60) { sec = 0; }
            
            topitem3.MyPosition();
            itopitem3.fillAmount = 1 - ((itemtime - starttime3) / itemtime3);
            time3.text = String.Format("{0:00}", minute) + ":" + String.Format("{0:00}", sec);
            yield return new WaitForSeconds(0.5f);
        }
        boxset.boxskill[3] = false;
        nowitem -= 1;
        starttime3 = 0;
        Topitem3.SetActive(false);
        Reorder();
        Resettime();
        Bmusic.SetActive(true);
        Pmusic.SetActive(false);
        // Walking speed is set to the fixed value 1, not to the value it had before the boost.
        totalcus.walkingspeed = 1;
    }

    public IEnumerator Itemplay4()
    {
        Topitem4.SetActive(true);
        topitem4.mynum = nowitem++;
        topitem4.MyPosition();
        itemtimeon = true;
        boxset.boxskill[4] = true;
        if (starttime4 == 0) starttime4 = 0.1f;
        while (starttime4 + itemtime4 > itemtime)
        {
            float lefttime = starttime4 + itemtime4 - itemtime;
            double minute = Math.Truncate(lefttime / 60);
            double sec = Math.Truncate(lefttime % 60);
            if (sec == 60) { sec = 0; }
            
            topitem4.MyPosition();
            itopitem4.fillAmount = 1 - ((itemtime - starttime4) / itemtime4);
            time4.text = String.Format("{0:00}", minute) + ":" + String.Format("{0:00}", sec);
            yield return new WaitForSeconds(0.5f);
        }
        boxset.boxskill[4] = false;
        nowitem -= 1;
        starttime4 = 0;
        Topitem4.SetActive(false);
        Reorder();
        Resettime();
    }

    /// <summary>
    /// Boosts 5 to 8 repeat the same flow on conskill slots 1 to 4 of Consetting.
    /// </summary>
    public IEnumerator Itemplay5()
    {
        Topitem5.SetActive(true);
        topitem5.mynum = nowitem++;
        topitem5.MyPosition();
        
        itemtimeon = true;
        conset.conskill[1] = true;
        if (starttime5 == 0) starttime5 = 0.1f;
        while (starttime5 + itemtime5 > itemtime)
        {
            float lefttime = starttime5 + itemtime5 - itemtime;
            double minute = Math.Truncate(lefttime / 60);
            double sec = Math.Truncate(lefttime % 60);
            if (sec == 60) { sec = 0; }
            
            topitem5.MyPosition();
            itopitem5.fillAmount = 1 - ((itemtime - starttime5) / itemtime5);
            time5.text = String.Format("{0:00}", minute) + ":" + String.Format("{0:00}", sec);
            yield return new WaitForSeconds(0.5f);
        }
        conset.conskill[1] = false;
        nowitem -= 1;
        starttime5 = 0;
        Topitem5.SetActive(false);
        Reorder();
        Resettime();
    }

    public IEnumerator Itemplay6()
    {
        Topitem6.SetActive(true);
        topitem6.mynum = nowitem++;
        topitem6.MyPosition();
        itemtimeon = true;
        // While conskill[2] is true, Info halves the concession service time.
        conset.conskill[2] = true;
        if (starttime6 == 0) starttime6 = 0.1f;
        while (starttime6 + itemtime6 > itemtime)
        {
            float lefttime = starttime6 + itemtime6 - itemtime;
            double minute = Math.Truncate(lefttime / 60);
            double sec = Math.Truncate(lefttime % 60);
            if (sec == 60) { sec = 0; }

            topitem6.MyPosition();
            itopitem6.fillAmount = 1 - ((itemtime - starttime6) / itemtime6);
            time6.text = String.Format("{0:00}", minute) + ":" + String.Format("{0:00}", sec);
            yield return new WaitForSeconds(0.5f);
        }
        conset.conskill[2] = false;
        nowitem -= 1;
        starttime6 = 0;
        Topitem6.SetActive(false);
        Reorder();
        Resettime();
    }

    public IEnumerator Itemplay7()
    {
        Topitem7.SetActive(true);
        topitem7.mynum = nowitem++;
        topitem7.MyPosition();
        itemtimeon = true;
        conset.conskill[3] = true;
        if (starttime7 == 0) starttime7 = 0.1f;
        while (starttime7 + itemtime7 > itemtime)
        {
            float lefttime = starttime7 + itemtime7 - itemtime;
            double minute = Math.Truncate(lefttime / 60);
            double sec = Math.Truncate(lefttime % 60);
            if (sec == 60) { sec = 0; }

            topitem7.MyPosition();
            itopitem7.fillAmount = 1 - ((itemtime - starttime7) / itemtime7);
            time7.text = String.Format("{0:00}", minute) + ":" + String.Format("{0:00}", sec);
            yield return new WaitForSeconds(0.5f);
        }
        conset.conskill[3] = false;
        nowitem -= 1;
        starttime7 = 0;
        Topitem7.SetActive(false);
        Reorder();
        Resettime();
    }

    public IEnumerator Itemplay8()
    {
        Topitem8.SetActive(true);
        topitem8.mynum = nowitem++;
        topitem8.MyPosition();
        itemtimeon = true;
        conset.conskill[4] = true;
        if (starttime8 == 0) starttime8 = 0.1f;
        while (starttime8 + itemtime8 > itemtime)
        {
            float lefttime = starttime8 + itemtime8 - itemtime;
            double minute = Math.Truncate(lefttime / 60);
            double sec = Math.Truncate(lefttime % 60);
            if (sec == 60) { sec = 0; }

            topitem8.MyPosition();
            itopitem8.fillAmount = 1 - ((itemtime - starttime8) / itemtime8);
            time8.text = String.Format("{0:00}", minute) + ":" + String.Format("{0:00}", sec);
            yield return new WaitForSeconds(0.5f);
        }
        conset.conskill[4] = false;
        nowitem -= 1;
        starttime8 = 0;
        Topitem8.SetActive(false);
        Reorder();
        Resettime();
    }

    /// <summary>
    /// Called at the end of every Itemplay coroutine. While any boost is still running, the clock
    /// keeps counting.
    /// </summary>
    public void Resettime()
    {
        // Start times are 0 only when idle, so a sum of zero means no boost is active.
        if (starttime1 + starttime2 + starttime3 + starttime4 + starttime5 + starttime6 + starttime7 + starttime8 == 0)
        {
            // Resetting itemtime to 0 means the next boost starts at 0 and is moved to 0.1 by its
            // coroutine.
            itemtime = 0;
            itemtimeon = false;
        }
    }
    /// <summary>
    /// Active icons are packed right to left in fixed priority, boost 8 first, so gaps close when
    /// one ends.
    /// </summary>
    public void Reorder()
    {
        // Slots are given in descending boost order. Example: with boosts 2 and 7 running, boost 7
        // gets slot 0 and boost 2 gets slot 1.
        int order = 0;
        // All slots are zeroed first, so an inactive icon does not keep a stale slot.
        topitem1.mynum = 0;
        topitem2.mynum = 0;
        topitem3.mynum = 0;
        topitem4.mynum = 0;
        topitem5.mynum = 0;
        topitem6.mynum = 0;
        topitem7.mynum = 0;
        topitem8.mynum = 0;

        // A positive start time marks a running boost. The coroutine that is ending has already
        // zeroed its own start time, so it is skipped here.
        if (starttime8 > 0)
        {
            topitem8.mynum = order++;
            topitem8.MyPosition();
        }
        if (starttime7 > 0)
        {
            topitem7.mynum = order++;
            topitem7.MyPosition();
        }
        if (starttime6 > 0)
        {
            topitem6.mynum = order++;
            topitem6.MyPosition();
        }
        if (starttime5 > 0)
        {
            topitem5.mynum = order++;
            topitem5.MyPosition();
        }
        if (starttime4 > 0)
        {
            topitem4.mynum = order++;
            topitem4.MyPosition();
        }
        if (starttime3 > 0)
        {
            topitem3.mynum = order++;
            topitem3.MyPosition();
        }
        if (starttime2 > 0)
        {
            topitem2.mynum = order++;
            topitem2.MyPosition();
        }
        if (starttime1 > 0)
        {
            topitem1.mynum = order++;
            topitem1.MyPosition();
        }
    }
}
