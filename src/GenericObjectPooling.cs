/*
 * Keeps one list of instances per prefab in objectToPool and hands out an inactive one on request.
 * Start fills each list with pooledAmount copies, all deactivated, and Awake publishes the
 * component through the static instance, so requests must come after Start has run. The caller
 * activates the returned object, and deactivating it returns it to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class GenericObjectPooling : MonoBehaviour
{
	
	public static GenericObjectPooling instance;
	public List<GameObject> objectToPool;
	
	List<GameObject>[] pooledList; 
	/// <summary>
	/// Read by the same index as objectToPool, so it needs at least as many entries as there are
	/// prefabs.
	/// </summary>
	public int[] pooledAmount;
	public bool allowGrow = true;
	
	void Awake ()
	{
		instance = this;
		
	}
	
	// Use this for initialization
	void Start ()
	{		
		
		pooledList = new List<GameObject>[objectToPool.Count];
		
		for (int j = 0; j < objectToPool.Count; j++) {
			pooledList [j] = new List<GameObject> ();
			for (int i = 0; i < pooledAmount[j]; i++) {
				GameObject gO = (GameObject)Instantiate (objectToPool [j]);
				gO.SetActive (false);
				pooledList [j].Add (gO);			
			}
		}
	}
	
	public GameObject getPooledObject (GameObject id_GO)
	{
		
		//Get id of gameObject
		int idGO = -1;
		
		//find index of gO
		for (int i = 0; i < objectToPool.Count; i++) {
			// Matches against the prefab asset itself, so passing a spawned copy finds nothing and
			// the method returns null.
			if (id_GO.Equals (objectToPool [i])) {
				idGO = i;
				break;
			}
		}
		
		if (idGO.Equals (-1)) {
			return null;
		}
		
		
		for (int i = 0; i < pooledList[idGO].Count; i++) {
			// Destroyed entries are skipped but stay in the list; an entry counts as free only
			// while it is inactive in the hierarchy.
			if (pooledList [idGO] [i] != null && !pooledList [idGO] [i].activeInHierarchy) {
				return pooledList [idGO] [i];
			}
		}
		if (allowGrow) {
			GameObject gO = (GameObject)Instantiate (objectToPool [idGO]);
			gO.SetActive (false);
			pooledList [idGO].Add (gO);		
			return gO;
		}
		
		return null;
	}
	
}
