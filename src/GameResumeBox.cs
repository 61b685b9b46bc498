/*
 * Shows a 3-2-1 countdown before play resumes. Show resets the sprite to "3" and starts
 * StartNumberEffect, which pauses GameData, counts down, unpauses and then hides the box.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class GameResumeBox : UIBoxBase
{
    public static GameResumeBox Instance;

    public tk2dSprite NumberText;

    public override void Init()
    {
        Instance = this;
    }

    public override void Show()
    {
        base.Show();

        NumberText.SetSprite("3");
        // Started by name, so StopCoroutine("StartNumberEffect") can stop it.
        StartCoroutine("StartNumberEffect");
    }

    public override void Hide()
    {
        base.Hide();
        GameUIManager.Instance.Hide(UIBoxType.GameResumeBox);
    }

    public override void Back()
    {
    }

    IEnumerator StartNumberEffect()
    {
        GameData.Instance.IsPause = true;

        yield return new WaitForSeconds(0.2f);
        NumberText.gameObject.SetActive(true);

        int number = 3;
        // Each number takes 0.8 s, with the sound played 0.2 s in. Including the first 0.2 s
        // delay, the countdown takes about 2.6 s.
        while (number > 0)
        {
            NumberText.SetSprite(number.ToString());
            // From() makes the sprite tween from scale one back to its current scale.
            NumberText.transform.DOScale(Vector3.one, 0.2f).From();

            yield return new WaitForSeconds(0.2f);
            AudioManger.Instance.PlaySound(AudioManger.SoundName.CountDown);
            yield return new WaitForSeconds(0.6f);

            number--;
        }
        NumberText.gameObject.SetActive(false);
        if (GameData.Instance.isSpaceGame)
        {
            SpaceGameData.Instance.IsPause = false;
        }
        else
        {
            GameData.Instance.IsPause = false;
        }

        Hide();
    }
}
