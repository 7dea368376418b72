/*
 * Plays named animations one at a time from a first-in-first-out queue by writing Animator
 * parameters and watching layer 0's state tag. Setup must run before Play or PlayQueued, which
 * read the table it supplies. FixedUpdate dequeues an entry on one tick, writes its start
 * parameter on the next, then waits for the finish tag before writing the stop parameter and
 * firing the completion callback. A looping entry stays current until Stop or Play clears it, so
 * later queued entries wait. Stop restores every parameter this controller has written to its
 * recorded earlier value.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Animator))]
public class AnimatorController : MonoBehaviour {

	private Animator anim;
	private Dictionary<string, AnimatorAnimation> animationSet;
	
	private AnimatorAnimation currentAnimation;
	private List<AnimatorAnimation> animationQ;
	/// <summary>
	/// Set when an entry is dequeued and cleared once its start parameter has been written.
	/// </summary>
	private bool play;
	private AnimationCompleteCallbackHandler animCompleteCallback;
	public CurrentlyPlayingCallbackHandler currentlyPlayingCallback;
	
	/// <summary>
	/// Value each parameter held before its first start write, with one entry per parameter name.
	/// </summary>
	private List<AnimTransition> defaultFieldsList;
	
	void Awake () {
		anim = GetComponent<Animator>();
		animationQ = new List<AnimatorAnimation>();
		currentAnimation = null;
		animationSet = null;
		play = false;
		
		defaultFieldsList = new List<AnimTransition>();
	}
	
	void FixedUpdate () {
		
		AnimatorStateInfo animState = anim.GetCurrentAnimatorStateInfo(0); //first layer	
			
		//dont do anything if we are transitioning into or out of a state - let it happen first.
		if(anim.IsInTransition(0)) {
			return;
		}

		if(currentAnimation != null) {

			if(play) {
				AnimTransition startTrans = currentAnimation.startTransition;  			
				// Recorded before the write so Stop can restore it.
				setDefaultField(startTrans);				
				// An unrecognised type string drops the animation without calling the completion
				// callback.
				if(!setField(startTrans)) {
					print("Invalid fieldType for startTransition " + startTrans.fieldType + " during animation " + currentAnimation.tag);
					currentAnimation = null;
					playingCallback(string.Empty);
				}
				play = false; //turn off signal to transition in. we no longer need it.
			}else if(!currentAnimation.loopingAnim){  //don't transition out of an anim if it's looping.
				// TurnLeft and TurnRight both end when the state tagged TurnComplete is reached.
				if(animState.IsTag (currentAnimation.finishTag)) {
					//go to the end state
					AnimTransition stopTrans = currentAnimation.stopTransition;
					if(!setField(stopTrans)) {
						print("Invalid fieldType for stopTransition " + stopTrans.fieldType + " during animation " + currentAnimation.tag);
					}
					if(animCompleteCallback != null) {
						// Receives the entry's tag, not its finish tag.
						animCompleteCallback(currentAnimation.tag); 
					}

					currentAnimation = null;						
					playingCallback(string.Empty);
				}else{
					playingCallback(currentAnimation.tag);
				}
			}
		}else{
			//grab next item off of Q and set signal to move to decided state
			if(animationQ.Count > 0) {
				// Index 0 is the oldest entry, so order is first in, first out.
				currentAnimation = animationQ[0];
				animationQ.RemoveAt(0);
				playingCallback(currentAnimation.tag);
				play = true;
			}
		}
	}
	
	#region interface
	public void Setup(Dictionary<string, AnimatorAnimation> _set, AnimationCompleteCallbackHandler callback) {
		animationSet = _set;
		animCompleteCallback = callback;
	}
	
	/// <summary>
	/// Unknown names are ignored; the same entry may be queued more than once.
	/// </summary>
	public void PlayQueued(string animName) {
		if(animationSet.ContainsKey(animName)) {
			animationQ.Add(animationSet[animName]);
		}
	}
	
	public void Play(string animName) {
		Stop ();
		
		PlayQueued(animName);
	}
	
	public void Stop() {
		currentAnimation = null;
		play = false;
		
		animationQ.Clear();
		//clear all active signals back to default values.
		for(int i = 0; i < defaultFieldsList.Count; ++i) {
			setField(defaultFieldsList[i]);
		}
		playingCallback(string.Empty);
	}
	
	public void SetSpeed(float speed) {
		anim.speed = speed;
	}
	
	/// <summary>
	/// Matching is case-sensitive and the cast needs the exact boxed type, so "Integer" must carry
	/// an int, not a float.
	/// </summary>
	bool setField(AnimTransition trans) {
		bool ret = false;
		if(trans.fieldType == "bool") {
			anim.SetBool(trans.fieldName, (bool)trans.fieldValue);
			ret = true;
		} else if (trans.fieldType == "Integer") {
			anim.SetInteger(trans.fieldName, (int)trans.fieldValue);
			ret = true;			
		} else if (trans.fieldType == "float") {
			anim.SetFloat(trans.fieldName, (float)trans.fieldValue);					
			ret = true;
		}
		return ret;
	}
	
	void setDefaultField(AnimTransition trans) {
		// Looked up by name alone, so TurnLeft and TurnRight share one "Turn" entry and the first
		// recorded value is kept.
		AnimTransition defaultField = defaultFieldsList.Find((obj) => {return (obj.fieldName == trans.fieldName);});
		if(defaultField == null) {
			object val = null;
			if(trans.fieldType == "bool") {
				val = anim.GetBool(trans.fieldName);
			} else if (trans.fieldType == "Integer") {
				val = anim.GetInteger(trans.fieldName);				
			} else if (trans.fieldType == "float") {
				val = anim.GetFloat(trans.fieldName);	
			}
			if(val != null) {
				defaultField = new AnimTransition(trans.fieldName, trans.fieldType, val);
				defaultFieldsList.Add(defaultField);
			}
		}
	}
	
	void playingCallback(string animName) {
		if(currentlyPlayingCallback != null) {
			currentlyPlayingCallback(animName);
		}
	}
	#endregion
}
