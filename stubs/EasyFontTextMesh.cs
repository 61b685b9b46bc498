// Stand-in for the EasyFont text component (EasyFontTextMesh): it holds the text, colours and sizes the game sets; nothing is drawn.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
    public string text = "";
    public int FontSize;
    public float Size;
    public Color32 FontColorTop = new Color32(255, 255, 255, 255);
    public Color32 FontColorBottom = new Color32(255, 255, 255, 255);
    public Color OutlineColor = Color.black;
}
