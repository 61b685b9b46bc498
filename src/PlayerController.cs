using UnityEngine;

/// <summary>
/// The running player: runs forward at GameData.runSpeed while the run is on, and has the camera
/// follow it each frame. Holds the lane, the take-off height and the power-up times.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance;

    public LaneType laneType = LaneType.Center;
    /// <summary>The ground height the player last took off from.</summary>
    public float playerY;
    public bool isGoingPath;
    public bool isBossModelSpeedUp;
    public bool isHuluFly;
    public ParticleSystem petPS;

    public float magnetTime, speedUpTime, enlargeTime, protectShieldTime;

    void Awake()
    {
        Instance = this;
        playerY = transform.position.y;
    }

    void Update()
    {
        if (!GameData.Instance.isStartRun || GameData.Instance.IsPause || GameData.Instance.IsDead)
        {
            return;
        }
        transform.position += transform.forward * GameData.Instance.runSpeed * Time.deltaTime;
        if (IsPlayerGrounded())
        {
            playerY = transform.position.y;
        }
    }

    void LateUpdate()
    {
        PlayerCamera.Instance.UpdateCamera();
    }

    public Vector3 GetPlayerDir()
    {
        return transform.forward;
    }

    public float GetCurPointY()
    {
        return transform.position.y;
    }

    /// <summary>Height above playerY, never below zero.</summary>
    public float GetJumpHight()
    {
        return Mathf.Max(0, transform.position.y - playerY);
    }

    public bool IsPlayerGrounded()
    {
        return transform.position.y <= playerY;
    }

    public void StartMagnet(float time) { magnetTime = time; }

    public void StartSpeedUp(float time) { speedUpTime = time; }

    public void StartEnlarge(float time) { enlargeTime = time; }

    public void ShowProtectShield(float time) { protectShieldTime = time; }

    public void StartSpringJump(Vector3 springPos) { }

    public void GoToTarget(LaneType laneType, Vector3 targetPos, float curveValue, float useTime, bool isSpringForward, bool isSpringVeryShort)
    {
        this.laneType = laneType;
    }

    public void HuluFly(bool isFly) { isHuluFly = isFly; }

    /// <summary>The pet's particle, shown when a pickup pays double.</summary>
    public void ShowPetParticle()
    {
        if (petPS != null) petPS.Play();
    }

    public bool IsCanStartMustKill()
    {
        return GameData.Instance.isStartRun && !GameData.Instance.isMustKill;
    }

    /// <summary>Must-kill lasts superPowerTime, as PlayerInfo's countdown does.</summary>
    public void StartMustKill()
    {
        GameData.Instance.isMustKill = true;
        CancelInvoke("StopMustKill");
        Invoke("StopMustKill", GameData.Instance.superPowerTime);
    }

    public void StopMustKill()
    {
        CancelInvoke("StopMustKill");
        GameData.Instance.isMustKill = false;
    }
}
