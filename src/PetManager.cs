/*
 * Links UI buttons and Unity's lifecycle to the Pet held by GameData. Awake caches components and
 * seeds default values on a first run. Start then either restores a saved pet or hides it until
 * the birth sequence runs. The birth sequence, WaitForAnimationToPlay, initializes the game and
 * starts the pet's living loop. The care actions wake a sleeping pet and require the idle state,
 * then either hand off to ActionCoroutines with an animation or start a negative-answer coroutine.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Guarantees that the GetComponent calls in Awake find both components.
/// </summary>
[RequireComponent (typeof(IndicatorManager))]
[RequireComponent (typeof(ActionCoroutines))]
public class PetManager : MonoBehaviour {

	[HideInInspector]
	public Pet pet;
	[HideInInspector]
	public ActionCoroutines actionCoroutines;
	[HideInInspector]
	public IndicatorManager indicatorManager;
	public UIManager uiManager;
	public MainGameManager mainGameManager;

	public GameObject bornSprite;

	public Animator petAnimations;
	public Animator petBorn;
	public Animator sleepBarIcon;

	public bool isInitialize;

	//Pet forms
	public GameObject petSprite;
	public GameObject idle1;
	public GameObject idle2;
	public GameObject adolescentSprite;
	public GameObject adultSprite;

	void Awake()
	{
		pet = GameData.instance.pet;
		indicatorManager = GetComponent<IndicatorManager>();
		actionCoroutines = GetComponent<ActionCoroutines>();

		// Defaults are written in Awake, before any Start reads the pet.
		if(GameData.instance.isFirstTime)
		{
			SetDefaultValues();
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		if(!GameData.instance.isFirstTime)
		{
			InitializeGame();
		}
		else
		{
			// On a first run the pet stays hidden until the birth sequence shows it.
			EnablePetByState(false);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		UpdateLastState();
	}

	void UpdateLastState()
	{
		if(pet.state == Pet.enState.idle)
		{
			PlayMood();
		}

		if(pet.state == Pet.enState.negativeAnswer)
		{
			petAnimations.Play("negative");
		}
	}

	public void InitializeGame()
	{
		PlayerPrefs.SetInt("isInitializeGame", 1);

		mainGameManager.isInitialize = true;

		EnablePetByState(true);

		pet.CheckWeight();

		uiManager.UpdateName();
		
		PlayMood();
		
		if(pet.state == Pet.enState.sleeping)
		{
			SetPetBlackColor();
			
			petAnimations.Play("sleep");
			
			sleepBarIcon.SetBool("isSleeping", true);
		}
		// A starving pet cannot stay asleep, matching Sleep's refusal when hunger is 0.
		if(pet.hungerBar == 0)
		{
			WakeUpIfSleeping();
		}
		
		uiManager.UpdateName();
		uiManager.SetActualNameOnInput();
	}
	
	IEnumerator WaitForAnimationToPlay(float animLenght)
	{
		// State none makes CanDoAction fail and stops idle mood playback while the animation runs,
		// and the living loop is halted too.
		pet.state = Pet.enState.none;
		
		pet.StopAllPetCoroutines();
		
		uiManager.blackBackground.SetActive(false);
		
		uiManager.shareButton.SetActive(false);
		
		uiManager.editButton.SetActive(false);
		
		EnablePetByState(false);
		
		bornSprite.SetActive(true);
		
		indicatorManager.HideAllObjectsOnScreen();
		
		yield return new WaitForSeconds(animLenght);
		
		bornSprite.SetActive(false);

		if (GameData.instance.isFirstTime) {
			GameData.instance.NotificationsInit();
		}
		GameData.instance.isFirstTime = false;
		
		InitializeGame();
		
		pet.StartLiving();
		
		// Idle is set last, so actions open only after the loop has started.
		pet.state = Pet.enState.idle;
	}
	
	public void EnablePetByState(bool value)
	{
		// Each later stage adds sprite layers on top of the earlier ones. Elder and God take Prime's
		// layers.
		switch(pet.stage)
		{
		case Pet.enStage.Infancy:
			petSprite.SetActive(value);
			break;
		case Pet.enStage.Adolescence:
			petSprite.SetActive(value);
			adolescentSprite.SetActive(value);
			break;
		case Pet.enStage.Prime:
		case Pet.enStage.Elder:
		case Pet.enStage.God:
			petSprite.SetActive(value);
			adolescentSprite.SetActive(value);
			adultSprite.SetActive(value);
			break;
		}
	}
	
	void WakeUpIfSleeping()
	{
		if(pet.state == Pet.enState.sleeping)
		{
			SetPetDefaultColor();
			
			pet.state = Pet.enState.idle;
			
			sleepBarIcon.SetBool("isSleeping",false);
			
			indicatorManager.lampLightSprite.sprite = indicatorManager.lightsOn;
		}
	}

	public void SetName(string value)
	{
		if(value == string.Empty)
		{
			return;
		}

		pet.namePet = value;
	}
	
	/// <summary>
	/// Only an idle pet accepts actions. Callers wake a sleeping pet first, so sleep does not block
	/// them.
	/// </summary>
	bool CanDoAction()
	{
		if(pet.state == Pet.enState.idle)
		{
			return true;
		}
		return false;
	}

	public void Feed()
	{
		WakeUpIfSleeping();
		uiManager.CleanScreen();
		
		if(!CanDoAction())
		{
			return;
		}

		// A full or sick pet is refused. A food name that matches no case does nothing.
		if(pet.hungerBar < 100 && pet.sick != 1)
		{
			string who = uiManager.confirmButtonFoodWho.who;
			
			switch(who)
			{
			case "triton":
				if(GameData.instance.coins >= 15)
				{	
					StartCoroutine(actionCoroutines.EatingCoroutine(2,0,20,0,15,-15,who));
					petAnimations.Play("eat");
					uiManager.source.PlayOneShot(uiManager.buyItem);
				}
				else
				{
					uiManager.ShowNoMoneyPanel();
				}
				break;
				
			case "fish":
				if(GameData.instance.coins >= 10)
				{
					StartCoroutine(actionCoroutines.EatingCoroutine(1,0,17,0,10,-10,who));
					petAnimations.Play("eat");
					uiManager.source.PlayOneShot(uiManager.buyItem);
				}
				else
				{
					uiManager.ShowNoMoneyPanel();
				}
				break;
				
			case "men":
				if(GameData.instance.coins >= 20)
				{
					StartCoroutine(actionCoroutines.EatingCoroutine(5,0,25,0,20,-20,who));
					petAnimations.Play("eat");
					uiManager.source.PlayOneShot(uiManager.buyItem);
				}
				else
				{
					uiManager.ShowNoMoneyPanel();
				}
				break;
			}
		}
		else
		{
			StartCoroutine(actionCoroutines.NegativeAnswerCoroutine("hungerBar"));
		}
	}

	public void DoActivities()
	{
		WakeUpIfSleeping();
		uiManager.CleanScreen();
		
		if(!CanDoAction())
		{
			return;
		}
		
		// Play needs more than 10 energy and a pet that is not sick.
		if(pet.energyBar > 10 && pet.sick != 1)
		{
			string who = uiManager.confirmButtonActivityWho.who;

			switch(who)
			{
			case "DestroyCities":
				if(GameData.instance.coins >= 10)
				{
					StartCoroutine(actionCoroutines.ActivitiesCoroutine(-20,-10,0,20,0,-10, who));
					petAnimations.Play("play");
					uiManager.source.PlayOneShot(uiManager.buyItem);
				}
				else
				{
					uiManager.ShowNoMoneyPanel();
				}
				break;
				
			case "Nightmare":
				if(GameData.instance.coins >= 5)
				{
					StartCoroutine(actionCoroutines.ActivitiesCoroutine(-10,-5,0,15,0,-5, who));
					petAnimations.Play("play");
					uiManager.source.PlayOneShot(uiManager.buyItem);
				}
				else
				{
					uiManager.ShowNoMoneyPanel();
				}
				break;
				
			case "Prays":
			if(GameData.instance.coins >= 5)
				{
					StartCoroutine(actionCoroutines.ActivitiesCoroutine(10,5,0,15,0,-5,who));
					petAnimations.Play("play");
					uiManager.source.PlayOneShot(uiManager.buyItem);
				}
				else
				{
					uiManager.ShowNoMoneyPanel();
				}
				break;
				
			case "SinkBoats":
				if(GameData.instance.coins >= 10)
				{

					StartCoroutine(actionCoroutines.ActivitiesCoroutine(20,10,0,20,0,-10, who));
					petAnimations.Play("play");
					uiManager.source.PlayOneShot(uiManager.buyItem);
				}
				else
				{
					uiManager.ShowNoMoneyPanel();
				}
				break;
			}
		}
		else
		{
			StartCoroutine(actionCoroutines.NegativeAnswerCoroutine("energyBar"));
		}

	}

	/// <summary>
	/// Toggles sleep. It does not check CanDoAction, and it refuses to sleep when hunger is 0 or
	/// the pet is sick.
	/// </summary>
	public void Sleep()
	{
		uiManager.CleanScreen();
		
		if(pet.state == Pet.enState.sleeping)
		{
			WakeUpIfSleeping();
			uiManager.HomeScreen();
		}
		else if(pet.hungerBar != 0 && pet.sick != 1)
		{
			pet.state = Pet.enState.sleeping;
			SetPetBlackColor();
			petAnimations.Play("sleep");
			sleepBarIcon.SetBool("isSleeping", true);
		}
		else
		{
			uiManager.HomeScreen();
			StartCoroutine(actionCoroutines.NegativeAnswerCoroutine("hungerBar"));
		}
	}

	public void Heal()
	{
		WakeUpIfSleeping();
		uiManager.CleanScreen();
		
		if(!CanDoAction())
		{
			return;
		}

		if(pet.sick == 1)
		{
			StartCoroutine(actionCoroutines.HealingCoroutine());
			petAnimations.Play("heal");
		}
		else
		{
			StartCoroutine(actionCoroutines.NegativeAnswerCoroutine("healthBar"));
		}
	}

	public void Clean()
	{
		WakeUpIfSleeping();
		uiManager.CleanScreen();
		
		if(!CanDoAction())
		{
			return;
		}

		if(pet.poopOnScreen == 1)
		{
			StartCoroutine(actionCoroutines.CleaningCoroutine());
			petAnimations.Play("clean");
		}
		else
		{
			StartCoroutine(actionCoroutines.NegativeAnswerCoroutine(string.Empty));
		}
	}

	public void Bath()
	{
		WakeUpIfSleeping();
		uiManager.CleanScreen();
		
		if(!CanDoAction())
		{
			return;
		}

		StartCoroutine(actionCoroutines.BathingCoroutine());
		petAnimations.Play("bathBubbles");
	}

	public void PlayMood()
	{
		switch(pet.moodState)
		{
		case Pet.enMoodState.angry:
			petAnimations.Play("mood_angry");
			break;
		case Pet.enMoodState.exited:
			petAnimations.Play("mood_exited");
			break;
		case Pet.enMoodState.happy:
			petAnimations.Play("mood_happy");
			break;
		case Pet.enMoodState.none:
			petAnimations.Play("idle");
			break;
		case Pet.enMoodState.sad:
			petAnimations.Play("mood_sad");
			break;
		default:
			petAnimations.Play("idle");
			break;
		}
	}

	public void SetPetDefaultColor()
	{
		idle1.GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
		idle2.GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
		adolescentSprite.GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
		adultSprite.GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
	}

	/// <summary>
	/// Greys the sprites to 159 and switches the lamp to its off sprite. SetPetDefaultColor
	/// reverses both.
	/// </summary>
	public void SetPetBlackColor()
	{
		indicatorManager.lampLightSprite.sprite = indicatorManager.lightsOff;
		idle1.GetComponent<SpriteRenderer>().color = new Color32(159,159,159,255);
		idle2.GetComponent<SpriteRenderer>().color = new Color32(159,159,159,255);
		adolescentSprite.GetComponent<SpriteRenderer>().color = new Color32(159,159,159,255);
		adultSprite.GetComponent<SpriteRenderer>().color = new Color32(159,159,159,255);



	}

	public void Invoke()
	{
		indicatorManager.HideAllObjectsOnScreen();
		// Runs the 4-second birth sequence and starts an interstitial ad coroutine.
		StartCoroutine(WaitForAnimationToPlay(4));

		AdsManager.instance.StartInterstitialCoroutine();
		
	}

	public void RestartGame()
	{
		WakeUpIfSleeping();
		// The coroutine runs synchronously up to its first yield, so the old stage's sprites are
		// hidden before SetDefaultValues resets stage to Infancy.
		StartCoroutine(WaitForAnimationToPlay(4));
		SetDefaultValues();
		uiManager.CleanScreen();
		indicatorManager.HideAllObjectsOnScreen();
	}

	public void SetDefaultValues()
	{
		// Random.Range with int arguments excludes the upper bound, so any index into foodsArray
		// can be chosen.
		pet.favoriteFood = pet.foodsArray[UnityEngine.Random.Range(0,pet.foodsArray.Length)];

		pet.hungerBar = 10;
		pet.energyBar = 80;
		pet.healthBar = 50;
		pet.happinessBar = 10;
		pet.poopOnScreen = 0;
		pet.stinkOnScreen = 0;
		pet.stage = Pet.enStage.Infancy; 
		pet.state = Pet.enState.none;
		pet.age = 0;
		pet.weight = 45.0f; 
		pet.namePet = "Cthulhu";
		pet.sick = 0;
		pet.weightAlert = 0;
		pet.witnessAlert = 0;
		pet.level = 0;
		pet.levelBar = 0;
		pet.ageTimeCounter = 0;
		// RestartWitness followed by the recount brings witnessAliveCounter back to 10.
		pet.RestartWitness();
		pet.UpdateWitnessAliveCounter();
	}

}
