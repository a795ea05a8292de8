// Plain stand-in for NGUI: only the widgets and members the game's scripts call. Widget data are public or [SerializeField] fields so Instantiate copies them.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public Color color = Color.white;
	[SerializeField] float mFillAmount = 1f;

	// Kept in 0..1, as NGUI does.
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UI2DSprite : MonoBehaviour
{
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public string normalSprite;
	public Color defaultColor = Color.white;
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public string value;
}

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;

	// Lays out the active children top-down in order, one cell apart.
	public void Reposition()
	{
		int row = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf)
				child.localPosition = new Vector3(0f, -row++ * cellHeight, 0f);
		}
	}
}

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;

	// Playing forward shows the target (this object when none is set), playing back hides it.
	public void Play(bool forward)
	{
		(tweenTarget != null ? tweenTarget : gameObject).SetActive(forward);
	}
}

public class TweenAlpha : MonoBehaviour
{
	public float from = 1f;
	public float to = 1f;
	public float value = 1f;

	public void PlayReverse()
	{
		value = from;
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}
}
