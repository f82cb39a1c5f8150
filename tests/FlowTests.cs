/*
 * Drives GameManager only through simulated buttons and axes, then checks the game state, the
 * screens' alpha and texture, and the labels Host drew. The tests chain the base class's
 * ToTutorial and StartRound helpers, so each one begins from the state the previous stage leaves
 * behind. Timings are checked by running to just before and just after an expected moment.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jobs of GameManager: splash, menu, ready-up, round and end screen.</summary>
public class FlowTests : Play
{
    /// <summary>
    /// Holds the axis for exactly one frame and then resets it, so each call is one menu move
    /// rather than a held stick.
    /// </summary>
    static void Stick(string axis, float value)
    {
        Host.SetAxis(axis, value);
        Host.Step(Scene.FrameTime);
        Host.SetAxis(axis, 0);
    }

    [Fact]
    public void MenuMovesOverTheGridAndOpensItsScreens()
    {
        // The first press leaves the splash; after 2.1 s the menu is fully shown with Start
        // highlighted.
        Press("A_1");
        Scene.Run(2.1f);
        Assert.Equal(1, Manager.menuScreen.color.a, 2);
        Assert.True(Shows("tex_startSelected"));

        // Either player's left stick, right stick or D-pad moves over a two-by-two grid: +X goes
        // Start to Credits, +Y goes Credits to Exit, a move past an edge keeps Exit, and -X
        // reaches Story.
        Stick("L_XAxis_1", 1);
        Assert.True(Shows("tex_creditsSelected"));
        Stick("R_YAxis_2", 1);
        Assert.True(Shows("tex_exitSelected"));
        Stick("DPad_XAxis_2", 1);
        Stick("L_YAxis_1", 1);
        Assert.True(Shows("tex_exitSelected"));
        Stick("L_XAxis_2", -1);
        Assert.True(Shows("tex_storySelected"));

        // Player 2 opens the story screen and Player 1 closes it, so either pad works.
        Press("A_2");
        Scene.Run(2.1f);
        Assert.Same(Manager.tex_storyScreen, Manager.startScreen.texture);
        Assert.Equal(1, Manager.startScreen.color.a, 2);
        Press("B_1");
        Scene.Run(2.1f);
        Assert.Equal(0, Manager.startScreen.color.a, 2);
        Assert.Equal(1, Manager.menuScreen.color.a, 2);

        Stick("DPad_YAxis_1", -1);
        Stick("L_XAxis_1", 1);
        Press("A_1");
        Scene.Run(2.1f);
        Assert.Same(Manager.tex_creditsScreen, Manager.startScreen.texture);
        Press("B_2");
        Scene.Run(2.1f);

        Stick("R_XAxis_1", -1);
        Assert.True(Shows("tex_startSelected"));
        Press("A_1");
        // Start leaves Menu between 1.9 and 2.1 s after the press.
        Scene.Run(1.9f);
        Assert.Equal(GameManager.GAMESTATE.Menu, State);
        Scene.Run(0.2f);
        Assert.Equal(GameManager.GAMESTATE.Tutorial, State);
    }

    [Fact]
    public void RoundStartsASecondAfterBothPlayersAreReady()
    {
        ToTutorial();
        // One ready player alone keeps the Tutorial state for two seconds.
        Press("A_1");
        Scene.Run(2);
        Assert.Equal(GameManager.GAMESTATE.Tutorial, State);
        Assert.True(Shows("tex_buttonAPressed"));
        Press("A_2");
        // The round starts between 0.9 and 1.1 s after the second player is ready.
        Scene.Run(0.9f);
        Assert.Equal(GameManager.GAMESTATE.Tutorial, State);
        Scene.Run(0.2f);
        Assert.Equal(GameManager.GAMESTATE.Game, State);
        Assert.Equal(1, Count("GameMusic(Clone)"));
    }

    [Fact]
    public void RoundRespawnsPlayersAndEndsAtSixtySeconds()
    {
        StartRound();
        Host.Step(Scene.FrameTime);
        foreach (PlayerController player in Manager.playersGO.Select(p => p.GetComponent<PlayerController>()))
        {
            Assert.True(player.gameObject.activeSelf);
            // Each player begins active at its spawn point's x.
            Assert.Equal(player.spawnPoint.position.x, player.transform.position.x);
        }
        Assert.True(Shows("Player 1: 0") && Shows("Player 2: 0") && Host.Drawn.Any(d => d.StartsWith("Time left: 59.9")));

        Player(1).KnockBack(Vector3.forward, 30);
        // Lethal damage deactivates the player at once; it respawns between 1.9 and 2.1 s later,
        // alive, with z back at 0.
        Player(1).ApplyDamage(100, Vector3.forward);
        Assert.False(Player(1).gameObject.activeSelf);
        Scene.Run(1.9f);
        Assert.False(Player(1).gameObject.activeSelf);
        Scene.Run(0.2f);
        Assert.True(Player(1).gameObject.activeSelf && !Player(1).isDead);
        Assert.Equal(0, Player(1).transform.position.z, 3);

        // Player1's first burst scores the animal in its line; the laser leaves rock piles.
        Assert.True(RunUntil(() => State == GameManager.GAMESTATE.EndScreen, 60));
        // Rock piles are cleared by the end screen, and the music is gone a frame later.
        Assert.Equal(0, Count("RockPile(Clone)"));
        Host.Step(Scene.FrameTime);
        Assert.Equal(0, Count("GameMusic(Clone)"));
        Assert.True(Shows("tex_textPlayer1Wins") && Shows("Player 1: 100"));
        Assert.Same(Manager.tex_winScreenPlayer1, Manager.winScreen.texture);
    }

    [Fact]
    public void TiedRoundGoesToPlayer2()
    {
        DisarmPlayers();
        // With guns off and the first animal removed, neither player can score, so the round ends
        // 0 to 0.
        Object.Destroy(GameObject.Find("AnimalSpawner").GetComponent<AnimalSpawn>().animalsInScene[0]);
        StartRound();
        Assert.True(RunUntil(() => State == GameManager.GAMESTATE.EndScreen, 61));
        Host.Step(Scene.FrameTime);
        Assert.True(Shows("tex_textPlayer2Wins") && Shows("Player 1: 0") && Shows("Player 2: 0"));
    }

    [Theory]
    [InlineData("A_2", 2.1f)]
    [InlineData("B_1", 0.5f)]
    public void EndScreenZeroesScoresAndGoesBackToTheSplash(string button, float after)
    {
        StartRound();
        Assert.True(RunUntil(() => State == GameManager.GAMESTATE.EndScreen, 61));
        Press("A_1");
        Scene.Run(after);
        Assert.True(Shows("Player 1: 100"));
        Press(button);
        // Either button zeroes the scores on the same frame.
        Assert.True(Shows("Player 1: 0"));
        GameManager ended = Manager;
        // A B during the win screen's fade shares its clock, so the way back takes longer.
        Assert.True(RunUntil(() => Manager != ended, 3));
        // A new GameManager means the scene was loaded again through Host.Loader; it opens in Menu
        // with the start screen fully shown.
        Assert.Equal(GameManager.GAMESTATE.Menu, State);
        Assert.Same(Manager.tex_startScreen, Manager.startScreen.texture);
        Assert.Equal(1, Manager.startScreen.color.a);
    }
}
