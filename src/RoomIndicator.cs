/*
 * Picks a room number from the player's position relative to two marker points and shows it in a
 * UI text, at start and whenever CheckRoomNo is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomIndicator : MonoBehaviour
{
    public Transform[] roomPoints;
    public Transform player;
    public Text roomIndicator;
    public int roomNumber = 1;

    // Start is called before the first frame update
    void Start()
    {
        CheckRoomNo();
    }

    public void CheckRoomNo()
    {
        // A z past roomPoints[1] gives room 3 whatever x is; otherwise an x below roomPoints[0]
        // gives room 2, and anything else room 1.
        if (player.position.x < roomPoints[0].position.x && !(player.position.z > roomPoints[1].position.z))
        {
            roomNumber = 2;
        }
        else if (player.position.z > roomPoints[1].position.z)
        {
            roomNumber = 3;
        }
        else
        {
            roomNumber = 1;
        }
        RoomToText();
    }

    public void RoomToText()
    {
        roomIndicator.text = roomNumber.ToString("0");
    }
}
