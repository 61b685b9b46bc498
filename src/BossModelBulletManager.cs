/*
 * Fires player bullets in boss mode. StarFire restarts the IEFire coroutine, which plays a call
 * sound, lifts the player and waits 1.6 s. It then spawns a BossModelBullet from ItemPool at this
 * object's position, aimed along the player's direction, about every 0.1 s until StopFire. While
 * firing, pause events mute the shoot sound and hide the particle, and resuming brings both back.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
public class BossModelBulletManager : MonoBehaviour {
    public static BossModelBulletManager Instance = null;
    SpawnPool itemPool;
    private float fireTimeCal;
    private float fireTime;
    private float fireInterval = 0.1f;
    public bool isFiring;
    void Awake () {
        Instance = this;
    }
	void Start () {
        itemPool = PoolManager.Pools["ItemPool"];
    }
    void OnEnable()
    {
        GameData.Instance.GameStateChangeEvent += OnPauseEvent;
    }
    void OnDisable()
    {
        GameData.Instance.GameStateChangeEvent -= OnPauseEvent;
    }
    public void StarFire()
    {
        // Starting the counter at the interval makes the first bullet spawn on the first unpaused
        // frame after the 1.6 s wait.
        fireTimeCal = fireInterval;
        // Stopping first keeps a single IEFire running when StarFire is called again.
        StopCoroutine("IEFire");
        StartCoroutine("IEFire");
        isFiring = true;
    }
    public void StopFire()
    {
        StopCoroutine("IEFire");
        PlayerController.Instance.HuluFly(false);
        PlayerParticleController.Instance.HideParticle(PlayerParticleType.HuLuFly);
        isFiring = false;
        AudioManger.Instance.StopSound(AudioManger.SoundName.Shoot);
    }
    IEnumerator IEFire() {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CallHuLu);
        PlayerController.Instance.HuluFly(true);
        yield return new WaitForSeconds(1.6f);
        PlayerParticleController.Instance.ShowParticle(PlayerParticleType.HuLuFly);
        AudioManger.Instance.PlaySound(AudioManger.SoundName.Shoot);
        while (true)
        {
            // While paused the loop only idles, so no fire time builds up.
            while (GameData.Instance.IsPause)
            {
                yield return 0;
            }
            fireTime -= Time.deltaTime;
            fireTimeCal += Time.deltaTime;
            if (fireTimeCal > fireInterval)
            {
                // The counter resets to zero instead of subtracting the interval. At 60 fps that
                // gives a bullet roughly every six to seven frames.
                fireTimeCal = 0;
                Transform bulletTran = itemPool.Spawn("BossModelBullet");
                bulletTran.position = transform.position;
                bulletTran.forward = PlayerController.Instance.GetPlayerDir();
                BossModelBullet bullet = bulletTran.GetComponent<BossModelBullet>();
                bullet.StartFire();
            }
            yield return 0;
        }
    }

    public void Recycle(Transform bulletTran)
    {
        itemPool.Despawn(bulletTran);
    }

    void OnPauseEvent(bool ispause, bool isgameend)
    {
        if (ispause)
        {
            if (isFiring)
            {
                AudioManger.Instance.StopSound(AudioManger.SoundName.Shoot);
                PlayerParticleController.Instance.HideParticle(PlayerParticleType.HuLuFly);
            }
        }
        else if(isFiring)
        {
            PlayerParticleController.Instance.ShowParticle(PlayerParticleType.HuLuFly);
            AudioManger.Instance.PlaySound(AudioManger.SoundName.Shoot);
        }
    }
}
