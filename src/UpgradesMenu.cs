/*
 * Opens an upgrade menu that pauses the game and spends upgrade points on two one-time upgrades.
 * One doubles the player's task bar speed and raises the score rate 1.5 times. The other adds 10
 * to the damage set on every object tagged Enemy.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradesMenu : MonoBehaviour
{
    public bool gameIsUpgrade, equipmentUpgrade, weaponUpgrade;
    public GameObject upgradeMenuUI;

    public Color upgradedColor;
    public Text[] text = new Text[2];
    public int damageToEnemy = 10, UpgradePoint;

    // Start is called before the first frame update
    void Start()
    {
        equipmentUpgrade = false;
        weaponUpgrade = false;
        // With 0 points both upgrades refuse until UpgradePoint is raised above 0.
        UpgradePoint = 0;
    }

    public void Upgrade()
    {
        gameIsUpgrade = true;
        upgradeMenuUI.SetActive(true);
        // Time scale 0 also halts TaskInput and Puzzle, which act only at scale 1.
        Time.timeScale = 0f;
    }

    public void ResumeFromUpgrade()
    {
        gameIsUpgrade = false;
        upgradeMenuUI.SetActive(false);
        Time.timeScale = 1f;
    }

    public void EquipmentUpgrade()
    {
        if (!equipmentUpgrade && UpgradePoint > 0)
        {
            // TaskInput is looked up on the object tagged Player on each purchase, and its fields
            // are changed directly.
            TaskInput taskInput = GameObject.FindGameObjectWithTag("Player").GetComponent<TaskInput>();
            taskInput.taskBarSpeed = taskInput.taskBarSpeed * 2f;
            taskInput.addScore = taskInput.addScore * 1.5f;
            equipmentUpgrade = true;
            UpgradePoint -= 1;
            text[0].color = upgradedColor;
        }
    }

    public void WeaponUpgrade()
    {
        if (!weaponUpgrade && UpgradePoint > 0)
        {
            damageToEnemy += 10;
            weaponUpgrade = true;
            UpgradePoint -= 1;
            text[1].color = upgradedColor;
        }
        // UpdateDamage runs even when nothing was bought and pushes the current damage to every
        // Enemy found now; enemies spawned after this call are not touched by it.
        UpdateDamage();
    }

    public void UpdateDamage()
    {
        var enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (var enemy in enemies)
        {
            enemy.GetComponent<Enemy>().damageToEnemy = damageToEnemy;
        }
    }
}
