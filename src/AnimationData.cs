using UnityEngine;
using System.Collections.Generic;

public class AnimationData
{
	/// <summary>
	/// Play and PlayQueued look up these keys. fieldType must be exactly "bool", "Integer" or
	/// "float", and the boxed fieldValue must be that type too. Otherwise setField rejects the
	/// entry or the cast throws. TurnLeft and TurnRight share the Turn integer (-1 or 1) and both
	/// end on the TurnComplete tag. The four specials all end on SpecialComplete. Walk loops, so it
	/// never stops by itself.
	/// </summary>
	public static Dictionary<string, AnimatorAnimation> troopAnimations = new Dictionary<string, AnimatorAnimation>() {
		/*
		technically, Trigger fields would corrospond to a tag, not an animation. 
		So, the AnimatorAnimation class will have a tag field, which relates to the particular = serialized Tag of the device in Unity's Animator
		
		FSMs can be triggered either by boolean, int, or float fields.
		Transitions between states, and field comparisons(conditions) have been set up in the Unity editor. Reference it when modifying the fsm.
		*/
		//setup all the animations here.		
		{"Walk", new AnimatorAnimation{tag="Walk", finishTag="Walk", startTransition=new AnimTransition("Walk", "bool", true), stopTransition=new AnimTransition ("Walk", "bool", false), loopingAnim=true}},
		{"TurnLeft", new AnimatorAnimation(){tag="TurnLeft", finishTag="TurnComplete", startTransition=new AnimTransition("Turn", "Integer", -1), stopTransition=new AnimTransition("Turn", "Integer", 0)}},
		{"TurnRight", new AnimatorAnimation(){tag="TurnRight", finishTag="TurnComplete", startTransition=new AnimTransition("Turn", "Integer", 1), stopTransition=new AnimTransition("Turn", "Integer", 0)}},
		{"Death", new AnimatorAnimation(){tag="Death", finishTag="Death", startTransition=new AnimTransition("Death", "bool", true), stopTransition=new AnimTransition("Death", "bool", false)}},
		{"BlowTrumpet", new AnimatorAnimation(){tag="BlowTrumpet", finishTag="SpecialComplete", startTransition=new AnimTransition("BlowTrumpet", "bool", true), stopTransition=new AnimTransition("BlowTrumpet", "bool", false)}},
		{"ThrowBoulder", new AnimatorAnimation(){tag="ThrowBoulder", finishTag="SpecialComplete", startTransition=new AnimTransition("ThrowBoulder", "bool", true), stopTransition=new AnimTransition("ThrowBoulder", "bool", false)}},
		{"Casting", new AnimatorAnimation(){tag="Casting", finishTag="SpecialComplete", startTransition=new AnimTransition("Casting", "bool", true), stopTransition=new AnimTransition("Casting", "bool", false)}},
		{"FireBow", new AnimatorAnimation(){tag="FireBow", finishTag="SpecialComplete", startTransition=new AnimTransition("FireBow", "bool", true), stopTransition=new AnimTransition("FireBow", "bool", false)}}		
	};
}
