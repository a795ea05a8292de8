using UnityEngine;

public class UISaveSLot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
