/*
 * Drives one spawned enemy: it finds shared objects by tag or name at start, keeps facing the
 * player, fires bullets on a timer and dies after enough bullet hits. A normal enemy fires every 2
 * s, starting after 2 s, while a boss fires bursts from a coroutine. Each death reports to
 * ScoreCounter, the audio source and EnemySpawner's kill count, which EnemySpawner turns into
 * upgrade points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Enemy : MonoBehaviour
{
    public EnemyState currentState;
    GameObject player;
    [SerializeField] int enemyHealth;
    public int maxEnemyHealth;
    private float shootRate = 2;
    public float bulletForce = 20f;
    public Transform firePoint;
    public GameObject bulletPrefab;
    public ScoreCounter scoreCounter;
    public EnemySpawner enemySpawner;
    public bool EnemyBoss;
    public int damageToEnemy = 10;
    public SetAudioClip setAudioClip;

    void Start()
    {
        setAudioClip = GameObject.FindGameObjectWithTag("AudioSource").GetComponent<SetAudioClip>();
        enemyHealth = maxEnemyHealth;
        player = GameObject.Find("Player");
        scoreCounter = GameObject.FindObjectOfType<ScoreCounter>();
        enemySpawner = GameObject.FindGameObjectWithTag("EnemySpawner").GetComponent<EnemySpawner>();
        if (!EnemyBoss)
        {
            InvokeRepeating("Shoot", shootRate, shootRate);
        }
        else
        {
            StartCoroutine(BossShoot());
        }
    }

    void LateUpdate()
    {
        // The enemy's own height is used as the target y, so it turns only around the vertical
        // axis.
        Vector3 relativePos = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
        transform.LookAt(relativePos);
    }

    void Update()
    {
        
    }

    void Wander()
    {

    }


    void Shoot()
    {
        GameObject bullet = Instantiate(bulletPrefab, firePoint.position, firePoint.rotation);
        bullet.GetComponent<Rigidbody>().AddForce(firePoint.forward * bulletForce, ForceMode.Impulse);
    }

    IEnumerator BossShoot()
    {
        while (true)
        {
            // One cycle is a 4 s wait, then three shots 0.2 s apart, so a burst repeats about
            // every 4.6 s.
            yield return new WaitForSeconds(4);
            int shootBurst = 3;
            WaitForSeconds wait = new WaitForSeconds(0.2f);
            while(shootBurst > 0)
            {
                Shoot();
                shootBurst--;
                yield return wait;
            }
        }
    }

    void Move()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Bullet"))
        {
            // With maxEnemyHealth 30 and damageToEnemy 10, the third bullet brings health to 0 and
            // kills.
            enemyHealth = enemyHealth - damageToEnemy;
            Debug.Log("hit enemy");
            if(enemyHealth <= 0)
            {
                scoreCounter.AddScore(10);
                setAudioClip.PlayClip(2);
                enemySpawner.enemyKilledCount++;
                Destroy(gameObject);
                Destroy(this);
            }
        }
    }
}
