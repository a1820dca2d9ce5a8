/*
 * Switches the music source between idle, boss, win and lost clips, and plays sound effects on a
 * second source, both chosen by number.
 */
using UnityEngine;

public class SetAudioClip : MonoBehaviour
{
    public AudioSource audioSource, audioSourceFX;
    public AudioClip idle, bossEncounter, WinMenu, LostMenu, GunShot, EnemyDead;

    public void SetClip(int n)
    {
        switch (n)
        {
            // Case 1 assigns the idle clip without calling Play; numbers other than 1 to 4 leave
            // the source unchanged.
            case 1:
                audioSource.clip = idle;
                break;
            case 2:
                audioSource.clip = bossEncounter;
                audioSource.Play();
                break;
            case 3:
                audioSource.clip = WinMenu;
                audioSource.Play();
                break;
            case 4:
                audioSource.clip = LostMenu;
                audioSource.Play();
                break;
        }
    }

    /// <summary>
    /// 1 plays the gunshot and 2 the enemy death; Play on the one FX source restarts it, cutting
    /// off any clip still playing.
    /// </summary>
    public void PlayClip(int n)
    {
        switch (n)
        {
            case 1:
                audioSourceFX.clip = GunShot;
                audioSourceFX.Play();
                break;
            case 2:
                audioSourceFX.clip = EnemyDead;
                audioSourceFX.Play();
                break;

        }
    }
}
