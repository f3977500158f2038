/*
 * Binds two sliders to the priceoption percentages of the box-office and concession Info
 * components. Start loads each slider from its Info. After that, Update writes the slider values
 * back every frame and redraws the percent labels and the item prices derived from them.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SliderUI : MonoBehaviour
{
    public GameObject Tickettext;
    public GameObject Context;
    public GameObject Ticketslider;
    public GameObject Conslider;
    public GameObject Boxoffice;
    public GameObject Concession;
    private Info boxinfo;
    private Info coninfo;
    private TextMeshProUGUI TickettextGUI;
    private TextMeshProUGUI ContextGUI;
    public TextMeshProUGUI ticket1;
    public TextMeshProUGUI ticket2;
    public TextMeshProUGUI ticket3;
    public TextMeshProUGUI ticket4;
    public TextMeshProUGUI ticket5;
    public TextMeshProUGUI ticket6;
    public TextMeshProUGUI con1;
    public TextMeshProUGUI con2;
    public TextMeshProUGUI con3;
    public TextMeshProUGUI con4;


    void Start()
    {
        TickettextGUI = Tickettext.GetComponent<TextMeshProUGUI>();
        ContextGUI = Context.GetComponent<TextMeshProUGUI>();
        boxinfo = Boxoffice.GetComponent<Info>();
        coninfo = Concession.GetComponent<Info>();
        Ticketslider.GetComponent<Slider>().value = boxinfo.priceoption;
        Conslider.GetComponent<Slider>().value = coninfo.priceoption;

    }

    // Update is called once per frame
    void Update()
    {
        // Written back every frame, so once Start has run the sliders override any other change to
        // priceoption.
        boxinfo.priceoption = Ticketslider.GetComponent<Slider>().value;
        coninfo.priceoption = Conslider.GetComponent<Slider>().value;
        
        TickettextGUI.text = string.Format("{0:n0}", (boxinfo.priceoption)) + "%";
        ContextGUI.text = string.Format("{0:n0}", (coninfo.priceoption)) + "%";

        // Ticket tiers are a 10,000 won base times 1, 1.2, 1.5, 2, 2.5 and 3, scaled by the
        // percent: 120% gives 12,000, then 14,400, and up to 36,000. The n0 format rounds to whole
        // won.
        ticket1.text = string.Format("{0:n0}", (boxinfo.priceoption * 0.01 * 10000)) + "원";
        ticket2.text = string.Format("{0:n0}", (boxinfo.priceoption * 0.012 * 10000)) + "원";
        ticket3.text = string.Format("{0:n0}", (boxinfo.priceoption * 0.015 * 10000)) + "원";
        ticket4.text = string.Format("{0:n0}", (boxinfo.priceoption * 0.02 * 10000)) + "원";
        ticket5.text = string.Format("{0:n0}", (boxinfo.priceoption * 0.025 * 10000)) + "원";
        ticket6.text = string.Format("{0:n0}", (boxinfo.priceoption * 0.03 * 10000)) + "원";

        // Concession bases are 5,000, 2,000, 10,000 and 8,000 won, so 80% shows 4,000, 1,600,
        // 8,000 and 6,400.
        con1.text = string.Format("{0:n0}", (coninfo.priceoption * 0.01 * 5000)) + "원";
        con2.text = string.Format("{0:n0}", (coninfo.priceoption * 0.01 * 2000)) + "원";
        con3.text = string.Format("{0:n0}", (coninfo.priceoption * 0.01 * 10000)) + "원";
        con4.text = string.Format("{0:n0}", (coninfo.priceoption * 0.01 * 8000)) + "원";
        
    }
}
