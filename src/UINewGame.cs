using UnityEngine;
using System.Collections;

public class UINewGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnNewGame()
	{
		StartCoroutine("loadNextLevel", "worldmap");
	}

	private IEnumerator loadNextLevel(string levelToLoad)
    {
        AsyncOperation async = Application.LoadLevelAsync("worldmap");
        yield return async;
        
        if(SevenDebug.DEBUG)
        	Debug.Log("loading complete");
    }
}
