/*
 * Reports this area's id to TaskEventManager when an object tagged Player enters or leaves its
 * trigger; TaskController instances match that id against their own.
 */
using UnityEngine;

public class TriggerArea : MonoBehaviour
{
    public int id;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            TaskEventManager.current.TaskTriggerEnter(id);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            TaskEventManager.current.TaskTriggerExit(id);
        }
    }
}
