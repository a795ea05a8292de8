/*
 * Spawns the player from saved data. It loads an encrypted string through ES2, decrypts it and
 * deserializes it into a PlayerModel, then instantiates the first prefab at this object's position
 * and rotation and registers the player and its components on PlayerManager.use. The spawner
 * destroys itself only after a successful spawn.
 */
using UnityEngine;
using Newtonsoft.Json;
using SevenSecurityUtil;

public class PlayerSpawnData : MonoBehaviour
{
	public GameObject[]prefab;
	public bool persistent;
    private int userSaveSlot;

    private string PATH_FOR_SAVE;

	public bool isTutorial;
	public PlayerSpawnData(){
	}

	// Use this for initialization
	void Start ()
	{
		createPlayer ();
	}

	void createPlayer(){
		string fileLoadPath = "_889arsvent32trl.dat?tag=" + SevenConstants.playerSaveKey;
        string jsonEncData = ES2.Load<string>(fileLoadPath);
        // An empty saved string, or JSON that yields a null model, spawns nothing and leaves this
        // object in place.
        if (jsonEncData.Length > 0)
        {

            string json = CommonUtils.Decrypt(jsonEncData);

            PlayerModel playerModel = JsonConvert.DeserializeObject<PlayerModel>(json);

            if (playerModel != null)
            {

                PlayerManager.use.playerData = playerModel;

                GameObject p = (GameObject)Instantiate(prefab[0], transform.position, transform.rotation);
                PlayerManager.use.mPlayer = p;
                PlayerManager.use.mSevenPlayer = p.GetComponent<SevenPlayer>();
                PlayerManager.use.heroscript = p.GetComponent<WarriorScript>();

				//Check if tutorial
				if(isTutorial){
					// Tutorial spawns get an extra movement control component on the new player.
					p.AddComponent<PlayerMovementTutorialControl>();
				}

                Destroy(gameObject);

            }
        }
	}
}
