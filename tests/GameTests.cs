/*
 * Checks the game scripts by building scenes with Scenes.Build and stepping Engine frames of 1/60
 * s. Each test then reads component state or lines printed to the console. The constructor ends
 * any earlier play, installs the builder and captures the console, and Dispose ends play again.
 * Most tests load a scene first, which refreshes the Scenes fields they read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in's engine state is static: one test at a time, each from a clean end of play.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
    /// <summary>
    /// Collects everything written to the console, such as the "sound: ..." lines, for Lines to
    /// search.
    /// </summary>
    readonly StringWriter console = new();

    public GameTests()
    {
        Engine.EndPlay();
        Engine.buildScene = Scenes.Build;
        Console.SetOut(console);
    }

    public void Dispose() => Engine.EndPlay();

    /// <summary>
    /// Runs seconds × 60 frames of 1/60 s each, so Run(1.5f) is 90 frames. The keys go only to the
    /// first frame, so each counts as a single press.
    /// </summary>
    static void Run(float seconds, params KeyCode[] keys)
    {
        for (int i = 0; i < seconds * 60; i++) Engine.Frame(1 / 60f, i == 0 ? keys : new KeyCode[0]);
    }

    static string Active() => SceneManager.GetActiveScene().name;

    string[] Lines(string start) => console.ToString().Split('\n').Where(l => l.StartsWith(start)).ToArray();

    [Fact]
    public void CountdownShowsSecondsLeftAndRaisesItsEndOnce()
    {
        SceneManager.LoadScene("4.80sScene");
        int raised = 0;
        Scenes.Join(Scenes.countdown.onCountdownFinished, () => raised++);
        Run(1.5f);
        // After 1.5 s with matchLength 5 the text reads 4. After 6.5 s in all it reads 0, and the
        // end event has been raised exactly once.
        Assert.Equal("4", Scenes.countdown.countdownUI.text);
        Run(5);
        Assert.Equal("0", Scenes.countdown.countdownUI.text);
        Assert.Equal(1, raised);
        Assert.True(Scenes.win.winA.enabled);
    }

    [Fact]
    public void CountdownDoesNothingBeforeItsStart()
    {
        // Built outside any scene and never started, so after 60 frames its text keeps Text's
        // empty default.
        var countdown = Scenes.Make<Countdown>(c => c.countdownUI = c.gameObject.AddComponent<Text>());
        Run(1);
        Assert.Equal("", countdown.countdownUI.text);
    }

    [Fact]
    public void EachSpaceSpawnsAnEffectThatVanishesAfterItsDuration()
    {
        SceneManager.LoadScene("4.80sScene");
        Object.FindObjectOfType<HitEffect>().spawnpoint.position = new Vector3 { x = 2 };
        // Space is given in the first frame of each run, near 0.02 s and near 0.12 s, and at 0.45
        // s both effects are still alive.
        Run(0.1f, KeyCode.Space);
        Run(0.35f, KeyCode.Space);
        Assert.Equal(2, Scenes.Effects());
        Assert.Equal(2, Object.FindObjectOfType<DestroyEffect>().GetComponent<Transform>().position.x);
        Run(0.15f);
        // At 0.6 s only the first effect has passed its 0.5 s duration.
        Assert.Equal(1, Scenes.Effects());
    }

    [Fact]
    public void HealthbarFrontJumpsAndBackFollowsAfterItsDelayThenStops()
    {
        SceneManager.LoadScene("4.80sScene");
        var bar = Scenes.bars[0];
        Run(0.8f);
        // By now health is 80 of 100, so the front already shows 0.8 while the back still shows 1.
        Assert.Equal(0.8f, bar.healthUI.fillAmount);
        Assert.Equal(1, bar.healthUIbg.fillAmount);
        Run(3);
        float stopped = bar.healthUIbg.fillAmount;
        Assert.InRange(stopped, 0.8f, 0.802f);
        Run(1);
        Assert.Equal(stopped, bar.healthUIbg.fillAmount);
    }

    [Fact]
    public void HealthTakesTwentyAtStartAndPlaysAKitSoundASecondLater()
    {
        SceneManager.LoadScene("4.80sScene");
        var health = Object.FindObjectOfType<Raldatia.Health>();
        Run(0.9f);
        // At 0.9 s health has dropped to 80 and the max reads 100, with no kit sound yet. By 1.1 s
        // there are two kit lines, one for each player's Health.
        Assert.Equal(new[] { 80, 100 }, new[] { health.healthRef.value, health.maxHealthRef.value });
        Assert.Empty(Lines("sound: kit"));
        Run(0.2f);
        Assert.Equal(2, Lines("sound: kit").Length);
    }

    [Fact]
    public void DamageReceivedPlaysItsSoundThroughTheSoundManager()
    {
        SceneManager.LoadScene("4.80sScene");
        Run(0.1f);
        // There are two hit lines because both Health components raise the shared damageReceived
        // event, which Build joins to the one hit sound.
        Assert.Equal(2, Lines("sound: hit").Length);
    }

    [Fact]
    public void IntroPlaysItsSoundAtStart()
    {
        SceneManager.LoadScene("1.IntroScene");
        Run(0.1f);
        Assert.Single(Lines("sound: readyForSwole"));
    }

    [Fact]
    public void SceneFlowIsOneKeptInstanceTakingEachArenaOnceThenTheMenuAndRefilling()
    {
        SceneManager.LoadScene("1.IntroScene");
        var flow = Scenes.flow;
        // A second SceneManagement compares false, meaning it was destroyed as a duplicate.
        Assert.False(Scenes.Make<SceneManagement>());
        var seen = new List<string>();
        for (int i = 0; i < 6; i++)
        {
            flow.SwitchScenesNext();
            seen.Add(Active());
        }
        Assert.Equal(new[] { "2.MainMenuScene", "3.RaceSelectionScene" }, seen.Take(2));
        // The arenas are compared sorted, since the test leaves their order open. After all three,
        // the flow returns to the main menu and logs once.
        Assert.Equal(Scenes.arenas, seen.Skip(2).Take(3).OrderBy(s => s));
        Assert.Equal("2.MainMenuScene", seen[5]);
        Assert.Single(Lines("We fought through all Scenes"));
        flow.SwitchScenesNext();
        flow.SwitchScenesNext();
        // Two more steps pass race selection and reach an arena again, so the list was refilled.
        // The flow object also survived every load.
        Assert.Contains(Active(), Scenes.arenas);
        Assert.True(flow);
    }

    [Fact]
    public void BackFromTheIntroGoesToTheMainMenuAndNextGoesOnFromThere()
    {
        SceneManager.LoadScene("1.IntroScene");
        Scenes.flow.SwitchScenesBack();
        Assert.Equal("2.MainMenuScene", Active());
        Scenes.flow.SwitchScenesNext();
        Assert.Equal("3.RaceSelectionScene", Active());
    }

    [Fact]
    public void CharacterPictureShowsThePlayersTypeImage()
    {
        SceneManager.LoadScene("4.80sScene");
        Run(0.1f);
        var picture = Object.FindObjectOfType<SetCharacterPicture>();
        Assert.NotNull(picture.GetComponent<Image>().sprite);
        Assert.Same(picture.player.stats.typeImage, picture.GetComponent<Image>().sprite);
    }

    [Fact]
    public void SingletonMakesItsInstanceKeepsItAndDestroysADuplicate()
    {
        var made = SoundManager.Instance;
        Assert.Equal("SoundManager", made.gameObject.name);
        SceneManager.LoadScene("1.IntroScene");
        // Instance made its own object before any scene was loaded. The intro's LoadScene kept it
        // and removed the SoundManager that Build made there, leaving one.
        Assert.Same(made, SoundManager.Instance);
        Assert.Single(Engine.objects, g => g.GetComponent<SoundManager>() != null);
    }

    [Fact]
    public void SoundManagerPlaysCommonSoundsClipsAndCollections()
    {
        SceneManager.LoadScene("1.IntroScene");
        var sounds = SoundManager.Instance;
        sounds.PlayOneShot(CommonSound.Back);
        sounds.PlayOneShot(new AudioClip { name = "clip" });
        var kit = new SoundCollection { sounds = new() { new AudioClip { name = "a" }, new AudioClip { name = "b" } }, lowestPitch = 2, highestPitch = 3 };
        for (int i = 0; i < 40; i++) sounds.PlayOneShot(kit);
        var played = Lines("sound: ").Select(l => l.Split(' ')).ToList();
        // Each line reads "sound: name at pitch p", so field 1 is the clip name and field 4 the
        // pitch.
        Assert.Equal(new[] { "back", "clip" }, played.Take(2).Select(l => l[1]));
        Assert.Equal(new[] { "a", "b" }, played.Skip(2).Select(l => l[1]).Distinct().OrderBy(n => n));
        Assert.All(played.Skip(2), l => Assert.InRange(float.Parse(l[4]), 2, 3));
        Assert.Throws<ArgumentOutOfRangeException>(() => sounds.PlayOneShot(new SoundCollection { sounds = new() }));
    }

    [Fact]
    public void TrumpBonusShowsOnlyInTheSelectedArena()
    {
        SceneManager.LoadScene("4.80sScene");
        Assert.True(Scenes.trump.gameObject.activeSelf);
        SceneManager.LoadScene("5.MedievalScene");
        Assert.False(Scenes.trump.gameObject.activeSelf);
    }

    [Fact]
    public void WinScreenIsHiddenUntilAWinShowsThatSideAndTheScore()
    {
        SceneManager.LoadScene("4.80sScene");
        var win = Scenes.win;
        Assert.False(win.winA.enabled || win.winB.enabled || win.scoreText.enabled || win.background.enabled);
        win.ShowBWin();
        Assert.True(win.winB.enabled && win.scoreText.enabled && win.background.enabled && !win.winA.enabled);
        Assert.Equal("1 - 0", win.scoreText.text);
    }

    [Fact]
    public void GameEventReachesEachEnabledListener()
    {
        var gameEvent = new GameEvent();
        int first = 0, second = 0;
        GameEventListener once = null;
        once = Scenes.Join(gameEvent, () =>
        {
            first++;
            Object.Destroy(once.gameObject);
        });
        var other = Scenes.Join(gameEvent, () => second++);
        // The listeners are [once, other]. The first Raise goes backwards: it counts other, then
        // once, which destroys itself and unregisters during the loop. The second Raise reaches
        // only other, and the third reaches none because other is disabled, so first is 1 and
        // second is 2.
        gameEvent.Raise();
        gameEvent.Raise();
        other.gameObject.SetActive(false);
        gameEvent.Raise();
        Assert.Equal(new[] { 1, 2 }, new[] { first, second });
    }
}
