using UnityEngine;

/// <summary>
/// The running player: runs forward at GameData.runSpeed while the run is on, and has the camera
/// follow it each frame. Holds the lane, the take-off height and the power-up times, and steers by the
/// user's drags on the slide area.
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
    public float jumpHeight = 2, jumpTime = 0.6f, rollTime = 0.6f, laneChangeTime = 0.2f;

    /// <summary>What is left of each power-up, counted down while the run goes on.</summary>
    public float magnetTime, speedUpTime, enlargeTime, protectShieldTime;

    float moveTime, moveDuration, arcHeight;
    Vector3 flyFrom, flyTo;
    bool isJumping;
    /// <summary>The sideways distance left to the new lane's line, and the roll's time left.</summary>
    float sideLeft, rollLeft;
    /// <summary>The run's jumps and rolls; the running totals are reported to the level's mission.</summary>
    int jumpCount, rollCount;
    Vector3 downPos;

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
            // Sideways to the new lane's line, a lane's width in laneChangeTime.
            float step = dt / laneChangeTime * PlayerTurnController.Instance.laneWidth;
            float side = Mathf.Clamp(sideLeft, -step, step);
            transform.position += transform.right * side;
            sideLeft -= side;
            if (isJumping)
            {
                Jump(dt);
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
        if (Countdown(ref rollLeft, dt))
        {
            SetBoxHeight(2);
            Land();
        }
    }

    void SlideOnDown()
    {
        downPos = Input.mousePosition;
    }

    /// <summary>A drag of more than 30 px: sideways moves one lane (none past the outer ones), up
    /// jumps and down rolls from the ground. Ignored while the run is off, paused, dead or flying a path.</summary>
    void SlideOnUp()
    {
        Vector3 drag = Input.mousePosition - downPos;
        GameData data = GameData.Instance;
        if (!data.isStartRun || data.IsPause || data.IsDead || isGoingPath || Mathf.Max(Mathf.Abs(drag.x), Mathf.Abs(drag.y)) <= 30)
        {
            return;
        }
        if (Mathf.Abs(drag.x) > Mathf.Abs(drag.y))
        {
            LaneType lane = (LaneType)Mathf.Clamp((int)laneType + (drag.x > 0 ? 1 : -1), (int)LaneType.Left, (int)LaneType.Right);
            sideLeft += ((int)lane - (int)laneType) * PlayerTurnController.Instance.laneWidth;
            laneType = lane;
            MoveMade(drag.x > 0 ? GameGuideType.Right : GameGuideType.Left);
        }
        else if (isJumping || rollLeft > 0)
        {
            return;
        }
        else if (drag.y > 0)
        {
            StartJump(jumpHeight, jumpTime);
            MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.Jump, ++jumpCount);
            MoveMade(GameGuideType.Jump);
        }
        else
        {
            rollLeft = rollTime;
            SetBoxHeight(0.5f);
            data.CurPlayerState = PlayerState.Roll;
            MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.Roll, ++rollCount);
            MoveMade(GameGuideType.Roll);
        }
    }

    /// <summary>The guide's prompt goes once the move it shows is made.</summary>
    void MoveMade(GameGuideType move)
    {
        GameObject prompt = GameGuideBox.Instance.NewPlayerGuideGO;
        if (prompt.activeSelf && prompt.GetComponent<NewPlayerGuide>().curGuideType == move)
        {
            GameGuideBox.Instance.Hide(UIGuideType.NewPlayerGuide);
        }
    }

    /// <summary>Scales the height of the player's box, keeping its bottom where it is: rolling halves it.</summary>
    void SetBoxHeight(float scale)
    {
        BoxCollider box = GetComponent<BoxCollider>();
        box.center += Vector3.up * box.size.y * (scale - 1) / 2;
        box.size = new Vector3(box.size.x, box.size.y * scale, box.size.z);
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

    /// <summary>Up and down along a parabola arcHeight above the take-off height, landing
    /// moveDuration later, while running on.</summary>
    void Jump(float dt)
    {
        moveTime += dt;
        float t = Mathf.Clamp01(moveTime / moveDuration);
        Vector3 pos = transform.position;
        pos.y = playerY + 4 * arcHeight * t * (1 - t);
        transform.position = pos;
        if (t >= 1)
        {
            isJumping = false;
            Land();
        }
    }

    void StartJump(float height, float time)
    {
        arcHeight = height;
        moveDuration = time;
        isJumping = true;
        TakeOff();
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
        StartJump(springJumpHeight, springJumpTime);
    }

    /// <summary>Flies to targetPos in useTime along an arc curveValue of the distance high, landing in laneType.</summary>
    public void GoToTarget(LaneType laneType, Vector3 targetPos, float curveValue, float useTime, bool isSpringForward, bool isSpringVeryShort)
    {
        this.laneType = laneType;
        sideLeft = 0;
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
        petPS.Play();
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
