using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Lays out the example's scene afresh for each test and plays it as the host does.</summary>
public abstract class Play
{
    protected Play()
    {
        Host.Clear();
        Host.Loader = Scene.Load;
        Scene.Load();
    }

    protected static GameManager Manager { get { return GameObject.Find("ScriptObject").GetComponent<GameManager>(); } }
    protected static GameManager.GAMESTATE State { get { return Manager.currentGamestate; } }
    protected static PlayerController Player(int index) { return Manager.playersGO[index].GetComponent<PlayerController>(); }
    protected static int Count(string name) { return Host.Scene.Count(o => o.name == name); }
    protected static bool Shows(string drawn) { return Host.Drawn.Any(d => d.StartsWith(drawn + " (alpha")); }

    protected static void Press(params string[] buttons)
    {
        foreach (string button in buttons) Host.Press(button);
        Host.Step(Scene.FrameTime);
    }

    protected static bool RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += Scene.FrameTime) Host.Step(Scene.FrameTime);
        return done();
    }

    /// <summary>Splash, menu, Start: returns once the tutorial has faded in.</summary>
    protected static void ToTutorial()
    {
        Press("A_1");
        Scene.Run(2.5f);
        Press("A_1");
        Scene.Run(4.5f);
    }

    /// <summary>Both players ready in the tutorial: returns on the round's first frame.</summary>
    protected static void StartRound()
    {
        ToTutorial();
        Press("A_1", "A_2");
        Assert.True(RunUntil(() => State == GameManager.GAMESTATE.Game, 1.5f));
    }

    protected static void DisarmPlayers()
    {
        foreach (GameObject player in Manager.playersGO) player.transform.GetComponentInChildren<Gun>().gameObject.SetActive(false);
    }
}
