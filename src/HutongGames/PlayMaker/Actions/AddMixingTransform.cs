/*
 * Animation action that, on entering its state, finds a named AnimationState on the owner
 * GameObject's Animation component and adds a mixing transform found by path, so the animation
 * plays only on that part of the hierarchy.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Animation)]
	[Tooltip("Play an animation on a subset of the hierarchy. " +
		"E.g., A waving animation on the upper body.")]
	public class AddMixingTransform : FsmStateAction
	{
		[RequiredField]
		[CheckForComponent(typeof(Animation))]
		[Tooltip("The GameObject playing the animation.")]
		public FsmOwnerDefault gameObject;

		[RequiredField]
		[Tooltip("The name of the animation to mix. NOTE: The animation should already be added to the Animation Component on the GameObject.")]
		public FsmString animationName;

		[RequiredField]
		[Tooltip("The mixing transform. E.g., root/upper_body/left_shoulder")]
		public FsmString transform;

		[Tooltip("If recursive is true all children of the mix transform will also be animated.")]
		public FsmBool recursive;


		public override void Reset()
		{
			gameObject = null;
			animationName = string.Empty;
			transform = string.Empty;
			// The default is true, so children of the mix transform are animated unless this is
			// turned off.
			recursive = true;
		}

		public override void OnEnter()
		{
			DoAddMixingTransform();
			
			// Finish is called even when a lookup fails, so the action always completes on entry.
			Finish();
		}

	
		void DoAddMixingTransform()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (go == null || go.animation == null)
			{
				return;
			}
			
			var anim = go.animation[animationName.Value] as AnimationState;
			if (anim == null)
				return;
			
			var mixTrans = go.transform.Find(transform.Value);
			anim.AddMixingTransform(mixTrans, recursive.Value);
		}
	}
}
