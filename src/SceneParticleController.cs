using System.Collections;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// Plays one-shot effects in the scene: the effect prefab is spawned from ItemPool by name and
/// despawned after its time.
/// </summary>
public class SceneParticleController : MonoBehaviour
{
    public static SceneParticleController Instance;

    void Awake()
    {
        Instance = this;
    }

    public void PlayParticle(string particleName, Vector3 pos, float time, Transform parent = null)
    {
        SpawnPool pool = PoolManager.Pools["ItemPool"];
        Transform fx = parent == null ? pool.Spawn(particleName) : pool.Spawn(particleName, parent);
        fx.position = pos;
        StartCoroutine(IERecycle(pool, fx, time));
    }

    IEnumerator IERecycle(SpawnPool pool, Transform fx, float time)
    {
        yield return new WaitForSeconds(time);
        fx.SetParent(pool.transform);
        pool.Despawn(fx);
    }
}
