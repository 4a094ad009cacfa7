/*
 * Plays in-game particle effects and tweened animations around the player, and runs the death
 * sequence. Most effect methods instantiate a prefab offset from a given transform, parent it to
 * the player controller so it moves with the player, and play it; some schedule the clone's
 * destruction. The death sequence is chained by Invoke: ShowDieAnimation, then
 * ShowDieAnimationWithDelay, then either the use-cookie offer or the game-over screen.
 * ResumeDieAnimationAfterCookie undoes that pose when play continues. Scene objects are reached
 * through static fields on Ingame_script_handler.
 */
using UnityEngine;
using System;
using System.Collections;
using Soomla.Store;

	public class Ingame_animations : MonoBehaviour {
	
		public ParticleSystem _fire;
		public ParticleSystem _earth1;
		
		public ParticleSystem SU_Coin_Question_Pickup;
		
		public ParticleSystem Eternal_Light;
		
		public ParticleSystem SU_Star_Gold_3x3_Pickup;
		
		
		public ParticleSystem santa_throw_gift_chimney;
		public ParticleSystem santa_throw_gift_santa_hand;
		
		
		void OnEnable ()
		{
			
		}
		
		public void Play_gift_throw_hand(Transform trans)
		{
			// The effect is placed 0.2 below and 2.5 ahead on z of the given position, and this
			// clone is not destroyed here.
			ParticleSystem ps = Instantiate(santa_throw_gift_santa_hand, new Vector3(trans.position.x, trans.position.y - 0.2f, trans.position.z + 2.5f), Quaternion.identity);
			
			if(ps != null)
			{			
				ps.transform.parent = Ingame_script_handler._Ingame_playerController.transform;				
				ps.Play();
			}
			else
			{
				UnityEngine.Debug.Log("Ingame_animations.Play_su_pickup_medium_1() -> unable to play object is null");
			}		
		}
		
		public void Play_gift_throw_chimney_effect(Transform trans)
		{
			ParticleSystem ps = Instantiate(santa_throw_gift_chimney, new Vector3(trans.position.x, trans.position.y, trans.position.z), Quaternion.identity);
			
			if(ps != null)
			{			
				ps.transform.parent = Ingame_script_handler._Ingame_playerController.transform;				
				ps.Play();
				
				// The clone is removed one second after it starts, by the coroutine below.
				StartCoroutine(DestroyWithDelay(ps.gameObject, 1.0f));
			}
			else
			{
				UnityEngine.Debug.Log("Ingame_animations.Play_su_pickup_medium_1() -> unable to play object is null");
			}		
		}
		
		
		public void Play_su_pickup_medium_1(Transform trans, float addY)
		{				
			// addY lifts the effect above the given position, and it also sits 0.5 ahead on z.
			ParticleSystem ps = Instantiate(SU_Coin_Question_Pickup, new Vector3(trans.position.x, trans.position.y + addY, trans.position.z + 0.5f), Quaternion.identity);
			
			if(ps != null)
			{			
				ps.transform.parent = Ingame_script_handler._Ingame_playerController.transform;				
				ps.Play();
				
				StartCoroutine(DestroyWithDelay(ps.gameObject, 1.0f));
			}
			else
			{
				UnityEngine.Debug.Log("Ingame_animations.Play_su_pickup_medium_1() -> unable to play object is null");
			}		
		}
		
		/// <summary>
		/// Waits the given number of seconds, then destroys the object; the one-shot effect clones
		/// use this for cleanup.
		/// </summary>
		public IEnumerator DestroyWithDelay(GameObject obj, float delay) 
		{	
			yield return new WaitForSeconds(delay);		
			Destroy(obj);
		}
		
		public void Play_SU_Star_Gold_3x3_Pickup()
		{					
			Debug.Log("_________Ingame_animations.Play_SU_Star_Gold_3x3_Pickup()________________");
			
			// This effect is instantiated at the prefab's own position and is not parented, so it
			// stays in world space; it is also not destroyed here.
			ParticleSystem ps = Instantiate(SU_Star_Gold_3x3_Pickup);
			
			if(ps != null)
			{			
				ps.Play();
			}
			else
			{
				UnityEngine.Debug.Log("Ingame_animations.Play_su_pickup_medium_1() -> unable to play object is null");
			}		
		}
		
		public void Play_Eternal_Light(Transform trans, float addY)
		{				
			ParticleSystem ps = Instantiate(Eternal_Light, new Vector3(trans.position.x, trans.position.y + addY, trans.position.z + 0.5f), Quaternion.identity);
			
			if(ps != null)
			{			
				ps.transform.parent = Ingame_script_handler._Ingame_playerController.transform;				
				ps.Play();
			}
			else
			{
				UnityEngine.Debug.Log("Ingame_animations.Play_su_pickup_medium_1() -> unable to play object is null");
			}		
		}
		
		public void PlayFire(Transform trans, float addY)
		{
			// Unlike the other effects, the single assigned fire system is moved and replayed
			// rather than cloned.
			_fire.transform.position = new Vector3(trans.position.x, trans.position.y + addY, trans.position.z);
			_fire.Play();
		}
		
		public void PlayEarth1(Transform trans, float addY)
		{
		}
		
		public void MoveObjectWithShield(GameObject go)
		{
			Debug.Log("________________________________________________________Ingame_animations.MoveObjectWithShield()");
			
			// Pushes the object 10 units along z while spinning it 60 degrees on each axis. The
			// 0.4 second destroy matches the tween length, so the object vanishes as the motion
			// ends.
			Vector3 pos_new = new Vector3(go.transform.position.x, go.transform.position.y, go.transform.position.z + 10.0f);
			
			Vector3 vec3_rotation = new Vector3(60f, 60f, 60f);
			
			iTween.MoveTo(go, pos_new, 0.4f);			
			iTween.RotateAdd(go, vec3_rotation, 0.4f);
			
			Destroy(go, 0.4f);			
		}
		
		public void MoveCollectableWithMagnetToPaayerController(Transform santahand, GameObject collectable)
		{			
			// Starts pulling the collectable toward the player's right hand at 10 units per
			// second.
			StartCoroutine(MoveCollectableToSantaHand(santahand.position, 10f, collectable.transform));
		}
		 
		private IEnumerator MoveCollectableToSantaHand(Vector3 end, float speed, Transform collectable)
		{						
			// The target is read from the hand again every frame, so the collectable chases a
			// moving hand. The loop ends once MoveTowards lands exactly on the hand.
			while(Vector3.Distance(collectable.position, end) > 0)
			{			
				end = Ingame_script_handler._Ingame_playerController._santa_right_hand.position;
				collectable.position = Vector3.MoveTowards(collectable.position, end, speed*Time.deltaTime);			
				yield return 0;
			}
			
			collectable.position = end;
			
			// After arriving, the collectable is deactivated rather than destroyed.
			collectable.gameObject.SetActive(false);  
		}
		
		
		public void ShowCollectableAnimation(Transform santahand)
		{
		}
		
		public void ShowDieAnimation(GameObject playercontroller, GameObject present)
		{	
			Vector3 vec3_start = new Vector3(0, -100, 0);
			
			// Over one second, the player flies to the middle_bottom anchor, 5 units further along
			// z, while rotating to -100 on y.
			Vector2 anchor = Ingame_script_handler._Ingame_playerController._positions[Ingame_playerController.Player_Position.middle_bottom];			
			Vector3 destination = new Vector3(anchor.x, anchor.y, playercontroller.transform.position.z + 5);
			
			LeanTween.move(playercontroller, destination, 1.0f);
			LeanTween.rotate(playercontroller, vec3_start, 1.0f);
			
			Ingame_script_handler._Ingame_playerController._santa_animator.SetTrigger(Ingame_playerController.SantaAnimations_ingame.idle4.ToString());
			
			// Invoke takes the method name as a string, so renaming the target breaks this without
			// a compile error. The 1.1 second delay lets the one-second tweens finish first.
			Invoke("ShowDieAnimationWithDelay", 1.1f);
		}
		
		public void ShowDieAnimationWithDelay()
		{
			GameObject go = Ingame_script_handler._Ingame_playerController._present.gameObject;
			go.GetComponent<Rotate_presents>().enabled = false;
			
			Animation anim_deer1 = Ingame_script_handler._Ingame_playerController._reindeer1_root.GetComponent<Animation>();
			anim_deer1.Play(Ingame_playerController.ReindeerAnimations.WLObjDeer_Drinking.ToString());
			
			Animation anim_deer2 = Ingame_script_handler._Ingame_playerController._reindeer2_root.GetComponent<Animation>();
			anim_deer2.Play(Ingame_playerController.ReindeerAnimations.WLObjDeer_Drinking.ToString());
			
			Animation anim_deer3 = Ingame_script_handler._Ingame_playerController._reindeer3_root.GetComponent<Animation>();
			anim_deer3.Play(Ingame_playerController.ReindeerAnimations.WLObjDeer_Drinking.ToString());
			
			// The cookie offer appears only when the cookie balance is above zero and the tutorial
			// is complete; otherwise game over follows half a second later.
			if(StoreInventory.GetItemBalance("currency_cookie") > 0 && Ingame_settings.GetInst().property_toturial_complete)
			{
				Invoke("ShowUseCookieWithDelay", 0.5f);
			}
			else
			{			
				Invoke("ShowGameoverWithDelay", 0.5f);
			}		
		}
		
		private void ShowGameoverWithDelay()
		{							
			
			Ingame_script_handler._Ingame_gameover.ShowGameover();
		}
		
		/// <summary>
		/// Reverses ShowDieAnimationWithDelay: it refills the heart, restarts the present's
		/// rotation and the reindeer running, and resets the player.
		/// </summary>
		public void ResumeDieAnimationAfterCookie()
		{
			Ingame_script_handler._Ingame_hud.heart_button_bottom.fillAmount = 1f;
			
			GameObject go = Ingame_script_handler._Ingame_playerController._present.gameObject;
			go.GetComponent<Rotate_presents>().enabled = true;
			
			Animation anim_deer1 = Ingame_script_handler._Ingame_playerController._reindeer1_root.GetComponent<Animation>();
			anim_deer1.Play(Ingame_playerController.ReindeerAnimations.WLObjDeer_Running_B.ToString());
			
		             			
			Animation anim_deer2 = Ingame_script_handler._Ingame_playerController._reindeer2_root.GetComponent<Animation>();
			anim_deer2.Play(Ingame_playerController.ReindeerAnimations.WLObjDeer_Running_B.ToString());
			
			
			Animation anim_deer3 = Ingame_script_handler._Ingame_playerController._reindeer3_root.GetComponent<Animation>();
			anim_deer3.Play(Ingame_playerController.ReindeerAnimations.WLObjDeer_Running_B.ToString());
			
			
			// The player is turned back to zero rotation over one second, starting 0.1 seconds
			// from now.
			Invoke("ResumeWithDelay", 0.1f);			
			
			Ingame_script_handler._Ingame_playerController.ResetAfterUseCookie();
			
			Ingame_audio_assistant.GetInst().Play_ingame_usecookie_restart();
		 }
		
		private void ResumeWithDelay()
		{
			Vector3 vec3_start = new Vector3(0, 0, 0);
			
			iTween.RotateTo(Ingame_script_handler._Ingame_playerController._playercontroller.gameObject, vec3_start, 1.0f);
		}

		
		private void ShowUseCookieWithDelay()
		{					
			Ingame_script_handler._Ingame_useCookie.ShowUseCookie();
		}
	}
