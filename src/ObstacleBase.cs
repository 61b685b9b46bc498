using UnityEngine;

/// <summary>
/// Base of what the player can run into: obstacles, monsters and boss projectiles.
/// </summary>
public class ObstacleBase : ItemBase
{
    public virtual void BeAttackedAnimation()
    {
        DropItem();
        PlayeHitParticle();
        PlayHitObsAction();
    }

    protected virtual void PlayHitObsAction() { }

    protected void DropItem() { }

    protected void PlayeHitParticle() { }
}
