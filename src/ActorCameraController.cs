/*
 * Moves a perspective actor camera and its first child, a tk2d background camera, between two
 * preset poses: one for showing the model and one for showing a pet. Start caches both cameras and
 * OnEnable caches the transform. Both must have run before SetState, which tweens position and
 * rotation with DOTween and switches field of view at once. Awake publishes the static Instance so
 * other code can reach the controller.
 */
using UnityEngine;
using DG.Tweening;

public class ActorCameraController : MonoBehaviour {

	public static ActorCameraController Instance;

    private Camera actorCamera;
    private tk2dCamera tkActorCamera;
    private tk2dCamera tkSceneBGCamera;
    private Transform sceneBGCameraTran;

    /// <summary>
    /// Pose used for ShowModel. The BGC fields apply to the child background camera and the others
    /// to the actor camera. The Field values are written straight into fieldOfView.
    /// </summary>
    public Vector3 showModelPos;
    public Vector3 showModelRotate;
    public Vector3 showModeBGCPos;
    public Vector3 showModelBGCRotate;
    public int showModelField;
    public int showModelBGCField;

    [Space(10)]
    public Vector3 showPetPos;
    public Vector3 showPetRotate;
    public Vector3 showPetBGCPos;
    public Vector3 showPetBGCRotate;
    public int showPetField;
    public int showPetBGCField;
    
    /// <summary>
    /// Duration in seconds of each position and rotation tween started by SetState.
    /// </summary>
    public float moveTime = 1.2f;

    [Space(10)]
    public State showState;
    public GameObject sceneBackgroundGO;

    private Transform selfTran;
    private bool isInit = false;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        actorCamera = transform.GetComponent<Camera>();
        tkActorCamera = transform.GetComponent<tk2dCamera>();

        // The background camera is taken to be child 0, so reordering the hierarchy would bind the
        // wrong transform.
        sceneBGCameraTran = transform.GetChild(0);
        tkSceneBGCamera = sceneBGCameraTran.GetComponent<tk2dCamera>();

    }

    public void SetCameraDepth(int depth)
    {
        actorCamera.depth = depth;
    }

    void OnEnable()
    {
        selfTran = transform;
    }

    /// <summary>
    /// Snaps both cameras to the ShowModel pose without tweening.
    /// </summary>
    void InitPos()
    {
        selfTran.localPosition = showModelPos;
        selfTran.localRotation = Quaternion.Euler(showModelRotate);
        actorCamera.fieldOfView = showModelField;

        sceneBGCameraTran.localPosition = showModeBGCPos;
        sceneBGCameraTran.localRotation = Quaternion.Euler(showModelBGCRotate);
        tkSceneBGCamera.CameraSettings.fieldOfView = showModelBGCField;
    }

    public void SetState(State state)
    {
        // The first call only snaps to the ShowModel pose and returns without storing the
        // requested state, so only later calls animate.
        if (!isInit)
        {
            isInit = true;

            InitPos();
            return;
        }

        showState = state;

        switch (showState)
        {
            case State.ShowModel:
                // Field of view changes immediately while position and rotation move over
                // moveTime. OutBack overshoots the target position before settling.
                selfTran.DOLocalMove(showModelPos, moveTime).SetEase(Ease.OutBack);
                selfTran.DOLocalRotate(showModelRotate, moveTime);
                actorCamera.fieldOfView = showModelField;
                sceneBGCameraTran.DOLocalMove(showModeBGCPos, moveTime);
                sceneBGCameraTran.DOLocalRotate(showModelBGCRotate, moveTime);
                tkSceneBGCamera.CameraSettings.fieldOfView = showModelBGCField;
                break;

            case State.ShowPet:
                selfTran.DOLocalMove(showPetPos, moveTime).SetEase(Ease.OutBack);
                selfTran.DOLocalRotate(showPetRotate, moveTime);
                actorCamera.fieldOfView = showPetField;
                sceneBGCameraTran.DOLocalMove(showPetBGCPos, moveTime);
                sceneBGCameraTran.DOLocalRotate(showPetBGCRotate, moveTime);
                tkSceneBGCamera.CameraSettings.fieldOfView = showPetBGCField;
                break;
        }
    }

    public void ShowSceneBackgound(bool isShow)
    {
        sceneBackgroundGO.SetActive(isShow);
    }

    public enum State
    {
        ShowModel,
        ShowPet
    }
}
