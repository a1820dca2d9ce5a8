/*
 * Tracks whether an object tagged Player is inside this wire piece's trigger, which Puzzle reads
 * before turning the piece.
 */
using UnityEngine;

public class RotateWire : MonoBehaviour
{
    public bool PlayerInside;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerInside = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerInside = false;
        }
    }
}
