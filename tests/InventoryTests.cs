using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : Game
{
    public InventoryTests()
    {
        Play(NewGame());
        Save(GlobalSettings.PLAYER_INVENTORY, "123456789", "123456789,1,0,1,0,0,0,3,0");
    }

    [Fact]
    public void InventoryShowsOwnedItemsAndAvatarsWithTheirDetails()
    {
        Play(LoadGame().Concat(new[] { "click InventoryButton" }));
        Assert.Equal(new[] { "Item0", "Avatar0", "Avatar2" }, new[] { "Item0", "Item1", "Avatar0", "Avatar1", "Avatar2", "Avatar3" }.Where(n => GameObject.Find(n) != null));
        Assert.Equal("x3", Shown("ItemQuantity0"));
        Assert.False(IsShown("NameText") || IsShown("UseButton"));

        Play(LoadGame().Concat(new[] { "click InventoryButton", "click Item0" }));
        Assert.Equal(("Coin Boost", "Doubles the coins of your next battle", "Coin Boost"), (Shown("NameText"), Shown("DescriptionText"), GameObject.Find("DetailImage").GetComponent<Image>().sprite.name));
        Assert.True(IsShown("UseButton") && IsShown("ItemSelected0") && !IsShown("ItemBorder0"));

        Play(LoadGame().Concat(new[] { "click InventoryButton", "click Item0", "click Avatar2" }));
        Assert.Equal(("Ninja Avatar", "Ninja avatar"), (Shown("NameText"), GameObject.Find("DetailImage").GetComponent<Image>().sprite.name));
        Assert.False(IsShown("UseButton") || IsShown("ItemSelected0"));
    }

    [Fact]
    public void UsingAnItemTakesOneMarksTheBattleAndRefusesASecondUse()
    {
        Play(LoadGame().Concat(new[] { "click InventoryButton", "click Item0", "click UseButton" }));
        Assert.Equal("Item used successfully!", Shown("Notification"));
        Assert.Equal("x2", Shown("ItemQuantity0"));
        Assert.Equal("2,0", string.Join(",", Saved(GlobalSettings.PLAYER_INVENTORY).Skip(7)));
        Assert.Equal("123456789,1,0", File.ReadAllLines(Path.Combine(folder, GlobalSettings.LOGIN_SESSION))[0]);
        Assert.Equal("1", Saved(GlobalSettings.PLAYER_BADGE)[5]);
        Assert.Equal("You've got a new badge:\nFirst Timer!", Shown("NewBadgeText"));

        Play(LoadGame().Concat(new[] { "click InventoryButton", "click Item0", "click UseButton", "click OKButton", "click UseButton" }));
        Assert.Equal("You can't use the same item twice at once!", Shown("Notification"));
        Assert.Equal(("1,0", "x1"), (string.Join(",", Saved(GlobalSettings.PLAYER_INVENTORY).Skip(7)), Shown("ItemQuantity0")));
    }
}
