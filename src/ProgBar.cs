using UnityEngine;
using UnityEngine.UI;

public class ProgBar : MonoBehaviour
{
    public Slider slider;
    public float currentProgBar;
    public bool progBarFull;

    public void SetMaxProgBar(int progress)
    {
        slider.maxValue = progress;
        slider.value = progress;
    }
    public void SetProgBar(float speed)
    {
        // Accumulates per second: at a speed of 20, it fills 100 in 5 s.
        currentProgBar += speed * Time.deltaTime;
        slider.value = currentProgBar;

        // The full flag latches at 100 whatever the slider's maximum, and is never cleared here.
        if(currentProgBar >= 100)
        {
            progBarFull = true;
        }
    }
}
