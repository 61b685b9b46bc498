using UnityEngine;

/// <summary>
/// Base of everything placed on the track: props, obstacles, monsters and bosses. id and itemType
/// are set on the prefab; belongSection is the road section the item was placed in.
/// </summary>
public class ItemBase : MonoBehaviour
{
    public int id;
    public ItemType itemType;
    public bool isHurtPlayer;
    public Collider itemAnimCollider;
    [HideInInspector]
    public bool isUseAbsorbing;
    [HideInInspector]
    public RoadSection belongSection;

    public virtual void Init() { }

    public virtual void SetData(int id)
    {
        this.id = id;
    }

    public virtual void GetItem() { }

    public virtual void TriggerItemAnimation() { }

    public virtual void PlayItemAnimation() { }

    public virtual void Reset() { }

    /// <summary>Smashed by the enlarged or must-kill player instead of used.</summary>
    public virtual void MustKillEffect(int modelType) { }

    public virtual void UseAbsorbAnim(Transform target, float absorbSpeed = 1f) { }
}
