using UnityEngine;

public class NewGameManager : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	

}
