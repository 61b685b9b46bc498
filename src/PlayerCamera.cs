/*
 * Places the camera on the player each time UpdateCamera is called, which does nothing before
 * StartGame, while isRunning is false, or while the player's z is below zero. The camera height is
 * eased or capped depending on the player's state, and its sideways offset eases toward a per-lane
 * value. The camera turns gradually toward the player's forward direction, or toward goPathMoveDir
 * while the player is following a path. GameEndMove pulls the camera back by 3 units over 0.7
 * seconds and then stops the following. RebornMove cancels that pull and resumes following.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
    public static PlayerCamera Instance;
    Vector3 targetPos;
    Vector3 deltaPos;
    public Vector3 cameraFollowSpeed = Vector3.one;

    [HideInInspector]
    public bool isJump = false;

    public Vector3 goPathMoveDir = Vector3.forward;
    bool isStartGame = false;
    public bool isRunning = true;
    public ParticleSystem flyPS;

    float offset = 0;
    float targetOffset = 0;
    public float turnTime = 3;

    float gameEndOffset = 0;

    private void Awake()
    {
        Instance = this;
        isStartGame = false;
        isRunning = true;
        gameEndOffset = 0;
    }
    public void UpdateCamera()
    {
        if (!isRunning)
        {
            return;
        }
        if (!isStartGame || (PlayerController.Instance.transform.position.z < 0))
        {
            return;
        }
        targetPos = PlayerController.Instance.transform.position;
        // Any state other than Null, Jump or Roll clears isJump.
        if ((GameData.Instance.CurPlayerState != PlayerState.Null) && (GameData.Instance.CurPlayerState != PlayerState.Jump) && (GameData.Instance.CurPlayerState != PlayerState.Roll))
        {
            isJump = false;
        }
        if (isJump)
        {
            // While isJump is set, the camera height is capped at playerY, so it does not rise
            // above that value during a jump.
            targetPos.y = Mathf.Min(PlayerController.Instance.playerY, targetPos.y);
        }
        if ((GameData.Instance.CurPlayerState == PlayerState.Null)|| (GameData.Instance.CurPlayerState == PlayerState.Jump) || (GameData.Instance.CurPlayerState == PlayerState.Roll))
        {
            // The height eases by turnSpeed times the frame time, so with turnSpeed 5 and 0.02
            // seconds the camera closes 10% of the gap each frame.
            targetPos.y = Mathf.Lerp(transform.position.y, targetPos.y, PlayerTurnController.Instance.turnSpeed * Time.smoothDeltaTime);
        }
         
        if (PlayerController.Instance.isGoingPath)
        {
            // On a path, the height comes straight from the path point and overrides both steps
            // above.
            targetPos.y = PlayerController.Instance.GetCurPointY();
        }

        if (PlayerController.Instance.laneType == LaneType.Left)
        {
            targetOffset = -0.6f;
        }
        else if (PlayerController.Instance.laneType == LaneType.Right)
        {
            targetOffset = 0.6f;
        }
        else
        {
            targetOffset = 0;
        }
        // The extra turnTime factor makes the lane shift settle faster than the height does.
        offset = Mathf.Lerp(offset, targetOffset, PlayerTurnController.Instance.turnSpeed * turnTime * Time.smoothDeltaTime);
        // Cross(forward, up) points to the camera's left, which is -x when facing +z, so the right
        // lane's +0.6 moves the camera left.
        Vector3 dir = Vector3.Cross(transform.forward, transform.up).normalized;
        // gameEndOffset, from 0 up to 3, moves the camera back along its own forward direction.
        targetPos = targetPos + dir * offset - gameEndOffset * transform.forward;
        transform.position = targetPos;
        if (PlayerController.Instance.isGoingPath)
        {
            // On a path the camera turns toward goPathMoveDir at 0.8 times the normal rate.
            transform.forward = Vector3.Lerp(transform.forward, goPathMoveDir, PlayerTurnController.Instance.turnSpeed * Time.smoothDeltaTime * 0.8f);
        }else
        transform.forward = Vector3.Lerp(transform.forward, PlayerController.Instance.transform.forward, PlayerTurnController.Instance.turnSpeed * Time.smoothDeltaTime);
    }
    public void StartGame()
    {
        isStartGame = true;
    }
    /// <summary>
    /// The tween carries the id "GameEndMove", so RebornMove can kill it before it completes.
    /// </summary>
    public void GameEndMove()
    {
        DOTween.To(() =>
        {
            return gameEndOffset;
        }, x =>
        {
            gameEndOffset = x;
        }, 3, 0.7f).SetId("GameEndMove").OnComplete(EndComplete);
    }
    /// <summary>Back behind the player and following again.</summary>
    public void RebornMove()
    {
        DOTween.Kill("GameEndMove");
        gameEndOffset = 0;
        isRunning = true;
    }
    void EndComplete()
    {
        // Once this runs, UpdateCamera returns early until RebornMove sets isRunning again.
        isRunning = false;
    }
}
