// The host's part and no more: builds the menu and game scenes in code, with blank placeholders
// for art, reads typed keys and runs the frames of the stand-in engine in stubs/ (see README.md).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public const float XValue = 2f;

    public static void Main()
    {
        SceneManager.scenesInBuild.Add(Menu);
        SceneManager.scenesInBuild.Add(Game);
        SceneManager.LoadScene(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            var frames = 1;
            if (words.Count > 0 && int.TryParse(words[^1], out var count))
            {
                frames = count;
                words.RemoveAt(words.Count - 1);
            }
            var unknown = words.Where(w => w != "Play" && !Enum.IsDefined(typeof(KeyCode), w)).ToList();
            if (unknown.Count > 0)
            {
                Console.WriteLine("unknown key: " + string.Join(" ", unknown));
                continue;
            }
            if (words.Remove("Play"))
            {
                GameObject.Find("Play")?.GetComponent<SceneSelect>().loadSceneNext();
            }
            Frames(frames, words.Select(Enum.Parse<KeyCode>).ToArray());
            Console.WriteLine(Status());
        }
    }

    /// <summary>Runs count frames, the keys pressed on the first.</summary>
    public static void Frames(int count, params KeyCode[] keys)
    {
        for (var i = 0; i < count; i++)
        {
            Engine.Frame(i == 0 ? keys : new KeyCode[0]);
        }
    }

    static string Status()
    {
        var status = $"t={Time.time:F2} scene {SceneManager.GetActiveScene().buildIndex}";
        var player = GameObject.FindWithTag("Player");
        if (player != null)
        {
            status += $" | {player.GetComponent<CharacterMovement>().player_side} {player.transform.position}"
                + $" height {player.GetComponent<CharacterController>().height}";
        }
        var manager = GameObject.Find("GameManager")?.GetComponent<GameManager>();
        if (manager != null)
        {
            status += $" | \"{manager.coinInfo.text.Replace('\n', ' ')}\" \"{manager.jumpInfo.text}\" \"{manager.resetInfo.text}\" |";
        }
        foreach (var set in GameObject.FindGameObjectsWithTag("Set"))
        {
            status += $" {set.name} {set.transform.position}";
        }
        return status;
    }

    public static void Menu()
    {
        new GameObject("Play").AddComponent<SceneSelect>();
    }

    public static void Game()
    {
        var gameManager = new GameObject("GameManager") { tag = "GameManager" };
        var manager = gameManager.AddComponent<GameManager>();
        manager.coinInfo = Label("coinInfo", "");
        manager.jumpInfo = Label("jumpInfo", "");
        manager.resetInfo = Label("resetInfo", "Press |Space|");
        manager.spawnPoint = new GameObject("spawnPoint");
        manager.spawnPoint.transform.position = new Vector3(0, 0, 30);
        manager.Player = Player(true);
        manager.set0 = Set("block", -XValue, 0.5f, 1);
        manager.set1 = Set("block", 0, 0.5f, 1);
        manager.set2 = Set("block", XValue, 0.5f, 1);
        manager.set3 = Set("bar", 0, 1.75f, 1);
        manager.set4 = Set("mover", 0, 1.5f, 3, moving: true);
        manager.set5 = Set("coin", -XValue, 1, 1, coin: true);
        manager.set6 = Set("coin", 0, 1, 1, coin: true);
        manager.set7 = Set("coin", XValue, 1, 1, coin: true);
        manager.spring = Set("spring", 0, 0.5f, 1, spring: true);
        Player(false);
        var destroyer = new GameObject("destroyer");
        destroyer.transform.position = new Vector3(0, 0, -10);
        destroyer.AddComponent<Collider>().size = new Vector3(20, 20, 2);
        destroyer.AddComponent<destroyerscript>();
    }

    static Text Label(string name, string text)
    {
        var label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Player(bool prefab)
    {
        var player = new GameObject("Player", prefab) { tag = "Player" };
        var controller = player.AddComponent<CharacterController>();
        controller.height = 2;
        controller.center = new Vector3(0, 1, 0);
        player.AddComponent<Rigidbody>();
        var animator = player.AddComponent<Animator>();
        animator.entryState = "run";
        animator.clipLength = 1;
        var movement = player.AddComponent<CharacterMovement>();
        movement.speedOfDodge = 10;
        movement.XValue = XValue;
        return player;
    }

    // A set is placed in its lane by its box's x, since Instantiate puts every set at spawnPoint.
    static GameObject Set(string what, float x, float y, float height, bool moving = false, bool coin = false, bool spring = false)
    {
        var lane = x < 0 ? "-left" : x > 0 ? "-right" : "-mid";
        var set = new GameObject(what + lane, true) { tag = "Set" };
        set.AddComponent<Rigidbody>();
        var box = set.AddComponent<Collider>();
        box.center = new Vector3(x, y, 0);
        box.size = new Vector3(1, height, 1);
        var move = set.AddComponent<MoveScript>();
        move.IsMoving = moving;
        move.IsCoin = coin;
        move.IsSpring = spring;
        if (coin)
        {
            set.AddComponent<CoinScript>();
        }
        return set;
    }
}
