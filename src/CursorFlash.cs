using UnityEngine;
using DG.Tweening;

/// <summary>
/// Blinks the EasyFontTextMesh cursor on this object gold by tweening alpha 0 to 255 over 0.8s,
/// then back over 0.5s, looping through the OnComplete callbacks while enabled.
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

	// Kills the tweens targeted at the cursor, which ends the loop; enabling starts it again.
	void OnDisable () {
		DOTween.Kill (Cursor);
	}


	void FlashToShow(){
		DOTween.To (() => Cursor.FontColorTop, x => Cursor.FontColorTop = x, new Color32 (212, 184, 28, 255), 0.8f).SetTarget (Cursor);
		// Only the bottom tween chains onward, so one callback drives the loop.
		DOTween.To (() => Cursor.FontColorBottom, x => Cursor.FontColorBottom = x, new Color32 (212, 184, 28, 255), 0.8f).SetTarget (Cursor).OnComplete (FlashToHide);
	}

	void FlashToHide(){
		DOTween.To (() => Cursor.FontColorTop, x => Cursor.FontColorTop = x, new Color32 (212, 184, 28, 0), 0.5f).SetTarget (Cursor);
		DOTween.To (() => Cursor.FontColorBottom, x => Cursor.FontColorBottom = x, new Color32 (212, 184, 28, 0), 0.5f).SetTarget (Cursor).OnComplete (FlashToShow);
	}
}
