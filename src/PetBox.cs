/*
 * Builds a pet-browsing panel. On Init it spawns one model per pet id from the "ModelPool" pool
 * under modelListContainer, hides them all, and keeps arrays of transforms and animators indexed
 * like allPetState. iCurPetId is the shared cursor: the arrow buttons and swipes move it with
 * wraparound, then SetInfo refreshes texts, buttons and the one visible model. Upgrades come
 * either from UpgradeOnClick, which pays the cost and advances the stored id, or from PlayerData's
 * pet-change event, and both end in SetInfo. The shown model loops between a Show animation and an
 * idle pause of random length, driven by Invoke.
 */
using DG.Tweening;
using UnityEngine;
using PathologicalGames;

// 宠物盒子
public class PetBox : UIBoxBase
{
	public static PetBox Instance;

	public Transform modelListContainer;
	public PagePoint pagePoint;
	public EasyFontTextMesh titleText;
	public EasyFontTextMesh petDesc;
	public EasyFontTextMesh skill1Text;
	public EasyFontTextMesh upgradeBtnText;
	public EasyFontTextMesh upgradeCost;
	public EasyFontTextMesh stateText;
	public EasyFontTextMesh petUpgradeTips;
	public tk2dSprite costTypeSprite;
	public GameObject upgradeBtnGO;
	public GameObject OnekeyFullPetBtnGO;
	public GameObject maxLevelBtnGO;
	public GameObject petGiftBtnGO;

	public ParticleSystem LevelupPS;

	/// <summary>
	/// Index of the pet written back to PlayerData as the selection; it moves only onto pets whose
	/// level is above zero.
	/// </summary>
	private int lockSelectIndex; //钥匙的宠物id
	public int iCurPetId;//当前显示的宠物id

	/// <summary>
	/// Pet ids in display order; entries are replaced on upgrade, so they hold current ids rather
	/// than fixed keys.
	/// </summary>
	private int[] allPetState;			//获取所有宠物状态
	private int petCount;				//宠物数量
	private int showPetId;
	private Transform[] petModelTranArr;//宠物模型数组
	private PetAnimatorManager[] petModelAnimArr;//宠物动画数组
	private float randomDeltaTime = 10f;

	private Vector3 downPos;
	private Vector3 upPos;

	public override void Init ()
	{
		base.Init ();
		Instance = this;
		// Subscribed before InitData so that upgrades reported by PlayerData keep allPetState in
		// step.
		PlayerData.Instance.UpdatePetChangeEvent += UpgradeEvent;
		InitData();
	}

