using UnityEngine;

/// <summary>
/// The particle effects on the player, one object per PlayerParticleType, indexed by the type.
/// </summary>
public class PlayerParticleController : MonoBehaviour
{
    public static PlayerParticleController Instance;

    public GameObject[] particleArr;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>Turns the effect on; with isAutoHide its ParticleItem hides it after time seconds.</summary>
    public void ShowParticle(PlayerParticleType pType, bool isAutoHide = false, float time = 0f)
    {
        GameObject go = GetParticle(pType);
        if (go == null) return;
        go.SetActive(true);
        if (isAutoHide)
        {
            ParticleItem item = go.GetComponent<ParticleItem>();
            if (item != null) item.StopParticle(pType, time);
        }
    }

    public void HideParticle(PlayerParticleType pType)
    {
        GameObject go = GetParticle(pType);
        if (go != null) go.SetActive(false);
    }

    GameObject GetParticle(PlayerParticleType pType)
    {
        int i = (int)pType;
        return particleArr != null && i < particleArr.Length ? particleArr[i] : null;
    }
}
