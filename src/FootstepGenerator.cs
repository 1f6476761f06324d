/*
 * Plays footstep feedback. For each leg whose bit is set in legsMask, it places the effect at that
 * leg, through the game's spawn pool or by direct instantiation when no GameRoot exists. It then
 * plays one random footstep clip.
 */
using UnityEngine;

public class FootstepGenerator : MonoBehaviour 
{
	public AudioClip[] footstepSounds;
	public Transform[] legs;
	public GameObject footstepEffectPrefab;
	public bool detachSounds;
	
	public void OnFootstep(int legsMask)
	{
		// The sound plays at this object when there is no effect prefab or no set bit; otherwise
		// it plays at the last flagged leg.
		Vector3 position = transform.position;
		if(footstepEffectPrefab != null)
		{
			for(int i = 0; i < legs.Length; ++i)
				if((legsMask & (1 << i)) != 0)
				{
					if(i >= 0 && i < legs.Length)
						position = legs[i].position;
					
 					if(GameRoot.instance != null)
						GameRoot.Game.defaultSpawnPool.Spawn(footstepEffectPrefab.transform, position, footstepEffectPrefab.transform.rotation);
					else
						Instantiate(footstepEffectPrefab, position, footstepEffectPrefab.transform.rotation);
				}
		}
		
		if(footstepSounds.Length > 0)
		{
			if(detachSounds)
			{
				AudioSource.PlayClipAtPoint(footstepSounds[Random.Range(0, footstepSounds.Length)], position);
			}
			else 
				audio.PlayOneShot(footstepSounds[Random.Range(0, footstepSounds.Length)]);
		}
	}
}