	private void InitData()
	{
		int iHasPetCount = 0;

		// Treats model type N of the saved pet as list position N-1, so the panel opens on that
		// pet.
		lockSelectIndex = IDTool.GetModelType(PlayerData.Instance.GetSelectedPet()) - 1;
		iCurPetId =   lockSelectIndex;

		allPetState = PetData.Instance.GetAllPetIds();
		petCount = allPetState.Length;
		petModelTranArr = new Transform[petCount];
		petModelAnimArr = new PetAnimatorManager[petCount];
		SpawnPool sp = PoolManager.Pools["ModelPool"];
		for(int i = 0; i < petCount; i++)
		{
			Transform tempTrans = sp.Spawn(PetData.Instance.GetPrefableName(allPetState[i]));
			tempTrans.parent = modelListContainer;
			tempTrans.localScale = Vector3.one;
			tempTrans.localPosition = Vector3.zero;
			tempTrans.localEulerAngles = Vector3.zero;
			
			// Per-type placement tweaks; a type outside 1 to 5 keeps the unit scale, zero position
			// and zero rotation set above.
			switch(IDTool.GetModelType(allPetState[i]))
			{
				case 1:
					tempTrans.localPosition = new Vector3(0, 0.25f, 0);
					tempTrans.localEulerAngles = new Vector3(0, 20, 0);
					break;
				case 2:
					tempTrans.localScale = Vector3.one * 0.5f;
					tempTrans.localEulerAngles = new Vector3(0, -20, 0);
					break;
				case 3:
					tempTrans.localScale = Vector3.one * 0.9f;
					tempTrans.localEulerAngles = Vector3.zero;
					break;
				case 4:
					tempTrans.localScale = Vector3.one * 0.4f;
					tempTrans.localEulerAngles = new Vector3(0, 320, 0);
					break;
				case 5:
					tempTrans.localScale = Vector3.one * 1.3f;
					tempTrans.localPosition = Vector3.zero;
					tempTrans.localEulerAngles = new Vector3(0, -25, 0);
					break;
			}
			
			// SetGameObjecLayer only walks children, so the root is set here first; the whole
			// model ends up on layer 9.
			tempTrans.gameObject.layer = 9;
			SetGameObjecLayer(tempTrans, 9);
			// Models start hidden; SetInfo activates only the selected one.
			tempTrans.gameObject.SetActive(false);
			petModelAnimArr[i] = tempTrans.GetComponent<PetAnimatorManager>();
			petModelAnimArr[i].Init();
			petModelAnimArr[i].Idle();
			petModelTranArr[i] = tempTrans;

			if(IDTool.GetModelLevel(allPetState[i]) > 0)
			{
				iHasPetCount++;
			}
		}
		SetInfo(iCurPetId);
		pagePoint.Init(petCount, iCurPetId, true);

		// The gift button is hidden only when exactly five pets already have a level above zero.
		if(iHasPetCount == 5)
		{
			petGiftBtnGO.SetActive(false);
		}
	}

	/// <summary>
	/// Returns the current id of the pet under the cursor, which changes after each upgrade.
	/// </summary>
	public int GetCurModelId()
	{
		return allPetState[iCurPetId];
	}

	/// <summary>
	/// Re-initialises the selected pet's animator and puts every model back to Idle before a new
	/// cycle starts.
	/// </summary>
	private void ResetAllPetAnim()
	{
		petModelAnimArr[iCurPetId].Init();
		for(int i = 0; i < petCount; i++)
		{
			petModelAnimArr[i].Idle();
		}
	}

	/// <summary>
	/// Plays the Show animation and clears any pending timers so only one cycle runs; PlayAnim then
	/// schedules the next Show.
	/// </summary>
	private void PlayModelAnim()
	{
		petModelAnimArr[iCurPetId].Show();
		CancelInvoke("PlayModelAnim");
		CancelInvoke("PlayAnim");
		PlayAnim();
	}

	private void PlayAnim()
	{
		// Float Random.Range can return either bound, so the next Show comes 5 to 10 seconds
		// later, for example 7.3.
		randomDeltaTime = Random.Range(5f, 10f);
		petModelAnimArr[iCurPetId].Idle();
		CancelInvoke("PlayAnim");
		CancelInvoke("PlayModelAnim");
		Invoke("PlayModelAnim", randomDeltaTime);
	}

	//设置子对象的layer
	private void SetGameObjecLayer(Transform trans, int layer)
	{
		foreach(Transform child in trans)
		{
			child.gameObject.layer = layer;
			SetGameObjecLayer(child, layer);
		}
	}

	/// <summary>
	/// Refreshes every label and button for allPetState[index] and leaves only that model active;
	/// SetButtonData reads iCurPetId, so callers pass the cursor itself.
	/// </summary>
	public void SetInfo(int index)
	{
		int id = allPetState[index];
		int level = IDTool.GetModelLevel(id);
		if(level == 0)
		{
			titleText.text = PetData.Instance.GetName(id);
		}
		else
		{
			// A level-2 pet shows as its name, two spaces, then 等级2.
			titleText.text = PetData.Instance.GetName(id) + "  等级" + level;
		}

		petDesc.text = PetData.Instance.GetDes(id);
		float percent = PetData.Instance.GetSkill1Percent(id) * 100f;
		// Every capital S in the description becomes the percent rounded to a whole number; for
		// example, 0.15 gives 15.
		skill1Text.text = PetData.Instance.GetSkill1Desc(id).Replace("S", percent.ToString("0"));

		SetButtonData();
		ModelInfo.Instance.SetPetCount(id);
		
		for(int i = 0; i < petModelTranArr.Length; i++)
		{
			petModelTranArr[i].gameObject.SetActive(false);
		}
		petModelTranArr[index].gameObject.SetActive(true);
		ResetAllPetAnim();
		PlayModelAnim();
	}

