/*
 * Plays "eatingWorld" when the shared pet is angry, otherwise "smilingWorld".
 */
using UnityEngine;

public class PetAndWorldAnimation : MonoBehaviour {

	public Animator petAndWorldAnimation;

	public void StartAnimation ()
	{
		if(GameData.instance.pet.moodState == Pet.enMoodState.angry)
		{
			petAndWorldAnimation.Play("eatingWorld");
		}
		else
		{
			petAndWorldAnimation.Play("smilingWorld");
		}
	}

}
