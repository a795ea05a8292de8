/*
 * Plays one of three interface clips on this object's AudioSource, reached through the Instance
 * singleton that Awake sets.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;

	public AudioClip buttonClickClip;
	public AudioClip buttonErrorClickClip;
	public AudioClip poperUpClickClip;

	AudioSource audioSource;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		// Looked up in Start, so the play methods need this object's Start to have run first.
		audioSource = GetComponent<AudioSource>();
	}

	public void PlayButtonClick()
	{
		playClip(buttonClickClip);
	}

	public void PlayButtonErrorClick()
	{
		playClip(buttonErrorClickClip);
	}

	public void PlayPoperUpClick()
	{
		playClip(poperUpClickClip);
	}

	void playClip(AudioClip clip)
	{
		audioSource.clip = clip;
		audioSource.Play();
	}
}
