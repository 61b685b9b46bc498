/*
 * Positions and scales two blob shadows, one for the player and one for the pet, relative to the
 * object this component is on. A handler subscribed to the player-state event chooses which
 * shadows show and resets their transforms. In the Null, Jump and Roll states, Update then does
 * one of three things. On a path it offsets the shadows by jump height, after a win it hides them,
 * and otherwise it raycasts down onto layer 10 to drop them onto the ground, growing and fading
 * them with jump height. Dead, Reborn and SetCliffShadow override the shadows from outside. Alpha
 * is set on shared materials, so it applies to every renderer using them.
 */
using UnityEngine;

public class ShadowController : MonoBehaviour
{
    public GameObject shadow;
    public GameObject petShadow;
    Material playerMaterial;
    Material petMaterial;
    Vector3 scale;
    /// <summary>
    /// Sideways offset of the pet shadow along the local x axis, set per pet type in
    /// PlayerStateChange.
    /// </summary>
    float petShadowX = -0.65f;

    private void OnEnable()
    {
        // The pet's material is read from the first child of petShadow, not from petShadow itself.
        GameData.Instance.PlayerStateChangeEvent += PlayerStateChange;
        playerMaterial = shadow.GetComponent<MeshRenderer>().sharedMaterial;
        petMaterial = petShadow.transform.GetChild(0).GetComponent<MeshRenderer>().sharedMaterial;
    }
    void PlayerStateChange(PlayerState playerState)
    {
        switch (playerState)
        {
            // Null, Roll, Jump and Cliff show the player shadow at its default transform, and
            // Enlarge shows it at double scale.
            case PlayerState.Null:
            case PlayerState.Roll:
            case PlayerState.Jump:
            case PlayerState.Cliff:
                shadow.transform.localScale = Vector3.one;
                shadow.transform.localPosition = Vector3.zero;
                shadow.transform.localEulerAngles = Vector3.zero;
                shadow.SetActive(true);
                break;
            case PlayerState.Enlarge:
                shadow.transform.localScale = Vector3.one * 2;
                shadow.transform.localPosition = Vector3.zero;
                shadow.transform.localEulerAngles = Vector3.zero;
                shadow.SetActive(true);
                break;
            default:
                shadow.SetActive(false);
                break;
        }
        // Pet types 1 and 5 use -0.65 and types 2 to 4 use -0.5, while any other type keeps the
        // previous value.
        switch (GameData.Instance.selectedPetType)
        {
            case 1:
            case 5:
                petShadowX = -0.65f;
                break;
            case 2:
            case 3:
            case 4:
                petShadowX = -0.5f;
                break;
            default:
                break;
        }
        // Only Null, Roll and Jump show the pet shadow, so the Cliff state hides it while keeping
        // the player shadow.
        switch (playerState)
        {
            case PlayerState.Null:
            case PlayerState.Roll:
            case PlayerState.Jump:
                petShadow.transform.localScale = Vector3.one;
                petShadow.transform.localPosition = new Vector3(petShadowX, 0, 0);
                petShadow.transform.localEulerAngles = Vector3.zero;
                petShadow.SetActive(true);
                break;
            default:
                petShadow.SetActive(false);
                break;
        }
    }
    public void Dead()
    {
        shadow.SetActive(false);
        petShadow.SetActive(false);
    }
    /// <summary>The shadows back as the player's state has them, after Dead.</summary>
    public void Reborn()
    {
        // Replays the state handler with the current state, so visibility and transforms match
        // that state again.
        PlayerStateChange(GameData.Instance.CurPlayerState);
    }
    public void SetCliffShadow()
    {
        shadow.transform.localScale = Vector3.one;
        // The shadow is raised 0.3, pushed 0.5 forward and rotated 270 degrees about x, with the
        // pet shadow hidden.
        shadow.transform.localPosition = new Vector3(0, 0.3f, 0.5f);
        shadow.transform.localEulerAngles = new Vector3(270, 0, 0);
        shadow.SetActive(true);
        petShadow.SetActive(false);
    }
    void Update()
    {
        // In every other state Update leaves the shadows as the state handler or SetCliffShadow
        // left them.
        if ((GameData.Instance.CurPlayerState != PlayerState.Null)&&(GameData.Instance.CurPlayerState != PlayerState.Jump) && (GameData.Instance.CurPlayerState != PlayerState.Roll))
        {
            return;
        }
        if (PlayerController.Instance.isGoingPath)
        {
            GoingPathShadow();
        }
        else if (GameData.Instance.isWin)
        {
            winShadow();
        }
        else
        {
            RayShadow();
        }
    }
    void winShadow()
    {
        shadow.SetActive(false);
        petShadow.SetActive(false);
    }
    void RayShadow()
    {
        RaycastHit hit;
        // The mask 1 << 10 limits hits to layer 10, and the 3-unit ray starts from a point shifted
        // sideways by petShadowX.
        if (Physics.Raycast(transform.position + transform.right * petShadowX, Vector3.down, out hit, 3, 1 << 10))
        {
            Vector3 pos = transform.position + petShadowX * transform.right;
            petShadow.transform.position = new Vector3(pos.x, hit.point.y, pos.z);
        }
        Ray ray = new Ray(transform.position, Vector3.down);
        RaycastHit hit2;
        // The player ray reaches 5 units, and the scale and alpha below apply only when it hits.
        if (Physics.Raycast(ray, out hit2, 5, 1 << 10))
        {
            shadow.transform.position = new Vector3(transform.position.x, hit2.point.y, transform.position.z);
            // The scale is 1 plus 0.8 times the jump height, so a jump height of 1 gives 1.8.
            scale = Vector3.one * (1 + PlayerController.Instance.GetJumpHight() * 0.8f);
            shadow.transform.localScale = scale;
            petShadow.transform.localScale = scale;
            // At scale 1 the value 2 − 0.7 clamps to 1, giving alpha 125/255. At 1.8 it gives
            // 0.74, about 92/255, and it reaches zero at a scale of about 2.86.
            float a = Mathf.Clamp01(2 - scale.x * 0.7f) * 125f;
            playerMaterial.SetColor("_TintColor", new Color(1, 1, 1, a / 255));
            petMaterial.SetColor("_TintColor", new Color(1, 1, 1, a / 255));
        }
        else
        {
            // With no ground below, both shadows return to their default local transforms, and the
            // alpha keeps its last value.
            shadow.transform.localPosition = Vector3.zero;
            petShadow.transform.localPosition = new Vector3(petShadowX, 0, 0);
            shadow.transform.localScale = Vector3.one;
            petShadow.transform.localScale = Vector3.one;
        }
    }
    void GoingPathShadow()
    {
        if (GameData.Instance.isJump)
        {
            scale = Vector3.one * (1 + PlayerController.Instance.GetJumpHight() * 0.8f);
            shadow.transform.localScale = scale;
            petShadow.transform.localScale = scale;
            // The offset is the height above playerY, and shadows move down by it so they stay at
            // the base height.
            float offset = transform.position.y - PlayerController.Instance.playerY;
            shadow.transform.localPosition = new Vector3(0, -offset, 0);
            petShadow.transform.localPosition = new Vector3(petShadowX, -offset, 0);
            // Rolling overrides the jump placement with default transforms.
            if (GameData.Instance.CurPlayerState == PlayerState.Roll)
            {
                shadow.transform.localScale = Vector3.one;
                shadow.transform.localPosition = Vector3.zero;
                petShadow.transform.localScale = Vector3.one;
                petShadow.transform.localPosition = new Vector3(petShadowX, 0, 0);
            }

        }
        // A shadow that ends up above this object is snapped back to its default position.
        if (shadow.transform.position.y > transform.position.y)
        {
            shadow.transform.localPosition = Vector3.zero;
            petShadow.transform.localPosition = new Vector3(petShadowX, 0, 0);
        }

        // Once the player is grounded, both shadows return to their default local positions, while
        // their scale is left as it was.
        if (PlayerController.Instance.IsPlayerGrounded())
        {
            shadow.transform.localPosition = Vector3.zero;
            petShadow.transform.localPosition = new Vector3(petShadowX, 0, 0);
        }
    }
}
