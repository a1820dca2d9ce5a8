using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressBarTest
{
    // Nothing in the game places a progress bar, so the test sets one up.
    [Fact]
    public void GetCurrentFillSetsTheMaskFillAndTheFillColour()
    {
        var bar = new GameObject("ProgressBar").AddComponent<ProgressBar>();
        bar.mask = new GameObject("Mask").AddComponent<Image>();
        bar.fill = new GameObject("Fill").AddComponent<Image>();
        bar.minimum = 0;
        bar.maximum = 200;
        bar.current = 50;
        bar.color = Color.red;

        bar.GetCurrentFill();

        Assert.Equal(0.25f, bar.mask.fillAmount);
        Assert.Equal(Color.red, bar.fill.color);
    }
}
