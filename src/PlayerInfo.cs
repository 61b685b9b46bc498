/*
 * Drives the in-game player panel: the HP bar, the energy bar, the special-skill icon and the
 * fruit counters. OnEnable resets the panel and subscribes to GameData's HP and energy events. A
 * full energy bar arms the icon, and a click starts the skill through PlayerController. The
 * CountDown coroutine then drains the bar over superPowerTime and resets energy. Each fruit type
 * gets a display slot the first time it is shown, and an optional first-time guide pauses the game
 * and points a hand at the icon.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class PlayerInfo : MonoBehaviour {

	/// <summary>
	/// Reassigned on every OnEnable, so the most recently enabled panel is the one other code
	/// reaches.
	/// </summary>
	public static PlayerInfo Instance = null;

	public Transform hpFront;

	public tk2dSprite playerIcon;

	public tk2dSprite mustKillIcon;

	public ProgressBarNoMask hpProgress;

	public ProgressBarNoMask energyProgress;

	public ParticleSystem EnergyProgressPS;

	public ParticleSystem GetEnergyPS;

	public ParticleSystem mustKillPS;

	public Transform mustKillHandGuide;

	public FruitCount[] FruitCountArr;

	// 当使用力量时的能量倒计时时间
	float useTime;

	// 力量的持续时间
	float skillTime;

	bool isShowingSkill;	// 是否正在使用力量技能

	bool isCanMustKill;	// 是否可以使用必杀

	/// <summary>
	/// Maps each item type to its slot in FruitCountArr; slots are handed out in first-seen order
	/// and cleared on enable.
	/// </summary>
	Hashtable fruitTable = new Hashtable();		// 保护水果点心的使用种类（人物）

	// 新手必杀提示
	static bool hasShowMustKillGuide = false;

	/// <summary>
	/// Next free slot index for a type not yet in fruitTable.
	/// </summary>
	int fruitIndex;

	void OnEnable(){
		Instance = this;

		GameData.Instance.PlayerHPEvent += PlayerHPCountChange;
		GameData.Instance.PlayerEnergyEvent += PlayerEnergyChange;

		modelId = PlayerData.Instance.GetSelectedModel();
		playerIcon.SetSprite(ModelData.Instance.GetPlayerIcon(modelId));
		mustKillIcon.SetSprite (ModelData.Instance.GetSkillIcon (modelId));

		// Half alpha marks the skill as unavailable until energy fills.
		mustKillIcon.color = new Color (1, 1, 1, .5f);
		mustKillPS.gameObject.SetActive (false);
		isCanMustKill = false;

		fruitIndex = 0;
		fruitTable.Clear();
	}

	int modelId;

	void PlayerHPCountChange(float hpNum){
		// Normalises HP to a fraction, e.g. 30 of 120 gives 0.25.
		hpProgress.SetProgress (hpNum / GameData.Instance.MaxPlayerHP);
	}

	// 显示水果点心信息接口，Index 为固定的位置
	public void ShowFruitCount(PlayerData.ItemType itemType){
		// E.g. the first Apple takes slot 0 and a later Pear takes slot 1; further Apple calls
		// refresh slot 0.
		if (fruitTable.ContainsKey (itemType)) {
			FruitCountArr [(int)fruitTable [itemType]].SetFruitCount (itemType);
		} else {
			FruitCountArr[fruitIndex].SetFruitCount(itemType);
			fruitTable.Add (itemType, fruitIndex);
			fruitIndex++;
		}
	}

	public FruitStruct GetFruitStruct(int fIndex){
		FruitStruct fruitStruct = new FruitStruct ();
		fruitStruct.itemType = PlayerData.ItemType.Coin;
		fruitStruct.itemCount = 0;

		// Reverse lookup: scans item type values 10 through 14 for the one stored at fIndex. An
		// unused slot returns Coin with a count of 0.
		if (fruitTable.ContainsValue (fIndex)) {
			for (int i = 10; i <= 14; i++) {
				fruitStruct.itemType = (PlayerData.ItemType)i;
				if (fruitTable.ContainsKey (fruitStruct.itemType)) {
					if ((int)fruitTable [fruitStruct.itemType] == fIndex) {
						break;
					}
				}
			}
			switch (fruitStruct.itemType) {
			case PlayerData.ItemType.Apple:
				fruitStruct.itemCount = GameData.Instance.appleConut;
				break;
			case PlayerData.ItemType.Pear:
				fruitStruct.itemCount = GameData.Instance.pearConut;
				break;
			case PlayerData.ItemType.Banana:
				fruitStruct.itemCount = GameData.Instance.bananaConut;
				break;
			case PlayerData.ItemType.Grape:
				fruitStruct.itemCount = GameData.Instance.grapeConut;
				break;
			case PlayerData.ItemType.Radish:
				fruitStruct.itemCount = GameData.Instance.radishConut;
				break;
			}
		}
		return fruitStruct;
	}

	public int GetFruitCount(){
		return fruitTable.Count;
	}

	void PlayerEnergyChange(float energyPercent){
		// While the skill runs, the bar shows the countdown, so energy updates are ignored.
		if (isShowingSkill) {
			return;
		}

		energyProgress.SetProgress (energyPercent);
		if(energyPercent >= 1f){
			isCanMustKill = true;
			mustKillIcon.color = new Color (1, 1, 1, 1);
			mustKillPS.gameObject.SetActive (true);

			// 显示肩膀能量释放粒子
			EnergyProgressPS.gameObject.SetActive (true);
			EnergyProgressPS.Play ();

			// 新手必杀提示
			if (PlayerData.Instance.GetGameMode() == PlayerData.GameMode.XunBao.ToString() && PlayerData.Instance.GetCurrentChallengeLevel() <= 7 && PlayerData.Instance.GetCurrentChallengeLevel() > 1
				&& this.mustKillIcon.gameObject.activeInHierarchy && this.mustKillIcon.transform.parent.gameObject.activeSelf && !hasShowMustKillGuide) {
				// Started by name so that StopCoroutine with the same string can cancel it.
				StartCoroutine ("MustKillShowGuideIE");
			}
		}
	}

	public void StartCountDown(){
		isShowingSkill = true;
		skillTime = GameData.Instance.superPowerTime;
		// Both start equal, so the bar drains from 1 down to 0.
		useTime = skillTime;
		StartCoroutine ("CountDown");
	}

	IEnumerator CountDown(){
		mustKillIcon.color = new Color (1, 1, 1, .5f);
		mustKillPS.gameObject.SetActive (false);

		while(useTime > 0f)
		{
			// Paused frames do not count toward the skill time.
			while (GameData.Instance.IsPause)
			{
				yield return null;
			}
			useTime -= Time.deltaTime;
			// E.g. with skillTime 5, after 2 seconds the bar shows 0.6.
			energyProgress.SetProgress (useTime / skillTime);
			yield return null;
		}
		// 恢复能量
		GameData.Instance.CurEnergyNum = 0;
		// Clearing the flag lets energy updates drive the bar again.
		isShowingSkill = false;
		EnergyProgressPS.Stop ();
		EnergyProgressPS.gameObject.SetActive (false);
		isCanMustKill = false;
	}

#region Particle Effect 

	public void ShowEnergyParticle(){
		if (!GetEnergyPS.gameObject.activeSelf) {
			GetEnergyPS.gameObject.SetActive (true);
		}
		GetEnergyPS.Play ();
	}

#endregion

	// 初来乍到的使用必杀提示手势
	IEnumerator MustKillShowGuideIE()
	{
		float time = 10f;
		// Waits at least 10 unpaused seconds, then keeps waiting until the skill can start and the
		// player state is Normal.
		while (time > 0f || !PlayerController.Instance.IsCanStartMustKill() || GameData.Instance.CurPlayerState != PlayerState.Normal)
		{
			while (GameData.Instance.IsPause)
			{
				yield return null;
			}
			time -= Time.deltaTime;
			yield return null;
		}
		if (this.mustKillIcon.gameObject.activeInHierarchy && this.mustKillIcon.transform.parent.gameObject.activeSelf) {
			hasShowMustKillGuide = true;
			// Pauses the game and switches the event layer to Guide while the hand animation
			// points at the icon.
			GameData.Instance.IsPause = true;
			EventLayerController.Instance.SetEventLayer (EventLayer.Guide);
			this.mustKillHandGuide.gameObject.SetActive (true);
			this.mustKillHandGuide.GetChild (0).localPosition = new Vector3 (102, -542, 0);
			// Loops back and forth without end until MustKillGuideOnClick kills the tween.
			this.mustKillHandGuide.GetChild (0).DOLocalMove (new Vector3 (120, -566f), 0.4f).SetLoops (-1, LoopType.Yoyo);
		}
	}

	public void UseMustKillOnClick(){
		// Any click cancels a guide that is still waiting.
		StopCoroutine ("MustKillShowGuideIE");

		if (!isCanMustKill) {
			return;
		}
		if (!PlayerController.Instance.IsCanStartMustKill ()) {
			return;
		}
		AudioManger.Instance.PlaySound (AudioManger.SoundName.ButtonClick);
		// Energy is zeroed when the skill starts, and CountDown zeroes it again when the skill
		// ends.
		GameData.Instance.CurEnergyNum = 0;
		PlayerController.Instance.StartMustKill ();
		Instance.StartCountDown ();
	}

	/// <summary>
	/// Undoes the guide's pause and event layer before firing the skill as a normal click would.
	/// </summary>
	void MustKillGuideOnClick(){
		StopCoroutine ("MustKillShowGuideIE");
		this.mustKillHandGuide.GetChild (0).DOKill ();
		this.mustKillHandGuide.gameObject.SetActive (false);
		GameData.Instance.IsPause = false;
		EventLayerController.Instance.SetEventLayer (EventLayer.UI);
		// 点击必杀按钮
		UseMustKillOnClick ();
	}
}
