/*
 * Runs a three-lane runner with a CharacterController, reading keyboard input every frame until
 * the player is killed. Update polls the keys into the Swipe flags and calls Dodge to pick the
 * target lane. It then moves the controller by the smoothed x offset and the vertical speed y.
 * After the move, Jump and Roll change y and the collider shape for the next frame. A timed
 * super-jump boost, switched on through jump_higher by MoveScript, counts down in Update and shows
 * its status through GameManager's jumpInfo text.
 */
using UnityEngine;
using UnityEngine.UI;

public enum SIDE
{
    Left,
    Mid,
    Right
}
public class CharacterMovement : MonoBehaviour
{
    public SIDE player_side = SIDE.Mid;
    /// <summary>
    /// Target lane x set by Dodge: -XValue, 0 or XValue.
    /// </summary>
    private float NewXPos;
    public bool SwipeLeft;
    public bool SwipeRight;
    public bool SwipeUp;
    public bool SwipeDown;
    public float XValue;
    private CharacterController charactercontroller;
    private Animator anim;
    private Rigidbody rb;
    public float JumpPower = 7f;
    public float boostTime = 10f;
    private GameObject gameManager;
    private GameManager managerScript;
    /// <summary>
    /// Smoothed lateral position that eases toward NewXPos each frame.
    /// </summary>
    float x;
    public float speedOfDodge;
    /// <summary>
    /// Vertical speed in units per second; Update scales it by deltaTime before moving.
    /// </summary>
    float y;
    /// <summary>
    /// Starting collider height and center, stored so Jump and Roll can shrink or shift the
    /// collider and later restore it.
    /// </summary>
    float ColHeight;
    float ColCenterY;
    public bool killed;
    public int coins = 0;
    public bool jump_higher = false;
    /// <summary>
    /// Seconds spent under the super-jump boost.
    /// </summary>
    private float counterTime = 0f;
    public bool InJump = false;
    // Start is called before the first frame update
    void Start()
    {
        charactercontroller = GetComponent<CharacterController>();
        rb = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();
       gameManager =  GameObject.FindGameObjectWithTag("GameManager");
        managerScript = gameManager.GetComponent<GameManager>();
        ColHeight = charactercontroller.height;
        ColCenterY = charactercontroller.center.y;
        transform.position = Vector3.zero;
        killed = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(jump_higher)
        {
            counterTime += Time.deltaTime;
            managerScript.jumpInfo.text = "SUPER JUMP!!!";
        }
        // The timer only grows while jump_higher is set, so with boostTime 10 the boost and its
        // text clear just over 10 seconds after a spring is taken.
        if(counterTime>boostTime)
        {
            jump_higher = false;
            counterTime = 0f;
            managerScript.jumpInfo.text = "";
        }
        // Once killed, input and movement stop, but the boost timer above keeps running.
        if (!killed)
        {

            SwipeLeft = Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow);
            SwipeRight = Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow);
            SwipeUp = Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow);
            SwipeDown = Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow);
            Dodge();
            // The x part is the gap between the smoothed x and the actual position, so the
            // controller lands on x; x is updated only after this, so lane movement lags one
            // frame.
            var DirToMove = new Vector3(x - transform.position.x, y * Time.deltaTime, 0f);
            // Example: x 0, NewXPos 2, speedOfDodge 10, deltaTime 0.02 gives x 0.4. Lerp clamps t
            // at 1, so a long frame snaps straight to the lane.
            x = Mathf.Lerp(x, NewXPos, Time.deltaTime * speedOfDodge);
            charactercontroller.Move(DirToMove);
            Jump();
            Roll();
        }
    }

    /// <summary>
    /// A left press in the Left lane or a right press in the Right lane keeps the lane but still
    /// plays the dodge animation.
    /// </summary>
    public void Dodge()
    {
        if (SwipeLeft)
        {
            if (player_side == SIDE.Mid)
            {
                NewXPos = -XValue;
                player_side = SIDE.Left;

            }
            else if (player_side == SIDE.Right)
            {
                NewXPos = 0;
                player_side = SIDE.Mid;

            }

            anim.Play("Dodge_left");

        }
        else if (SwipeRight)
        {
            if (player_side == SIDE.Mid)
            {

                NewXPos = XValue;
                player_side = SIDE.Right;

            }
            else if (player_side == SIDE.Left)
            {
                NewXPos = 0;
                player_side = SIDE.Mid;

            }
            anim.Play("Dodge_right");
        }
    }
    public void Jump()
    {

        // Jumping is allowed only while layer 0 is in run or a dodge state, so presses during
        // Jumping or Roll are ignored and the collider is not restored until one of those states
        // returns.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("run") ||
            anim.GetCurrentAnimatorStateInfo(0).IsName("Dodge_left")
            || anim.GetCurrentAnimatorStateInfo(0).IsName("Dodge_right"))
        {
            InJump = false;
            if (SwipeUp)
            {
                InJump = true;
                if (jump_higher)
                {

                    y = JumpPower*1.5f;
                }
                else
                {
                    y = JumpPower;
                }
                anim.Play("Jumping");
                // Keeps the full height but lifts the collider center by half while airborne.
                charactercontroller.center = new Vector3(0, ColCenterY * 1.5f, 0);
                charactercontroller.height = ColHeight;
            }
            else
            {

                charactercontroller.center = new Vector3(0, ColCenterY, 0);
                charactercontroller.height = ColHeight;
            }
        }

        if (!charactercontroller.isGrounded)
        {
            // Gravity of 2 × JumpPower per second squared: with JumpPower 7, a normal jump
            // starting at 7 reaches its peak after 0.5 seconds.
            y -= JumpPower  * 2 * Time.deltaTime;
        }

    }
    public void Roll()
    {

        if (SwipeDown)
        {
            InJump = false;
            // Adds a strong downward pull so a roll pressed in the air brings the runner down
            // fast.
            y -= 10f;
            // Halves collider height and center so the runner fits under obstacles; Jump's else
            // branch restores them.
            charactercontroller.center = new Vector3(0, ColCenterY / 2, 0);
            charactercontroller.height = ColHeight / 2;
            anim.Play("Roll");
        }
    }



    /// <summary>
    /// Called by MoveScript when an obstacle is hit: freezes the Rigidbody, drops the player to y 0
    /// and sets killed so Update stops moving it.
    /// </summary>
    public void kill_him()
    {

        rb.constraints = RigidbodyConstraints.FreezeAll;
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        killed = true;
        anim.Play("Falling");
        Debug.Log("killed");

    }






}
