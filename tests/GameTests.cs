/*
 * Drives the game only through Game.Do commands and checks scene changes, walking, the chair and
 * exit prompts, the judgement count, room rebuilds and anomaly choice. Load resets the static
 * count and loading flag, registers the scenes and runs two frames. Anomalies turns ten object
 * checks into the anomaly numbers 1 to 10 that currently hold.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    static AnomaryGenerator Generator => Game.Anomary.GetComponent<AnomaryGenerator>();
    static Transform Player => Game.Player.transform;
    static bool Prompt(int i) => Player.GetChild(1).GetChild(i).gameObject.activeSelf;
    static string Sign => Game.Sign.textures["_MainTex"].name;

    static void At(float x, float z)
    {
        Assert.Equal(x, Player.position.x, 0.01f);
        Assert.Equal(z, Player.position.z, 0.01f);
    }

    static void Load(string scene)
    {
        SuitController.count = 0;
        ExitController._isLoading = false;
        Game.Register();
        SceneManager.LoadScene(scene);
        // Two frames: the first builds the pending scene at its end, and the second sends Start
        // and Update to the new objects.
        Game.Do("wait 0.04");
    }

    static int[] Anomalies()
    {
        var o = Game.AnomaryObj;
        // Entry i-1 checks anomaly i. Some anomalies show as an object being active, others as it
        // being hidden, rotated, a far plane of 2 or the second button texture.
        var on = new[] { o[0].activeSelf, !o[1].activeSelf, o[2].transform.rotation.euler.y == 180, o[3].activeSelf, o[4].activeSelf,
            Camera.main.farClipPlane == 2, o[5].activeSelf, Game.Button.textures["_MainTex"] == Game.Buttons[1], !o[8].activeSelf, o[9].activeSelf };
        return Enumerable.Range(1, 10).Where(i => on[i - 1]).ToArray();
    }

    [Fact]
    public void ClickPlaysTheIntroThenLoadsTheGame()
    {
        Load("TitleScene");
        Game.Do("click");
        Game.Do("wait 27");
        Assert.Equal("TitleScene", SceneManager.active);
        Game.Do("wait 1.5");
        Assert.Equal("GameScene", SceneManager.active);
    }

    [Fact]
    public void KeysWalkAlongTheCameraThatTheMouseTurns()
    {
        Load("GameScene");
        Game.Do("move 0 1 1");
        // Moving forward at _moveSpeed 2 for 1 second (50 frames of 0.02) takes z from -3.97 to
        // -1.97. After a 90 degree look, the same key moves x from -0.07 to 1.93.
        At(-0.07f, -1.97f);
        Game.Do("look 90 0");
        Game.Do("move 0 1 1");
        At(1.93f, -1.97f);
    }

    [Fact]
    public void TriggersShowAndHideThePromptsButNotWhileLoading()
    {
        Load("GameScene");
        Game.Do("move 0 1 3");
        Assert.True(Prompt(1));
        Assert.False(Prompt(0));
        Game.Do("move 0 -1 3");
        Assert.False(Prompt(1));
        Game.Do("move 1 0 1.5");
        Assert.True(Prompt(0));
        ExitController._isLoading = true;
        Player.position = Game.Start;
        // While loading, walking off the chair trigger leaves the chair prompt shown.
        Game.Do("wait 0.02");
        Assert.True(Prompt(0));
    }

    [Theory]
    [InlineData("move 0 1 3", false, 1, 2.03f)]
    [InlineData("move 1 0 1.5", true, 0, -3.97f)]
    public void JudgementAtDoorOrChairCountsAndRebuildsTheRoom(string walk, bool right, int prompt, float zAfterWrong)
    {
        Load("GameScene");
        Game.Do(walk);
        Generator.Anomary = right;
        // Moving Obj7 away lets the test see the rebuild put it back.
        Game.AnomaryObj[7].transform.position = new Vector3(9, 9, 9);
        Game.Do("rclick");
        Assert.Equal(1, SuitController.count);
        Assert.Equal("1", Sign);
        Assert.True(ExitController._isLoading);
        // A second judgement while loading must not count again.
        Game.Do("rclick");
        Assert.Equal(1, SuitController.count);
        Game.Do("wait 5");
        Assert.False(ExitController._isLoading);
        At(-0.07f, -3.97f);
        Assert.False(Prompt(prompt));
        Assert.NotEqual(9, Game.AnomaryObj[7].transform.position.x);

        Game.Do(walk);
        Generator.Anomary = !right;
        Game.Do("rclick");
        Assert.Equal(0, SuitController.count);
        Assert.Equal("0", Sign);
        Game.Do("wait 5");
        At(-0.07f, zAfterWrong);
    }

    [Fact]
    public void EachRoomHasAtMostOneAnomalyNeverTheSameTwiceInARow()
    {
        Load("GameScene");
        var seen = new HashSet<int>();
        var last = 0;
        for (var i = 0; i < 300; i++)
        {
            Game.Do("wait 0.02");
            SuitController.count = 1;
            Game.Anomary.SetActive(true);
            var anomalies = Anomalies();
            Assert.Equal(Generator.Anomary ? 1 : 0, anomalies.Length);
            if (anomalies.Length == 0) continue;
            Assert.NotEqual(last, anomalies[0]);
            seen.Add(last = anomalies[0]);
        }
        Assert.Equal(10, seen.Count);
        Game.Do("wait 0.02");
        SuitController.count = 0;
        Game.Anomary.SetActive(true);
        Assert.Empty(Anomalies());
    }

    [Fact]
    public void NinthRightJudgementInARowLoadsTheClearScene()
    {
        Load("GameScene");
        for (var i = 0; i < 9; i++)
        {
            Assert.Equal("GameScene", SceneManager.active);
            // Takes the chair when there is an anomaly and the door otherwise, so every judgement
            // is right. The ninth one must load ClearScene and reset the count.
            Game.Do(Generator.Anomary ? "move 1 0 1.5" : "move 0 1 3");
            Game.Do("rclick");
            Game.Do("wait 5");
        }
        Assert.Equal("ClearScene", SceneManager.active);
        Assert.Equal(0, SuitController.count);
    }
}
