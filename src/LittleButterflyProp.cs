/*
 * Guide that flies ahead of the player over the coins in unSeeCoinList. It starts hidden, and when
 * the player comes within 80 units it shows itself and plays its start animation. At 30 units it
 * starts running, holding keepDistance ahead of the player on the lane of the current coin until
 * each coin falls behind it. Then it drifts up and away and deactivates. Instance points at the
 * active butterfly while it exists.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// 蝴蝶引领玩家收集 未见过的动物上的金币
/// </summary>
public class LittleButterflyProp : PropBase
{
    public State selfState;
    public List<UnSeeButterflyCoinProp> unSeeCoinList = new List<UnSeeButterflyCoinProp>();
    public GameObject[] renderList;
    private int listIndex = 0;
    private Vector3 targetExitPos;
    private Transform selfTrans;
    public LittleButterflyAnimControl animCon;
    private float keepDistance = 45f;
    private float hight = 1f;
    protected Vector3 moveDir = Vector3.forward;
    protected Vector3 laneOffset = Vector3.zero;
    public enum State
    {
        Invisable,
        Entering,//播放入场动画
        Running,
        Exiting
    }
    public static LittleButterflyProp Instance = null;
    public override void Init()
    {
        base.Init();
        Instance = this;
        unSeeCoinList.Clear();
        selfTrans = transform;
        listIndex = 0;
        selfState = State.Invisable;
        for (int i = 0; i < renderList.Length; i++)
        {
            // The renderers are hidden by moving them 1000 units up rather than by deactivating
            // them.
            renderList[i].transform.localPosition = new Vector3(0, 1000, 0);
        }
    }
    void Update()
    {
        if (GameData.Instance.IsPause)
            return;
        switch (selfState)
        {
            case State.Invisable:
                UpdateInvisable();
                break;
            case State.Entering:
                UpdateEnter();
                break;
            case State.Running:
                UpdateRunning();
                break;
            case State.Exiting:
                UpdateExit();
                break;

        }
    }
    void UpdateInvisable()
    {
        float dist = Vector3.Distance(selfTrans.position, PlayerController.Instance.transform.position);
        if (dist < 80)
        {
            selfState = State.Entering;
            animCon.StartAction();
            for (int i = 0; i < renderList.Length; i++)
            {
                renderList[i].transform.localPosition = Vector3.zero;
            }
            // The travel direction is captured once, when the butterfly appears.
            moveDir = PlayerController.Instance.GetPlayerDir();
            bool isLevelOpen = PlayerData.Instance.GetCurrentChallengeLevel() == PlayerData.Instance.GetSelectedLevel();
            // In XunBao mode, with dialogs left and the selected level being the current challenge
            // level, the game pauses while a middle dialog shows.
            if (PlayerData.Instance.GetGameMode() == PlayerData.GameMode.XunBao.ToString() && DialogBox.Instance.GameMiddleDialogCount != 0 && isLevelOpen)
            {
                GameData.Instance.IsPause = true;
                GameUIManager.Instance.Show(UIBoxType.DialogBox);
                DialogBox.Instance.ShowMiddlDialog(delegate (float alldialogshowTime)
                {
                    GameData.Instance.IsPause = false;
                });
            }
        }
    }

    void UpdateEnter()
    {
        float dist = Vector3.Distance(selfTrans.position, PlayerController.Instance.transform.position);
        if (dist < 30)
        {
            selfState = State.Running;
        }
    }
    void UpdateRunning()
    {
        // With an empty list the butterfly stays in Running and never exits.
        if (listIndex >= unSeeCoinList.Count)
            return;
        Vector3 heightOffset = Vector3.zero;
        heightOffset.y = hight;
        Vector3 laneLocalOffSet = Vector3.zero;
        // The coin's local x is added as a world x offset. A coin at x 2 gives a target 45 units
        // ahead of the player's center, 2 units to the side and 1 unit up.
        laneLocalOffSet.x = unSeeCoinList[listIndex].transform.localPosition.x;
        Vector3 laneTarget = PlayerTurnController.Instance.GetPlayerCenterPos() + moveDir * keepDistance;
        laneTarget += laneLocalOffSet;
        laneTarget += heightOffset;
        // The butterfly closes about 3 × deltaTime of the gap each frame.
        selfTrans.position = Vector3.Lerp(selfTrans.position, laneTarget, 3 * Time.deltaTime);

        Quaternion targetRotation = Quaternion.LookRotation((laneTarget - selfTrans.position).normalized);
        selfTrans.rotation = Quaternion.Lerp(selfTrans.rotation, targetRotation, 8 * Time.deltaTime);
        Vector3 dir = (unSeeCoinList[listIndex].transform.position - selfTrans.position).normalized;
        // A negative dot product means the current coin now lies behind the butterfly's facing, so
        // it moves on to the next one.
        if (Vector3.Dot(selfTrans.forward, dir) < 0)
        {
            listIndex++;
            if (listIndex > unSeeCoinList.Count - 1)
            {
                selfState = State.Exiting;
                // The exit point is 20 units along its up axis and 100 units ahead along moveDir.
                targetExitPos = selfTrans.position + selfTrans.up * 20 + moveDir * 100;
            }
        }
    }
    void UpdateExit()
    {
        // The slow lerp makes the exit drift, and the butterfly deactivates within 5 units of the
        // exit point.
        selfTrans.position = Vector3.Lerp(selfTrans.position, targetExitPos, Time.deltaTime * 0.5f);
        if (Vector3.Distance(selfTrans.position, targetExitPos) < 5)
        {
            gameObject.SetActive(false);
            Instance = null;
        }
    }
}
