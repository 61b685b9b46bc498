/*
 * Tweens the scene's global fog, and for environments also the main camera's background colour,
 * over three seconds toward a preset. The static Instance is set in Awake, so callers reach
 * whichever controller woke last. ChangeFog remembers the current environment type and ignores a
 * request for the same type. ResetFog clears that memory so the same preset is applied again,
 * restoring the fog after SetGameEndFog. SetGameEndFog tweens the fog only and leaves both the
 * camera colour and the remembered type as they were.
 */
using DG.Tweening;
using UnityEngine;

public class FogController : MonoBehaviour {
    public static FogController Instance;
    /// <summary>
    /// Starts as Null, the enum's first value, so calling ChangeFog(Null) before any other type
    /// returns without doing anything.
    /// </summary>
    EnvironmentType curEnvironmentType;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }
    public void ChangeFog(EnvironmentType environmentType)
    {
        // A repeat request starts no tweens, which is why ResetFog has to clear the stored type
        // first.
        if (environmentType == curEnvironmentType)
        {
            return;
        }
        curEnvironmentType = environmentType;
        switch (curEnvironmentType)
        {
            // Null is stored but starts no tweens, so the fog keeps whatever values it had.
            case EnvironmentType.Null:
                break;
            case EnvironmentType.JiaoWai:
                // Colour channels are divided by 255 to turn 0–255 values into Unity's 0–1 range,
                // and each tween lasts 3 seconds.
                DOTween.To(() => RenderSettings.fogColor, x => RenderSettings.fogColor = x, new Color(39f / 255f, 190f / 255f, 212f / 255f), 3);
                DOTween.To(() => RenderSettings.fogStartDistance, x => RenderSettings.fogStartDistance = x, 70, 3);
                DOTween.To(() => RenderSettings.fogEndDistance, x => RenderSettings.fogEndDistance = x, 190, 3);
                // DOColor on a Camera tweens its background colour, here to the same colour as the
                // fog.
                Camera.main.DOColor(new Color(39f / 255f, 190f / 255f, 212f / 255f), 3);
                break;
            case EnvironmentType.RongYan:
                DOTween.To(() => RenderSettings.fogColor, x => RenderSettings.fogColor = x, new Color(81f / 255f, 47f / 255f, 167f / 255f), 3);
                DOTween.To(() => RenderSettings.fogStartDistance, x => RenderSettings.fogStartDistance = x, 70, 3);
                DOTween.To(() => RenderSettings.fogEndDistance, x => RenderSettings.fogEndDistance = x, 190, 3);
                Camera.main.DOColor(new Color(81f / 255f, 47f / 255f, 167f / 255f), 3);
                break;
            case EnvironmentType.SenLin:
                DOTween.To(() => RenderSettings.fogColor, x => RenderSettings.fogColor = x, new Color(60f / 255f, 182f / 255f, 1), 3);
                // The start distance is 50 here, against 70 for the first two environments, while
                // the end distance stays 190.
                DOTween.To(() => RenderSettings.fogStartDistance, x => RenderSettings.fogStartDistance = x, 50, 3);
                DOTween.To(() => RenderSettings.fogEndDistance, x => RenderSettings.fogEndDistance = x, 190, 3);
                Camera.main.DOColor(new Color(60f / 255f, 182f / 255f, 1), 3);
                break;
            case EnvironmentType.ShanDong:
                DOTween.To(() => RenderSettings.fogColor, x => RenderSettings.fogColor = x, new Color(0f / 255f, 171f / 255f, 1), 3);
                DOTween.To(() => RenderSettings.fogStartDistance, x => RenderSettings.fogStartDistance = x, 50, 3);
                DOTween.To(() => RenderSettings.fogEndDistance, x => RenderSettings.fogEndDistance = x, 190, 3);
                Camera.main.DOColor(new Color(0f / 255f, 171f / 255f, 1), 3);
                break;
            default:
                break;
        }
    }

    /// <summary>The fog of the environment the player is in again, after SetGameEndFog.</summary>
    public void ResetFog()
    {
        // The type is copied before clearing it, because ChangeFog would otherwise see an equal
        // type and return early.
        EnvironmentType environmentType = curEnvironmentType;
        curEnvironmentType = EnvironmentType.Null;
        ChangeFog(environmentType);
    }

    /// <summary>
    /// This leaves curEnvironmentType unchanged, so ChangeFog with the same type afterwards is
    /// skipped and ResetFog is needed to undo it.
    /// </summary>
    public void SetGameEndFog()
    {
        DOTween.To(() => RenderSettings.fogColor, x => RenderSettings.fogColor = x, new Color(11f / 255f, 85f / 255f, 113f / 255f), 3);
        DOTween.To(() => RenderSettings.fogStartDistance, x => RenderSettings.fogStartDistance = x, 21.7f, 3);
        DOTween.To(() => RenderSettings.fogEndDistance, x => RenderSettings.fogEndDistance = x, 106.1f, 3);
    }
}
