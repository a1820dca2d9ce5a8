/*
 * Moves a camera rig that follows the player from 14 units above, turns in 45-degree steps and
 * zooms a child camera between limits. Keys and the wheel only change the targets newRotation and
 * newZoom, and each frame the rig and camera ease toward them. Nothing runs while Time.timeScale
 * is not 1.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Transform cameraTransform;
    public PlayerController Player;

    public float movementTime;
    public float rotationAmount;
    /// <summary>
    /// Shared by all instances, it is the net count of 45-degree turns: +1 for Q, -1 for E, and N
    /// resets it to 0.
    /// </summary>
    public static int rotateNo;
    public Vector3 zoomAmount;
    public float zoomInMax;
    public float zoomOutMax;

    public Quaternion newRotation;
    public Vector3 newPosition;
    public Vector3 newZoom;

    void Start()
    {
        newRotation = transform.rotation;
        newZoom = cameraTransform.localPosition;
    }


    void Update()
    {
        if (Time.timeScale == 1f)
        {
            HandleMouseInput();
            CamMoveController();
        }
    }

    void HandleMouseInput()
    {
        // The limits are checked on newZoom.y before a step is added, so one step can carry it
        // past zoomInMax or zoomOutMax.
        if (Input.mouseScrollDelta.y < 0f && newZoom.y < zoomOutMax)
        {
            newZoom += Input.mouseScrollDelta.y * zoomAmount;
        }
        else if (Input.mouseScrollDelta.y > 0f && newZoom.y > zoomInMax)
        {
            newZoom += Input.mouseScrollDelta.y * zoomAmount;
        }

    }

    void CamMoveController()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            newRotation *= Quaternion.Euler(0, 45f, 0);
            rotateNo += 1;
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            newRotation *= Quaternion.Euler(0, -45f, 0);
            rotateNo -= 1;
        }
        if (Input.GetKey(KeyCode.R) && newZoom.y > zoomInMax)
        {
            newZoom += zoomAmount;
        }
        if (Input.GetKey(KeyCode.F) && newZoom.y < zoomOutMax)
        {
            newZoom -= zoomAmount;
        }
        if (Input.GetKeyDown(KeyCode.N))
        {
            newRotation = Quaternion.Euler(0, 0, 0);
            rotateNo = 0;
        }


        newPosition = Player.transform.position;
        newPosition.y = newPosition.y + 14f;
        // The Lerp factor is deltaTime times movementTime: at 60 fps with movementTime 6 it is
        // 0.1, so each frame closes a tenth of the remaining gap.
        transform.position = Vector3.Lerp(transform.position, newPosition, Time.deltaTime * movementTime);
        transform.rotation = Quaternion.Lerp(transform.rotation, newRotation, Time.deltaTime * movementTime);
        cameraTransform.localPosition = Vector3.Lerp(cameraTransform.localPosition, newZoom, Time.deltaTime * movementTime);
    }
}
