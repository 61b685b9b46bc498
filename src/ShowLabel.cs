/*
 * Slides a pooled banner in from x -400 to centre with a bounce, holds for 0.9 seconds, slides out
 * to x 400, then hides it and returns it to the pool.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class ShowLabel : MonoBehaviour {
	public EasyFontTextMesh coutText;

	public void Show(string text)
	{
		gameObject.SetActive(true);
		coutText.text = text;
		transform.position = new Vector3(-400, 180, 0);
		Sequence sequence = DOTween.Sequence();
		sequence.Append(transform.DOMove(new Vector3(0, 180, 0), 0.4f).SetEase(Ease.OutBounce));
		sequence.Append(transform.DOMove(new Vector3(400, 180, 0), 0.4f).SetEase(Ease.InBounce).SetDelay(0.9f));
		sequence.OnComplete(Recycle);
	}

	private void Recycle()
	{
		gameObject.SetActive(false);
		DropItemManager.Instance.Recycle(transform);
	}
}
