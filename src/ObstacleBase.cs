using UnityEngine;

/// <summary>
/// Base of what the player can run into: obstacles, monsters and boss projectiles. Running into
/// one hurts the player (isHurtPlayer then marks it, so it is not counted as passed), unless the
/// shield, the enlarged form or must-kill is on: then it is knocked away instead.
/// </summary>
public class ObstacleBase : ItemBase
{
    /// <summary>The HP one hit costs.</summary>
    public float hurtHP = 20;

    public override void Init()
    {
        isHurtPlayer = false;
    }

    public override void GetItem()
    {
        if (GameData.Instance.CurPlayerState == PlayerState.Enlarge || GameData.Instance.isMustKill || PlayerController.Instance.protectShieldTime > 0)
        {
            BeAttackedAnimation();
            return;
        }
        isHurtPlayer = true;
        GameData.Instance.AddPlayerHP(-hurtHP);
    }

    public virtual void BeAttackedAnimation()
    {
        DropItem();
        PlayeHitParticle();
        PlayHitObsAction();
    }

    protected virtual void PlayHitObsAction() { }

    /// <summary>A fruit may drop where it was hit, at the level's rates.</summary>
    protected void DropItem()
    {
        DropItemManager.Instance.DropFruit(transform.position);
    }

    protected void PlayeHitParticle()
    {
        SceneParticleController.Instance.PlayParticle("FX_guaiwushouji02", transform.position, 1f);
    }
}
