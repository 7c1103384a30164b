/*
 * Applies one playback speed to every animation state, then poses the object at a chosen
 * normalized point of its default clip.
 */
using UnityEngine;

public class AnimSetup : MonoBehaviour {
	public float animStart;
	public float animSpeed = 1;
	
	void Start () {
		foreach (AnimationState state in animation) {
			state.speed = animSpeed;
		}
		
		AnimationClip clip = animation.clip;
		AnimationState animState = animation[clip.name];
		
		animState.enabled = true;
		animState.normalizedTime = animStart;
		animState.weight = 1;
		// Sample writes that pose at once; the state is then disabled so the clip does not advance
		// from there.
		animation.Sample();
		animState.enabled = false;
	}
}
