/*
 * Runs the new-player tutorial for the selected level. Start loads the level and its step limit.
 * After that, each distinct item that enters the trigger shows a jump, roll, left or right prompt
 * through GameGuideBox and advances one step. After each recognised step, the code shows that
 * step's bubble text when its ID is positive. It marks the guide finished once the step limit is
 * reached and reports the step and level through CollectInfoEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class NewPlayerGuideCheck : MonoBehaviour
{
    private int StepCount;
    private ItemBase item;
    /// <summary>
    /// This default is replaced in Start by the limit that GuideStepData gives for the selected
    /// level.
    /// </summary>
    private int maxStepCount = 6;
    private int curLevel = 1;

    private List<ItemBase> preItemList = new List<ItemBase>();

    private void Start()
    {
        StepCount = 0;
        curLevel = PlayerData.Instance.GetSelectedLevel();
        maxStepCount = GuideStepData.Instance.GetMaxStep(curLevel);
        preItemList.Clear();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Item") && StepCount < maxStepCount)
        {
            item = col.transform.parent.GetComponent<ItemBase>();
            // When the same item triggers again, the method returns here, so one item never
            // advances more than one step.
            if(preItemList.IndexOf( item)>=0){ return; }
            preItemList.Add(item);
            CheckItemType(item.itemType);
        }
    }

    private void CheckItemType(ItemType type)
    {
        switch (type)
        {
            case ItemType.JumpObstacle: //跳跃
                GameGuideBox.Instance.Show(UIGuideType.NewPlayerGuide, GameGuideType.Jump);
                StepCount++;
                break;
            case ItemType.RollAndJump: //跳跃，下滑
                GameGuideBox.Instance.Show(UIGuideType.NewPlayerGuide, GameGuideType.Roll);
                StepCount++;
                break;
            case ItemType.WoodCask://翻滚
                GameGuideBox.Instance.Show(UIGuideType.NewPlayerGuide, GameGuideType.Roll);
                StepCount++;
                break;
            case ItemType.CommonObstacle://两侧切换
                // A CommonObstacle at x >= 0 prompts Left and one at x < 0 prompts Right. HaMaJing
                // uses the reverse test. ShengQiDan prompts Left only when x is strictly greater
                // than 0.
                if (item.transform.localPosition.x >= 0)
                {
                    GameGuideBox.Instance.Show(UIGuideType.NewPlayerGuide, GameGuideType.Left);
                }
                else
                {
                    GameGuideBox.Instance.Show(UIGuideType.NewPlayerGuide, GameGuideType.Right);

                }
                StepCount++;
                break;
            case ItemType.HaMaJing://两侧切换
                if (item.transform.localPosition.x < 0)
                {
                    GameGuideBox.Instance.Show(UIGuideType.NewPlayerGuide, GameGuideType.Left);
                }
                else
                {
                    GameGuideBox.Instance.Show(UIGuideType.NewPlayerGuide, GameGuideType.Right);
                }
                StepCount++;
                break;
            case ItemType.BianFuJing://跳
                GameGuideBox.Instance.Show(UIGuideType.NewPlayerGuide, GameGuideType.Jump);
                StepCount++;
                break;
            case ItemType.WuGongJing://滑
                GameGuideBox.Instance.Show(UIGuideType.NewPlayerGuide, GameGuideType.Roll);
                StepCount++;
                break;
            case ItemType.HeiChiHei://跳
                GameGuideBox.Instance.Show(UIGuideType.NewPlayerGuide, GameGuideType.Jump);
                StepCount++;
                break;
            case ItemType.ShengQiDan://拿道具
                if (item.transform.localPosition.x > 0)
                {
                    GameGuideBox.Instance.Show(UIGuideType.NewPlayerGuide, GameGuideType.Left);
                }
                else
                {
                    GameGuideBox.Instance.Show(UIGuideType.NewPlayerGuide, GameGuideType.Right);
                }
                StepCount++;
                break;
            // Unlisted types return before the text, completion and event steps and add no step,
            // but they remain in preItemList.
            default:
                return;
        }
        // StepCount has already been incremented at this point, so the first guided item looks up
        // the text for step 1.
        int textStringId = GuideStepData.Instance.GetTextID(curLevel, StepCount);
        if(textStringId>0)
        GameGuideBox.Instance.ShowBubbleTipByID(textStringId);
        // With a limit of 6, the sixth step sets the finished flag, and OnTriggerEnter then
        // ignores all later items.
        if (StepCount >= maxStepCount)
        {
            GameGuideBox.Instance.NewPlayerGuideGO.GetComponent<NewPlayerGuide>().isFinishNewPlayerGuide = true;
        }
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.GameGuide, "Step", StepCount.ToString(), "Level", PlayerData.Instance.GetSelectedLevel().ToString());
    }
}
