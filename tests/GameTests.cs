using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    GameManager manager;

    // Loads the menu and clicks Play, as a user does, so every test starts in the game scene.
    public GameTests()
    {
        SceneManager.scenesInBuild.Clear();
        SceneManager.scenesInBuild.AddRange(new Action[] { Program.Menu, Program.Game });
        SceneManager.LoadScene(0);
        Engine.Frame();
        GameObject.Find("Play").GetComponent<SceneSelect>().loadSceneNext();
        Engine.Frame();
        manager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    static void Frames(int count, params KeyCode[] keys)
    {
        Engine.Frame(keys);
        for (var i = 1; i < count; i++)
        {
            Engine.Frame();
        }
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
        Frames(1, KeyCode.Space);
        Frames(240);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Set"));
        Frames(15);
        var set = Assert.Single(GameObject.FindGameObjectsWithTag("Set"));
        var z = set.transform.position.z;
        Assert.True(z < 30 && z > 29, $"spawned at {z}");
        Frames(10);
        Assert.True(set.transform.position.z < z);
        var block = UnityEngine.Object.Instantiate(manager.set1, manager.spawnPoint.transform.position, Quaternion.identity);
        var mover = UnityEngine.Object.Instantiate(manager.set4, manager.spawnPoint.transform.position, Quaternion.identity);
        Frames(20);
        Assert.True(mover.transform.position.z < block.transform.position.z);
    }

    [Fact]
    public void CoinsSpinAboutTheVerticalAxis()
    {
        Frames(1, KeyCode.Space);
        var coin = UnityEngine.Object.Instantiate(manager.set6, manager.spawnPoint.transform.position, Quaternion.identity);
        Frames(50);
        Assert.Equal(coin.GetComponent<CoinScript>().speed, coin.transform.rotation.eulerAngles.y, 3);
    }

    static CharacterMovement Run()
    {
        Frames(1, KeyCode.Space);
        return GameObject.FindWithTag("Player").GetComponent<CharacterMovement>();
    }

    [Fact]
    public void LanesEaseToTheSidesAndStopAtTheEdges()
    {
        var player = Run();
        Frames(60, KeyCode.A);
        Assert.Equal(-Program.XValue, player.transform.position.x, 2);
        Frames(1, KeyCode.LeftArrow);
        Assert.Equal(SIDE.Left, player.player_side);
        Assert.True(player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Dodge_left"));
        Frames(60, KeyCode.D);
        Frames(60, KeyCode.RightArrow);
        Assert.Equal(SIDE.Right, player.player_side);
        Assert.Equal(Program.XValue, player.transform.position.x, 2);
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
}
