using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in's engine state is static: one test at a time, each from a clean end of play.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
    readonly StringWriter console = new();

    public GameTests()
    {
        Engine.EndPlay();
        Engine.buildScene = Scenes.Build;
        Console.SetOut(console);
    }

    public void Dispose() => Engine.EndPlay();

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
        Assert.Equal("4", Scenes.countdown.countdownUI.text);
        Run(5);
        Assert.Equal("0", Scenes.countdown.countdownUI.text);
        Assert.Equal(1, raised);
        Assert.True(Scenes.win.winA.enabled);
    }
}
