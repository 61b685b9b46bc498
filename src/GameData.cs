using System;
using UnityEngine;

/// <summary>
/// One run's state: speeds, power-up times, HP and energy, the collected coins, score and fruit,
/// and the counters. IsPause, CurPlayerState, HP and energy raise the events that scripts
/// subscribe to.
/// </summary>
public class GameData : MonoSingletonBase<GameData>
{
    public event Action<bool, bool> GameStateChangeEvent;
    public event Action<PlayerState> PlayerStateChangeEvent;
    public event Action<float> PlayerHPEvent;
    public event Action<float> PlayerEnergyEvent;

    public bool isStartRun;
    public bool isWin;
    public bool isJump;
    public bool isMustKill;
    public bool isSpaceGame;
    public bool isTiaoZhanModel;
    public bool IsWuJingMode;

    public float runSpeed = 20;
    public float maxRunSpeed = 40;
    public float magnetTime = 10;
    public float speedUpTime = 5;
    public float superPowerTime = 8;
    public float protectShieldTime = 10;
    public float coinDoubleRate;
    public float scoreDoubleRate;
    public int CoinMultiple = 1;
    public int ScoreMultiple = 1;

    public int selectedModelType = 1;
    public int selectedPetType = 1;
    public MissionCheckManager.CheckType curMissionType = MissionCheckManager.CheckType.None;

    int collectCoin;
    int scoreCount;
    public int KillBossCount, KillHaMaCount;
    public int appleConut, bananaConut, grapeConut, pearConut, radishConut;
    public int JumpObstacleCount, RollObstacleCount, BusObstacleCount, TuoBusObstacleCount, JumpCarCount;
    public int DodgeRollStoneCount, DodgePortraitstoneCount;
    public int bossAttackCount, hitBossAttackCount, bossObsCount;

    public float MaxPlayerHP = 100;
    public float MaxEnergy = 100;

    bool isPause;
    PlayerState curPlayerState = PlayerState.Null;
    float curPlayerHP = 100;
    float curEnergyNum;

    public override void Init()
    {
    }

    /// <summary>The run's coins; the running total is reported to the level's mission.</summary>
    public int CollectCoin
    {
        get { return collectCoin; }
        set
        {
            collectCoin = value;
            MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.GetCoin, collectCoin);
        }
    }

    /// <summary>The run's score; the running total is reported to the level's mission.</summary>
    public int ScoreCount
    {
        get { return scoreCount; }
        set
        {
            scoreCount = value;
            MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.GetScore, scoreCount);
        }
    }

    /// <summary>Raises GameStateChangeEvent(isPause, isGameEnd) when it changes.</summary>
    public bool IsPause
    {
        get { return isPause; }
        set
        {
            if (isPause == value) return;
            isPause = value;
            if (GameStateChangeEvent != null) GameStateChangeEvent(isPause, IsDead || isWin);
        }
    }

    public PlayerState CurPlayerState
    {
        get { return curPlayerState; }
        set
        {
            if (curPlayerState == value) return;
            curPlayerState = value;
            if (PlayerStateChangeEvent != null) PlayerStateChangeEvent(curPlayerState);
        }
    }

    /// <summary>Kept between 0 and MaxPlayerHP; PlayerHPEvent gets the new HP.</summary>
    public float CurPlayerHP
    {
        get { return curPlayerHP; }
        set
        {
            curPlayerHP = Mathf.Clamp(value, 0, MaxPlayerHP);
            if (PlayerHPEvent != null) PlayerHPEvent(curPlayerHP);
        }
    }

    public bool IsDead
    {
        get { return curPlayerHP <= 0; }
    }

    public void AddPlayerHP(float hp)
    {
        CurPlayerHP += hp;
    }

    /// <summary>Kept between 0 and MaxEnergy; PlayerEnergyEvent gets the fraction of the full bar.</summary>
    public float CurEnergyNum
    {
        get { return curEnergyNum; }
        set
        {
            curEnergyNum = Mathf.Clamp(value, 0, MaxEnergy);
            if (PlayerEnergyEvent != null) PlayerEnergyEvent(curEnergyNum / MaxEnergy);
        }
    }
}
