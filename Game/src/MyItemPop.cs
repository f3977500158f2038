/*
 * Drives a paged item popup with six slots per page. On enable it looks up the Boxsetting,
 * Consetting and ItemFun components, opens on the last page and calls Infoupdate, which fills each
 * slot from itemfun.itemlist; entries are numbered from 1 and itemfun.itemlistnum holds their
 * count. A slot's button is disabled when ItemUsingCheck finds the matching box or con skill flag
 * already set. Lefttouch and Righttouch change the page and redraw it. AllChoice applies the
 * chosen slot's item through ItemFun, and when the item takes effect MinusItem closes the gap in
 * the list and redraws.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slot k on a page uses the k-numbered title, power, btntext, Slot, slotimg and Slot btn fields,
/// so changing the slot count means touching all six sets and the constant 6 in the paging
/// arithmetic.
/// </summary>
public class MyItemPop : MonoBehaviour
{
    public TextMeshProUGUI title1;
    public TextMeshProUGUI title2;
    public TextMeshProUGUI title3;
    public TextMeshProUGUI title4;
    public TextMeshProUGUI title5;
    public TextMeshProUGUI title6;
    public TextMeshProUGUI btntext1;
    public TextMeshProUGUI btntext2;
    public TextMeshProUGUI btntext3;
    public TextMeshProUGUI btntext4;
    public TextMeshProUGUI btntext5;
    public TextMeshProUGUI btntext6;
    public TextMeshProUGUI power1;
    public TextMeshProUGUI power2;
    public TextMeshProUGUI power3;
    public TextMeshProUGUI power4;
    public TextMeshProUGUI power5;
    public TextMeshProUGUI power6;
    public TextMeshProUGUI pageGUI;
    public Button leftbtn;   //이전페이지
    public Button rightbtn;   //다음페이지
    public GameObject Slot1;
    public GameObject Slot2;
    public GameObject Slot3;
    public GameObject Slot4;
    public GameObject Slot5;
    public GameObject Slot6;
    public GameObject ItemM;
    public GameObject Strongbtsound;
    public GameObject Set;

    public Image slotimg1;
    public Image slotimg2;
    public Image slotimg3;
    public Image slotimg4;
    public Image slotimg5;
    public Image slotimg6;

    public Button Slot1btn;
    public Button Slot2btn;
    public Button Slot3btn;
    public Button Slot4btn;
    public Button Slot5btn;
    public Button Slot6btn;

    public GameObject FloorInfo;
    public GameObject BuildingInfo;
    private Timer timer;
    private FloorInfo floorinfo;
    private BuildingInfo buildinginfo;
    private ItemFun itemfun;
    private Boxsetting boxset;
    private Consetting conset;

    /// <summary>
    /// Offset of the current page, (pagenum - 1) * 6, so slot k shows entry sortnum + k; AllChoice
    /// and MinusItem reuse it, so they depend on Infoupdate having set it.
    /// </summary>
    public int sortnum;
    /// <summary>
    /// One-based page number, from 1 up to the page holding the last entry.
    /// </summary>
    public int pagenum;

    /// <summary>
    /// Rebuilt in OnEnable every time the popup is enabled, so anything assigned in the Inspector
    /// is replaced.
    /// </summary>
    public List<Image> imglist;
    public Image img01;
    public Image img02;
    public Image img03;
    public Image img04;
    public Image img05;
    public Image img06;
    public Image img07;
    public Image img08;
    public Image img09;
    public Image img10;
    public Image img11;

    private void OnEnable()
    {
        boxset = Set.GetComponent<Boxsetting>();
        conset = Set.GetComponent<Consetting>();
        // img01 appears twice so that index n holds the nth image for codes 1 to 11; index 0 only
        // fills the first position.
        imglist = new List<Image> {img01,img01,
                                   img02,img03,
                                   img04,img05,
                                   img06,img07,
                                   img08,img09,
                                   img10,img11 };

        floorinfo = FloorInfo.GetComponent<FloorInfo>();
        buildinginfo = BuildingInfo.GetComponent<BuildingInfo>();
        
        itemfun = ItemM.GetComponent<ItemFun>();
        sortnum = 0;
        // Opens on the last page: integer division plus one, stepped back when the count is an
        // exact multiple of 6. For 12 entries, 12 / 6 + 1 = 3 and 12 % 6 == 0 gives page 2; 13
        // entries stay on page 3; 0 entries stay on page 1.
        pagenum = itemfun.itemlistnum / 6 + 1;
        if(itemfun.itemlistnum%6 ==0 && pagenum>1)
        {
            pagenum--;
        }
        Infoupdate();

        
    }

    void Infoupdate()
    {
        // Recomputed here, so any code that changes pagenum only needs to call Infoupdate
        // afterwards.
        sortnum = (pagenum - 1) * 6;
       
        // Every button starts disabled and only shown slots re-enable theirs, so hidden slots are
        // left non-interactable.
        Slot1btn.interactable = false;
        Slot2btn.interactable = false;
        Slot3btn.interactable = false;
        Slot4btn.interactable = false;
        Slot5btn.interactable = false;
        Slot6btn.interactable = false;

        // Slot k is shown when itemlistnum > (pagenum - 1) * 6 + (k - 1). With 8 entries on page
        // 2, sortnum is 6, slots 1 and 2 show entries 7 and 8, and slot 3 fails 8 > 8 and is
        // hidden.
        if (itemfun.itemlistnum > (pagenum-1)*6)
        {
            Slot1.gameObject.SetActive(true);
            Slot1btn.interactable = true;
            title1.text = itemfun.itemlist[1+sortnum].title.ToString();
            power1.text = itemfun.itemlist[1 + sortnum].effecttext +" / "+ itemfun.itemlist[1 + sortnum].timetext;
            // codenum is parsed to an integer and used directly as the imglist index, so codes
            // must lie between 0 and 11.
            slotimg1.sprite = imglist[Convert.ToInt32(itemfun.itemlist[1+sortnum].codenum)].sprite;
            // An item whose effect is already active gets the in-use label and a disabled button,
            // so it cannot be applied a second time.
            if (ItemUsingCheck(Convert.ToInt32(itemfun.itemlist[1 + sortnum].codenum)))
            {
                btntext1.text = "사용중";
                Slot1btn.interactable = false;
            }
            else
            {
                btntext1.text = "사용하기";
                Slot1btn.interactable = true;
            }
        }
        else
        {
            Slot1.gameObject.SetActive(false);
        }

        // Same steps as slot 1 shifted by one entry; slots 3 to 6 repeat them with offsets 2 to 5.
        if (itemfun.itemlistnum > (pagenum - 1) * 6 +1)
        {
            Slot2.gameObject.SetActive(true);
            Slot2btn.interactable = true;
            title2.text = itemfun.itemlist[2 + sortnum].title.ToString();
            power2.text = itemfun.itemlist[2 + sortnum].effecttext + " / " + itemfun.itemlist[2 + sortnum].timetext;
            slotimg2.sprite = imglist[Convert.ToInt32(itemfun.itemlist[2 + sortnum].codenum)].sprite;
            if (ItemUsingCheck(Convert.ToInt32(itemfun.itemlist[2 + sortnum].codenum)))
            {
                btntext2.text = "사용중";
                Slot2btn.interactable = false;
            }
            else
            {
                btntext2.text = "사용하기";
                Slot2btn.interactable = true;
            }
        }
        else
        {
            Slot2.gameObject.SetActive(false);
        }

        if (itemfun.itemlistnum > (pagenum - 1) * 6 + 2)
        {
            Slot3.gameObject.SetActive(true);
            Slot3btn.interactable = true;
            title3.text = itemfun.itemlist[3 + sortnum].title.ToString();
            power3.text = itemfun.itemlist[3 + sortnum].effecttext + " / " + itemfun.itemlist[3 + sortnum].timetext;
            slotimg3.sprite = imglist[Convert.ToInt32(itemfun.itemlist[3 + sortnum].codenum)].sprite;
            if (ItemUsingCheck(Convert.ToInt32(itemfun.itemlist[3 + sortnum].codenum)))
            {
                btntext3.text = "사용중";
                Slot3btn.interactable = false;
            }
            else
            {
                btntext3.text = "사용하기";
                Slot3btn.interactable = true;
            }
        }
        else
        {
            Slot3.gameObject.SetActive(false);
        }
        if (itemfun.itemlistnum > (pagenum - 1) * 6 + 3)
        {
            Slot4.gameObject.SetActive(true);
            Slot4btn.interactable = true;
            title4.text = itemfun.itemlist[4 + sortnum].title.ToString();
            power4.text = itemfun.itemlist[4 + sortnum].effecttext + " / " + itemfun.itemlist[4 + sortnum].timetext;
            slotimg4.sprite = imglist[Convert.ToInt32(itemfun.itemlist[4 + sortnum].codenum)].sprite;
            if (ItemUsingCheck(Convert.ToInt32(itemfun.itemlist[4 + sortnum].codenum)))
            {
                btntext4.text = "사용중";
                Slot4btn.interactable = false;
            }
            else
            {
                btntext4.text = "사용하기";
                Slot4btn.interactable = true;
            }
        }
        else
        {
            Slot4.gameObject.SetActive(false);
        }
        if (itemfun.itemlistnum > (pagenum - 1) * 6 + 4)
        {
            Slot5.gameObject.SetActive(true);
            Slot5btn.interactable = true;
            title5.text = itemfun.itemlist[5 + sortnum].title.ToString();
            power5.text = itemfun.itemlist[5 + sortnum].effecttext + " / " +itemfun.itemlist[5 + sortnum].timetext;
            slotimg5.sprite = imglist[Convert.ToInt32(itemfun.itemlist[5 + sortnum].codenum)].sprite;
            if (ItemUsingCheck(Convert.ToInt32(itemfun.itemlist[5 + sortnum].codenum)))
            {
                btntext5.text = "사용중";
                Slot5btn.interactable = false;
            }
            else
            {
                btntext5.text = "사용하기";
                Slot5btn.interactable = true;
            }
        }
        else
        {
            Slot5.gameObject.SetActive(false);
        }
        if (itemfun.itemlistnum > (pagenum - 1) * 6 + 5)
        {
            Slot6.gameObject.SetActive(true);
            Slot6btn.interactable = true;
            title6.text = itemfun.itemlist[6 + sortnum].title.ToString();
            power6.text = itemfun.itemlist[6 + sortnum].effecttext + " / " + itemfun.itemlist[6 + sortnum].timetext;
            slotimg6.sprite = imglist[Convert.ToInt32(itemfun.itemlist[6 + sortnum].codenum)].sprite;
            if (ItemUsingCheck(Convert.ToInt32(itemfun.itemlist[6 + sortnum].codenum)))
            {
                btntext6.text = "사용중";
                Slot6btn.interactable = false;
            }
            else
            {
                btntext6.text = "사용하기";
                Slot6btn.interactable = true;
            }
        }
        else
        {
            Slot6.gameObject.SetActive(false);
        }



        // Arrows only matter past one page. Left is enabled after page 1; right is enabled while
        // entries remain beyond this page, e.g. 13 entries on page 2 gives 12 < 13, so right stays
        // enabled.
        if (itemfun.itemlistnum > 6)
        {
            if (pagenum > 1)
            {
                leftbtn.interactable = true;
            }
            else
            {
                leftbtn.interactable = false;
            }
            if (pagenum * 6 < itemfun.itemlistnum)
            {
                rightbtn.interactable = true;
            }
            else
            {
                rightbtn.interactable = false;
            }
        }
        else
        {
            leftbtn.interactable = false;
            rightbtn.interactable = false;
        }
        pageGUI.text = pagenum.ToString() +" Page";
    }
    /// <summary>
    /// Codes 1 to 4 read boxset.boxskill[code] and codes 5 to 8 read conset.conskill[code - 4];
    /// code 6, for example, reads conskill[2]. Any other code returns false, so those items never
    /// show as in use.
    /// </summary>
    public bool ItemUsingCheck(int itemcode)
    {
        if(itemcode == 1)
        {
            if (boxset.boxskill[1])
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if(itemcode == 2)
        {
            if (boxset.boxskill[2])
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (itemcode == 3)
        {
            if (boxset.boxskill[3])
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (itemcode == 4)
        {
            if (boxset.boxskill[4])
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (itemcode == 5)
        {
            if (conset.conskill[1])
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (itemcode == 6)
        {
            if (conset.conskill[2])
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (itemcode == 7)
        {
            if (conset.conskill[3])
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (itemcode == 8)
        {
            if (conset.conskill[4])
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Checks no lower bound itself; the page stays in range only because Infoupdate disables
    /// leftbtn on page 1.
    /// </summary>
    public void Lefttouch()
    {
        pagenum--;
        Infoupdate();
    }
    /// <summary>
    /// Likewise relies on Infoupdate disabling rightbtn once pagenum * 6 reaches itemlistnum.
    /// </summary>
    public void Righttouch()
    {
        pagenum++;
        Infoupdate();
    }
    /// <summary>
    /// i is the slot number 1 to 6 on the current page. Each item handler returns false when it
    /// applied, and only then is the sound played and the item removed. Codes 9 to 11 take their
    /// amount from howmany and always count as applied. An unknown code leaves notapplied true, so
    /// nothing is consumed.
    /// </summary>
    public void AllChoice(int i)
    {
        // Reads the entry at the same sortnum + i offset that Infoupdate used to fill slot i;
        // codes are compared as strings.
        string code = itemfun.itemlist[i + sortnum].codenum;
        bool notapplied = true;
        if (code == "1")
        {
            notapplied = itemfun.Item1();
        }
        else if(code == "2")
        {
            notapplied = itemfun.Item2();
        }
        else if (code == "3")
        {
            notapplied = itemfun.Item3();
        }
        else if (code == "4")
        {
            notapplied = itemfun.Item4();
        }
        else if (code == "5")
        {
            notapplied = itemfun.Item5();
        }
        else if (code == "6")
        {
            notapplied = itemfun.Item6();
        }
        else if (code == "7")
        {
            notapplied = itemfun.Item7();
        }
        else if (code == "8")
        {
            notapplied = itemfun.Item8();
        }
        else if (code == "9")
        {
            // Item9 receives howmany as stored, while Item10 and Item11 receive it converted to an
            // int.
            itemfun.Item9(itemfun.itemlist[i + sortnum].howmany);
            notapplied = false;
        }
        else if (code == "10")
        {
            itemfun.Item10(Convert.ToInt32(itemfun.itemlist[i + sortnum].howmany));
            notapplied = false;
        }
        else if (code == "11")
        {
            itemfun.Item11(Convert.ToInt32(itemfun.itemlist[i + sortnum].howmany));
            notapplied = false;
        }
        if (notapplied == false)
        {
            // Plays only for an applied item, before MinusItem removes that item and redraws the
            // page.
            Strongbtsound.GetComponent<AudioSource>().Play();
            MinusItem(i);
        }
    }

    /// <summary>
    /// Removes entry i + sortnum by shifting every later entry down one key and dropping the last
    /// key. For example, with 5 entries and i = 2 on page 1, entries 3, 4 and 5 move to keys 2, 3
    /// and 4, key 5 is removed, and itemlistnum becomes 4. Does nothing when the count is already
    /// 0.
    /// </summary>
    public void MinusItem(int i)  //아이템 사용으로 인해 빈공간 찾고 땡겨오기
    {
        if(itemfun.itemlistnum>0)
        {
            // The bound includes itemlistnum, but the inner check skips copying at that key, since
            // no entry follows the last one.
            for(int j=i+sortnum;j<itemfun.itemlistnum+1;j++)
            {
                if(j<itemfun.itemlistnum)
                {
                    itemfun.itemlist[j] = itemfun.itemlist[j+1];
                }
            }
            // After the shift the last key duplicates the one below it, so it is dropped before
            // the count is reduced.
            itemfun.itemlist.Remove(itemfun.itemlistnum);
            itemfun.itemlistnum--;
            // If the used item was the only one on its page, that page is now empty. For example,
            // 7 entries on page 2 become 6, which equals sortnum, so the view steps back to page
            // 1.
            if (sortnum == itemfun.itemlistnum && pagenum>1)
            {
                pagenum--;
            }
            // Infoupdate recomputes sortnum for the possibly changed page before redrawing.
            Infoupdate();
        }
    }
}
