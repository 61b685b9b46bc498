using UnityEngine;
using DG.Tweening;

/// <summary>
/// Blinks the EasyFontTextMesh cursor on this object gold by tweening alpha 0 to 255 over 0.8s,
/// then back over 0.5s, looping through the OnComplete callbacks.
/// </summary>
public class CursorFlash : MonoBehaviour {

	private EasyFontTextMesh Cursor;

	// Use this for initialization
	void OnEnable () {
		Cursor = gameObject.GetComponent<EasyFontTextMesh> ();
		// Alpha starts at 0 so each enable begins invisible and fades in.
		Cursor.FontColorTop = new Color32 (212, 184, 28, 0);//D4B81C
		Cursor.FontColorBottom = new Color32 (212, 184, 28, 0);//D4B81C
		FlashToShow ();
	}


	void FlashToShow(){
		DOTween.To (() => Cursor.FontColorTop, x => Cursor.FontColorTop = x, new Color32 (212, 184, 28, 255), 0.8f);
		// Only the bottom tween chains onward, so one callback drives the loop.
		DOTween.To (() => Cursor.FontColorBottom, x => Cursor.FontColorBottom = x, new Color32 (212, 184, 28, 255), 0.8f).OnComplete (FlashToHide);
	}

	void FlashToHide(){
		DOTween.To (() => Cursor.FontColorTop, x => Cursor.FontColorTop = x, new Color32 (212, 184, 28, 0), 0.5f);
		DOTween.To (() => Cursor.FontColorBottom, x => Cursor.FontColorBottom = x, new Color32 (212, 184, 28, 0), 0.5f).OnComplete (FlashToShow);
	}
}
