using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    GameManager manager;

    // Loads the menu and clicks Play, as a user does, so every test starts in the game scene.
    public GameTests()
    {
        SceneManager.scenesInBuild.Clear();
        SceneManager.scenesInBuild.AddRange(new Action[] { Menu, Game });
        SceneManager.LoadScene(0);
        Engine.Frame();
        GameObject.Find("Play").GetComponent<SceneSelect>().loadSceneNext();
        Engine.Frame();
        manager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Spawns the named set as GameManager does.
    GameObject Spawn(GameObject set) => UnityEngine.Object.Instantiate(set, manager.spawnPoint.transform.position, Quaternion.identity);

    static CharacterMovement Run()
    {
        Frames(1, KeyCode.Space);
        return GameObject.FindWithTag("Player").GetComponent<CharacterMovement>();
    }

    [Fact]
    public void MenuLoadsAGameThatWaitsForSpace()
    {
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Frames(300);
        Assert.Equal("Press |Space|", manager.resetInfo.text);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Set"));
        // The game is the last scene: a next scene loads nothing.
        new GameObject("Play").AddComponent<SceneSelect>().loadSceneNext();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void SpaceStartsARunWithAFreshPlayerOnce()
    {
        var first = GameObject.FindWithTag("Player");
        first.transform.position = new Vector3(5, 0, 0);
        Frames(1, KeyCode.Space);
        var player = GameObject.FindWithTag("Player");
        Assert.NotSame(first, player);
        Assert.Equal(0f, player.transform.position.x);
        Assert.Equal("Coins: 0\nHighScore: 0", manager.coinInfo.text);
        Assert.Equal("", manager.resetInfo.text);
        Assert.Equal(manager.MoveSpeedUserSetting, manager.MoveSpeed);
        Frames(1, KeyCode.Space);
        Assert.Same(player, GameObject.FindWithTag("Player"));
    }

    [Fact]
    public void SetsSpawnEverySpawnTimeAndMoveTowardThePlayer()
    {
        Run();
        Frames(240);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Set"));
        Frames(15);
        var set = Assert.Single(GameObject.FindGameObjectsWithTag("Set"));
        var z = set.transform.position.z;
        Assert.True(z < 30 && z > 29, $"spawned at {z}");
        Frames(10);
        Assert.True(set.transform.position.z < z);
        var block = Spawn(manager.set1);
        var mover = Spawn(manager.set4);
        Frames(20);
        Assert.True(mover.transform.position.z < block.transform.position.z);
    }

    [Fact]
    public void CoinsSpinAboutTheVerticalAxis()
    {
        Run();
        var coin = Spawn(manager.set6);
        Frames(50);
        Assert.Equal(coin.GetComponent<CoinScript>().speed, coin.transform.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void LanesEaseToTheSidesAndStopAtTheEdges()
    {
        var player = Run();
        Frames(60, KeyCode.A);
        Assert.Equal(-XValue, player.transform.position.x, 2);
        Frames(1, KeyCode.LeftArrow);
        Assert.Equal(SIDE.Left, player.player_side);
        Assert.True(player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Dodge_left"));
        Frames(60, KeyCode.D);
        Frames(60, KeyCode.RightArrow);
        Assert.Equal(SIDE.Right, player.player_side);
        Assert.Equal(XValue, player.transform.position.x, 2);
    }

    [Fact]
    public void JumpRaisesTheColliderUntilTheLanding()
    {
        var player = Run();
        var controller = player.GetComponent<CharacterController>();
        Frames(26, KeyCode.W);
        Assert.InRange(player.transform.position.y, 1.7f, 1.9f);
        Assert.Equal(1.5f, controller.center.y);
        Frames(26);
        Assert.Equal(0f, player.transform.position.y);
        Assert.Equal(1f, controller.center.y);
    }

    [Fact]
    public void NoJumpStartsMidAir()
    {
        var player = Run();
        Frames(20, KeyCode.W);
        Frames(32, KeyCode.UpArrow);
        Assert.Equal(0f, player.transform.position.y);
    }

    [Fact]
    public void SuperJumpGoesHigher()
    {
        var player = Run();
        player.jump_higher = true;
        Frames(38, KeyCode.UpArrow);
        Assert.InRange(player.transform.position.y, 3.5f, 4.5f);
    }

    [Fact]
    public void RollHalvesTheColliderAndCutsAJumpShort()
    {
        var controller = Run().GetComponent<CharacterController>();
        Frames(1, KeyCode.S);
        Assert.Equal(1f, controller.height);
        Assert.Equal(0.5f, controller.center.y);
        Frames(50);
        Assert.Equal(2f, controller.height);
        Assert.Equal(1f, controller.center.y);
        Frames(10, KeyCode.W);
        Frames(15, KeyCode.DownArrow);
        Assert.Equal(0f, controller.transform.position.y);
    }

    [Fact]
    public void ACoinInThePlayersLaneIsCollected()
    {
        Run();
        Spawn(manager.set6);
        var other = Spawn(manager.set5);
        Frames(90);
        Assert.Equal("Coins: 1\nHighScore: 0", manager.coinInfo.text);
        Assert.Equal(new[] { other }, GameObject.FindGameObjectsWithTag("Set"));
    }

    [Fact]
    public void ASpringGivesASuperJumpUntilBoostTimeAlsoAfterACrash()
    {
        var player = Run();
        Spawn(manager.spring);
        Frames(90);
        Assert.Equal("SUPER JUMP!!!", manager.jumpInfo.text);
        Spawn(manager.set1);
        Frames(520);
        Assert.True(player.killed);
        Assert.Equal("", manager.jumpInfo.text);
    }

    [Fact]
    public void ACrashStopsTheRun()
    {
        var player = Run();
        var block = Spawn(manager.set1);
        var mover = Spawn(manager.set4);
        Frames(64);
        Assert.True(player.killed);
        Assert.True(player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Falling"));
        Assert.Equal("Press |Space|", manager.resetInfo.text);
        Assert.Equal(0f, manager.MoveSpeed);
        var blockZ = block.transform.position.z;
        var moverZ = mover.transform.position.z;
        Frames(1, KeyCode.A);
        Assert.Equal(blockZ, block.transform.position.z);
        Assert.True(mover.transform.position.z < moverZ);
        Assert.Equal(SIDE.Mid, player.player_side);
    }

    [Fact]
    public void JumpingRollingOrChangingLaneAvoidsTheCrash()
    {
        var player = Run();
        Spawn(manager.set1);
        Frames(75);
        Frames(30, KeyCode.W);
        Spawn(manager.set3);
        Frames(60);
        Frames(40, KeyCode.S);
        Spawn(manager.set4);
        Frames(70, KeyCode.A);
        Assert.False(player.killed);
    }

    [Fact]
    public void HighScoreCountsOnceWhenSeveralObstaclesHit()
    {
        var log = new StringWriter();
        Console.SetOut(log);
        Run();
        Spawn(manager.set6);
        Frames(50);
        Spawn(manager.set1);
        Frames(50);
        Spawn(manager.set4);
        Frames(200);
        Assert.Single(Regex.Matches(log.ToString(), "killed"));
        Frames(1, KeyCode.Space);
        Assert.Equal("Coins: 0\nHighScore: 1", manager.coinInfo.text);
    }

    [Fact]
    public void TheDestroyerRemovesSetsThatPassed()
    {
        Run();
        var set = Spawn(manager.set0);
        Frames(90);
        Assert.True(set.transform.position.z < 0);
        Assert.Contains(set, GameObject.FindGameObjectsWithTag("Set"));
        Frames(20);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Set"));
    }
}
