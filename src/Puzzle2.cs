/*
 * Runs a memory puzzle on nine panels. Each round lights panelLevel + 1 distinct random panels
 * yellow, then turns them white, and the player toggles panels green by pressing Space inside a
 * panel's trigger. Once that many panels are chosen, the choice is checked against arr. A match
 * flashes all panels green and starts a round one panel larger. A miss flashes red and replays a
 * fresh pattern of the same size through lvl1, because panelLevel is kept. changingColor blocks
 * input during patterns and green flashes, and at panelLevel 5 every panel turns green and the
 * door unlocks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Puzzle2 : MonoBehaviour
{
    /// <summary>
    /// Nine slots, one per panel; the loops with fixed bounds 8 and 9 need panel to hold at least
    /// nine objects.
    /// </summary>
    public GameObject[] panel = new GameObject[9];
    public Renderer[] panelColor = new Renderer[9];
    public Puzzle2TriggerArea[] panelTrigger = new Puzzle2TriggerArea[9];
    public bool[] panelChosen = new bool[9];

    public Door door;

    public float timer;
    float timerTemp;

    public int[] arr;
    public int panelLevel, playerInput;

    /// <summary>
    /// NoAreSame is the flag that CheckSameNo sets and NewRandomNo loops on.
    /// </summary>
    public bool NoAreSame = true, done, changingColor;
    bool loop;

    void Start()
    {
        for (int i = 0; i < panel.Length; i++)
        {
            panelColor[i] = panel[i].GetComponent<Renderer>();
            panelTrigger[i] = panel[i].GetComponent<Puzzle2TriggerArea>();
        }

        LoopAllColorToWhite();

        // The first round shows panelLevel + 1 panels, one while panelLevel keeps its default of
        // 0.
        StartCoroutine(lvl1());
    }

    void Update()
    {
        // Input is ignored while the pattern or a right round's green is showing so that the player
        // cannot pick during the flash.
        if (!done && !changingColor)
        {
            // CheckPlayerChose reads the playerInput counted on the previous frame, because
            // CheckPanelTrue runs after it.
            CheckPlayerInput();
            CheckPlayerChose();
            CheckPanelTrue();
        }
        // finished runs even after done, so once panelLevel reaches 5 its steps repeat every
        // frame.
        finished();
    }

    void CheckPlayerInput()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Every panel whose trigger holds the player toggles: an unchosen one becomes chosen
            // and green, and a chosen one becomes unchosen and white.
            for (int i = 0; i <= 8; i++)
            {
                if (panelTrigger[i].playerInside && !panelChosen[i])
                {
                    panelChosen[i] = true;
                    ColorToGreen(i);
                }
                else if (panelTrigger[i].playerInside && panelChosen[i])
                {
                    panelChosen[i] = false;
                    ColorToWhite(i);
                }
            }
        }
    }

    void CheckPanelTrue()
    {
        int chosenCount = 0;
        for (int i = 0; i < 9; i++)
        {
            if (panelChosen[i])
            {
                chosenCount++;
            }
        }
        playerInput = chosenCount;
    }

    /// <summary>
    /// Each lvl coroutine draws a pattern for the current panelLevel and shows it yellow. After 3 s
    /// (2 s in later rounds) it turns those panels white, which also clears their chosen flags,
    /// then reopens input.
    /// </summary>
    IEnumerator lvl1()
    {
        changingColor = true;
        GetRandomNos();
        LoopColorToYellow();
        yield return new WaitForSeconds(3);
        LoopColorToWhite();
        changingColor = false;
    }

    IEnumerator lvl2()
    {
        changingColor = true;
        StopCoroutine(lvl1());
        GetRandomNos();
        LoopColorToYellow();
        yield return new WaitForSeconds(2);
        LoopColorToWhite();
        changingColor = false;
    }

    IEnumerator lvl3()
    {
        changingColor = true;
        StopCoroutine(lvl2());
        GetRandomNos();
        LoopColorToYellow();
        yield return new WaitForSeconds(2);
        LoopColorToWhite();
        changingColor = false;
    }

    IEnumerator lvl4()
    {
        changingColor = true;
        StopCoroutine(lvl3());
        GetRandomNos();
        LoopColorToYellow();
        yield return new WaitForSeconds(2);
        LoopColorToWhite();
        changingColor = false;
    }

    IEnumerator lvl5()
    {
        changingColor = true;
        StopCoroutine(lvl4());
        GetRandomNos();
        LoopColorToYellow();
        yield return new WaitForSeconds(2);
        LoopColorToWhite();
        changingColor = false;
    }

    void CheckPlayerChose()
    {
        Debug.Log("0");
        // e.g. at panelLevel 2, choosing a third panel triggers the check on the next frame.
        if (playerInput == panelLevel + 1)
        {
            Debug.Log("1");
            if (CheckPanelChosen())
            {
                StartCoroutine(correctPanel());
            }
            else
            {
                StartCoroutine(wrongPanel());
            }
        }
    }

    void finished()
    {
        if (panelLevel >= 5)
        {
            done = true;
            LoopAllColorToGreen();
            door.UnlockDoor();
        }
    }

    IEnumerator wrongPanel()
    {
        // The white and red calls fall on the same frame, so the panels stay red for the whole 1.2
        // s; each red call also clears every chosen flag, which drops playerInput to 0.
        LoopAllColorToRed();
        yield return new WaitForSeconds(0.2f);
        LoopAllColorToWhite();
        LoopAllColorToRed();
        yield return new WaitForSeconds(1);
        LoopAllColorToWhite();
        StartCoroutine(lvl1());
    }

    IEnumerator correctPanel()
    {
        // The next round's pattern clears changingColor once it has shown.
        changingColor = true;
        // panelLevel rises before the flash, so the switch starts round panelLevel + 1; e.g. after
        // the first round panelLevel is 1 and case 2 starts lvl2. At panelLevel 5 no case matches,
        // and finished takes over.
        panelLevel++;
        LoopAllColorToGreen();
        yield return new WaitForSeconds(0.2f);
        LoopAllColorToWhite();
        LoopAllColorToGreen();
        yield return new WaitForSeconds(1);
        LoopAllColorToWhite();
        switch (panelLevel + 1)
        {
            case 2:
                StartCoroutine(lvl2());
                break;
            case 3:
                StartCoroutine(lvl3());
                break;
            case 4:
                StartCoroutine(lvl4());
                break;
            case 5:
                StartCoroutine(lvl5());
                break;
        }
    }

    bool CheckPanelChosen()
    {
        // When this runs, exactly panelLevel + 1 panels are chosen and arr holds that many
        // distinct panels, so all arr panels being chosen means the two sets are equal.
        for (int i = 0; i != panelLevel + 1; i++)
        {
            if (!panelChosen[arr[i]])
            {
                return false;
            }
        }
        return true;
    }

    void GetRandomNos()
    {
        // The entries not yet drawn hold -1, so only the panels already drawn count as taken.
        arr = new int[panelLevel + 1];
        System.Array.Fill(arr, -1);
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i] = NewRandomNo();
            Debug.Log(i + " " + arr[i]);
        }
    }

    int NewRandomNo()
    {
        // Draws until a panel not already in arr comes up, which is possible while fewer than nine
        // are drawn.
        int panelNo = 10;
        NoAreSame = true;
        while (NoAreSame)
        {
            panelNo = GenerateNo();
            CheckSameNo(panelNo);
        }
        return panelNo;
    }

    void CheckSameNo(int panelNo)
    {
        // Sets NoAreSame true at the first match and returns; each non-matching entry leaves it
        // false, and unfilled -1 entries never match.
        for (int i = 0; i < arr.Length; i++)
        {
            if (panelNo == arr[i])
            {
                NoAreSame = true;
                return;
            }
            else
            {
                NoAreSame = false;
            }
        }
    }

    int GenerateNo()
    {
        // The integer Range excludes its upper bound, so the values run from 0 to 8, one for each
        // panel.
        return Random.Range(0, 9);
    }

    void ColorToGreen(int i)
    {
        panelColor[i].material.color = Color.green;
    }

    void ColorToYellow(int i)
    {
        panelColor[i].material.color = Color.yellow;
    }

    /// <summary>
    /// ColorToWhite and ColorToRed also clear panelChosen, so any white or red reset deselects
    /// panels, while ColorToGreen changes only the colour.
    /// </summary>
    void ColorToWhite(int i)
    {
        panelColor[i].material.color = Color.white;
        panelChosen[i] = false;
    }

    void ColorToRed(int i)
    {
        panelColor[i].material.color = Color.red;
        panelChosen[i] = false;
    }

    /// <summary>
    /// The LoopColor methods touch only the panels in the current pattern arr; the LoopAllColor
    /// methods cover all nine.
    /// </summary>
    void LoopColorToWhite()
    {
        for (int i = 0; i < arr.Length; i++)
        {
            ColorToWhite(arr[i]);
        }
    }

    void LoopColorToGreen()
    {
        for (int i = 0; i < arr.Length; i++)
        {
            ColorToGreen(arr[i]);
        }
    }

    void LoopColorToRed()
    {
        for (int i = 0; i < arr.Length; i++)
        {
            ColorToRed(arr[i]);
        }
    }

    void LoopColorToYellow()
    {
        for (int i = 0; i < arr.Length; i++)
        {
            ColorToYellow(arr[i]);
        }
    }

    void LoopAllColorToRed()
    {
        for (int i = 0; i < 9; i++)
        {
            ColorToRed(i);
        }
    }

    void LoopAllColorToGreen()
    {
        for (int i = 0; i < 9; i++)
        {
            ColorToGreen(i);
        }
    }

    void LoopAllColorToWhite()
    {
        for (int i = 0; i < 9; i++)
        {
            ColorToWhite(i);
        }
    }

}
