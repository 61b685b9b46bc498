/*
 * Drives a bend effect by writing the shader properties _TurnOnCurve and _UVOffset into every
 * non-null material in materialList. ChangeCurve maps a road type to a straight or a curved
 * target, and both targets tween curveOffset under the shared tween id "ChangeCurve". While
 * isRealTimeControl is set, LateUpdate copies the tweened value into the materials every frame
 * unless the game is paused. Each change also subscribes to the game state event, so the tween
 * pauses and resumes with the game. OnDisable writes a flat, switched-off state into the
 * materials.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Null comes first, so it is the default value of any field of this type, such as the fog
/// controller's current environment.
/// </summary>
public enum EnvironmentType
{
    Null,
    JiaoWai,
    RongYan,
    SenLin,
    ShanDong
}
public class GameMaterialsController : MonoBehaviour
{
    public bool isRresh;
    public static GameMaterialsController Instance;
    [Space(20)]
    public bool isRealTimeControl;
    public bool turnOnCurve = false;
    public List<string> pathList = new List<string>();
    public List<Material> materialList = new List<Material>();
    public Vector4 curveOffset = Vector4.zero;
    public float curveDis = 1000;

    /// <summary>
    /// Starts as SpaceRoad, so a first ChangeCurve(SpaceRoad) is ignored as a repeat.
    /// </summary>
    [SerializeField]
    RoadType curRoadType = RoadType.SpaceRoad;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    private void LateUpdate()
    {
        // Material writes happen only while a tween is running, which keeps the cost off frames
        // where nothing changes.
        if (isRealTimeControl && !GameData.Instance.IsPause)
        {
            ChangeMatrials();
        }
    }
    private void OnDisable()
    {
        // The materials would otherwise keep the last bend written to them after this component
        // stops updating.
        turnOnCurve = false;
        curveOffset = Vector4.zero;
        ChangeMatrials();
    }

    void ChangeMatrials()
    {
        for (int i = 0; i < materialList.Count; i++)
        {
            // Null entries in the list are skipped rather than failing the loop.
            if (materialList[i] == null)
            {
                continue;
            }
            // The shader receives the flag as a float, with 1 for on and 0 for off.
            materialList[i].SetFloat("_TurnOnCurve", turnOnCurve ? 1 : 0);
            materialList[i].SetVector("_UVOffset",curveOffset);
        }
    }
    public void ChangeCurve(RoadType roadtype)
    {
        // During a boss attack the request is dropped without updating curRoadType, so a later
        // call with the same type still takes effect.
        if (BossManager.Instance.IsAttackingBoss)
        {
            return;
        }
        // CompareTo returning 0 means the game mode string equals the TiaoZhan mode name, and in
        // that mode the bend never changes.
        if (PlayerData.Instance.GetGameMode().CompareTo(PlayerData.GameMode.TiaoZhan.ToString()) == 0)
        {
            return;
        }
        if (roadtype == curRoadType)
        {
            return;
        }
        curRoadType = roadtype;
        // Single lane, single turn, climb, cliff and space roads go straight, while left-right
        // turn, straight, sky and bridge roads bend.
        switch (curRoadType)
        {
            case RoadType.SingleLaneRoad:
                ChangeToStright();
                break;
            case RoadType.SingleTurnRoad:
                ChangeToStright();
                break;
            case RoadType.LeftRightTurnRoad:
                ChangeToCurve();
                break;
            case RoadType.ClimbUpRoad:
                ChangeToStright();
                break;
            case RoadType.Cliff:
                ChangeToStright();
                break;
            case RoadType.SpaceRoad:
                ChangeToStright();
                break;
            case RoadType.StraightRoad:
                ChangeToCurve();
                break;
            case RoadType.SkyRoad:
                ChangeToCurve();
                break;
            case RoadType.BridgeRoad:
                ChangeToCurve();
                break;
            default:
                break;
        }
    }
    public void ChangeToStright()
    {
        // A bend still easing is stopped first, so one tween drives the offset.
        DOTween.Kill("ChangeCurve");
        isRealTimeControl = true;
        turnOnCurve = true;
        // Eases back to zero over 3 seconds, and on completion switches the curve off and writes
        // once more, because LateUpdate stops writing once the flag clears.
        DOTween.To(() => curveOffset, x => curveOffset = x, Vector4.zero, 3).OnComplete(() =>
        {

            isRealTimeControl = false;
            turnOnCurve = false;
            ChangeMatrials();
        }).SetId("ChangeCurve");
        // Removing before adding keeps exactly one subscription, however many times this method
        // runs.
        GameData.Instance.GameStateChangeEvent -= GameStateChange;
        GameData.Instance.GameStateChangeEvent += GameStateChange;
    }
    public void ChangeToCurve()
    {
        DOTween.Kill("ChangeCurve");
        isRealTimeControl = true;
        turnOnCurve = true;
        // Eases to (-1, -0.5, 0, 0) over 10 seconds, and on completion the curve stays on with the
        // last value LateUpdate wrote.
        DOTween.To(() => curveOffset, x => curveOffset = x, new Vector4(-1f, -0.5f, 0, 0), 10).OnComplete(() =>
        {
            isRealTimeControl = false;
        }).SetId("ChangeCurve");
        GameData.Instance.GameStateChangeEvent -= GameStateChange;
        GameData.Instance.GameStateChangeEvent += GameStateChange;

    }

    /// <summary>
    /// Only the pause flag is used, and it pauses or resumes the shared tween by its id.
    /// </summary>
    void GameStateChange(bool ispause, bool isgameend)
    {
        if (ispause)
        {
            DOTween.Pause("ChangeCurve");
        }
        else
        {
            DOTween.Play("ChangeCurve");
        }
    }
}
