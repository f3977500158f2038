/*
 * Checks offers and purchases when no ad can play and when store payment is off or refused.
 * UnityPurchasing.paid and GameServer.receiptsValid are static switches, and both must be true for
 * a product to be granted. They are reset in finally so that later tests start unpaid.
 */
using BackEnd;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests : FromStart
{
    [Fact]
    public void AdOfferWithNoAdShowsSelfAdAndGrantsNothing()
    {
        StartTheater();
        var offer = Part<Adpop10>("Adpop10");
        Assert.False(offer.AD.activeSelf);
        Player.Run("set LevelM theatherlevel 2");                      // gems under 11 at rank 2: a gem offer
        // The gem offer appears within 10 seconds.
        Player.Wait(10);
        Assert.True(offer.AD.activeSelf);
        Assert.Contains("gem: X  " + offer.gemi, Look("Adpop10"));
        Assert.False(Player.Find("Selfad").activeSelf);
        Assert.False(Player.Find("Adalert").activeSelf);
        // With no ad to play, Adshow opens the self ad and the alert, and gems stay at the
        // starting 10.
        Player.Run("Adpop10 Adshow");
        Assert.True(Player.Find("Selfad").activeSelf);
        Assert.True(Player.Find("Adalert").activeSelf);
        Assert.Equal(10, Part<Property>("PropertyManager").gem);
    }

    [Fact]
    public void FloorAdBonusWithNoAdGrantsNothingGemsBuyIt()
    {
        BuildFloor2();
        PickScreen(2);
        Player.Run("MovieChoice Choice1");
        Player.Run("set FloorPop tempi 2");
        Player.Run("FloorPop SetActive true");
        Player.Run("FloorPop Adbutton");
        var info = Part<FloorInfo>("FloorInfo");
        // Adbutton alone leaves beforead false.
        Assert.False(info.beforead[2]);
        // Paying with gems sets it instead, taking 2 from 10.
        Player.Run("FloorPop Usinggemadplus");
        Assert.True(info.beforead[2]);
        Assert.Equal(8, Part<Property>("PropertyManager").gem);            // floor 2 costs 2 gems
    }

    [Fact]
    public void PurchaseAnswersUnpaid()
    {
        StartTheater();
        // Payment is off by default, so the store logs OnPurchaseFailed to the console.
        Player.Run("Purchaser BuyProductID 01_gem30");
        Assert.Contains("OnPurchaseFailed", log.ToString());
        Assert.Equal(10, Part<Property>("PropertyManager").gem);
        Assert.False(Part<Purchaser>("Purchaser").noad);
    }

    [Fact]
    public void PaidPurchaseWithValidReceiptGrants()
    {
        StartTheater();
        UnityPurchasing.paid = true;
        try
        {
            Player.Run("Purchaser BuyProductID 01_gem30");
            Assert.Equal(10, Part<Property>("PropertyManager").gem);  // receipt refused
            var items = Part<ItemFun>("ItemM").itemlist;
            Assert.Empty(items);
            GameServer.receiptsValid = true;
            // With the receipt now accepted, the same product is granted.
            Player.Run("Purchaser BuyProductID 01_gem30");
            Assert.Equal("10", items[1].codenum);                      // 25 gems into the item box
            Assert.Equal(25, items[1].howmany);
            // The ad-removal product sets noad.
            Player.Run("Purchaser BuyProductID 03_noad");
            Assert.True(Part<Purchaser>("Purchaser").noad);
        }
        finally
        {
            UnityPurchasing.paid = false;
            GameServer.receiptsValid = false;
        }
    }
}
