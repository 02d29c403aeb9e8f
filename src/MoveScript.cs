/*
 * Pushes a spawned object toward the player along -z with a force scaled by GameManager's live
 * speeds, and handles the player touching it. IsMoving picks MoveSpeed over StandSpeed. IsCoin and
 * IsSpring make the object a pickup; any other object is an obstacle that kills the player and
 * stops the game.
 */
using UnityEngine;

public class MoveScript : MonoBehaviour
{
    private GameObject gameManager;
    private Rigidbody rb;
    private GameManager managerscript;
    private CharacterMovement script;
    private GameObject player;
    public bool IsMoving;
    private float speed;
    private float acceleration;
    public bool IsCoin;
    public bool IsSpring;
    // Start is called before the first frame update
    void Start()
    {
        // Scales the speeds into a force: 2 × 1000 × 0.02, the default fixed step, gives 40 per
        // step.
        acceleration = 1000f;
        rb = GetComponent<Rigidbody>();
        gameManager = GameObject.Find("GameManager");
        managerscript = gameManager.GetComponent<GameManager>();
        player = GameObject.FindWithTag("Player");
        script = player.GetComponent<CharacterMovement>();
        if (IsMoving)
        {
            speed = managerscript.MoveSpeed*acceleration;
        }
        else
        {
            speed = managerscript.StandSpeed * acceleration;
        }
        rb.AddForce(0, 0, -speed * Time.deltaTime);
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        if(IsMoving)
        {
            speed = managerscript.MoveSpeed*acceleration;
        }
        else
            speed = managerscript.StandSpeed * acceleration;
        // Once the game stops, stationary objects freeze; moving ones keep getting a force, which
        // is zero because the speeds are zero.
        if (managerscript.stopped && !IsMoving)
        {
            rb.constraints = RigidbodyConstraints.FreezeAll;
        }
        else
            rb.AddForce(0, 0, -speed*Time.deltaTime);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (IsCoin)
            {
                script.coins++;
                managerscript.updateCoins(script.coins);
                Destroy(gameObject);
            }
            else if(IsSpring)
            {
                script.jump_higher = true;
                Destroy(gameObject);
            }
            else
            {
                if (!IsMoving)
                {
                    rb.constraints = RigidbodyConstraints.FreezeAll;

                }
                else
                {
                    acceleration = acceleration / 2;
                }
                // Checks killed so the high score is recorded once even if several obstacles are
                // hit.
                if (!script.killed)
                {
                    script.kill_him();
                    managerscript.checkHighscore(script.coins);
                    
                }
                // Runs on every obstacle hit, even after the player is dead.
                managerscript.stop_all();
            }
        }
    }
}
