/*
 * Starts or stops the ParticleSystem on ps; Stop is only called while it is playing.
 */
using UnityEngine;

public class FrameParticleToggle : MonoBehaviour {
	
	public GameObject ps;
	public void StopParticle()
	{
		if(ps.GetComponent<ParticleSystem>().isPlaying) {
			ps.GetComponent<ParticleSystem>().Stop();
		}
	}
	
	public void PlayParticle()
	{
		ps.GetComponent<ParticleSystem>().Play();
	}
}
