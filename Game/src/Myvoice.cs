/*
 * Speech bubble shown over one customer. On enable it reads that customer's code from
 * Totalcus.mmnum and shows either a text bubble or one of three icons. It then follows the
 * customer's position every frame and hides itself after about 100 frames. When two bubbles touch,
 * the older one hides.
 */
using UnityEngine;
using TMPro;

public class Myvoice : MonoBehaviour
{
    public GameObject Totalcus;
    public GameObject Background;
    public GameObject Heart;
    public GameObject Money;
    public GameObject Bad;
    private Totalcus totalcus;
    /// <summary>
    /// Index into Totalcus's per-customer arrays; it must be set before the object is enabled.
    /// </summary>
    public int cusnum;
    public int myvoice;
    public int time;
    public int sortingnum;
    public float myx;
    public float myy;
    public TextMeshProUGUI voiceGUI;
    private SpriteRenderer backrend;
    private MeshRenderer textrend;

    void OnEnable()
    {
        Totalcus = GameObject.FindGameObjectWithTag("CusManager");
        totalcus = Totalcus.GetComponent<Totalcus>();
        backrend = Background.GetComponent<SpriteRenderer>();
        myvoice = totalcus.mmnum[cusnum];
        voiceGUI.text = null;
        this.Background.SetActive(false);
        Heart.SetActive(false);
        Money.SetActive(false);
        Bad.SetActive(false);
        // Codes up to 100 index the cusvoice text table. Codes above 100 show an icon only on an
        // exact match, and any other code shows nothing.
        if (myvoice > 100)
        {
            if (myvoice == 486)
            {
                Heart.SetActive(true);
            }
            else if (myvoice == 1818)
            {
                Bad.SetActive(true);
            }
            else if (myvoice == 10000)
            {
                Money.SetActive(true);
            }
        }
        else
        {
            this.Background.SetActive(true);
            voiceGUI.text = totalcus.cusvoice[myvoice]["voice"].ToString();
        }
        time = 0;
        sortingnum = 13;
    }

    // Update is called once per frame
    void Update()
    {
        // Tracks the customer every frame, 1.5 units above its stored position.
        transform.localPosition = new Vector3(totalcus.nowx[cusnum], totalcus.nowy[cusnum] + 1.5f, 0);
        // Counts frames, not seconds. The background's sortingOrder steps from 13 to 12 at frame
        // 10, 11 at frame 50 and 10 at frame 90, so newer bubbles draw above older ones.
        time++;
        if (time == 10)
        {
            sortingnum -= 1;
            backrend.sortingOrder = sortingnum;
        }
        if (time == 50)
        {
            sortingnum -= 1;
            backrend.sortingOrder = sortingnum;
        }
        if (time == 90)
        {
            sortingnum -= 1;
            backrend.sortingOrder = sortingnum;
        }
        if (time > 100)
        {
            this.gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Voice")
        {
            // The bubble with the larger frame count hides; equal counts leave both shown.
            if (time > other.GetComponent<Myvoice>().time)
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
