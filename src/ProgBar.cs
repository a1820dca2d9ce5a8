using UnityEngine;
using UnityEngine.UI;

public class ProgBar : MonoBehaviour
{
    public Slider slider;
    public float currentProgBar;
    public bool progBarFull;

    public void SetMaxProgBar(int ProgBar)
    {
        slider.maxValue = ProgBar;
        slider.value = ProgBar;
    }
    public void SetProgBar(float ProgBar)
    {
        // Accumulates per second: at a rate of 20, it fills 100 in 5 s.
        currentProgBar += ProgBar * Time.deltaTime;
        slider.value = currentProgBar;

        // The full flag latches at 100 whatever the slider's maximum, and is never cleared here.
        if(currentProgBar >= 100)
        {
            progBarFull = true;
        }
    }
}
