/*
 * Click handler that logs a message only when SevenDebug.DEBUG is true.
 */
using UnityEngine;

public class TestCommonClick : MonoBehaviour {

	public void CommonClickTest()
	{
		if(SevenDebug.DEBUG)
			Debug.Log("Im clicked");
	}
}
