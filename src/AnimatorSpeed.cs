/*
 * On start, sets the Animator's speed and jumps its state to normalized Time.
 */
using UnityEngine;

public class AnimatorSpeed : MonoBehaviour {
	public float Time;
	public float Speed = 1;
	
	void Start () {
		GetComponent<Animator> ().speed = Speed;
		GetComponent<Animator> ().ForceStateNormalizedTime (Time);
	}
}
