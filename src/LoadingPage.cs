/*
 * Drives a loading screen: it animates a fill bar, a spinning flower and bouncing letters, then
 * hides itself and shows the right UI once the target scene reports ready. InitScene is the
 * first-scene entry point and registers the shared Instance; LoadScene is the later path that
 * actually starts an async scene load. Both paths run the same frame-paced progress loop and end
 * in LoadSceneComplete. That method starts IEWaiting, which polls the GlobalConst ready flags
 * before handing off by scene type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class LoadingPage : MonoBehaviour
{

    public static LoadingPage Instance;

    public MeshRenderer progressRender;
    public tk2dSprite circleFlower;
    public Transform wordTran;

    float curProgress;

    AsyncOperation Async;

    public void InitScene()
    {
        Instance = this;
        // Keeps the page alive across scene loads so LoadScene can reuse it for every later
        // transition.
        DontDestroyOnLoad(gameObject);
        PublicSceneObject.Instance.Init();
        PublicSceneObject.Instance.IsReceiveAndroidBackKeyEvent = false;

        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Loading,
            new string[] { "state", "start  level" + PlayerData.Instance.GetSelectedLevel() + " To:" + GlobalConst.SceneName });

        StartCoroutine("IEInitScene");
        StartCoroutine("IESetWordAnima");
    }

    /// <summary>
    /// Advances 5 per call below 50 and 1 above, so from 0 it takes 10 frames to reach 50 and 50
    /// more to reach 100. The shader offset maps 0..100 onto 0.1..0.3; for example, 50 gives 0.5 ×
    /// 0.2 + 0.1 = 0.2.
    /// </summary>
    void SetProgress()
    {
        if (curProgress < 50)
            curProgress += 5;
        else
            curProgress += 1;

        float tempProgress = curProgress / 100;

        progressRender.material.SetFloat("_YOffset", tempProgress * 0.2f + 0.1f);
    }

    float circleAngle = 0;

    void FixedUpdate()
    {
        // Turns the flower one degree per fixed step, so its speed follows the physics timestep
        // rather than the frame rate.
        circleAngle += 1;
        circleFlower.transform.localRotation = Quaternion.Euler(0, 0, circleAngle);
    }

    /// <summary>
    /// Each letter rises 13 units in 0.05 s, pauses 0.05 s, then drops back, and the next letter
    /// starts 0.1 s later. The loop never exits on its own; it ends when the page object is
    /// deactivated, which is why LoadScene starts it again.
    /// </summary>
    IEnumerator IESetWordAnima()
    {
        while (true)
        {
            for (int i = 0; i < wordTran.childCount; i++)
            {
                Transform tran = wordTran.GetChild(i);
                Sequence sequence = DOTween.Sequence();
                sequence.Append(tran.DOLocalMoveY(13, 0.05f));
                sequence.Append(tran.DOLocalMoveY(0, 0.05f).SetDelay(0.05f));
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    /// <summary>
    /// Loads no scene; it only plays the progress animation over the current scene before the
    /// shared completion path.
    /// </summary>
    IEnumerator IEInitScene()
    {
        AudioManger.Instance.StopAll();
        gameObject.SetActive(true);
        curProgress = 0;
        progressRender.material.SetFloat("_YOffset", 0);
        // Progress is paced by frames, not by load state. The real wait for the scene happens
        // afterwards in IEWaiting.
        while (curProgress < 100)
        {
            SetProgress();
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(0.2f);
        LoadSceneComplete();
    }

    public void LoadScene()
    {
        EventLayerController.Instance.SetEventLayer(EventLayer.Nothing);
        PlayerData.Instance.ClearPlayerDataChangeEvent();
        PublicSceneObject.Instance.ClearAndroidBackKeyEvent();
        PlayerData.Instance.SaveData();
        // Both flags are cleared before the load begins, so IEWaiting cannot pass on values left
        // over from the previous scene.
        GlobalConst.IsReady = false;
        GlobalConst.IsUIReady = false;
        gameObject.SetActive(true);
        StartCoroutine("IESetWordAnima");
        StartCoroutine("IELoadScene");
        PublicSceneObject.Instance.IsReceiveAndroidBackKeyEvent = false;
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Loading,
          new string[] { "state", "start level" + PlayerData.Instance.GetSelectedLevel() + " To:" + GlobalConst.SceneName });
    }

    IEnumerator IELoadScene()
    {
        AudioManger.Instance.StopAll();
        curProgress = 0;

        Async = Application.LoadLevelAsync(GlobalConst.SceneName.ToString());

        while (curProgress < 100)
        {
            SetProgress();
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(0.2f);
        LoadSceneComplete();
    }

    void LoadSceneComplete()
    {
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Loading,
            new string[] { "state", "end level" + PlayerData.Instance.GetSelectedLevel() + " To:" + GlobalConst.SceneName });

        // Stopping first keeps a single polling loop running if completion is reached more than
        // once.
        this.StopCoroutine("IEWaiting");
        this.StartCoroutine("IEWaiting");
    }

    void LoadUISceneComplete()
    {
        switch (GlobalConst.ShowBoxType)
        {
            case UIBoxType.MainInterface:
                UIManager.Instance.Show(UIBoxType.MainInterface);
                // The sign-in box appears only on the main interface, when not yet signed in and
                // the current challenge level is above 1.
                if (!GlobalConst.IsSignIn && PlayerData.Instance.GetCurrentChallengeLevel() > 1)
                {
                    UIManager.Instance.Show(UIBoxType.SignInBox);
                }
                break;
            case UIBoxType.CharacterSelectBox:
                UIManager.Instance.Show(UIBoxType.MoneyBox);
                UIManager.Instance.Show(UIBoxType.CharacterSelectBox);
                break;
            case UIBoxType.LevelSelectBox:
                UIManager.Instance.Show(UIBoxType.MoneyBox);
                UIManager.Instance.Show(UIBoxType.LevelSelectBox);
                break;
            case UIBoxType.LevelInfoBox:
                UIManager.Instance.Show(UIBoxType.MoneyBox);
                UIManager.Instance.Show(UIBoxType.LevelSelectBox);
                // Data is initialised before Show, so the box opens with this level's details.
                LevelInfoBoxControl.Instance.InitData(PlayerData.Instance.GetCurrentChallengeLevel());
                UIManager.Instance.Show(UIBoxType.LevelInfoBox);
                break;
            default:
                break;
        }
        AudioManger.Instance.PlayMusic(AudioManger.MusicName.UIBackground);
    }

    IEnumerator IEWaiting()
    {
        // Checks both flags every 0.2 s; if either never becomes true, the page stays visible
        // indefinitely.
        while (!GlobalConst.IsReady || !GlobalConst.IsUIReady)
        {
            yield return new WaitForSeconds(0.2f);
        }
        PublicSceneObject.Instance.IsReceiveAndroidBackKeyEvent = true;
        // Deactivating the page also stops its coroutines, including the letter animation.
        gameObject.SetActive(false);

        switch (GlobalConst.SceneName)
        {
            case SceneStyle.UIScene:
                LoadUISceneComplete();
                break;
            case SceneStyle.GameScene:
                LoadGameSceneComplete();
                break;
            default:
                break;
        }
    }

    void LoadGameSceneComplete()
    {
        GameUIManager.Instance.Show(UIBoxType.GamePlayerUI);
        GameController.Instance.StartFromLoading();
    }
}
