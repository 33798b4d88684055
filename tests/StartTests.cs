/*
 * Tests the start-up flow: splash logos fade in turn and then the Cover scene loads, even with no
 * logos; the first level runs until its timer fails it; scene changes go through the requested
 * loading scene or delay; and CraneCity is added only once. The loaded list holds scene names in
 * load order.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void SplashFadesTheLogosInTurnThenShowsCover()
    {
        // Scene 0 is Splash; after 0.6 seconds the first logo is fully shown and the second is
        // transparent.
        Application.LoadLevel(0);
        Run(0.6f);
        Image[] logos = Resources.FindObjectsOfTypeAll<Image>().Where(i => i.gameObject.activeSelf).ToArray();
        Assert.Equal(new[] { "Logo1", "Logo2" }, logos.Select(l => l.sprite.name));
        Assert.Equal(1, logos[0].color.a, 2);
        Assert.Equal(0, logos[1].color.a, 2);
        // After 1.5 more seconds the logos have swapped, and 0.6 seconds later the second is
        // fading out while Splash is still loaded.
        Run(1.5f);
        Assert.Equal(0, logos[0].color.a, 2);
        Assert.Equal(1, logos[1].color.a, 2);
        Run(0.6f);
        Assert.InRange(logos[1].color.a, 0.3f, 0.8f);
        Assert.Equal("Splash", Application.loadedLevelName);
        Run(0.45f);
        Assert.Equal(new[] { "Splash", "Cover" }, loaded);
        Assert.NotNull(Find<Cover>());
    }

    [Fact]
    public void SplashScalesOnlyTheLogosAskedAndShowsCoverAlsoWithNoLogos()
    {
        Application.LoadLevel(0);
        Run(0.02f);
        // With the logo list emptied the splash still moves on to Cover.
        Find<SplashScreen>().splashAnims = new SplashScreen.SplashImage[0];
        Run(1.1f);
        Assert.Equal(new[] { "Splash", "Cover" }, loaded);

        Application.LoadLevel(0);
        Run(0.02f);
        // Turning off scaling for the first logo keeps its scale at 1 while the second grows to
        // between 1.05 and 1.1.
        Find<SplashScreen>().splashAnims[0].useScale = false;
        Run(1.5f);
        Transform[] logos = Resources.FindObjectsOfTypeAll<Image>().Where(i => i.gameObject.activeSelf).Select(i => i.transform).ToArray();
        Assert.Equal(1, logos[0].localScale.x, 3);
        Assert.Equal(1, logos[1].localScale.x, 3);
        Run(1.3f);
        Assert.InRange(logos[1].localScale.x, 1.05f, 1.1f);
    }

    [Fact]
    public void IngameRunsLevelOneUntilItTimesOutIntoTheFailScreen()
    {
        Load("ingame");
        Run(0.5f);
        CarParkGameRule rule = Find<CarParkGameRule>();
        Assert.Equal("CityBus(Clone)", rule.userCar.name);
        Assert.True(rule.currentVehicleType.canControl);
        // The level timer starts at 120 seconds, so 125 seconds of play ends in a time-out
        // failure.
        Assert.InRange(rule.time, 119, 120);
        Run(125, 0.1f);
        Assert.True(rule.isFail);
        Assert.True(rule.uiCtrl.fail.activeSelf);
        Assert.Equal("Time Out!", rule.uiCtrl.infoText2.text);
    }

    [Fact]
    public void SceneChangesEndInTheSceneAsked()
    {
        Load("Cover");
        Loading.LoadScene("Garage", "Loading");
        Run(0.1f);
        Assert.Equal(new[] { "Cover", "Loading", "Garage" }, loaded);

        // StartChange waits about its one second: still Garage at 0.9 seconds, Help by 1.1, with
        // Garage recorded as the last scene.
        ChangeScene.StartChange("Help", 1);
        Run(0.9f);
        Assert.Equal("Garage", Application.loadedLevelName);
        Run(0.2f);
        Assert.Equal("Help", Application.loadedLevelName);
        Assert.Equal("Garage", ChangeScene.lastSceneName);
    }

    [Fact]
    public void CraneCityIsAddedOnceARun()
    {
        // Loading ingame twice adds CraneCity only after the first load, and one CityScene exists.
        Load("ingame");
        Load("ingame");
        Assert.Equal(new[] { "ingame", "CraneCity", "ingame" }, loaded);
        Assert.Single(Resources.FindObjectsOfTypeAll<CityScene>());
    }
}
