/*
 * Holds the player profile in memory and keeps it in PlayerPrefs as one string under a single key.
 * The constructor parses that string and keeps the field defaults when nothing is saved; SaveData
 * writes the string back in the same part order, so the two must change together. Getters and
 * setters touch the fields directly, and nothing reaches PlayerPrefs until SaveData runs.
 * Character and pet updates go through Replace, which swaps or appends ids by model type; a pet
 * update also moves the selected pet and raises UpdatePetChangeEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The saved profile: balances, levels, the owned characters and pets, the selections, the guide
/// states and the gifts bought. Model and pet states are ids, type * 100 + level; a model state of
/// level 0 is a character not yet summoned. Kept through PlayerPrefs by SaveData, with the daily
/// missions' counts.
/// </summary>
public class PlayerData : SingletonBase<PlayerData>
{
    /// <summary>The fruits are 10 to 14, as PlayerInfo scans them.</summary>
    public enum ItemType { Coin, Jewel, Apple = 10, Banana, Grape, Pear, Radish }
    public enum GameMode { XunBao, WuJin, TiaoZhan }

    /// <summary>Raised with the new pet id when a pet is summoned or upgraded.</summary>
    public event Action<int> UpdatePetChangeEvent;

    const string SaveKey = "PlayerData";

    Dictionary<ItemType, int> itemNums = new Dictionary<ItemType, int>();
    Dictionary<DailyMissionType, int> dailyMissionCount = new Dictionary<DailyMissionType, int>();
    int[] modelState = { 101, 200, 300 };
    int[] petState = { 101 };
    int selectedModel = 101;
    int selectedPet = 101;
    int selectedLevel = 1;
    int currentChallengeLevel = 1;
    /// <summary>
    /// Kept as the mode's name, which is how it is saved and how GetGameMode returns it.
    /// </summary>
    string gameMode = GameMode.XunBao.ToString();
    HashSet<UIGuideType> finishedUIGuides = new HashSet<UIGuideType>();
    bool isUIGuideEnd;
    bool newPlayerGiftState;
    bool oneKeyToFullLevelGeted;
    bool oneKeyToFullPetGeted;
    bool monthCardGiftRewardsState;
    bool commonGiftIsBuy;
    int buyMonthCardDate;

    public PlayerData()
    {
        string saved = PlayerPrefs.GetString(SaveKey, "");
        if (saved.Length == 0)
        {
            return;
        }
        // Parts are split on ';' in this order. 0 holds the item counts; 1 and 2 hold the model
        // and pet ids joined by '|'. 3 holds five ints: selected model, pet, level, challenge
        // level and month-card date. 4 is the mode name, 5 has one '0'/'1' char per flag, 6 the
        // finished guide names and 7 the daily counts. A part missing below index 7 throws.
        string[] parts = saved.Split(';');
        itemNums = ReadCounts<ItemType>(parts[0]);
        modelState = ConvertTool.StringToAnyTypeArray<int>(parts[1], '|');
        petState = ConvertTool.StringToAnyTypeArray<int>(parts[2], '|');
        int[] values = ConvertTool.StringToAnyTypeArray<int>(parts[3], '|');
        selectedModel = values[0];
        selectedPet = values[1];
        selectedLevel = values[2];
        currentChallengeLevel = values[3];
        buyMonthCardDate = values[4];
        gameMode = parts[4];
        // Any char other than '1' reads as false, and a string shorter than six chars throws on
        // the missing flag.
        bool[] flags = parts[5].Select(c => c == '1').ToArray();
        isUIGuideEnd = flags[0];
        newPlayerGiftState = flags[1];
        oneKeyToFullLevelGeted = flags[2];
        oneKeyToFullPetGeted = flags[3];
        monthCardGiftRewardsState = flags[4];
        commonGiftIsBuy = flags[5];
        // An unknown guide name makes Enum.Parse throw, and an empty part gives an empty set.
        finishedUIGuides = new HashSet<UIGuideType>(parts[6].Split(',').Where(s => s.Length > 0)
            .Select(s => (UIGuideType)Enum.Parse(typeof(UIGuideType), s)));
        // A profile saved before the daily counts were kept has none.
        if (parts.Length > 7)
        {
            dailyMissionCount = ReadCounts<DailyMissionType>(parts[7]);
        }
    }

    /// <summary>Counts saved as "Name=count" pairs, comma-separated.</summary>
    static Dictionary<T, int> ReadCounts<T>(string saved) where T : struct
    {
        // For example, "Coin=120,Jewel=5" gives Coin 120 and Jewel 5. Empty entries are skipped,
        // so "" gives an empty map, and a repeated name makes ToDictionary throw.
        return saved.Split(',').Where(s => s.Length > 0).Select(s => s.Split('='))
            .ToDictionary(kv => (T)Enum.Parse(typeof(T), kv[0]), kv => int.Parse(kv[1]));
    }

    static string WriteCounts<T>(Dictionary<T, int> counts)
    {
        // An empty map writes "", which ReadCounts reads back as empty.
        return string.Join(",", counts.Select(kv => kv.Key + "=" + kv.Value));
    }

    public void SaveData()
    {
        // The order of these flags must match the flags[0] to flags[5] reads in the constructor.
        bool[] flags = { isUIGuideEnd, newPlayerGiftState, oneKeyToFullLevelGeted, oneKeyToFullPetGeted, monthCardGiftRewardsState, commonGiftIsBuy };
        PlayerPrefs.SetString(SaveKey, string.Join(";",
            WriteCounts(itemNums),
            string.Join("|", modelState),
            string.Join("|", petState),
            string.Join("|", selectedModel, selectedPet, selectedLevel, currentChallengeLevel, buyMonthCardDate),
            gameMode,
            new string(flags.Select(f => f ? '1' : '0').ToArray()),
            string.Join(",", finishedUIGuides),
            WriteCounts(dailyMissionCount)));
    }

    public void ClearPlayerDataChangeEvent()
    {
        // Drops every subscriber at once.
        UpdatePetChangeEvent = null;
    }

    public int GetItemNum(ItemType type)
    {
        int num;
        // A type never added reads as 0, so AddItemNum on it starts from 0.
        return itemNums.TryGetValue(type, out num) ? num : 0;
    }

    public void AddItemNum(ItemType type, int num)
    {
        itemNums[type] = GetItemNum(type) + num;
    }

    public void ReduceItemNum(ItemType type, int num)
    {
        // Stores the difference as it comes: 20 less 30 leaves -10.
        itemNums[type] = GetItemNum(type) - num;
    }

    public int GetSelectedLevel()
    {
        return selectedLevel;
    }

    public void SetSelectedLevel(int level)
    {
        selectedLevel = level;
    }

    public int GetCurrentChallengeLevel()
    {
        return currentChallengeLevel;
    }

    public void SetCurrentChallengeLevel(int level)
    {
        currentChallengeLevel = level;
    }

    /// <summary>Each daily mission's count.</summary>
    public Dictionary<DailyMissionType, int> GetDailyMissionCount()
    {
        // Returns the live dictionary, so changes made through it are what SaveData writes.
        return dailyMissionCount;
    }

    public string GetGameMode()
    {
        return gameMode;
    }

    public void SetGameMode(GameMode mode)
    {
        gameMode = mode.ToString();
    }

    public int[] GetModelState()
    {
        // Returns the array itself. Replace builds a new array, so a reference held from here
        // misses later updates.
        return modelState;
    }

    /// <summary>Replaces the state of the character of the id's type with the id.</summary>
    public void UpdateModelState(int modelId)
    {
        modelState = Replace(modelState, modelId);
    }

    public int GetSelectedModel()
    {
        return selectedModel;
    }

    public void SetSelectedModel(int modelId)
    {
        selectedModel = modelId;
    }

    public int[] GetPetState()
    {
        return petState;
    }

    /// <summary>Replaces the pet of the id's type, or adds it when that kind is not owned yet.</summary>
    public void UpdatePetState(int petId)
    {
        petState = Replace(petState, petId);
        // When the new pet shares the selected pet's type, the selection moves to the new id
        // instead of keeping the replaced one.
        if (IDTool.GetModelType(selectedPet) == IDTool.GetModelType(petId))
        {
            selectedPet = petId;
        }
        // Raised after the array and the selection change, so handlers read the new state.
        if (UpdatePetChangeEvent != null)
        {
            UpdatePetChangeEvent(petId);
        }
    }

    static int[] Replace(int[] states, int id)
    {
        int type = IDTool.GetModelType(id);
        // An id whose type is absent is appended, so the order follows first gain. Otherwise every
        // entry of that type becomes the id: if 202 shares 200's type, {101, 200, 300} turns into
        // {101, 202, 300}.
        if (!states.Any(s => IDTool.GetModelType(s) == type))
        {
            return states.Concat(new[] { id }).ToArray();
        }
        return states.Select(s => IDTool.GetModelType(s) == type ? id : s).ToArray();
    }

    public int GetSelectedPet()
    {
        return selectedPet;
    }

    public void SetSelectedPet(int petId)
    {
        selectedPet = petId;
    }

    /// <summary>True while the guide has not been taken yet.</summary>
    public bool GetUIGuideState(UIGuideType guideType)
    {
        // Once isUIGuideEnd is set, every guide reads false, whatever finishedUIGuides holds.
        return !isUIGuideEnd && !finishedUIGuides.Contains(guideType);
    }

    public void SetUIGuideToFalse(UIGuideType guideType)
    {
        // Adding a guide twice changes nothing, since the set holds it once.
        finishedUIGuides.Add(guideType);
    }

    public void SetIsUIGuideEndToTrue()
    {
        isUIGuideEnd = true;
    }

    public bool GetNewPlayerGiftState()
    {
        return newPlayerGiftState;
    }

    public void SetNewPlayerGiftState(bool state)
    {
        newPlayerGiftState = state;
    }

    public void SetOneKeyToFullLevelGetedState(bool state)
    {
        oneKeyToFullLevelGeted = state;
    }

    public void SetOneKeyToFullPetGetedState(bool state)
    {
        oneKeyToFullPetGeted = state;
    }

    public void SetMonthCardGiftRewardsState(bool state)
    {
        monthCardGiftRewardsState = state;
    }

    public void SetBuyMonthCardDate(int month)
    {
        buyMonthCardDate = month;
    }

    public bool GetCommonGiftIsBuy()
    {
        return commonGiftIsBuy;
    }
}
