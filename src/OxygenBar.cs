/*
 * Mirrors oxygen onto a UI slider; SetMaxOxygen sets the range and fills it.
 */
using UnityEngine;
using UnityEngine.UI;

public class OxygenBar : MonoBehaviour
{
    public Slider slider;

    public void SetMaxOxygen(float oxygen)
    {
        slider.maxValue = oxygen;
        slider.value = oxygen;
    }
    public void SetOxygen(float oxygen)
    {
        slider.value = oxygen;
    }
}
