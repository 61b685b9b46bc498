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
    /// <summary>The magnet's trigger, on while the magnet lasts.</summary>
    public GameObject magnetCheck;
    public GameObject protectShield;
    public float springJumpHeight = 6;
    public float springJumpTime = 1.2f;

    /// <summary>What is left of each power-up, counted down while the run goes on.</summary>
    public float magnetTime, speedUpTime, enlargeTime, protectShieldTime;

    float moveTime, moveDuration, arcHeight;
    Vector3 flyFrom, flyTo;
    bool isSpringJump;

    void Awake()
    {
        Instance = this;
        playerY = transform.position.y;
    }

    void OnTriggerEnter(Collider other)
    {
        ItemBase item = other.transform.parent == null ? null : other.transform.parent.GetComponent<ItemBase>();
        if (item == null)
        {
            return;
        }
        if (other == item.itemAnimCollider)
        {
            item.PlayItemAnimation();
        }
        // An item the magnet is pulling in is collected when it arrives.
        else if (other.CompareTag("Item") && !item.isUseAbsorbing)
        {
            item.GetItem();
        }
    }

    void Update()
    {
        if (!GameData.Instance.isStartRun || GameData.Instance.IsPause || GameData.Instance.IsDead)
        {
            return;
        }
        float dt = Time.deltaTime;
        if (isGoingPath)
        {
            Fly(dt);
        }
        else
        {
            float speed = speedUpTime > 0 ? GameData.Instance.maxRunSpeed : GameData.Instance.runSpeed;
            transform.position += transform.forward * speed * dt;
            if (isSpringJump)
            {
                SpringJump(dt);
            }
            else if (IsPlayerGrounded())
            {
                playerY = transform.position.y;
            }
        }
        if (Countdown(ref magnetTime, dt)) magnetCheck.SetActive(false);
        Countdown(ref speedUpTime, dt);
        if (Countdown(ref enlargeTime, dt))
        {
            transform.localScale = Vector3.one;
            GameData.Instance.CurPlayerState = PlayerState.Normal;
        }
        if (Countdown(ref protectShieldTime, dt)) protectShield.SetActive(false);
    }

    /// <summary>Counts the time down; true on the frame it runs out.</summary>
    static bool Countdown(ref float time, float dt)
    {
        if (time <= 0) return false;
        time -= dt;
        return time <= 0;
    }

    void LateUpdate()
    {
        PlayerCamera.Instance.UpdateCamera();
    }

    /// <summary>Up and down along a parabola from the take-off height while running on.</summary>
    void SpringJump(float dt)
    {
        moveTime += dt;
        float t = Mathf.Clamp01(moveTime / springJumpTime);
        Vector3 pos = transform.position;
        pos.y = playerY + 4 * springJumpHeight * t * (1 - t);
        transform.position = pos;
        if (t >= 1)
        {
            isSpringJump = false;
            Land();
        }
    }

    /// <summary>Along an arc from where the flight began to its target.</summary>
    void Fly(float dt)
    {
        moveTime += dt;
        float t = Mathf.Clamp01(moveTime / moveDuration);
        transform.position = Vector3.Lerp(flyFrom, flyTo, t) + Vector3.up * 4 * arcHeight * t * (1 - t);
        if (t >= 1)
        {
            isGoingPath = false;
            playerY = transform.position.y;
            Land();
        }
    }

    void Land()
    {
        GameData.Instance.isJump = false;
        PlayerCamera.Instance.isJump = false;
        GameData.Instance.CurPlayerState = enlargeTime > 0 ? PlayerState.Enlarge : PlayerState.Normal;
    }

    void TakeOff()
    {
        moveTime = 0;
        GameData.Instance.isJump = true;
        PlayerCamera.Instance.isJump = true;
        GameData.Instance.CurPlayerState = PlayerState.Jump;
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

    public void StartMagnet(float time)
    {
        magnetTime = time;
        magnetCheck.SetActive(true);
    }

    /// <summary>Runs at GameData.maxRunSpeed for the time.</summary>
    public void StartSpeedUp(float time)
    {
        speedUpTime = time;
    }

    /// <summary>Twice the size, in PlayerState.Enlarge, for the time.</summary>
    public void StartEnlarge(float time)
    {
        enlargeTime = time;
        transform.localScale = Vector3.one * 2;
        GameData.Instance.CurPlayerState = PlayerState.Enlarge;
    }

    public void ShowProtectShield(float time)
    {
        protectShieldTime = time;
        protectShield.SetActive(true);
    }

    /// <summary>A high jump from the spring's height, landing springJumpTime later.</summary>
    public void StartSpringJump(Vector3 springPos)
    {
        playerY = springPos.y;
        isSpringJump = true;
        TakeOff();
    }

    /// <summary>Flies to targetPos in useTime along an arc curveValue of the distance high, landing in laneType.</summary>
    public void GoToTarget(LaneType laneType, Vector3 targetPos, float curveValue, float useTime, bool isSpringForward, bool isSpringVeryShort)
    {
        this.laneType = laneType;
        flyFrom = transform.position;
        flyTo = targetPos;
        moveDuration = useTime;
        arcHeight = curveValue * Vector3.Distance(flyFrom, flyTo);
        isGoingPath = true;
        TakeOff();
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
