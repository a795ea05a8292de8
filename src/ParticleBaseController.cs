using UnityEngine;
using System.Collections;

public class ParticleBaseController : MonoBehaviour
{
	public ParticleTriggerController triggerController;

	public int damage;
	//to store damage for certain particle from weapon 
	public GameObject parentGO;
	//reference to the parent that spawns the particle

	public EnemyBossAI linkedBossAI;

	public bool autoDestroy;

	private float  m_MaxSpeed = 10f;
	private float  m_Force = 12f;
	public float particleLifeTime = 1.0f;

	[SerializeField]
	private float _particleForce = 12f;

	private float delayedDestroyTimeVal = 0.05f;

	//This is the variable that will determine the chance to hit out of 100, Ex. 95 => 95% chance.
	//LUK is involved here for player and vice for enemy
	public int hit_rating = 1;
	//This will determine the critial chance rating.
	public int crit_rating = 1;

	//Please do not remove serializables
	public float ParticleForce {
		get {
			return _particleForce;
		}

		set {
			_particleForce = value;
		}
	}

	// Use this for initialization
	void Start ()
	{

		StartCoroutine (onParticleDurationEnd ());
	}

	void OnDisable ()
	{
		StopCoroutine ("onParticleDurationEnd");
	}


	IEnumerator onParticleDurationEnd ()
	{

		yield return new WaitForSeconds (particleLifeTime);
		this.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		this.gameObject.SetActive (false);

		if (autoDestroy) {
			Destroy (this.gameObject);
		}

	}

	public void delayedDestroy ()
	{
		StartCoroutine ("_delayedDestroy");
	}

	public void OnTeleportTriggerEvent ()
	{
		//We cancel the time teleport event.
		if (linkedBossAI) {
			linkedBossAI.CancelTeleportSequence ();
		}
	}

	IEnumerator _delayedDestroy ()
	{
		yield return new WaitForSeconds (delayedDestroyTimeVal);
		if (autoDestroy) {
			Destroy (this.gameObject);
		} else {
			this.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			this.gameObject.SetActive (false);	
		}	
	}
	
	void FixedUpdate ()
	{	
		if (this.GetComponent<Rigidbody> ().velocity.magnitude < m_MaxSpeed) {
			this.GetComponent<Rigidbody> ().AddForce (transform.rotation * Vector3.right * (ParticleForce * m_Force));
		}
	}

	

}
