/*
 * Sets an image mask's fill to where current lies between minimum and maximum, and tints the fill:
 * minimum 0, maximum 50 and current 20 give 0.4.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
    public int id;
    public int minimum;
    public int maximum;
    public float current;
    public Image mask;
    public Image fill;
    public Color color;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void GetCurrentFill()
    {
        float currentOffset = current - minimum;
        float maximumOffset = maximum - minimum;
        float fillAmount = currentOffset / maximumOffset;
        mask.fillAmount = fillAmount;
        fill.color = color;
    }
}
