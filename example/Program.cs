// The start: plays the host's part. It builds each scene's objects in code, as a scene file would,
// runs about 60 frames a second and takes the keys typed in the terminal.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The three combat scenes. Build sets up a match only for these names, and the same array
    /// fills the scene flow's list and the trump bonus's arena list.
    /// </summary>
    public static readonly string[] arenas = { "4.80sScene", "5.MedievalScene", "6.ScienceFictionScene" };
    /// <summary>
    /// Build overwrites these fields for each scene it sets up. Only the intro sets flow, so Main
    /// must load the intro before Enter or Backspace are used.
    /// </summary>
    public static SceneManagement flow;
    public static Countdown countdown;
    public static Healthbar[] bars;
    public static WinScreen win;
    public static TrumpBonus trump;

    // Made inactive, its fields set, then activated, as a scene file does.
    public static T Make<T>(Action<T> set = null) where T : Component
    {
        var go = new GameObject { name = typeof(T).Name };
        // While the object is inactive, AddComponent sends no Awake or OnEnable, so set runs
        // first. Otherwise a GameEventListener's OnEnable would call RegisterListener on a null
        // gameEvent.
        go.SetActive(false);
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    /// <summary>
    /// Returns a listener whose response calls call. Its OnEnable runs when Make activates it and
    /// registers it with gameEvent; the caller can keep it to disable or destroy it later.
    /// </summary>
    public static GameEventListener Join(GameEvent gameEvent, UnityAction call)
    {
        return Make<GameEventListener>(l =>
        {
            l.gameEvent = gameEvent;
            l.response = new UnityEvent();
            l.response.AddListener(call);
        });
    }

    /// <summary>
    /// A clip carries only its name, which AudioSource.PlayOneShot prints, as in "sound: hit".
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Runs as Engine.buildScene, which LoadScene calls after destroying every object that is not
    /// kept. The intro builds the flow and the sounds; an arena builds the match; any other scene
    /// gets nothing.
    /// </summary>
    public static void Build(string scene)
    {
        if (scene == "1.IntroScene")
        {
            flow = Make<SceneManagement>(s => s.namesOf3CombatScenesList.AddRange(arenas));
            Make<SoundManager>(s => s.commonSounds = new[] { Clip("select"), Clip("back"), Clip("switch") });
            Make<PlaySoundOnStart>(s => s.readyForSwole = Clip("readyForSwole"));
        }
        if (!arenas.Contains(scene)) return;

        // Shared by both Health components and the single hit-sound listener, so a raise from
        // either player plays the same hit clip.
        var damageReceived = new GameEvent();
        var finished = new GameEvent();
        countdown = Make<Countdown>(c =>
        {
            c.countdownUI = c.gameObject.AddComponent<Text>();
            c.matchLength = new IntValue { value = 5 };
            c.onCountdownFinished = finished;
        });
        bars = new Healthbar[2];
        // i 0 is side A and i 1 is side B. Each side has its own changed event and health value,
        // and its Health and its Healthbar share that value.
        for (int i = 0; i < 2; i++)
        {
            var changed = new GameEvent();
            var health = new IntValue();
            var player = Make<Player>(p => p.stats = new PlayerStats { maxHealth = 100, typeImage = new Sprite { name = "type" + i } });
            Make<Raldatia.Health>(h =>
            {
                h.onHealthChanged = changed;
                h.damageReceived = damageReceived;
                h.healthRef = health;
                h.maxHealthRef = new IntValue();
                h.kitSounds = new SoundCollection { sounds = new() { Clip("kit1"), Clip("kit2") } };
            });
            bars[i] = Make<Healthbar>(b =>
            {
                b.healthUI = Make<Image>();
                b.healthUIbg = Make<Image>();
                b.health = health;
                b.player = player;
            });
            Join(changed, bars[i].SetHealth);
            Make<SetCharacterPicture>(s =>
            {
                s.gameObject.AddComponent<Image>();
                s.player = player;
            });
        }
        Join(damageReceived, Make<PlaySoundOnEvent>(p => p.soundEffect = Clip("hit")).PlaySoundEffect);
        Make<HitEffect>(h =>
        {
            // Kept inactive as a template, so it neither runs nor counts in Effects(). The copies
            // that Instantiate makes are active.
            h.effect = new GameObject { name = "effect" };
            h.effect.SetActive(false);
            h.effect.AddComponent<ParticleSystem>().main.duration = 0.5f;
            h.effect.AddComponent<DestroyEffect>();
            h.spawnpoint = new GameObject().GetComponent<Transform>();
        });
        trump = Make<TrumpBonus>(t =>
        {
            t.arenaSelection = new ArenaSelection { arenas = arenas.ToList() };
            t.playerSelection = new PlayerSelection { selectedClass = 0 };
        });
        win = Make<WinScreen>(w =>
        {
            w.winA = Make<Image>();
            w.winB = Make<Image>();
            w.scoreText = Make<Text>();
            w.background = Make<Image>();
            w.stats = new MatchStats { scoreA = 1, scoreB = 0 };
        });
        Join(finished, win.ShowAWin);

        // The match starts with the scene.
        var started = new GameEvent();
        Join(started, countdown.StartCountdown);
        started.Raise();
    }

    /// <summary>
    /// Counts live hit-effect copies: active objects that have a DestroyEffect. The inactive
    /// template is left out.
    /// </summary>
    public static int Effects() => Engine.objects.Count(g => g.activeSelf && g.GetComponent<DestroyEffect>() != null);

    // What a player sees.
    public static string View()
    {
        string line = SceneManager.GetActiveScene().name;
        // A countdown left from an earlier arena was destroyed by LoadScene and equals null
        // through Object's operator, so menus show only the scene name.
        if (countdown == null) return line;
        line += " | time " + countdown.countdownUI.text;
        // Shows front and back fill for each side, as "A 0.80/1.00" after the front has dropped
        // but before the back has followed.
        for (int i = 0; i < 2; i++) line += $" | {"AB"[i]} {bars[i].healthUI.fillAmount:0.00}/{bars[i].healthUIbg.fillAmount:0.00}";
        if (win.background.enabled) line += $" | {(win.winA.enabled ? "A" : "B")} wins {win.scoreText.text}";
        return line + $" | trump {(trump.gameObject.activeSelf ? "shown" : "hidden")} | effects {Effects()}";
    }
}

