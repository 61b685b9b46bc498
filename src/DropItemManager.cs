/*
 * Picks, spawns and animates everything the level drops: random fruit and props, coin and score
 * pop-ups, the coin burst when a boss is hit, banner labels and fade effects, all from the pool
 * named "ItemPool". Init must run before any drop, because it fetches that pool and both cameras
 * and loads the fruit table, from a random endless-mode row or from the selected level. Fruit and
 * prop picks roll 1 to 100 against cumulative rates, and the shared dropIndex holds the latest
 * pick. Drops seen on screen are placed by mapping a world point through the main camera into the
 * UI camera's space.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using DG.Tweening;
using System.Collections.Generic;
using System;

public class DropItemManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so other scripts can reach the last-awakened manager without holding a
	/// reference.
	/// </summary>
	public static DropItemManager Instance;

	private SpawnPool itemPool;
	private Camera mainCamera;
	private Camera uiCamera;
	private float radius;
	private float angle;

	/// <summary>
	/// Shared by DropFruit and DropProp; it only holds the most recent pick.
	/// </summary>
	private int dropIndex = 0;
	
	/// <summary>
	/// Fruit ids and their rates are parallel arrays split on '|', and a rate at position i belongs
	/// to the id at position i.
	/// </summary>
	private int[] dropFruitIdArr;
	private float[] dropFruitRateArr;
	/// <summary>
	/// Refilled on every DropProp call from the strings the caller passes in, so only the latest
	/// prop table is kept.
	/// </summary>
	private int[] dropPropIdArr;
	private float[] dropPropRateArr;
	
	private int showCoinCount = 0;			//要显示的铜钱的数量
	private int showScoreCount = 0;			//要显示的分数数量
	private int showCoinCountLimit = 10;		//一次最多显示的铜钱数量
	private int showScoreCountLimit = 25;		//一次最多显示的分数数量

	void Awake()
	{
		Instance = this;
	}

	public void Init()
	{
		itemPool = PoolManager.Pools["ItemPool"];
		uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
		mainCamera = CameraFollow.Instance.transform.GetComponent<Camera>();

		if(GameData.Instance.IsWuJingMode)
		{
			// Integer Random.Range excludes its upper bound, so the +1 lets the last row be
			// chosen; rows run from 1 to GetDataRow inclusive.
			int rowNum = UnityEngine.Random.Range(1, WuJinDropData.Instance.GetDataRow() + 1);
			string dropFruitIdStr = WuJinDropData.Instance.GetDropFruitArr(rowNum);
			string dropFruitRateStr = WuJinDropData.Instance.GetDropFruitRateArr(rowNum);

			dropFruitIdArr = ConvertTool.StringToAnyTypeArray<int>(dropFruitIdStr, '|');
			dropFruitRateArr = ConvertTool.StringToAnyTypeArray<float>(dropFruitRateStr, '|');
		}
		else
		{
			int curLevelId = PlayerData.Instance.GetSelectedLevel();
			string dropFruitIdStr = LevelData.Instance.GetDropFruitArr(curLevelId);
			string dropFruitRateStr = LevelData.Instance.GetDropFruitRateArr(curLevelId);
			
			dropFruitIdArr = ConvertTool.StringToAnyTypeArray<int>(dropFruitIdStr, '|');
			dropFruitRateArr = ConvertTool.StringToAnyTypeArray<float>(dropFruitRateStr, '|');
		}
	}

	private int GetDropFruitIndex()
	{
		if(dropFruitIdArr == null || dropFruitRateArr == null)
		{
			return -1;
		}
		
		// Rates are fractions that are turned into a running percentage. With rates "0.2|0.3", the
		// totals are 20 and then 50: a roll of 35 picks index 1, and a roll of 60 returns -1,
		// meaning nothing drops.
		float percent = 0;
		int randomPercent = UnityEngine.Random.Range(1, 101);
		for (int i = 0; i < dropFruitIdArr.Length; i++)
		{
			// An id past the end of the rate array adds nothing, so it can only be picked if the
			// earlier total already covers the roll.
			if(i >= dropFruitRateArr.Length)
			{
				percent += 0;
			}
			else
			{
				percent += dropFruitRateArr[i] * 100;
			}

			if(randomPercent <= percent)
			{
				return i;
			}
		}
		// Reached when the rates add up to less than the roll, so rates summing under 1 leave a
		// no-drop chance.
		return -1;
	}

	private int GetDropPropIndex(string dropIdArrStr, string dropRateArrStr)
	{
		// Parsed into fields rather than locals because DropProp reads dropPropIdArr after this
		// returns.
		dropPropIdArr = ConvertTool.StringToAnyTypeArray<int>(dropIdArrStr, '|');
		dropPropRateArr = ConvertTool.StringToAnyTypeArray<float>(dropRateArrStr, '|');

		if(dropPropIdArr == null || dropPropRateArr == null)
		{
			return -1;
		}
		
		float percent = 0;
		// Uses the same cumulative 1 to 100 roll as GetDropFruitIndex.
		int randomPercent = UnityEngine.Random.Range(1, 101);
		for (int i = 0; i < dropPropIdArr.Length; i++)
		{
			if(i >= dropPropRateArr.Length)
			{
				percent += 0;
			}
			else
			{
				percent += dropPropRateArr[i] * 100;
			}

			if(randomPercent <= percent)
			{
				return i;
			}
		}
		return -1;
	}

	public void DropFruit(Vector3 worldPos)
	{
		dropIndex = GetDropFruitIndex();
		if(dropIndex == -1) 
		{
			return;
		}
		Transform item = itemPool.Spawn(RewardData.Instance.GetIconName(dropFruitIdArr[dropIndex]));

		PlayerData.ItemType itemType = RewardData.Instance.GetItemType(dropFruitIdArr[dropIndex]);
		// Only these five fruit types bump a per-run counter; any other type spawns and animates
		// without being counted.
		switch (itemType)
		{
			case PlayerData.ItemType.Apple:
				GameData.Instance.appleConut ++;
				break;
			case PlayerData.ItemType.Pear:
				GameData.Instance.pearConut ++;
				break;
			case PlayerData.ItemType.Banana:
				GameData.Instance.bananaConut ++;
				break;
			case PlayerData.ItemType.Grape:
				GameData.Instance.grapeConut ++;
				break;
			case PlayerData.ItemType.Radish:
				GameData.Instance.radishConut ++;
				break;
		}


		PlayerInfo.Instance.ShowFruitCount(itemType);
		Vector3 startPos = GetUIPos(worldPos);
		startPos.z = 0;
		// Screen-space start is lifted 100 units and z is flattened so the fruit moves in the UI
		// plane.
		startPos = startPos + new Vector3(0, 100, 0);
		radius = 120;
		// Integer overload, so the angle is a whole number from 45 to 134 degrees.
		angle = UnityEngine.Random.Range(45, 135);
		Vector3 targetPos = ToolController.GetDropPosition(startPos, radius, angle);
		item.GetComponent<DropFruit>().Move(startPos, targetPos);
	}
	
	public void DropProp(Vector3 worldPos, string dropIdArrStr, string dropRateArrStr)
	{
		dropIndex = GetDropPropIndex(dropIdArrStr, dropRateArrStr);
		if(dropIndex == -1) 
		{
			return;
		}
		
		Transform itemObj = itemPool.Spawn(ItemData.Instance.GetPrefabName(dropPropIdArr[dropIndex]));
		itemObj.position = worldPos;
		// Copies the player's rotation so the prop faces the same way as the player.
		itemObj.eulerAngles = PlayerController.Instance.transform.eulerAngles;
		itemObj.gameObject.SetActive(true);
		itemObj.GetComponent<ItemBase>().Init();
		itemObj.GetComponent<ItemBase>().SetData(dropPropIdArr[dropIndex]);
	}

	public Transform PlaceItem(ItemDropType type, Vector3 pos)
	{
		Vector3 tempScreenPos = mainCamera.WorldToScreenPoint(pos);
		Vector3 truePos = uiCamera.ScreenToWorldPoint(tempScreenPos);
		
		string prefabName = type.ToString();
		
		Transform itemTran = itemPool.Spawn(prefabName, transform);
		// Drops the depth and lifts the marker 30 units above the mapped point; the value is
		// assigned as a local position under this manager.
		truePos = new Vector3(truePos.x, truePos.y, 0) + Vector3.up * 30;
		itemTran.localPosition = truePos;
		return itemTran;
	}

	/// <summary>
	/// Counts pile up across calls and are shown as one pop-up. Shown at once when isShow is set,
	/// otherwise only when the total reaches the limit, and never while another DropItem is
	/// showing. With a limit of 10, calls of 3, 4 and 3 show one pop-up of 10 and reset the total.
	/// </summary>
	public void DropCoin(int count, bool isShow = false)
	{
		showCoinCount += count;
		//如果有显示的，不显示
		bool isDrop = false;
		if(DropItem.isShowing)
		{
			isShow = false;
		}
		else if(isShow)
		{
			isDrop = true;
		}
		else if (showCoinCount >= showCoinCountLimit)
		{
			isDrop = true;
		}

		if(isDrop == false)
		{
			return;
		}
		Transform curDrop = itemPool.Spawn("coin");
		curDrop.position = new Vector3(0, -100, 0);
		curDrop.GetComponent<DropItem>().Show(showCoinCount);
		// Reset only after showing, so amounts held back while another pop-up was up are kept for
		// the next one.
		showCoinCount = 0;
	}

	/// <summary>
	/// Same batching as DropCoin, but the total is shown in a pooled "Score" pop-up with a
	/// threshold of 25.
	/// </summary>
	public void DropScore(int count, bool isShow = false)
	{
		showScoreCount += count;
		//如果有显示的，不显示
		bool isDrop = false;
		if(DropItem.isShowing)
		{
			isShow = false;
		}
		else if(isShow)
		{
			isDrop = true;
		}
		else if (showScoreCount >= showScoreCountLimit)
		{
			isDrop = true;
		}
		
		if(isDrop == false)
		{
			return;
		}
		Transform curDrop = itemPool.Spawn("Score");
		curDrop.position = new Vector3(0, -100, 0);
		curDrop.GetComponent<DropItem>().Show(showScoreCount);
		showScoreCount = 0;
	}

	/// <summary>
	/// boss死亡后，爆炸出的金币，铜钱有动态外面+可以获取的动态效果
	/// </summary>
	/// <param name="bossTran">Boss tran.</param>
	public void BossExplodeCoin(Transform bossTran, float waitTime = 0.3f)
	{
		StartCoroutine(IEBossExplodeCoin(bossTran, waitTime));
	}

	/// <summary>
	/// Spawns 11 coins 4 units above the boss and spreads them on a circle of radius 1.3. The
	/// circle lies in the plane of the player's right vector and world up, with a step of 36
	/// degrees, so coin 10 lands at 360 degrees on the same spot as coin 0. After the wait, every
	/// coin flies to the player.
	/// </summary>
	private IEnumerator IEBossExplodeCoin(Transform bossTran, float waitTime = 0.3f)
	{
		float tempRadius = 1.3f;
		List<Transform> coinList = new List<Transform>();
		for (int i = 0; i < 11; i++)
		{
			Transform item = itemPool.Spawn("CoinProp");
			CoinProp coinProp = item.GetComponent<CoinProp>();
			coinProp.Init();
			coinProp.SetData(coinProp.id);

			item.localScale = Vector3.one * 0.6f;
			item.position = bossTran.position + new Vector3(0, 4, 0);
			float y = tempRadius * Mathf.Cos(i * 36 * Mathf.Deg2Rad);
			float z = tempRadius * Mathf.Sin(i * 36 * Mathf.Deg2Rad);
			Vector3 targetPos = item.position;
			Vector3 playerRight = Vector3.Cross(Vector3.up, PlayerController.Instance.GetPlayerDir());
			targetPos += y * playerRight.normalized;
			targetPos.y += z;
			// The 0.3 second spread matches the default wait, so with that default the absorb
			// starts just as the coins settle.
			item.DOMove(targetPos, 0.3f);
			coinList.Add(item);
		}
		
		yield return new WaitForSeconds(waitTime);
		
		for (int i = 0; i < coinList.Count; i++)
		{
			coinList[i].GetComponent<CoinProp>().UseAbsorbAnim(PlayerController.Instance.transform, 0.5f);
		}
	}

	public void ShowGetColorEgg()
	{
		Transform showLabel = itemPool.Spawn("ShowLabel");
		showLabel.GetComponent<ShowLabel>().Show("收集元宝");
	}

	public void ShowKillBoss(BossBase.BossType bossType)
	{
		Transform showLabel = itemPool.Spawn("ShowLabel");
		string text = string.Empty;
		switch (bossType)
		{
			case BossBase.BossType.Alligator:
				text = "击败鳄鱼精";
				break;
			case BossBase.BossType.Scorpion:
				text = "击败蝎子精";
				break;
			case BossBase.BossType.Snake:
				text = "击败蛇精";
				break;
		}
		showLabel.GetComponent<ShowLabel>().Show(text);
	}

	/// <summary>
	/// 掉落时，如果之前有图标，需要有一个图片消失的动画
	/// </summary>
	/// <param name="worldPos">World position.</param>
	public void DropDisappearLight(Vector3 worldPos)
	{
		// Uses the same world to UI mapping as fruit drops, so the effect appears where a fruit
		// icon would start.
		Vector3 startPos = GetUIPos(worldPos);
		Transform itemTran = itemPool.Spawn("DropDisappear");
		itemTran.position = startPos;
		itemTran.GetComponent<DropDisappear>().Show();
	}

	public void Recycle(Transform item)
	{
		// Moved back under the pool first, because PlaceItem and other callers may have parented
		// it elsewhere.
		item.SetParent(itemPool.transform);
		itemPool.Despawn(item);
	}

	private Vector3 GetUIPos(Vector3 worldPos)
	{
		Vector3 startPos = mainCamera.WorldToScreenPoint(worldPos);
		// Depth is zeroed before unprojecting, so the point lands on the UI camera's own plane.
		startPos.z = 0;
		return uiCamera.ScreenToWorldPoint(startPos);
	}
	
}