	private void SetButtonData()
	{
		// Chooses one of four layouts: summon button only, the max-level badge, upgrade plus
		// one-key-full with upgrade shifted left, or upgrade alone centred on GuangDian pay
		// versions.
		int petId = allPetState[iCurPetId];
		int modelLevel = IDTool.GetModelLevel(petId);
		int maxLevel = PetData.Instance.GetMaxLevel(petId);

		if(modelLevel == 0) //第一次唤醒
		{
			upgradeBtnGO.SetActive(true);
			upgradeBtnGO.transform.localPosition = new Vector3(0f,-350f, 0f);
			OnekeyFullPetBtnGO.SetActive(false);
			maxLevelBtnGO.SetActive(false);
		}
		else if(modelLevel == maxLevel) //最高级
		{
			upgradeBtnGO.SetActive(false);
			OnekeyFullPetBtnGO.SetActive(false);
			maxLevelBtnGO.SetActive(true);
		}
		else if(PlatformSetting.Instance.PayVersionType != PayVersionItemType.GuangDian)
		{
			upgradeBtnGO.SetActive(true);
			upgradeBtnGO.transform.localPosition = new Vector3(-115f,-350f,0);
			OnekeyFullPetBtnGO.SetActive(true);
			maxLevelBtnGO.SetActive(false);
		}
		else
		{
			upgradeBtnGO.SetActive(true);
			upgradeBtnGO.transform.localPosition = new Vector3(0f,-350f,0);
			OnekeyFullPetBtnGO.SetActive(false);
			maxLevelBtnGO.SetActive(false);
		}

		string costTypeName = PetData.Instance.GetCostType(petId);
		int cost = PetData.Instance.GetCostCount(petId);
		
		// The icon name is built from the cost type; for example, Coin becomes coin_icon.
		costTypeSprite.SetSprite(costTypeName.ToLower() + "_icon");
		upgradeCost.text = cost.ToString();

		if(modelLevel == 0)
		{
			upgradeBtnText.text = "召 唤";
			petUpgradeTips.gameObject.SetActive(false);
		}
		else
		{
			upgradeBtnText.text = "强 化";
			// Only an owned pet becomes the saved selection; viewing an unowned one keeps the
			// earlier choice.
			lockSelectIndex = iCurPetId;
		}

		SetPetUpgradeCount();
		// Saved on every refresh, including plain browsing.
		PlayerData.Instance.SetSelectedPet(allPetState[lockSelectIndex]);
	}

	public void SetPetUpgradeCount()
	{
		// The count is shown as a badge only when it is above zero.
		int iTipCount = ToolController.GetPetTipCounnt(allPetState[iCurPetId]);
		if(iTipCount > 0)
		{
			petUpgradeTips.gameObject.SetActive(true);
			petUpgradeTips.text = iTipCount.ToString();
		}
		else
		{
			petUpgradeTips.gameObject.SetActive(false);//升级碎片为0, 隐藏升级小红点
		}

	}

	//升级成功事件, 同类型的宠物也会随着升级
	private void UpgradeEvent(int id)
	{
		// Every entry sharing the new id's model type takes that id, then the current page is
		// redrawn.
		for(int i = 0; i < allPetState.Length; i ++)
		{
			if(IDTool.GetModelType(allPetState[i]) == IDTool.GetModelType(id))
			{
				allPetState[i] = id;
			}
		}
		SetInfo(iCurPetId);
	}

