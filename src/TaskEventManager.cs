/*
 * Relays trigger enter and exit ids to every subscriber through two events; the static current
 * holds the last instance whose Awake ran.
 */
using UnityEngine;

public class TaskEventManager : MonoBehaviour
{
    public static TaskEventManager current;

    void Awake()
    {
        current = this;
    }

    public event System.Action<int> onTaskTriggerEnter;

    public void TaskTriggerEnter(int id)
    {
        // With no subscribers the event is null, so the check skips the call.
        if (onTaskTriggerEnter != null)
        {
            onTaskTriggerEnter(id);
        }
    }

    public event System.Action<int> onTaskTriggerExit;

    public void TaskTriggerExit(int id)
    {
        if (onTaskTriggerExit != null)
        {
            onTaskTriggerExit(id);
        }
    }
}
