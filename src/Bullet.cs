/*
 * Gives a projectile a lifetime and removes it when its trigger touches a collider tagged Player
 * or Enemy; other colliders leave it flying.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [SerializeField] private float timer = 3f;
    public bool shot;
    private Vector3 prevPos;
    void Start()
    {
        prevPos = gameObject.transform.position;
    }

    void Update()
    {
        // The countdown runs in scaled time, so while Time.timeScale is 0 a bullet never expires.
        timer -= Time.deltaTime;
        if (timer <= 0f)
        {
            Destroy(gameObject);
            Destroy(this);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Destroy(gameObject);
            Destroy(this);
        }
        else if (other.gameObject.CompareTag("Enemy"))
        {
            Destroy(gameObject);
            Destroy(this);
        }
    }
}
