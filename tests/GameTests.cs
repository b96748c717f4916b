/*
 * Plays the game through Program.Command as a player would and checks the returned status line or
 * the static fields it exposes. Shop resets the statics that outlive scene loads before rebuilding
 * the shop, Round goes from there into a started round, and WaitFor runs frames until pooled
 * objects come into range. Because the scripts and Program keep their state in static fields, each
 * test sets the statics it depends on before loading, and the tests run one at a time.
 */
using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

// The scripts share static flags, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each job of the game, driven through the example as a player would, then the
/// branches the jobs rest on.</summary>
public class GameTests
{
    /// <summary>
    /// Returns only the last command's status; null when given no commands.
    /// </summary>
    static string Run(params string[] commands)
    {
        string status = null;
        foreach (string command in commands)
            status = Program.Command(command);
        return status;
    }

    /// <summary>
    /// The weapon choice and watched-ad flag outlive Load, so they are reset first; the frame lets
    /// Start run before any command.
    /// </summary>
    static void Shop()
    {
        gamemanagergun.index = 0;
        Admanager.AdisWatched = false;
        Program.Load(0);
        Engine.Frame();
    }

    /// <summary>
    /// The first 'press start' leads from the shop into the play scene; the second presses the play
    /// scene's own start button.
    /// </summary>
    static string Round()
    {
        Shop();
        return Run("press start", "press start");
    }

    static void WaitFor(string kind, int count = 1)
    {
        // Up to 4000 steps of 0.1 s, which is 400 seconds or 20000 frames.
        for (int i = 0; i < 4000 && Program.Track(kind).Count() < count; i++)
            Run("wait 0.1");
        Assert.True(Program.Track(kind).Count() >= count, "no " + kind + " came");
    }

    [Fact]
    public void ChooseAWeapon()
    {
        Shop();
        // Moving to the bat hides katana1 and start and shows ad; after 5 seconds the camera has
        // reached x 54.
        Assert.Contains("shown baseball1 free getweapon | buttons left right ad |", Run("press right"));
        Assert.Contains("camera (54.0, 2.0, -44.0)", Run("wait 5"));
        Assert.Contains("shown katana1 | buttons left right start |", Run("press left"));
        Assert.Contains("camera (0.0, 2.0, -44.0)", Run("wait 5"));
    }

    [Fact]
    public void UnlockTheBatWithARewardedAd()
    {
        Shop();
        Run("press right");
        // Until the ad is watched, start stays hidden; the ad plays and rewards at once, after
        // which start shows and getweapon hides.
        Assert.Contains("start is not shown", Run("press start"));
        Assert.Contains("shown baseball1 free | buttons left right ad start |", Run("press ad"));
    }

    [Theory]
    [InlineData(0, "katana")]
    [InlineData(1, "baseball")]
    public void PlayWithTheChosenWeapon(int index, string shown)
    {
        Shop();
        // Set after Shop, so the choice bypasses the left and right buttons.
        gamemanagergun.index = index;
        Admanager.AdisWatched = true;
        Assert.StartsWith("play | weapon " + shown, Run("wait 0.02", "press start"));
        // Exactly one weapon object is active.
        Assert.NotEqual(Program.weapon.katana.activeSelf, Program.weapon.baseball.activeSelf);
    }

    [Fact]
    public void StartARound()
    {
        string status = Round();
        Assert.Contains("score 0 |", status);
        Assert.Contains("start:play", status);
        Assert.False(Program.manager.but.gameObject.activeSelf || Program.manager.but.interactable);
        Run("wait 0.7");
        // After 35 frames a single pooled object has come into view near x -27.5; 25 frames later
        // it has moved between 7 and 10 along x.
        GameObject sent = Assert.Single(Program.manager.array, o => o.activeSelf && o.transform.position.x < 50);
        Assert.InRange(sent.transform.position.x, -28f, -27f);
        Run("wait 0.5");
        Assert.InRange(sent.transform.position.x, -20f, -18f);
    }

    [Fact]
    public void Swing()
    {
        Round();
        // One click plays the swish once; the pattern accepts the strike or strike2 trigger.
        Assert.Matches("triggers weapon:strike2? .* swish 1 ", Run("click"));
    }

    [Fact]
    public void BreakVasesForScoreAndCombo()
    {
        Round();
        // Two vases are awaited so one is still in range for the second hit.
        WaitFor("vase", 2);
        GameObject vase = Program.Track("vase").First();
        // 'zone' puts the first vase in the zone before 'hit vase' breaks it; the score shows one
        // frame later.
        Run("zone", "hit vase");
        Assert.False(vase.activeSelf);
        Assert.Contains("score 1 | combo \"x1     Combo\"", Run("wait 0.02"));
        Assert.Contains("score 2 | combo \"x2     Combo\"", Run("zone", "hit vase", "wait 0.02"));
        Assert.Contains("combo \" \"", Run("wait 3"));
    }