	//召唤或者升级的时候...柔光
	private void ShowLevelupPS()
	{
		// On lower quality the effect object stays inactive and is never played.
		if(!QualitySetting.IsHighQuality)
		{
			LevelupPS.gameObject.SetActive(false);
			return;
		}

		LevelupPS.gameObject.SetActive(true);
		LevelupPS.Play();
	}

	private void HideLevelupPS()
	{
		LevelupPS.Stop();
		LevelupPS.gameObject.SetActive(false);
	}

	public override void Show()
	{
		ActorCameraController.Instance.SetState(ActorCameraController.State.ShowPet);
		base.Show();	
		
		//宠物引导
		if(PlayerData.Instance.GetCurrentChallengeLevel() == 3 
			&& IDTool.GetModelLevel(allPetState[0]) <= 1
			&& PlayerData.Instance.GetUIGuideState(UIGuideType.PetDetailUpgradeGuide))
		{
			// Reached only at challenge level 3, while the first pet's level is at most 1 and
			// PlayerData reports the guide state as true.
			ActorCameraController.Instance.SetCameraDepth(5);
			GameGuideBox.Instance.Show(UIGuideType.PetDetailUpgradeGuide);
		}
		
		showPetId = IDTool.GetShowModelId(allPetState[iCurPetId]);
		// The show sound plays only beyond challenge level 4.
		if(PlayerData.Instance.GetCurrentChallengeLevel() > 4)
		{
			AudioManger.Instance.PlaySoundByName(PetData.Instance.GetShowSoundName(showPetId) + "Show");
		}
		AutoGiftChecker.iEnterPetBoxTimes ++;
		CharacterSelectBox.Instance.isChangeFromPetBox = true;
		// The model is hidden here and reactivated 0.8 seconds later by DelayShowAnim, which also
		// restarts the animation cycle.
		petModelTranArr[iCurPetId].gameObject.SetActive(false);
		Invoke("DelayShowAnim", 0.8f);
	}
	
	private void DelayShowAnim()
	{
		petModelTranArr[iCurPetId].gameObject.SetActive(true);
		ResetAllPetAnim();
		PlayModelAnim();
	}

	public override void Hide()
	{
		base.Hide();
		UIManager.Instance.Hide(UIBoxType.PetBox);
		// Stops the show sound of the pet under the cursor, the one started in Show or by paging.
		showPetId = IDTool.GetShowModelId(allPetState[iCurPetId]);
		AudioManger.Instance.StopSoundByName(PetData.Instance.GetShowSoundName(showPetId) + "Show");
	}

