/*
 * Runs a wire-rotation puzzle with straight wires in four renderer groups and two L-shaped pieces.
 * Each time the player presses Space inside a piece's trigger, that piece turns a further 90
 * degrees about Z. When a piece reaches its target angle, it and its group of wires change colour.
 * Start fills the groups from straightWire in order and records a target rotation for each L
 * piece. While time runs at normal scale, Update handles input, checks both pieces against their
 * targets, unlocks the door once every piece is counted and eases each piece toward its stored
 * rotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class Puzzle : MonoBehaviour
{

    public GameObject[] straightWire;
    public Renderer[] straightWireBefore, straightWireAfter, straight2WireBefore, straight2WireAfter;

    public GameObject[] LshapeWire;
    public Renderer[] rotateWireColor;
    public RotateWire[] rotateWire;

    public Color myColor;
    public float rotateSpeed;
    public float[] desiredRotation;
    public Quaternion[] compareRotation, rotateValue;
    public bool[] puzzleDone;
    public Door door;

    int wireDone;
    float[] calcuDiff;

    TaskInput taskInput;


    void Start()
    {
        // j keeps counting through all four loops, so straightWire must list the pieces in the
        // order before, after, second before, second after, and hold at least as many as the four
        // arrays together; e.g. sizes 2, 3, 2, 1 read straightWire[0] to straightWire[7].
        int j = 0;
        for (int i = 0; i < straightWireBefore.Length; i++)
        {
            straightWireBefore[i] = straightWire[j].GetComponent<Renderer>();
            j++;
        }
        for (int i = 0; i < straightWireAfter.Length; i++)
        {
            straightWireAfter[i] = straightWire[j].GetComponent<Renderer>();
            j++;
        }
        for (int i = 0; i < straight2WireBefore.Length; i++)
        {
            straight2WireBefore[i] = straightWire[j].GetComponent<Renderer>();
            j++;
        }
        for (int i = 0; i < straight2WireAfter.Length; i++)
        {
            straight2WireAfter[i] = straightWire[j].GetComponent<Renderer>();
            j++;
        }

        for (int i = 0; i < LshapeWire.Length; i++)
        {
            rotateWireColor[i] = LshapeWire[i].GetComponent<Renderer>();
            rotateWire[i] = LshapeWire[i].GetComponent<RotateWire>();

            // rotateValue is the rotation the piece eases toward, and compareRotation is its start
            // rotation turned desiredRotation[i] degrees about Z; every per-piece array needs at
            // least one slot for each L piece.
            rotateValue[i] = LshapeWire[i].transform.rotation;
            compareRotation[i] = LshapeWire[i].transform.rotation;

            compareRotation[i] *= Quaternion.AngleAxis(desiredRotation[i], Vector3.forward);
        }


        // Case 1 colours only the two "before" groups at start.
        WireColor(1);
    }

    void Update()
    {
        if (Time.timeScale == 1f)
        {
            RotateWire();
        }
    }


    void RotateWire()
    {
        for (int i = 0; i < LshapeWire.Length; i++)
        {
            if (rotateWire[i].PlayerInside && Input.GetKeyDown(KeyCode.Space))
            {
                // Each press adds a quarter turn to the target rather than to the live rotation,
                // so presses during an ease stack: two quick presses aim 180 degrees ahead.
                rotateValue[i] *= Quaternion.AngleAxis(90.0f, Vector3.forward);
            }
        }

        Debug.Log(Mathf.Abs(LshapeWire[1].transform.rotation.z));
        Debug.Log(Mathf.Abs(compareRotation[1].z));
        Debug.Log(Mathf.Abs(compareRotation[1].z) - Mathf.Abs(LshapeWire[1].transform.rotation.z));

        // The match compares only the absolute z components of the two quaternions, within 0.001,
        // so z parts that differ just in sign also count; puzzleDone makes each piece add to
        // wireDone only once.
        if (!puzzleDone[0] && Mathf.Abs(Mathf.Abs(compareRotation[0].z) - Mathf.Abs(LshapeWire[0].transform.rotation.z)) < 0.001)
        {
            wireDone++;
            WireColor(2);
            puzzleDone[0] = true;
            Debug.Log("Open");
        }
        if (!puzzleDone[1] && Mathf.Abs(Mathf.Abs(LshapeWire[1].transform.rotation.z) - Mathf.Abs(compareRotation[1].z)) < 0.001)
        {
            wireDone++;
            WireColor(3);
            puzzleDone[1] = true;
            Debug.Log("Open");
        }

        // Once reached, the count stays, so UnlockDoor is called again on every later frame.
        if (wireDone == LshapeWire.Length)
        {
            door.UnlockDoor();
        }

        // Lerp by rotateSpeed * deltaTime moves a fraction of the remaining angle each frame, so
        // the piece slows as it nears its target; e.g. speed 5 at 60 fps closes about 8% of the
        // gap per frame.
        LshapeWire[0].transform.rotation = Quaternion.Lerp(LshapeWire[0].transform.rotation, rotateValue[0], rotateSpeed * Time.deltaTime);
        LshapeWire[1].transform.rotation = Quaternion.Lerp(LshapeWire[1].transform.rotation, rotateValue[1], rotateSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Case 2 colours the first piece and its after-group, and case 3 the second piece and its
    /// after-group; case 0 and other values change nothing.
    /// </summary>
    void WireColor(int i)
    {
        switch (i)
        {
            case 0:

                break;

            case 1:
                for (int j = 0; j < straightWireBefore.Length; j++)
                {
                    straightWireBefore[j].material.color = myColor;
                }
                for (int j = 0; j < straight2WireBefore.Length; j++)
                {
                    straight2WireBefore[j].material.color = myColor;
                }
                break;

            case 2:
                for (int j = 0; j < straightWireAfter.Length; j++)
                {
                    straightWireAfter[j].material.color = myColor;
                }
                rotateWireColor[0].material.color = myColor;
                break;

            case 3:
                for (int j = 0; j < straight2WireAfter.Length; j++)
                {
                    straight2WireAfter[j].material.color = myColor;
                }
                rotateWireColor[1].material.color = myColor;
                break;

            default:
                break;
        }
    }
}
