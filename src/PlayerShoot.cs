/*
 * Fires the player's bullets while Fire1 is held, at most one every fireRate seconds, unless time
 * is paused or a repair is in progress.
 */
using UnityEngine;

public class PlayerShoot : MonoBehaviour
{
    public float fireRate;
    public float bulletForce = 20f;
    private float fireTimer;
    public Transform firePoint;
    public GameObject bulletPrefab;
    public SetAudioClip setAudioClip;
    public TaskInput taskInput;

    void Update()
    {
        // The timer keeps counting below 0 between shots, so the first press after a gap in firing
        // shoots at once.
        fireTimer -= Time.deltaTime;
        if (Input.GetButton("Fire1") && Time.timeScale == 1f && fireTimer <= 0 && taskInput.repairing == false)
        {
            setAudioClip.PlayClip(1);
            Shoot();
            fireTimer = fireRate;
        }
    }


    void Shoot()
    {
        GameObject bullet = Instantiate(bulletPrefab, firePoint.position, firePoint.rotation);
        bullet.GetComponent<Rigidbody>().AddForce(firePoint.forward * bulletForce, ForceMode.Impulse);

        
    }
}
