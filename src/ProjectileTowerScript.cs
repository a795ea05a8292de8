/*
 * Fires a projectile from rangedTarget every rateOfFire seconds for as long as the tower exists.
 * Update calls FireProjectile whenever canFire is true. FireProjectile starts fireRateDelay, which
 * clears canFire and sets it again after the interval, and a coroutine that holds the animator's
 * isFiring flag for the length of the firing clip. Each projectile is a new instance pulled by the
 * attractor chosen through attractorIndex and carries this tower's damage, ratings and life time.
 */
using UnityEngine;
using System.Collections;

public class ProjectileTowerScript : MonoBehaviour {

	FauxGravityAttractor m_Attractor;

	[Header ("The index of the gravitational pull it is attached to.")]
	public int attractorIndex;

	[Header ("The projectile prefab object.")]
	public GameObject projectilePrefab;

	[Header ("The projectile launch mount transform.")]
	public Transform rangedTarget;

	public AudioClip firingClip;
	AudioSource audioSource;

	public GameObject projectileGameObject;
	protected Animator animator;
	public AnimationClip projectileFiringClip;

	bool canFire;
	
	[Header ("Interval between the last fire shot by the cannon.")]
	public float rateOfFire = 3f;

	[Header ("Projectile Life Time.")]
	public float projectileLifeTime = 5f;

	[Header ("Base Projectile Damage.")]
	public int projectileDamage = 10;

	[Header ("The projectile's chance to hit rating.")]
	public int projectileHitRating = 50;

	[Header ("The projectile's critical chance rating.")]
	public int projectileCritRating = 5;

	// Use this for initialization
	void Start ()
	{	
		// attractorIndex must be a valid index into GameManager.instance.m_Attractor, and
		// GameManager.instance must be set before this Start runs.
		m_Attractor = GameManager.instance.m_Attractor [attractorIndex];
		animator = projectileGameObject.GetComponent<Animator>();
		audioSource = GetComponent<AudioSource>();
		canFire = true;
	}

	void FireProjectile ()
	{
		GameObject projectile = (GameObject)Instantiate (projectilePrefab);
		audioSource.clip = firingClip;
		audioSource.Play();

		if (projectile == null) {
			return;		
		}

		// StartCoroutine runs fireRateDelay up to its first yield at once, so canFire is already
		// false before the next Update.
		StartCoroutine(fireRateDelay());
		StartCoroutine(firingAnimationStateHandler());


		projectile.SetActive (true);
		projectile.transform.position = rangedTarget.position;
		projectile.transform.rotation = rangedTarget.rotation;

		FauxGravityBody m_Body = projectile.GetComponent<FauxGravityBody> ();
		m_Body.m_Attractor = m_Attractor;

		ParticleBaseController pController = projectile.GetComponent<ParticleBaseController>();
		// These values are set before the projectile's own Start runs, so its life-time coroutine
		// uses projectileLifeTime. autoDestroy makes it destroy the projectile when that time
		// ends, not just deactivate it.
		pController.autoDestroy = true;
		pController.particleLifeTime = projectileLifeTime;
		pController.damage = projectileDamage;
		pController.hit_rating = projectileHitRating;
		pController.crit_rating = projectileCritRating;
	}

	IEnumerator fireRateDelay(){
		
		
		canFire = false;
		yield return new WaitForSeconds(rateOfFire);
		canFire = true;
	}

	IEnumerator firingAnimationStateHandler(){
		animator.SetBool("isFiring",true);
		yield return new WaitForSeconds(projectileFiringClip.length);
		animator.SetBool("isFiring",false);
	}

	// Update is called once per frame
	void Update ()
	{

		if (canFire) {

			FireProjectile ();

		}
	}
	
	void OnDestroy ()
	{
		
		CancelInvoke ();
	}
}
