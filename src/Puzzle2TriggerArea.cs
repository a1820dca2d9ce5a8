/*
 * Keeps playerInside true while an object tagged Player is within this panel's trigger; Puzzle2
 * reads it when Space is pressed.
 */
using UnityEngine;

public class Puzzle2TriggerArea : MonoBehaviour
{
    public bool playerInside;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerInside = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerInside = false;
        }
    }
}