public static class Program
{
    public static void Main()
    {
        Engine.buildScene = Scenes.Build;
        SceneManager.LoadScene("1.IntroScene");
        Console.WriteLine("Enter: next, Backspace: back, Space: hit, Escape: quit");
        var clock = Stopwatch.StartNew();
        string shown = null;
        while (true)
        {
            // A new list each frame, so GetKeyDown reports a Space only in the frame after it was
            // typed.
            var keys = new List<KeyCode>();
            while (Console.KeyAvailable)
            {
                var key = Console.ReadKey(true).Key;
                if (key == ConsoleKey.Escape) return;
                if (key == ConsoleKey.Spacebar) keys.Add(KeyCode.Space);
                if (key == ConsoleKey.Enter)
                {
                    SoundManager.Instance.PlayOneShot(CommonSound.Select);
                    Scenes.flow.SwitchScenesNext();
                }
                if (key == ConsoleKey.Backspace)
                {
                    SoundManager.Instance.PlayOneShot(CommonSound.Back);
                    Scenes.flow.SwitchScenesBack();
                }
            }
            // The step is elapsed wall-clock time minus Time.time, and Frame adds it back to
            // Time.time. At 1.020 s elapsed and Time.time 1.000, the frame takes 0.020, so slow
            // frames catch up.
            Engine.Frame((float)clock.Elapsed.TotalSeconds - Time.time, keys.ToArray());
            string view = Scenes.View();
            if (view != shown) Console.WriteLine(shown = view);
            Thread.Sleep(16);
        }
    }
}
