/*
 * Destroys any object whose 2D collider leaves this object's trigger.
 */
using UnityEngine;

public class DestroyByBoundary : MonoBehaviour
{
    void OnTriggerExit2D (Collider2D other) 
    {
        Destroy(other.gameObject);
    }
}
