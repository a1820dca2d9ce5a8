/*
 * Holds the player's health, shows it on HealthBar and calls EndGameMenu's lose screen when it
 * reaches 0. Damage comes from trigger hits by colliders tagged Bullet, 20 each, and from
 * PlayerOxygen through TakeDamage.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    public float maxHealth;
    [SerializeField]private float currentHealth;
    public EndGameMenu endGameMenu;
    public HealthBar healthBar;

    void Start()
    {
        currentHealth = maxHealth;
        healthBar.SetMaxHealth(maxHealth);
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Bullet"))
        {
            // With maxHealth 100, the fifth hit brings health to 0.
            TakeDamage(20f);
            if (currentHealth <= 0f)
            {
                endGameMenu.LoseGameMenu();
                Debug.Log("Player Dead");
            }
        }
        
    }

    public void TakeDamage(float damage)
    {
        currentHealth -= damage;
        healthBar.SetHealth(currentHealth);

        if (currentHealth <= 0f)
        {
            endGameMenu.LoseGameMenu();
            Debug.Log("Player Dead");
        }
    }
}
