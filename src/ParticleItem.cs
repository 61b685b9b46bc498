/*
 * Hides a player particle effect after a delay by storing its type and wait time and then starting
 * a coroutine.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 特效脚本
/// </summary>
public class ParticleItem : MonoBehaviour
{
    /// <summary>
    /// 特效的类型
    /// </summary>
    private PlayerParticleType pType;
    /// <summary>
    /// 停留的时间
    /// </summary>
    private float waitTime;



    public void StopParticle(PlayerParticleType pType, float waitTime)
    {
        this.pType = pType;
        this.waitTime = waitTime;
        // If the object is inactive, no coroutine starts and the particle is not hidden.
        if (this.gameObject.activeInHierarchy) { StartCoroutine("IEStopParticle"); }
    }

    private IEnumerator IEStopParticle()
    {
        yield return new WaitForSeconds(waitTime);
        PlayerParticleController.Instance.HideParticle(pType);
    }
}
