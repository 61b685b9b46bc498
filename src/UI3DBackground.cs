/*
 * Turns off every assigned particle object at start unless high quality is set, skipping empty
 * slots.
 */
using UnityEngine;

public class UI3DBackground : MonoBehaviour {

	public ParticleSystem[] particles;
	// Use this for initialization
	void Start () 
	{
		if(!QualitySetting.IsHighQuality)
		{
			for(int i = 0; i < particles.Length; i++)
			{
				if(particles[i] == null)
					continue;
				particles[i].gameObject.SetActive(false);
			}
		}
	}
}
