/*
 * xUnit tests that drive the theater game through text commands sent to Player and then read
 * component fields with Part<T> or screen state with Find and Look. Each test builds its own
 * starting state, either a second floor with a screen and movie picked or a plain started theater.
 * The tests check level-up costs and refusals, box office and concession modes, gem-bought boosts
 * and locks, price sliders, and the item box's use, reindexing and boost timing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level-ups, box office and concession settings, prices, boosts and the item box.</summary>
public class UpgradeTests : FromStart
{
    [Fact]
    public void FloorAndConcessionLevelUpsPayTheirRowOrRefuse()
    {
        BuildFloor2();
        PickScreen(2);
        Player.Run("MovieChoice Choice1");                              // 45 coins left
        var info = Part<FloorInfo>("FloorInfo");
        // The popup acts on the floor index held in tempi, so it is set before Upgradebtn; that is
        // why level[2] is the value checked.
        Player.Run("set FloorLevelupPop tempi 2");
        Player.Run("FloorLevelupPop SetActive true");
        Player.Run("FloorLevelupPop Upgradebtn");                       // floor1 row 1: 40 x (2 - 1)
        Assert.Equal(2, info.level[2]);
        // The traced cost: 45 coins minus 40 leaves the 5 asserted here.
        Assert.Equal(5.0, Part<Property>("PropertyManager").coin, 3);
        info.level[2] = 10;
        // BasicUpdate refreshes the popup so the forced level 10 shows as the capped Summit2 view.
        Player.Run("FloorLevelupPop BasicUpdate");
        Assert.False(Player.Find("Summit").activeSelf);                 // capped at 10
        Assert.True(Player.Find("Summit2").activeSelf);

        // 30 coins cover the first concession row of 24 and leave 6, short of the second row's 36,
        // so the second press must refuse and raise Coinalert.
        Player.Run("set PropertyManager coin 30");
        Player.Run("Conobject SetActive true");
        Player.Run("Conobject Upgradebtn");                             // con1 row 1: 24
        var con = Part<Info>("Concession");
        Assert.Equal(2, con.level);
        Assert.False(Player.Find("Coinalert").activeSelf);
        Player.Run("Conobject Upgradebtn");                             // row 2: 36, 6 in hand
        Assert.Equal(2, con.level);
        Assert.True(Player.Find("Coinalert").activeSelf);
    }

    [Fact]
    public void BoxSettingsModesBoostsAndLocks()
    {
        BuildFloor2();
        PickScreen(2);
        Player.Run("MovieChoice Choice1");
        Player.Run("Boxpop SetActive true");
        Assert.True(Player.Find("Levelwall").activeSelf);              // rank 1 keeps the locks
        Player.Run("Boxpop SetActive false");
        // The popup is closed and reopened so the lock check runs again under rank 2.
        Player.Run("set LevelM theatherlevel 2");
        Player.Run("Boxpop SetActive true");
        Assert.False(Player.Find("Levelwall").activeSelf);

        Player.Run("Set mode4");
        Player.Run("Set Consetting.mode4");
        Player.Wait(30);                                               // a few tickets and snacks sold
        Assert.Equal(0.5f, Part<Info>("Boxoffice").modenum);
        Assert.Equal(0.8f, Part<Info>("Concession").modenum);
        Player.Run("Set Onskillgem4");                                 // Boxsetting first on Set
        Assert.Equal(5, Part<Property>("PropertyManager").gem);
        // The gem purchase appends a new item with code 4 to the end of itemlist.
        Assert.Equal("4", Part<ItemFun>("ItemM").itemlist.Values.Last().codenum);

        Player.Run("Set Consetting.Onskillgem4");                      // snacks bought in passing
        Player.Run("MyItemPop SetActive true");
        Player.Run("MyItemPop AllChoice 2");
        Assert.True(Part<Consetting>("Set").conskill[4]);
        var property = Part<Property>("PropertyManager");
        // Both values are snapshotted so the wait can show snack income rising while Kept stays
        // equal to three decimal places.
        double snacks = property.dpopcorncoin, kept = Kept(property);
        Player.Wait(60);
        Assert.True(property.dpopcorncoin > snacks);
        Assert.Equal(kept, Kept(property), 3);
    }

    [Fact]
    public void PriceSlidersDrivePriceOptionAndShownPrices()
    {
        StartTheater();
        Player.Run("set Ticketslider value 150");
        Assert.Equal(150f, Part<Info>("Boxoffice").priceoption);
        string shown = Look("SliderUI");
        Assert.Contains("SliderUI/Tickettext: 150%", shown);
        // At 150% the shown ticket is 15,000원, which traces back to a base of 10,000원; con3 at 80%
        // gives 8,000원 from the same base.
        Assert.Contains("SliderUI/ticket1: 15,000원", shown);
        Player.Run("set Conslider value 80");
        Assert.Contains("SliderUI/con3: 8,000원", Look("SliderUI"));
    }

    [Fact]
    public void ItemBoxUsesBoostsThatRunTheirTime()
    {
        StartTheater();
        Player.Run("Set Onskillgem1");
        // Two purchases leave two boost-1 items, and Getitemcoin adds a third, coin item with code
        // 9.
        Player.Run("Set Onskillgem1");
        Player.Run("ItemM Getitemcoin 7");
        var items = Part<ItemFun>("ItemM");
        var box = Part<Boxsetting>("Set");
        Player.Run("MyItemPop SetActive true");
        Player.Run("MyItemPop AllChoice 1");                          // boost 1 starts
        Assert.True(box.boxskill[1]);
        Assert.Equal(2, items.itemlistnum);                            // the gap closes
        Assert.Equal("1", items.itemlist[1].codenum);
        Assert.Equal("9", items.itemlist[2].codenum);
        Assert.Contains("MyItemPop/Slot1/btntext1: 사용중", Look("MyItemPop"));     // already running: locked
        // A second use of a running boost is refused, and the item count stays at 2.
        Assert.Equal("Slot1btn is locked\n", Player.Run("MyItemPop AllChoice 1").Replace("\r", ""));
        Assert.Equal(2, items.itemlistnum);
        Player.Run("MyItemPop AllChoice 2");                          // coins go to the wallet
        Assert.Equal(107.0, Part<Property>("PropertyManager").coin);
        // The wait runs long enough for boost 1 to expire, which clears its boxskill flag.
        Player.Wait(302);
        Assert.False(box.boxskill[1]);
    }
}
