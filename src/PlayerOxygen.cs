/*
 * Drains oxygen at damage units per second until TaskInput reports the tasks done, then refills it
 * at the same rate; once oxygen is at or below 0, health drains at that rate too. With maxOxygen
 * 100 and damage 5, oxygen runs out after 20 s.
 */
using UnityEngine;

public class PlayerOxygen : MonoBehaviour
{
    public int maxOxygen;
    [SerializeField]private float currentOxygen;
    public OxygenBar oxygenBar;
    public float damage;
    public TaskInput taskInput;
    public PlayerHealth playerHealth;

    
    void Start()
    {
        currentOxygen = maxOxygen;
        oxygenBar.SetMaxOxygen(maxOxygen);
    }

    void Update()
    {
        if(Time.timeScale == 1f)
        {
            if (taskInput.tasksDone == false)
            {
                ReduceOxygen(damage);
            }
            else
            {
                AddOxygen(damage);
            }
        }
        
    }

    void ReduceOxygen(float damage)
    {
        currentOxygen = currentOxygen - damage * Time.deltaTime;
        oxygenBar.SetOxygen(currentOxygen);

        if(currentOxygen <= 0f)
        {
            playerHealth.TakeDamage(damage * Time.deltaTime);
        }
    }

    void AddOxygen(float damage)
    {
        if(currentOxygen < 0f)
        {
            // Clamping first makes a refill start from empty rather than from the negative value
            // left by draining.
            currentOxygen = 0f;
        }
        currentOxygen = currentOxygen + damage * Time.deltaTime;        
        oxygenBar.SetOxygen(currentOxygen);
    }

}
