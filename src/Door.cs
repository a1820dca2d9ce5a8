/*
 * Slides a pair of door transforms toward fixed world coordinates, along z for the first door and
 * along x otherwise.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public Transform doorL;
    public Transform doorR;
    public bool firstDoor;
    public float speed = 1f;
    // Update is called once per frame
    void Update()
    {

    }

    public void UnlockDoor()
    {
        // Each call moves each half by at most speed times deltaTime, so this must be called every
        // frame until the doors arrive; with speed 1, a 5-unit gap takes 5 s.
        if(firstDoor == true)
        {
            Vector3 targetToMove1 = new Vector3(doorR.position.x, doorR.position.y, 6f);
            doorR.position = Vector3.MoveTowards(doorR.position, targetToMove1, speed * Time.deltaTime);

            Vector3 targetToMove2 = new Vector3(doorL.position.x, doorL.position.y, 0f);
            doorL.position = Vector3.MoveTowards(doorL.position, targetToMove2, speed * Time.deltaTime);
        }else if(firstDoor == false)
        {  
            Vector3 targetToMove1 = new Vector3(-31, doorR.position.y, doorR.position.z);
            doorR.position = Vector3.MoveTowards(doorR.position, targetToMove1, speed * Time.deltaTime);

            Vector3 targetToMove2 = new Vector3(-37f, doorL.position.y, doorL.position.z);
            doorL.position = Vector3.MoveTowards(doorL.position, targetToMove2, speed * Time.deltaTime);
        }
    }
}
