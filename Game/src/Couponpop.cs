/*
 * Redeems a typed coupon code through the Backend coupon service and grants rewards based on the
 * uuid the server returns. Fixed groups of uuids map to a starter bundle, a doubled bundle or a
 * small gem grant, and three single uuids each grant one currency. A failed call shows the coupon
 * alert instead. Component references are resolved in Start, and OnEnable requests the coupon list
 * and clears the input field.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BackEnd;
using LitJson;

public class Couponpop : MonoBehaviour
{
    public GameObject NetworkM;
    public GameObject ItemAlert;
    public GameObject CouponAlert;
    public GameObject ItemFun;
    NetworkM networkm;
    Alert itemalert;
    Alert couponalert;
    ItemFun itemfun;
    public InputField coupontext;

    private void Start()
    {
        networkm = NetworkM.GetComponent<NetworkM>();
        itemalert = ItemAlert.GetComponent<Alert>();
        couponalert = CouponAlert.GetComponent<Alert>();
        itemfun = ItemFun.GetComponent<ItemFun>();
    }

    private void OnEnable()
    {
        // The list request is made on every enable and its return value is discarded here.
        Backend.Coupon.CouponList();
        coupontext.text = "";

    }
    public void Usingcoupon()
    {
        string couponcode = coupontext.text;

        // Codes of zero or one character are ignored, with no server call and no alert.
        if (couponcode.Length > 1)
        {
            BackendReturnObject BRO = Backend.Coupon.UseCoupon(couponcode);
            JsonData json = BRO.GetReturnValuetoJSON();
            if (BRO.IsSuccess())
            {
                // A successful reply must carry a uuid field. A uuid not listed below grants
                // nothing and shows no alert.
                string itemuuid = json["uuid"].ToString();

                if(itemuuid =="98" || itemuuid == "99" || itemuuid == "100" || itemuuid == "101" || itemuuid == "112" || itemuuid == "116" || itemuuid == "117")
                {
                    Chobocoupon();
                }
                else if (itemuuid == "113" || itemuuid == "114" || itemuuid == "115")
                {
                    // Grants the Chobocoupon bundle twice, for 20000 coins, 100 gems and 50 energy
                    // in total.
                    Chobocoupo2();
                }
                else if (itemuuid == "91" || itemuuid == "92" || itemuuid == "93" || itemuuid == "94" || itemuuid == "95" || itemuuid == "118" || itemuuid == "120")
                {
                    Gemcoupon();
                }
                else if (itemuuid == "124")
                {
                    ItemAlert.gameObject.SetActive(true);
                    itemalert.FadeIn();
                    itemfun.Getitemcoin(50000);
                }
                else if (itemuuid == "125")
                {
                    ItemAlert.gameObject.SetActive(true);
                    itemalert.FadeIn();
                    itemfun.Getitemgem(100);
                }
                else if (itemuuid == "126")
                {
                    ItemAlert.gameObject.SetActive(true);
                    itemalert.FadeIn();
                    itemfun.Getitemenergy(100);
                }
            }
            else
            {
                // On failure the server message is logged and the coupon alert is shown.
                Debug.Log(BRO.GetMessage());
                CoupponnotOK();
            }
        }
    }

    public void Chobocoupon()
    {
        ItemAlert.gameObject.SetActive(true);
        itemalert.FadeIn();
        // Bundle is 10000 coins, 50 gems and 25 energy, with the item alert shown first.
        itemfun.Getitemcoin(10000);
        itemfun.Getitemgem(50);
        itemfun.Getitemenergy(25);
    }
    public void Chobocoupo2()
    {
        ItemAlert.gameObject.SetActive(true);
        itemalert.FadeIn();
        itemfun.Getitemcoin(10000);
        itemfun.Getitemgem(50);
        itemfun.Getitemenergy(25);
        itemfun.Getitemcoin(10000);
        itemfun.Getitemgem(50);
        itemfun.Getitemenergy(25);
    }

    public void Gemcoupon()
    {
        ItemAlert.gameObject.SetActive(true);
        itemalert.FadeIn();
        itemfun.Getitemgem(5);
    }
    public void CoupponnotOK()
    {
        CouponAlert.gameObject.SetActive(true);
        couponalert.FadeIn();
    }
}
