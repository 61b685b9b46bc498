using UnityEngine;

/// <summary>
/// A bar shown by scaling its front along x, without a mask.
/// </summary>
public class ProgressBarNoMask : MonoBehaviour
{
    public Transform barFront;
    public float progress = 1f;

    /// <summary>progress is the filled fraction, kept between 0 and 1.</summary>
    public void SetProgress(float progress)
    {
        this.progress = Mathf.Clamp01(progress);
        if (barFront != null)
        {
            Vector3 scale = barFront.localScale;
            scale.x = this.progress;
            barFront.localScale = scale;
        }
    }
}
