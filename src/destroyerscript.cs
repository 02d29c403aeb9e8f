/*
 * Destroys any object whose collider enters this object's trigger.
 */
using UnityEngine;

public class destroyerscript : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        Destroy(other.gameObject);
    }

}
