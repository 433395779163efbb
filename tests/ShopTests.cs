/*
 * Exercises the shop screen: listing items and avatars with prices, choosing an item amount,
 * buying, refusals, and the badges that purchases unlock. Shop starts a new game, overwrites the
 * inventory, coin and spending records, then returns the clicks that load the game and open the
 * shop. Each test plays those clicks plus its own, then checks the dialogue and the saved records.
 * In the inventory string the first six values belong to the avatars, and the seventh and eighth
 * to the two items in the item tab.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Game
{
    /// <summary>
    /// This is not an iterator, so Play(NewGame()) and the three saves run as soon as Shop is
    /// called, before the returned clicks are played. The coin record keeps 0 ahead of the coin
    /// count, and the progress record starts with the amount already spent.
    /// </summary>
    private IEnumerable<string> Shop(string inventory, int coins, int spent = 0)
    {
        Play(NewGame());
        Save(GlobalSettings.PLAYER_INVENTORY, "123456789", "123456789," + inventory);
        Save(GlobalSettings.PLAYER_EXP_COIN, "123456789", "123456789,0," + coins);
        Save(GlobalSettings.PLAYER_PROGRESS, "123456789", "123456789," + spent + ",0");
        return LoadGame().Append("click ShopButton");
    }

    [Fact]
    public void BrowseShowsPricesAndMarksWhatIsOwned()
    {
        Play(Shop("1,0,0,1,0,0,99,0", 0));
        // The seventh inventory value is 99, so the first item shows MAX OWNED, no name, and a
        // button that cannot be clicked.
        Assert.Equal(("MAX OWNED", "", false), (Shown("ItemPriceText1"), Shown("ItemNameText1"), Clickable("ItemSaleButton1")));
        Assert.Equal(("100C", "EXP Boost", true), (Shown("ItemPriceText2"), Shown("ItemNameText2"), Clickable("ItemSaleButton2")));
        Assert.Null(GameObject.Find("AvatarSaleButton1"));

        Play(LoadGame().Concat(new[] { "click ShopButton", "click AvatarTabButton" }));
        // Avatars one and four are owned in the saved inventory, so those two slots read OWNED.
        Assert.Equal(new[] { "OWNED", "1000C", "1500C", "OWNED", "2000C", "2000C" }, Enumerable.Range(1, 6).Select(i => Shown("AvatarPriceText" + i)));
        Assert.Equal(("Wizard", "Holy Mage"), (Shown("AvatarNameText2"), Shown("AvatarNameText5")));
        Assert.Null(GameObject.Find("ItemSaleButton1"));
    }

    [Fact]
    public void BuyingAnAvatarTakesItsPriceAndSavesIt()
    {
        // Avatar two costs 1000, so 5000 coins drop to 4000, its inventory value turns to 1, and
        // the spending total grows from 0 to 1000.
        Play(Shop("1,0,0,0,0,0,0,0", 5000).Concat(new[] { "click AvatarTabButton", "click AvatarSaleButton2", "click BuyButton" }));
        Assert.Equal("Another day another fortune~ Thanks for your purchase, pal!\nAnything else ya' need?", Shown("ShopDialogue"));
        Assert.Equal("4000 C", Shown("PlayerMoney"));
        Assert.Equal("1,1,0,0,0,0,0,0", string.Join(",", Saved(GlobalSettings.PLAYER_INVENTORY).Skip(1)));
        Assert.Equal(new[] { "123456789", "0", "4000" }, Saved(GlobalSettings.PLAYER_EXP_COIN));
        Assert.Equal("1000", Saved(GlobalSettings.PLAYER_PROGRESS)[1]);
    }

    [Fact]
    public void AnItemsPriceFollowsTheAmount()
    {
        // The amount starts at 1 and does not go below it. Minus keeps 1, three plus clicks make
        // 4, and the last minus gives 3; at 100 coins a piece that is 300.
        Play(Shop("1,0,0,0,0,0,2,0", 1000, 50).Concat(new[] { "click ItemSaleButton1", "click MinusButton", "click PlusButton", "click PlusButton", "click PlusButton", "click MinusButton" }));
        Assert.Equal(("3", "300"), (Shown("AmountText"), Shown("tempPrice")));
        Assert.EndsWith("Do ya' wanna buy 'em for 300C, mate?", Shown("ShopDialogue"));

        // A hundred plus clicks stop at 99, the cap per item, so the price is 99 × 100 = 9900.
        Play(LoadGame().Concat(new[] { "click ShopButton", "click ItemSaleButton2" }).Concat(Enumerable.Repeat("click PlusButton", 100)));
        Assert.Equal(("99", "9900"), (Shown("AmountText"), Shown("tempPrice")));

        // Buying three of the first item raises its inventory value from 2 to 5, cuts coins from
        // 1000 to 700, and lifts the spending total from 50 to 350.
        Play(LoadGame().Concat(new[] { "click ShopButton", "click ItemSaleButton1", "click PlusButton", "click PlusButton", "click BuyButton" }));
        Assert.Equal("5,0", string.Join(",", Saved(GlobalSettings.PLAYER_INVENTORY).Skip(7)));
        Assert.Equal(new[] { "123456789", "0", "700" }, Saved(GlobalSettings.PLAYER_EXP_COIN));
        Assert.Equal("350", Saved(GlobalSettings.PLAYER_PROGRESS)[1]);
    }

    [Fact]
    public void TooFewCoinsTooManyPiecesAndCancellingBuyNothing()
    {
        // The 98 owned plus the 2 chosen would pass 99, so the purchase is refused.
        Play(Shop("1,0,0,0,0,0,98,0", 250).Concat(new[] { "click ItemSaleButton1", "click PlusButton", "click BuyButton" }));
        Assert.Equal("Sorry ta' say, but ya' can't own more than 99 pieces of the same item...", Shown("ShopDialogue"));
        // Three of the second item cost 300 against 250 coins.
        Play(LoadGame().Concat(new[] { "click ShopButton", "click ItemSaleButton2", "click PlusButton", "click PlusButton", "click BuyButton" }));
        Assert.StartsWith("Tsk... Looks like you're a lil' short on coins.", Shown("ShopDialogue"));
        Play(LoadGame().Concat(new[] { "click ShopButton", "click ItemSaleButton2", "click CancelButton" }));
        Assert.Equal("Tsk, fine. Changed your mind, huh? \nAnything else ya' need?", Shown("ShopDialogue"));
        Assert.True(IsShown("angry") && !IsShown("ConfirmationPanel"));

        // None of the three attempts changes the saved inventory or coins.
        Assert.Equal("1,0,0,0,0,0,98,0", string.Join(",", Saved(GlobalSettings.PLAYER_INVENTORY).Skip(1)));
        Assert.Equal(new[] { "123456789", "0", "250" }, Saved(GlobalSettings.PLAYER_EXP_COIN));
    }

    [Fact]
    public void TheLastAvatarThe99thPieceAndTheRichestPurchaseEarnBadges()
    {
        // Avatars one, two, four and five are already owned. Buying the third leaves badge fields
        // one to four at 0, and buying the sixth, which completes the set, sets the fourth.
        Play(Shop("1,1,0,1,1,0,0,98", 20000).Concat(new[] { "click AvatarTabButton", "click AvatarSaleButton3", "click BuyButton" }));
        Assert.Equal("0,0,0,0", string.Join(",", Saved(GlobalSettings.PLAYER_BADGE).Skip(1).Take(4)));
        Play(LoadGame().Concat(new[] { "click ShopButton", "click AvatarTabButton", "click AvatarSaleButton6", "click BuyButton" }));
        Assert.Equal("1", Saved(GlobalSettings.PLAYER_BADGE)[4]);
        Assert.Equal("You've got a new badge:\nCollector!", Shown("NewBadgeText"));

        // The second item is at 98, so one more piece reaches 99 and sets the eighth badge field.
        Play(LoadGame().Concat(new[] { "click ShopButton", "click ItemSaleButton2", "click BuyButton" }));
        Assert.Equal("1", Saved(GlobalSettings.PLAYER_BADGE)[8]);

        // The spending total is raised to 9950 so that one 100-coin item takes it to 10050 and
        // sets the third badge field.
        Save(GlobalSettings.PLAYER_PROGRESS, "123456789", "123456789,9950,0");
        Play(LoadGame().Concat(new[] { "click ShopButton", "click ItemSaleButton1", "click BuyButton" }));
        Assert.Equal("1", Saved(GlobalSettings.PLAYER_BADGE)[3]);
        Assert.Equal("You've got a new badge:\nBig Spender!", Shown("NewBadgeText"));
    }
}