    [Theory]
    [InlineData("bomb")]
    [InlineData("cube")]
    [InlineData("drop")]
    public void TheRoundEnds(string how)
    {
        // Zeroed so breaking one vase raises the stored high score to 1.
        PlayerPrefs.SetInt("HighScore", 0);
        Round();
        WaitFor("vase");
        Run("zone", "hit vase");
        WaitFor(how == "bomb" ? "bomb" : "vase");
        // bomb hits a bomb, cube sends the cube into a vase, drop swings and then lowers the
        // weapon; the second command supplies the frame in the first two cases.
        string status = Run(how == "bomb" ? "hit bomb" : how == "cube" ? "cube" : "click", how == "drop" ? "drop" : "wait 0.02");
        Assert.Contains("high score 1 |", status);
        Assert.Contains("gameover:end ", status);
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(how == "bomb", Engine.scene.Any(o => o.name == "explosion(Clone)"));
        int swish = Program.weapon.swish.plays;
        // After the round ends, a click plays no swish and within 2 seconds nothing in the pool is
        // tracked.
        Assert.Contains("track vases 0 bombs 0 products 0", Run("click", "wait 2"));
        Assert.Equal(swish, Program.weapon.swish.plays);
    }

    [Fact]
    public void ContinueWithARewardedAd()
    {
        Round();
        WaitFor("vase");
        // Breaks one vase, then ends the round with a swing and a drop, so 'press ad' can continue
        // with the score kept.
        Run("zone", "hit vase", "click", "drop");
        string status = Run("press ad");
        Assert.True(newmanager.count);
        Assert.Contains("score 1 |", status);
        Assert.Contains("gameover:adizlendi,end ", status);
        WaitFor("vase");
        // A second ending in the same round replies with nomoreads, and the next 'press ad' leaves
        // newmanager.count false.
        Assert.Contains("nomoreads", Run("click", "drop"));
        Run("press ad");
        Assert.False(newmanager.count);
    }

    [Fact]
    public void Leave()
    {
        PlayerPrefs.SetInt("HighScore", 7);
        Round();
        WaitFor("vase");
        Run("zone", "hit vase");
        // restart hides the score and blanks the combo while keeping the stored high score.
        Assert.StartsWith("play | weapon katana | score hidden | combo \" \" | high score 7 |", Run("press restart"));
        Assert.Equal(0, newmanager.score);
        Assert.StartsWith("shop", Run("press shop"));
        Round();
        WaitFor("product");
        // Hitting the pooled product leads back to the shop.
        Assert.StartsWith("shop", Run("hit product"));
    }

    [Fact]
    public void KeyARestartsTheRound()
    {
        Round();
        // After a dropped round ends, key A leaves the statics reading as playing and the weapon
        // animator with no triggers.
        string status = Run("click", "drop", "key A");
        Assert.True(newmanager.count && newmanager.isGameplaying && !bombmesh.gameended);
        Assert.Contains("triggers weapon: ", status);
    }

    [Fact]
    public void RewardedAds()
    {
        // Cleared first, so the assertion shows that loading the shop asks for an ad.
        Admanager.adloaded = false;
        Shop();
        Assert.True(Admanager.adloaded);
        Program.ads.HandleRewardBasedVideoLeftApplication(null, EventArgs.Empty);
        Assert.StartsWith("play", Run("wait 0.02"));
    }

    [Fact]
    public void TheTrack()
    {
        // A single 'press start' from the shop is enough to load the play scene.
        Shop();
        Run("press start");
        float z = Program.track.transform.position.z;
        // The last piece at x 60 is expected back at x -22 after one frame, while the track moves
        // on by speed times the fixed frame time, to three decimals.
        Program.track.array[3].transform.position = new Vector3(60, 0, 0);
        Run("wait 0.02");
        Assert.Equal(z + newmanager.speed * Time.fixedDeltaTime, Program.track.transform.position.z, 3);
        Assert.Equal(new Vector3(-22f, 1.583f, -8.4579f), Program.track.array[3].transform.position);
    }

    [Fact]
    public void KasaFeelsTheBat()
    {
        Shop();
        Run("press start", "hit kasa");
        Assert.True(kasa.kasaisTouching);
    }

    [Fact]
    public void TheWeaponIndexSettlesToZeroOrOne()
    {
        Shop();
        // left at index 0 stays 0 and two rights stay at 1, so the index keeps to 0 or 1.
        Run("press left");
        Assert.Equal(0, gamemanagergun.index);
        Run("press right", "press right");
        Assert.Equal(1, gamemanagergun.index);
    }

    [Fact]
    public void AVaseHitOutsideTheZoneEarnsNothing()
    {
        Round();
        WaitFor("vase");
        // Without 'zone' first, a hit vase scores nothing and stays tracked.
        Assert.Contains("score 0 |", Run("hit vase", "wait 0.02"));
        Assert.NotEmpty(Program.Track("vase"));
    }

    [Fact]
    public void NoSwingBeforeStart()
    {
        Shop();
        // Before the round starts, a click sets no trigger on any animator and plays no swish.
        Assert.Contains("triggers weapon: score: camera: start: gameover: | swish 0 ", Run("press start", "click"));
    }

    [Fact]
    public void TheHighScoreIsNeverLowered()
    {
        PlayerPrefs.SetInt("HighScore", 5);
        Round();
        // A round ended at score 0 leaves the higher stored score untouched.
        Assert.Contains("high score 5 |", Run("click", "drop"));
        Assert.Equal(5, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void AFailedLoadAsksAgain()
    {
        Shop();
        Admanager.adloaded = false;
        // A failed load asks for another, which loads at once.
        Program.ads.HandleRewardBasedVideoFailedToLoad(null, new AdFailedToLoadEventArgs());
        Assert.True(Admanager.adloaded);
    }
}
