// Stand-in for the 2D Toolkit (tk2d) sprite, text and camera components: they hold what the game sets; nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    public string spriteName { get; private set; }

    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}

public class tk2dCamera : MonoBehaviour
{
    public tk2dCameraSettings CameraSettings = new tk2dCameraSettings();
}

public class tk2dCameraSettings
{
    public float fieldOfView = 60f;
}
