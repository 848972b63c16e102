using System.IO;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class CrashTests
{
    [Fact]
    public void ACrashExplodesTakesAScreenshotAndShowsTheCrashPanel()
    {
        File.Delete("screenshot.png");
        Controller c = Game.Start();
        c.Run("click PressStartPanel", "frames 30");
        c.Ship().GetComponent<Player>().moneyCollected = 7;
        c.CrashAhead();
        Assert.True(GameObject.Find("Explosion(Clone)"));
        Assert.True(File.Exists("screenshot.png"));
        Assert.False(c.ShareCode.isProcessing);
        Assert.False(c.Ship().GetComponent<Player>().enabled);
        Assert.Equal(Vector3.zero, c.Ship().position);
        Assert.True(c.cam.GetComponent<BlurOptimized>().enabled);
        Assert.Equal(7, PlayerPrefs.GetInt("Money"));
        c.Run("frames 30");
        Assert.True(c.CrashPanel.activeSelf);
        Assert.False(c.GamePanel.activeSelf);
        Assert.True(c.cam.GetComponent<BlurOptimized>().blurSize > 0.2f);
        Assert.False(c.ReviveCircle.gameObject.activeSelf);
    }

    [Fact]
    public void TheAdRevivesTheShipWhereItCrashed()
    {
        Controller c = Game.Start(("Gift", 1));
        c.Run("click PressStartPanel");
        c.FlyPast(1000);
        float z = c.Ship().position.z;
        GameObject island = c.CrashAhead();
        c.Run("frames 10");
        Assert.True(c.ReviveCircle.gameObject.activeSelf);
        Assert.True(c.ReviveCircle.fillAmount < 1);
        c.Run("click ShowAd");
        Assert.Equal(Controller.GameState.PlayMode, c.State);
        Assert.Equal(1, c.revived);
        Assert.True(c.Ship().position.z > z);
        Assert.False(c.cam.GetComponent<BlurOptimized>().enabled);
        Assert.False(c.Body().enabled);
        c.Run("frames 60");
        Assert.True(island.transform.localScale.x < 0.1f);
        c.Run("frames 170");
        Assert.False(c.Body().enabled);
        c.Run("frames 20");
        Assert.True(c.Body().enabled);
        c.revived = 3;
        c.CrashAhead();
        c.Run("frames 2");
        Assert.False(c.ReviveCircle.gameObject.activeSelf);
    }

    [Fact]
    public void TheFirstLongCrashOffersTheGiftOnce()
    {
        Controller c = Game.Owned(("Money", 5));
        c.Run("click PressStartPanel");
        c.FlyPast(1000);
        c.CrashAhead();
        Assert.True(c.giftSession);
        Assert.True(c.Gift.enabled);
        c.Run("click GetGift");
        Assert.Equal(95, PlayerPrefs.GetInt("Money"));
        Assert.Equal("95", c.Money1.text);
        c.Run("frames 45", "click RestartQuick");
        c.FlyPast(1000);
        c.CrashAhead();
        Assert.False(c.giftSession);
    }

    [Fact]
    public void RestartQuickWaitsThenFliesAFreshRun()
    {
        Controller c = Game.Start();
        c.Run("click PressStartPanel", "frames 100", "click ChangeScene Lava");
        c.CrashAhead();
        c.Run("click RestartQuick");
        Assert.Equal(Controller.GameState.CrashMode, c.State);
        c.Run("frames 45", "click RestartQuick");
        Assert.Equal(Controller.GameState.PlayMode, c.State);
        Assert.Empty(c.activeLevels);
        Assert.Equal(0, c.Ship().position.z);
        Assert.Equal(Controller.Lighting.Islands, c.SceneSettings);
        Assert.True(c.GamePanel.activeSelf);
        Assert.False(c.CrashPanel.activeSelf);
        c.Run("frames 30");
        Assert.True(c.Ship().position.z > 0);
    }

    [Fact]
    public void RestartFullGoesBackToTheStartScreen()
    {
        Controller c = Game.Owned(("Money", 100));
        c.Run("swipe right", "click PressStartPanel", "frames 30");
        c.CrashAhead();
        c.Run("click RestartFull", "frames 1");
        Assert.Equal(Controller.GameState.StartMode, c.State);
        Assert.True(c.StartPanel.activeSelf);
        Assert.False(c.CrashPanel.activeSelf);
        Assert.Equal(1, c.currentSpaceShip);
    }
}
