/*
 * Spawns enemy waves as the player reaches each of three rooms and awards upgrade points at kill
 * milestones. Every frame CheckPlayerRoom asks RoomIndicator for the current room and starts that
 * room's wave coroutine at most once, with spawnedRoom recording how far waves have begun. Each
 * wave calls SpawnEnemy on an interval, which places an enemy at a random point in the current
 * room and then calls UpgradesMenu.UpdateDamage. Enemy raises enemyKilledCount on each death, and
 * UpgradeCurrency turns counts of 3 and 7 into points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public int PlayerInRoomNo = 1;
    public GameObject enemy;
    public GameObject enemyBoss;
    public int spawnedRoom = 1;
    public int enemyKilledCount;
    public UpgradesMenu upgradesMenu;
    /// <summary>
    /// There is one flag per milestone, index 0 for three kills and 1 for seven, so each milestone
    /// awards a point only once.
    /// </summary>
    public bool[] Upgraded = new bool[2];
    public RoomIndicator roomIndicator;
    public SetAudioClip setAudioClip;

    public Transform[] room1Spawn;
    public Transform[] room2Spawn;
    public Transform[] room3Spawn;

    void Start()
    {
        StartCoroutine(Phase1());   
    }

    void Update()
    {
        CheckPlayerRoom();
    }


    void SpawnEnemy()
    {
        // The room is read at spawn time, not when the wave began, so a wave that is still running
        // places later enemies in whatever room the player is in now.
        PlayerInRoomNo = roomIndicator.roomNumber;

        switch (PlayerInRoomNo)
        {
            case 1:
                // This picks a point in the box spanned by the two corner transforms, with y fixed
                // at 1.28.
                float xval1 = Random.Range(room1Spawn[0].position.x, room1Spawn[1].position.x);
                float zval1 = Random.Range(room1Spawn[0].position.z, room1Spawn[1].position.z);
                Instantiate(enemy, new Vector3(xval1, 1.28f, zval1), Quaternion.identity);           
                break;

            case 2:
                float xval2 = Random.Range(room2Spawn[0].position.x, room2Spawn[1].position.x);
                float zval2 = Random.Range(room2Spawn[0].position.z, room2Spawn[1].position.z);
                Debug.Log(xval2 + " and " + zval2);
                Instantiate(enemy, new Vector3(xval2, 1.28f, zval2), Quaternion.identity);
                break;
            case 3:
                float xval3 = Random.Range(room3Spawn[0].position.x, room3Spawn[1].position.x);
                float zval3 = Random.Range(room3Spawn[0].position.z, room3Spawn[1].position.z);
                // Room 3 spawns the boss prefab instead of the normal enemy.
                Instantiate(enemyBoss, new Vector3(xval3, 1.28f, zval3), Quaternion.identity);
                break;
        }
        upgradesMenu.UpdateDamage();
    }

    public void CheckPlayerRoom()
    {
        roomIndicator.CheckRoomNo();
        if(roomIndicator.roomNumber == 2){
            // spawnedRoom goes from 1 to 2 when room 2 first starts its wave, so later frames in
            // room 2 skip this.
            if (spawnedRoom < 2)  {
                StartCoroutine(Phase2());
                spawnedRoom++;
            }
        }else if(roomIndicator.roomNumber == 3){
            if (spawnedRoom < 3) 
            {
                StartCoroutine(Phase3());
                spawnedRoom++;
                setAudioClip.SetClip(2);
            }
        }
        UpgradeCurrency();


    }

    IEnumerator Phase1()
    {
        int enemyCount = 3;
        // Each wave counts its own spawns, so waves that overlap keep their counts; the count rises
        // after each wait, so room 1 runs 12 s.
        int spawned = 0;
        while (spawned < enemyCount)
        {
            SpawnEnemy();
            yield return new WaitForSeconds(4);
            spawned++;
        }
    }

    IEnumerator Phase2()
    {
        int enemyCount = 4;
        int spawned = 0;
        while (spawned < enemyCount)
        {
            SpawnEnemy();
            yield return new WaitForSeconds(2);
            spawned++;
        }

    }

    IEnumerator Phase3()
    {
        int enemyCount = 2;
        int spawned = 0;

        while (spawned < enemyCount)
        {
            SpawnEnemy();
            yield return new WaitForSeconds(2);
            spawned++;
        }
    }

    public void UpgradeCurrency()
    {
        switch (enemyKilledCount)
        {
            case 3:
                Debug.Log("3 killed");
                if (Upgraded[0] == false)
                {
                    Upgraded[0] = true;
                    upgradesMenu.UpgradePoint++;
                }
                break;
            case 7:
                Debug.Log("7 killed");
                if (Upgraded[1] == false)
                {
                    Upgraded[1] = true;
                    upgradesMenu.UpgradePoint++;
                }
                break;
        }
    }
}
