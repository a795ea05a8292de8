using UnityEngine;

public class UISkillList : MonoBehaviour {

	public static GameObject go;
	// Use this for initialization
	void Awake () {
		go = this.gameObject;
	}

}
