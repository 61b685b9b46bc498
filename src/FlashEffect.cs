/*
 * Pulses the attached tk2dSprite while enabled, with two DOTween color tweens that restart each
 * other on completion: FromColor to ToColor in 0.2s, then back in 0.4s.
 */
using UnityEngine;
using DG.Tweening;

public class FlashEffect : MonoBehaviour
{
	private tk2dSprite SelfSprite;

	public Color FromColor = Color.white;

	public Color ToColor = new Color(1f, 1f, 1f, 0.3f);

	private void OnEnable()
	{
		if (this.SelfSprite == null)
		{
			this.SelfSprite = GetComponent<tk2dSprite>();
		}
		this.SelfSprite.color = this.FromColor;
		this.ChangeAlphaTo0();
	}

	private void ChangeAlphaTo0()
	{
		DOTween.To(() => this.SelfSprite.color, x => this.SelfSprite.color = x, this.ToColor, 0.2f).SetTarget(this.SelfSprite).OnComplete(this.ChangeAlphaTo1);
	}

	private void ChangeAlphaTo1()
	{
		DOTween.To(() => this.SelfSprite.color, x => this.SelfSprite.color = x, this.FromColor, 0.4f).SetTarget(this.SelfSprite).OnComplete(this.ChangeAlphaTo0);
	}

	private void OnDisable()
	{
		// Both tweens are tagged with SetTarget(SelfSprite), so this call stops the endless chain.
		DOTween.Kill(this.SelfSprite);
	}
}
