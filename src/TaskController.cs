/*
 * Sets entered while the player is inside the trigger whose id matches this controller's id, by
 * listening to the shared TaskEventManager events.
 */
using UnityEngine;

public class TaskController : MonoBehaviour
{
    public int id;
    public bool entered;
    // Start is called before the first frame update
    void Start()
    {
        // TaskEventManager.current is set in Awake, which Unity runs before any Start for objects
        // active at load.
        TaskEventManager.current.onTaskTriggerEnter += onTaskEnter;
        TaskEventManager.current.onTaskTriggerExit += onTaskExit;
    }

    void onTaskEnter(int id)
    {
        if (id == this.id)
        {
            Debug.Log("yes id: " + id);
            entered = true;
        }
    }

    void onTaskExit(int id)
    {
        if (id == this.id)
        {
            Debug.Log("Exited id: " + id);
            entered = false;
        }
    }

    /// <summary>
    /// This overload takes no id and removes both handlers from the manager.
    /// </summary>
    void onTaskExit()
    {
        TaskEventManager.current.onTaskTriggerEnter -= onTaskEnter;
        TaskEventManager.current.onTaskTriggerExit -= onTaskExit;
    }

}
