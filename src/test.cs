/*
 * Each doSomething call toggles playback: while playing, the child UISprite fill drains by 0.01
 * per frame until empty, which ends playback; otherwise it climbs back toward full.
 */
using UnityEngine;

public class test : MonoBehaviour {

	private bool isPlaying;

    UISprite uis;
    float full = 1f;

    // Use this for initialization
    void Start()
    {
        uis = gameObject.GetComponentInChildren<UISprite>();
    }

	public void Update()
	{
		if (isPlaying)
		{
			if (uis.fillAmount > 0)
			{
				uis.fillAmount -= 0.01f;
			}
			else isPlaying = false;
		}
		else
		{
			if (uis.fillAmount < 1)
			{
				uis.fillAmount += 0.01f;
			}
		}
	}

	public void doSomething()
	{
		isPlaying = !isPlaying;
	}
}
