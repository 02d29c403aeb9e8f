using UnityEngine;

/// <summary>
/// Holds a public Rigidbody slot but does nothing each frame.
/// </summary>
public class TriggerScript : MonoBehaviour
{
    private GameObject gameManager;
    private GameManager managerscript;
    public Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
