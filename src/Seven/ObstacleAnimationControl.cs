/*
 * Plays a hit animation by setting the animator's isHit flag to true for the length of hitCip and
 * then back to false.
 */
using UnityEngine;
using System.Collections;

namespace Seven{
	public class ObstacleAnimationControl : MonoBehaviour {

		public Animator mAnimator;
		
		public AnimationClip hitCip;

	
		// Use this for initialization
		void Start () {
	
		}
	
		public void PlayHitAnimation()
		{
			// Clearing the flag first means a call made during an earlier hit switches isHit off
			// and on again.
			mAnimator.SetBool("isHit",false);
			StartCoroutine(_playHitAnimation());
		}

		IEnumerator _playHitAnimation(){
			if (mAnimator){
				mAnimator.SetBool("isHit",true);
			}
			
			yield return new WaitForSeconds(hitCip.length);
		
			if(mAnimator){
				mAnimator.SetBool("isHit",false);
				
			}
		}
	}
}
