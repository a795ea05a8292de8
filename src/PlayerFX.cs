/*
 * Plays one clip, chosen at random from slashFX, on this object's AudioSource each time
 * PlaySlashFX is called.
 */
using UnityEngine;

public class PlayerFX : MonoBehaviour
{

	public AudioClip[] slashFX;

	AudioSource audioSource;

	// Use this for initialization
	void Start ()
	{
		audioSource = GetComponent<AudioSource>();
	}

	public void PlaySlashFX(){

		int val = UnityEngine.Random.Range (0, slashFX.Length);
		audioSource.clip = slashFX[val];
		audioSource.Play();
	}
	
}
