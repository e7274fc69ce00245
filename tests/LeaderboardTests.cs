using System;
using UnityEngine;
using Xunit;

public class LeaderboardTests : Game
{
    [Fact]
    public void GameGUI_LeaderboardCallsReachTheScoreoidStandIn()
    {
        Start("Highway");
        Frames(1);
        GameGUI gui = Find("GameGUI").GetComponent<GameGUI>();
        string name = "Ann" + Guid.NewGuid().ToString("N");

        gui.StartCoroutine(gui.CreatePlayer(name));
        Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt(GameControl.PLAYER_EXISTS_KEY));
        Assert.Equal("Player 1", PlayerPrefs.GetString(GameControl.PLAYER_NAME_KEY));
        gui.StartCoroutine(gui.CreatePlayer(name));
        Frames(1);
        Assert.Equal(name + " already exists enter another name.", Field<string>(gui, "lblString"));

        PlayerCar_Script.OverTakeScore = 1000000;
        gui.StartCoroutine(gui.SendScore(name));
        gui.StartCoroutine("GetBestScore");
        Frames(1);
        Assert.Equal(name, PlayerPrefs.GetString(GameControl.GAME_BESTSCORED_PLAYER_KEY));
        Assert.Equal(1000000, PlayerPrefs.GetInt(GameControl.GAME_BESTSCORE_KEY));

        gui.StartCoroutine(gui.GetPlayer());
        Frames(1);
        Assert.True(Logged("request completed!: <error>Player not found</error>"));
        Assert.Equal(Network.player.ipAddress != "0.0.0.0", gui.CheckInternet());
    }

    [Fact]
    public void GameGUI_ServerErrorIsLoggedAndTheGameGoesOn()
    {
        Start("Highway");
        Frames(1);
        // FreePort releases the port it finds, so nothing listens there and every post fails.
        Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "http://127.0.0.1:" + FreePort());
        GameGUI gui = Find("GameGUI").GetComponent<GameGUI>();
        gui.StartCoroutine(gui.CreatePlayer("Nobody"));
        Frames(1);
        Assert.Contains(Engine.Log, l => l.StartsWith("WWW Error: "));
        Assert.False(PlayerPrefs.HasKey(GameControl.PLAYER_EXISTS_KEY));
        Frames(10);
        Assert.True(Drawn("Button traffice/pause-icon"));
    }
}
