/*
 * Covers the start screen: first-run preferences, the ship preselected from saved coins and
 * purchases, swiping between the three ships, the in-app purchase panel, and buying. Game.Start
 * gives a fresh game, and Game.Owned gives one with the listed PlayerPrefs values. Controller.Run
 * then feeds it commands such as frames, swipes and clicks. The tests read the controller's
 * objects and PlayerPrefs afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstRunSetsPrefsAndTheTapProtectionFadesAway()
    {
        Controller c = Game.Start();
        foreach (string key in new[] { "Setted", "LastUsedShip", "LastBoughtShip", "BestScore", "Money", "distance_reached", "Music" })
            Assert.True(PlayerPrefs.HasKey(key), key);
        Assert.Equal(0, c.currentSpaceShip);
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Same(c.MusicOn, c.Music1.sprite);
        Assert.True(c.StartRubbish.isPlaying);
        c.Run("frames 30");
        // Tap protection is half faded at frame 30 and destroyed by frame 61, and a destroyed
        // Unity object compares as false.
        Assert.InRange(c.TapProtection.GetComponent<CanvasRenderer>().GetAlpha(), 0.4f, 0.6f);
        c.Run("frames 31");
        Assert.False(c.TapProtection);
    }

    [Fact]
    public void StartChoosesTheNextBuyableShipOnlyWithEnoughCoins()
    {
        // With 100 coins the start screen preselects ship 1 and shows it as ready to buy. With 99
        // coins and ship 1 already bought it stays on 1. With ship 2 bought, even 500 coins leave
        // it on 2, the last of the three ships.
        Assert.Equal(1, Game.Owned(("Money", 100)).currentSpaceShip);
        Assert.True(Game.Owned(("Money", 100)).ReadyToBuy.activeSelf);
        Assert.Equal(1, Game.Owned(("Money", 99), ("LastUsedShip", 1), ("LastBoughtShip", 1)).currentSpaceShip);
        Assert.Equal(2, Game.Owned(("Money", 500), ("LastUsedShip", 2), ("LastBoughtShip", 2)).currentSpaceShip);
    }

    [Fact]
    public void SwipesStepThroughTheShipsAndWrapAtBothEnds()
    {
        Controller c = Game.Owned(("Money", 30));
        c.Run("swipe left");
        Assert.Equal(1, c.currentSpaceShip);
        // An unbought ship shows its crate instead of the model, along with a cost of owned coins
        // over the price of 100 in place of TapToPlay.
        Assert.True(c.Crates[1].activeSelf);
        Assert.False(c.SpaceShips[1].activeSelf);
        Assert.True(c.ShipCost.activeSelf);
        Assert.False(c.TapToPlay.activeSelf);
        Assert.Equal("30/100", c.ShipCostText.text);
        Assert.True(c.PlusIAP.activeSelf);
        Assert.True(c.cam.transform.position.x > 2);
        // Two more left swipes wrap from ship 2 to 0, and a right swipe from 0 wraps to 2.
        c.Run("swipe left", "swipe left");
        Assert.Equal(0, c.currentSpaceShip);
        Assert.True(c.TapToPlay.activeSelf);
        c.Run("swipe right");
        Assert.Equal(2, c.currentSpaceShip);
    }

    [Fact]
    public void ShortOrUpwardDragsAreNoSwipe()
    {
        Controller c = Game.Start();
        // The drag starts at (400,300). A 30-pixel leftward drag is too short, and a drag of 100
        // left and 200 up is mostly vertical, so neither changes the ship. Press and release are
        // set in separate frames.
        foreach (var end in new[] { new Vector3(370, 300, 0), new Vector3(300, 500, 0) })
        {
            Input.mousePosition = new Vector3(400, 300, 0);
            Input.mouseDown = true;
            c.Run("frames 1");
            Input.mousePosition = end;
            Input.mouseDown = false;
            Input.mouseUp = true;
            c.Run("frames 1");
            Input.mouseUp = false;
            Assert.Equal(0, c.currentSpaceShip);
        }
    }

    [Fact]
    public void TheIAPPanelTogglesAndStopsTheBlinking()
    {
        Controller c = Game.Start();
        c.Run("swipe left", "click CallIAPPanel", "frames 5");
        Assert.True(c.IAPPanel.activeSelf);
        // Opening the panel turns the blinking off and leaves the button fully opaque; closing it
        // turns the blinking back on.
        Assert.False(c.PlusIAP.GetComponent<FadeAlphaStart>().enabled);
        Assert.Equal(1f, c.PlusIAP.GetComponent<CanvasRenderer>().GetAlpha());
        c.Run("click CallIAPPanel", "frames 1");
        Assert.False(c.IAPPanel.activeSelf);
        Assert.True(c.PlusIAP.GetComponent<FadeAlphaStart>().enabled);
    }

    [Fact]
    public void BuyingTheNextShipTakes100Coins()
    {
        Controller c = Game.Owned(("Money", 130));
        // No swipe is needed here because 130 coins preselect ship 1. The click buys it, taking
        // 100 coins and playing the controller's sound, while staying in StartMode.
        c.Run("click PressStartPanel");
        Assert.Equal(1, PlayerPrefs.GetInt("LastBoughtShip"));
        Assert.Equal(30, PlayerPrefs.GetInt("Money"));
        Assert.True(c.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(Controller.GameState.StartMode, c.State);
    }

    [Fact]
    public void WithFewerCoinsNothingIsBought()
    {
        Controller c = Game.Owned(("Money", 99));
        // With 99 coins ship 1 is shown, but the click neither buys it nor leaves StartMode.
        c.Run("swipe left", "click PressStartPanel", "frames 1");
        Assert.Equal(0, PlayerPrefs.GetInt("LastBoughtShip"));
        Assert.Equal(99, PlayerPrefs.GetInt("Money"));
        Assert.Equal(Controller.GameState.StartMode, c.State);
    }
}
