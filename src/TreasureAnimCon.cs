using UnityEngine;

public class TreasureAnimCon : MonoBehaviour {

	public static GameObject go;

	// Use this for initialization
	void Awake () {
		if(go==null)
		{
			go = this.gameObject;
		}
	}
}
