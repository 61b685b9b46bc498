using System.Collections;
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
    /// <summary>Set when knocked away, so that a second hit or blast does not knock it again.</summary>
    bool isKnockedAway;

    public override void Init()
    {
        isHurtPlayer = false;
        isKnockedAway = false;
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
        if (isKnockedAway) return;
        isKnockedAway = true;
        DropItem();
        PlayeHitParticle();
        PlayHitObsAction();
    }

    /// <summary>Flies off as MonsterBase's monsters do: a second forward, with a small lift and a
    /// random drift, at six times the run speed; then hidden.</summary>
    protected virtual void PlayHitObsAction()
    {
        // Coroutines cannot start on an inactive object.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(FlyOff());
        }
    }

    IEnumerator FlyOff()
    {
        Vector3 velocity = (Vector3.up * 0.1f + transform.forward + transform.right * Random.Range(-0.05f, 0.05f)) * GameData.Instance.runSpeed * 6;
        float time = 1;
        while (time > 0)
        {
            if (!GameData.Instance.IsPause)
            {
                time -= Time.deltaTime;
                transform.position += velocity * Time.deltaTime;
            }
            yield return null;
        }
        gameObject.SetActive(false);
    }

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