	public override void Back()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		Hide();
		UIManager.Instance.Show(UIBoxType.CharacterSelectBox);
	}

	//强化
	public void UpgradeOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		int petId = allPetState[iCurPetId];

		string costTypeName = PetData.Instance.GetCostType(petId);
		int cost = PetData.Instance.GetCostCount(petId);
		// A cost type other than Coin or Jewel deducts nothing, and the upgrade still proceeds.
		if(costTypeName.CompareTo("Coin") == 0)
		{
			//金币不足
			if(cost > PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin))
			{
				// On shortage nothing is spent or changed; the gift box receives this method back
				// as its callback.
				GiftBox.Instance.Show(PayType.CoinGift, UpgradeOnClick);
				return;
			}
			else
			{
				PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Coin, cost);
			}
		}
		else if(costTypeName.CompareTo("Jewel") == 0)
		{
			//钻石不足
			if(cost > PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel))
			{
				GiftBox.Instance.Show(PayType.JewelGift, UpgradeOnClick);
				return;
			}
			else
			{
				PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Jewel, cost);
			}
		}

		ShowLevelupPS();
		// The new id is the old id plus one; it is stored locally and sent to PlayerData before
		// the redraw.
		petId ++;
		allPetState[iCurPetId] = petId;
		PlayerData.Instance.UpdatePetState(petId);

		DailyMissionCheckManager.Instance.Check(DailyMissionType.UpgradePet, 1);
		DailyMissionControllor.Instance.SetData();

		int iHasPetCount = PetData.Instance.HasPetCount();

		// The gift button hides once PetData reports as many owned pets as are listed here.
		if(iHasPetCount == petCount)
		{
			petGiftBtnGO.SetActive(false);
		}
		SetInfo(iCurPetId);
		
		// Levels 3 and 5 play LevelUp5; any other level plays LevelUp.
		if(IDTool.GetModelLevel(petId) == 3)
		{
			AudioManger.Instance.PlaySound(AudioManger.SoundName.LevelUp5);
		}
		else if(IDTool.GetModelLevel(petId) == 5)
		{
			AudioManger.Instance.PlaySound(AudioManger.SoundName.LevelUp5);
		}
		else
		{
			AudioManger.Instance.PlaySound(AudioManger.SoundName.LevelUp);
		}
		// Level 1 after the increment means this click was the summon, so a wake-up event is sent
		// instead of an upgrade event.
		if(IDTool.GetModelLevel(petId) == 1)
		{
			CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Pet_WakeUp, new string[]{"宠物召唤", PetData.Instance.GetName(petId)} );
		}
		else
		{
			CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Pet_Upgrade, new string[]{PetData.Instance.GetName(petId), petId.ToString()} );
		}
	}

	//一键满级按钮
	public void OneKeyFullPetOnclick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		OneKeyToFullPetControllor.Instance.InitData(allPetState[iCurPetId]);
		UIManager.Instance.Show(UIBoxType.OneKeyFullPetLevelBox);
		CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_OneKeyFullPet, GiftEventType.Activate);
	}
	
	private void ShowPetGiftBox()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		UIManager.Instance.Show(UIBoxType.PetGiftBox);
		CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_Pet, GiftEventType.Activate);
	}

	private void CloseBtOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		this.Hide();
	}


	//向左按钮
	public void LeftOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

		// The old pet's show sound stops before the cursor moves and the new pet's starts after;
		// index 0 wraps to the last pet.
		showPetId = IDTool.GetShowModelId(allPetState[iCurPetId]);
		AudioManger.Instance.StopSoundByName(PetData.Instance.GetShowSoundName(showPetId) + "Show");
		iCurPetId --;
		if(iCurPetId < 0)
		{
			iCurPetId = allPetState.Length - 1;
		}
		showPetId = IDTool.GetShowModelId(allPetState[iCurPetId]);
		AudioManger.Instance.PlaySoundByName(PetData.Instance.GetShowSoundName(showPetId) + "Show");
		
		SetInfo(iCurPetId);
		pagePoint.PrePage();
	}

	//向右按钮
	public void RightOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

		// Works as LeftOnClick does, but the last index wraps to 0.
		showPetId = IDTool.GetShowModelId(allPetState[iCurPetId]);
		AudioManger.Instance.StopSoundByName(PetData.Instance.GetShowSoundName(showPetId) + "Show");
		
		iCurPetId ++;
		if(iCurPetId >= allPetState.Length)
		{
			iCurPetId = 0;
		}
		showPetId = IDTool.GetShowModelId(allPetState[iCurPetId]);
		AudioManger.Instance.PlaySoundByName(PetData.Instance.GetShowSoundName(showPetId) + "Show");

		SetInfo(iCurPetId);
		pagePoint.NextPage();
	}

	//滑动
	private void SlideOnDown()
	{
		downPos = Input.mousePosition;
	}

	private void SlideOnUp()
	{
		upPos = Input.mousePosition;

		// A drag of more than 30 pixels to the right pages back, and more than 30 to the left
		// pages forward; for example, down at x 100 and up at x 150 gives 50 and calls
		// LeftOnClick. Exactly 30 does nothing.
		if(upPos.x - downPos.x > 30)
		{
			LeftOnClick();
		}
		if(upPos.x - downPos.x < -30)
		{
			RightOnClick();
		}
	}
}
