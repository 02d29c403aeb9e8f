/*
 * Spawns a random obstacle set at a fixed interval and holds the speeds that MoveScript reads
 * every physics step. It also runs the stop and restart cycle and keeps the coin and high-score
 * text. Start packs the eight sets and the spring into one array. An obstacle hit calls stop_all,
 * which zeroes the speeds and waits for Space. Reset then clears every set, respawns the player
 * and restores the user speeds.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    private GameObject player;
    private CharacterMovement script;
    public GameObject set0;
    public GameObject set1;
    public GameObject set2;
    public GameObject set3;
    public GameObject set4;
    public GameObject set5;
    public GameObject set6;
    public GameObject set7;
    public GameObject spring;
    public GameObject spawnPoint;
    public GameObject Player;
    /// <summary>
    /// Live speeds; stop_all zeroes them and Reset copies the user settings back.
    /// </summary>
    public float StandSpeed = 1;
    public float MoveSpeed = 2;
    public float StandSpeedUserSetting = 1f;
    public float MoveSpeedUserSetting = 2f;
    public float spawnTime = 5f;
    /// <summary>
    /// Starts true, so nothing spawns until Space is pressed.
    /// </summary>
    public bool stopped = true;
    public Text coinInfo;
    public Text jumpInfo;
    public Text resetInfo;
    public int HighScore = 0;
    /// <summary>
    /// Indices 0–7 hold the sets and index 8 holds the spring.
    /// </summary>
    private GameObject[] sets = new GameObject[9];
    private float counterTime = 0f;
    // Start is called before the first frame update
    void Start()
    {
        sets[0] = set0;
        sets[1] = set1;
        sets[2] = set2;
        sets[3] = set3;
        sets[4] = set4;
        sets[5] = set5;
        sets[6] = set6;
        sets[7] = set7;
        sets[8] = spring;
    }

    // Update is called once per frame
    void Update()
    {
        // The timer runs even while stopped: stop_all zeroes it, but a restart after a longer wait
        // than spawnTime spawns a set at once.
        counterTime += Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.Space) && stopped)
        {
            Reset();
        }
        if (!stopped)
        {
            if (counterTime >spawnTime)
            {
                // The integer Random.Range excludes its upper bound, so the index is 0–8, and the
                // spring is as likely as any set.
                int index = Random.Range(0, sets.Length);
                Instantiate(sets[index], spawnPoint.transform.position, sets[index].transform.rotation);
                counterTime = 0f;
            }

        }
    }
    public void stop_all()
    {
        resetInfo.text = "Press |Space|";
        StandSpeed = 0;
        MoveSpeed = 0;
        stopped = true;
        counterTime = 0f;
    }

    public void Reset()
    {
        foreach (GameObject set in GameObject.FindGameObjectsWithTag("Set"))
        {
            Destroy(set);
        }
        // The old player is destroyed before a fresh one is created at the origin.
        Destroy(GameObject.FindGameObjectWithTag("Player"));
        Instantiate(Player, Vector3.zero, Quaternion.identity);
        StandSpeed = StandSpeedUserSetting;
        MoveSpeed = MoveSpeedUserSetting;
        // Shows zero coins next to the current high score.
        updateCoins(0);
        resetInfo.text = "";
        stopped = false;
    }

    public void updateCoins(int coincounter)
    {

        coinInfo.text = "Coins: " + coincounter.ToString() + "\nHighScore: "+HighScore.ToString();
    }

    public void checkHighscore(int score)
    {
        // Only a strictly larger score replaces the record; it is held in memory only.
        if(score > HighScore)
        {
            HighScore = score;
        }
    }
}
