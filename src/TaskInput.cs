/*
 * Drives the repair tasks: holding Space inside a task's trigger, while time runs at normal scale,
 * fills that task's progress bar and adds score. The first taskCount − 1 tasks come first. One
 * full bar activates the first puzzle, and two activate the second and open the last task, whose
 * full bar ends the game with a win.
 */
using UnityEngine;

public class TaskInput : MonoBehaviour
{
    public static int taskCount = 3;

    /// <summary>
    /// The size comes from taskCount when the object is created, so changing taskCount later does not
    /// resize this array.
    /// </summary>
    TaskController[] taskControllerScript = new TaskController[taskCount];
    public GameObject[] taskControllerArray;
    public ProgBar[] taskBarSlider = new ProgBar[taskCount];
    public GameObject[] puzzle = new GameObject[2];

    public ScoreCounter scoreCounter;
    public EndGameMenu endGameMenu;

    public float taskBarSpeed;
    public float addScore;

    public bool repairing, tasksDone, allTasksDone;

    // Start is called before the first frame update
    void Start()
    {
        // Exactly three controllers are read, so taskControllerArray needs at least three objects,
        // in the same task order as taskBarSlider.
        taskControllerScript[0] = taskControllerArray[0].GetComponent<TaskController>();
        taskControllerScript[1] = taskControllerArray[1].GetComponent<TaskController>();
        taskControllerScript[2] = taskControllerArray[2].GetComponent<TaskController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale == 1f)
        {
            Task();
            if (tasksDone)
            {
                RadioTask();
            }
        }
    }

    public void Task()
    {
        // With taskCount 3 this visits tasks 1 and 0; task 2 is handled by RadioTask.
        for (int i = (taskCount - 2); i >= 0; i--)
        {
            if (Input.GetKey(KeyCode.Space) && taskControllerScript[i].entered && !taskBarSlider[i].progBarFull)
            {
                taskBarSlider[i].SetProgBar(taskBarSpeed);
                // Score grows with holding time: e.g. addScore 2 and speed 0.5 add one point per
                // second, about 0.0167 per frame at 60 fps.
                scoreCounter.AddScore(addScore * taskBarSpeed * Time.deltaTime);
                repairing = true;
            }
        }
        if (Input.GetKeyUp(KeyCode.Space))
        {
            repairing = false;
        }

        CheckTaskCompletion();
    }

    public void RadioTask()
    {
        if (Input.GetKey(KeyCode.Space))
        {
            if (taskControllerScript[2].entered && !taskBarSlider[2].progBarFull)
            {
                taskBarSlider[2].SetProgBar(taskBarSpeed);
                scoreCounter.AddScore(addScore * taskBarSpeed * Time.deltaTime);
                repairing = true;
            }

            // Checked only while Space is held, so the win fires on a frame with Space down after
            // the bar fills, and again on each such frame.
            if (taskBarSlider[2].progBarFull)
            {
                allTasksDone = true;
                Debug.Log("Game End");
                endGameMenu.WinGameMenu();
            }
        }
    }

    public void CheckTaskCompletion()
    {
        int fullBars = 0;
        for (int j = (taskCount - 2); j >= 0; j--)
        {
            if (taskBarSlider[j].progBarFull)
            {
                fullBars++;
            }
        }

        // Case 2 also sets tasksDone, which lets Update run RadioTask. A count of 0 changes
        // nothing, and each case repeats every frame its count holds.
        switch (fullBars)
        {
            case 1:
                puzzle[0].SetActive(true);
                break;

            case 2:
                puzzle[1].SetActive(true);
                tasksDone = true;
                break;
        }
    }
}
