using UnityEngine;

public class CoinScript : MonoBehaviour
{
    public float speed = 5f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spin in world space, so the coin turns about the vertical axis whatever its tilt.
        transform.Rotate(0,Time.deltaTime * speed,0,Space.World);
    }
}
