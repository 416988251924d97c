/*
 * Simulates a virtual pet's needs on a clock. StartLiving restarts a coroutine that calls
 * LivingLogics(1) once a second, and LivingLogics can also take a larger blockTime. Each timed
 * rule adds blockTime to its own counter, acts once the counter reaches its threshold, then resets
 * it to 0, so a single call acts at most once per rule and drops any leftover time. Mood is the
 * average of the four bars and decides when witnesses are eaten. The count of surviving witnesses
 * drives level and stage. A non-zero seconds argument also sends a GameData notification carrying
 * that value.
 */
using UnityEngine;
using System.Collections;

public class Pet : MonoBehaviour {

	public int healthModifier = 1;
	public int energyModifier = 1;
	public int hungerModifier = 1;
	public int happinessModifier = 1;

	//Time in sec, counters and amounts
	public int ageTimeCounter;
	/// <summary>
	/// Starts above poopOnScreenTimeSec, so the first PoopLogic call with no poop present produces
	/// one at once.
	/// </summary>
	public int poopOnScreenTimeCounter = 18000;
	public int hungerTimeCouter;
	/// <summary>
	/// Thresholds are in seconds. At one tick per second, 160 means one bar point every 160 ticks.
	/// </summary>
	public int hungerTimeSec = 160;
	public int energyTimeCounter;
	public int energyTimeSec = 160;
	public int healthTimeCounter;
	public int healthTimeSec = 160;
	public int happinessTimeCounter;
	public int happinessTimeSec = 160;
	/// <summary>
	/// 43200 s is 12 hours, so age rises by one every 12 hours of counted time.
	/// </summary>
	public int ageTimeSec = 43200;
	public int eatWitnessTimeSec = 43200;
	public int poopOnScreenTimeSec = 7200;
	public int eatWitnessCounter;
	public int stinkOnScreenTimeCounter;
	public int stinkOnScreenTimeSec = 14400;
	[HideInInspector]
	public int actionTimeSec = 3;
	/// <summary>
	/// With all 10 witnesses alive, LevelLogic adds 1/4320 per second. That is one levelBar unit
	/// per 4320 s, and 100 units (one level) per 5 days.
	/// </summary>
	public float timeToIncreaseOnePercent = 4320.0f; //72 min

	//Bars
	public int hungerBar;
	public int energyBar;
	public int healthBar;
	public int happinessBar;
	public int moodBar;
	/// <summary>
	/// 0 or 1. HealthLogic and EnergyLogic also use it as a multiplier.
	/// </summary>
	public int sick;
	public int weightAlert;

	//World
	public int poopOnScreen;
	public int stinkOnScreen;
	public int hungerAlert;

	//Foods and witnesses
	public string favoriteFood;
	public string[] foodsArray = new string[] {"triton", "fish", "men"};
	/// <summary>
	/// Index-aligned with witnessStatus. RestartWitness replaces both arrays.
	/// </summary>
	public string[] witness = new string[] {	string.Empty,
												string.Empty, 
												string.Empty,
												string.Empty,
												string.Empty,
												string.Empty,
												string.Empty,
												string.Empty,
												string.Empty,
												string.Empty
											};

	/// <summary>
	/// 1 means alive and 0 means eaten. SacrificeWitness and UpdateWitnessAliveCounter read it.
	/// </summary>
	public int[] witnessStatus = new int[10];
	/// <summary>
	/// While set to 1, the next angry tick eats a witness without waiting for eatWitnessCounter.
	/// </summary>
	public int isFirstSacrifice = 1;
	
	//Pet Values
	public string namePet;
	public int age;
	public float weight;
	public enum enMoodState { none, 
						      exited, 
							  happy,
							  sad,
						      angry
							 };

	public enMoodState moodState;

	public enum enSpecie { Cthulhu
						 };
	
	public enum enStage { Infancy, 
						  Adolescence,
						  Prime,
						  Elder, 
						  God
						 };
	
	public enStage stage;

	public enum enState {
						  idle, 
						  sleeping,
						  eating, 
						  healing,
						  cleaning,
						  bathing,
						  playing,
						  negativeAnswer,
						  touching,
						  none
						};

	public enState state;

	public float levelBar;

	public int level;
	public int witnessAliveCounter;
	public int witnessAlert;
 
	/// <summary>
	/// Loops until StopAllCoroutines runs on this component. It omits seconds, so live ticks never
	/// send notifications.
	/// </summary>
	public IEnumerator InitLivingCoroutines()
	{
		while (true) 
		{
			LivingLogics(1);
			yield return new WaitForSeconds(1);
		}
	}
	
	string[] InitWitness()
	{
		string[] witnessArray = new string[] {"George", "Francis", "Henry", "Jhon", "Castro", "William", "Gustaf", "Randolph", "Herbert", "Lavinia"};
		return witnessArray;
	}

	int[] InitWitnessStatus()
	{
		int[] witnessStatusArray = new int[] {1,1,1,1,1,1,1,1,1,1};
		return witnessStatusArray;
	}

	/// <summary>
	/// Leaves witnessAliveCounter unchanged, so callers must follow it with
	/// UpdateWitnessAliveCounter.
	/// </summary>
	public void RestartWitness()
	{
		witness = InitWitness();
		witnessStatus = InitWitnessStatus();
	}

	public void LivingLogics(int blockTime, int seconds = 0)
	{
		// MoodLogic must run after the four bar updates so mood reflects this tick.
		// EatWitnessLogic must run after MoodLogic.
		HungerLogic(blockTime, seconds);
		HealthLogic(blockTime , seconds);
		EnergyLogic(blockTime);
		HappinessLogic(blockTime);
		AgeLogic(blockTime);
		PoopLogic(blockTime, seconds);
		MoodLogic();
		EatWitnessLogic(blockTime, seconds);
		StinkLogic(blockTime, seconds);
		LevelLogic(blockTime, seconds);
	}

	public void StartLiving()
	{
		// Stops any running loop first, so repeated calls never leave two loops ticking twice per
		// second.
		StopAllCoroutines();
		StartCoroutine(InitLivingCoroutines());
	}

	public void LevelLogic(int blockTime, int seconds = 0)
	{
		// The alert is also raised when no witness is left.
		if(witnessAliveCounter <= 3)
		{
			witnessAlert = 1;
		}
		else
		{
			witnessAlert = 0;
		}
		
		// With zero witnesses, levelBar stops growing.
		if(witnessAliveCounter > 0)
		{
			// Example: 5 alive gives 0.5/4320 per second. A blockTime of 3600 then adds about
			// 0.42.
			float percent = ((witnessAliveCounter/10.0f)/timeToIncreaseOnePercent);
			levelBar += (percent*blockTime);
			if(levelBar >= 100)
			{
				// Any excess over 100 is discarded, so one call raises level by at most 1.
				levelBar = 0;
				level++;
				if(level == 1)
				{
					stage = enStage.Adolescence;
				}
				if(level == 2)
				{
					stage = enStage.Prime;
				}
				if(level == 3)
				{
					stage = enStage.Elder;
				}
				// Levels above 4 keep the God stage.
				if(level >= 4)
				{
					stage = enStage.God;
				}
				if (seconds != 0) {
					GameData.instance.CreateNotification(LanguageManager.GOOD_NEWS, LanguageManager.LEVEL_UP, seconds);
				}
			}
		}
	}

	public void HungerLogic(int blockTime, int seconds = 0)
	{
		hungerTimeCouter += blockTime;

		if(hungerTimeCouter >= hungerTimeSec)
		{
			AddHunger(-hungerModifier);
			// hungerAlert stays 1 until a threshold check sees hunger above 0 again, so the
			// notification fires once per empty stretch.
			if(hungerBar == 0 && hungerAlert != 1)
			{
				hungerAlert = 1;
				if (seconds != 0) {
					GameData.instance.CreateNotification(LanguageManager.HUNGRY, LanguageManager.FEED_HIM, seconds);
				}
			}
			else if(hungerBar > 0)
			{
				hungerAlert = 0;
			}
			hungerTimeCouter = 0;
		}
	}

	public void HealthLogic(int blockTime, int seconds = 0)
	{
		healthTimeCounter += blockTime;
		
		if(healthTimeCounter >= healthTimeSec)
		{
			if(state == Pet.enState.idle)
			{
				// Health only falls while idle. Example: poop and stink present, not sick,
				// modifier 1 gives -2. With none of the three, the value is 0 and nothing changes.
				AddHealth(-healthModifier*(stinkOnScreen + poopOnScreen + sick));
			}

			// sick is only ever set here, never cleared.
			if(healthBar == 0 && sick != 1)
			{
				sick = 1;
				if (seconds != 0) {
					GameData.instance.CreateNotification(LanguageManager.SICK, LanguageManager.FEELS_BAD, seconds);
				}
			}

			healthTimeCounter = 0;
		}
	}

	public void EnergyLogic(int blockTime)
	{
		energyTimeCounter += blockTime;
		
		if(energyTimeCounter >= energyTimeSec)
		{
			// A sleeping pet that is starving or sick loses modifier*(sick+1): 2 when sick, 1 when
			// only hungry. Otherwise a sleeping pet gains 20 per interval, up to 100.
			if(state == Pet.enState.sleeping && (hungerBar == 0 || sick == 1))
			{
				AddEnergy(-energyModifier*(sick+1));
			}
			else if(state == Pet.enState.sleeping && energyBar < 100)
			{
				AddEnergy(energyModifier*20);
			}
			else if(state != Pet.enState.sleeping)
			{
				AddEnergy(-energyModifier);
			}
			
			energyTimeCounter = 0;
		}
	}

	public void HappinessLogic(int blockTime)
	{
		happinessTimeCounter += blockTime;
		
		if(happinessTimeCounter >= happinessTimeSec)
		{
			AddHappiness(-happinessModifier);
			happinessTimeCounter = 0;
		}
	}

	public void AgeLogic(int blockTime)
	{
		ageTimeCounter += blockTime;
		
		if(ageTimeCounter >= ageTimeSec)
		{
			age++;
			ageTimeCounter = 0;
		}
	}

	public void PoopLogic(int blockTime, int seconds = 0)
	{
		if(poopOnScreen == 0)
		{
			// The counter only runs while the screen is clean, so the next poop comes a full
			// interval after cleaning.
			poopOnScreenTimeCounter += blockTime;
			if(poopOnScreenTimeCounter >= poopOnScreenTimeSec)
			{
				poopOnScreen = 1;
				if (seconds != 0) {
					GameData.instance.CreateNotification(LanguageManager.JUST_POOP, LanguageManager.ALL_MESS, seconds);
				}
				poopOnScreenTimeCounter = 0;
				// Each new poop also costs 5 energy.
				AddEnergy(-5);
			}
		}
		else
		{
			poopOnScreenTimeCounter = 0;
		}
	}

	public void StinkLogic(int blockTime, int seconds = 0)
	{
		if(stinkOnScreen == 0)
		{
			stinkOnScreenTimeCounter += blockTime;
			if(stinkOnScreenTimeCounter >= stinkOnScreenTimeSec)
			{
				stinkOnScreen = 1;
				if (seconds != 0) {
					GameData.instance.CreateNotification(LanguageManager.I_STINK, LanguageManager.NOT_LIKE, seconds);
				}
				stinkOnScreenTimeCounter = 0;
			}
		}
		else
		{
			stinkOnScreenTimeCounter = 0;
		}
	}

	public void MoodLogic()
	{
		// Integer average. Example: 80, 60, 40 and 20 give 50, which selects none. Values from 60
		// to 64 match happy first, so none only covers 50 to 59.
		moodBar = (healthBar + energyBar + hungerBar + happinessBar)/4;

		if(moodBar >= 85)
		{
			moodState = enMoodState.exited;
		}
		else if(moodBar >= 60 && moodBar < 85)
		{
			moodState = enMoodState.happy;
		}
		else if(moodBar >= 50 && moodBar < 65)
		{
			moodState = enMoodState.none;
		}
		else if(moodBar >= 34 && moodBar < 50)
		{
			moodState = enMoodState.sad;
		}
		else if(moodBar >= 0 && moodBar < 34)
		{
			moodState = enMoodState.angry;
		}
	}

	public void EatWitnessLogic(int blockTime, int seconds = 0)
	{
		if(moodState == enMoodState.angry)
		{
			// The first angry tick eats one witness at once, then one more for every
			// eatWitnessTimeSec of unbroken anger.
			if(isFirstSacrifice == 1)
			{
				int w = SacrificeWitness();
				// A value of -1 means nobody was left, so no notification is sent.
				if (seconds != 0 && w != -1) {
					GameData.instance.CreateNotification(LanguageManager.BAD_MOOD, LanguageManager.EAT_PEOPLE + witness[w], seconds);
				}
				isFirstSacrifice = 0;
			}
			eatWitnessCounter += blockTime;
			if(eatWitnessCounter >= eatWitnessTimeSec)
			{
				int w = SacrificeWitness();
				if (seconds != 0 && w != -1) {
					GameData.instance.CreateNotification(LanguageManager.BAD_MOOD, LanguageManager.EAT_PEOPLE + witness[w], seconds);
				}
				eatWitnessCounter = 0;
			}
		}
		else
		{
			// Leaving the angry mood re-arms the immediate sacrifice and restarts the wait.
			isFirstSacrifice = 1;
			eatWitnessCounter = 0;
		}
	}

	public void AddHealth(int value)
	{
		if(value > 0)
		{
			// Keeps the bar within 0 to 100. For example, 95 + 10 gives 100 and 5 - 10 gives 0. A
			// value of 0 takes the else branch and changes nothing.
			healthBar = (healthBar + value > 100) ? 100 : healthBar += value;
		}
		else
		{
			healthBar = (healthBar + value <= 0) ? 0 : healthBar += value;
		}
	}

	public void AddEnergy(int value)
	{
		if(value > 0)
		{
			energyBar = (energyBar + value > 100) ? 100 : energyBar += value;
		}
		else
		{
			energyBar = (energyBar + value <= 0) ? 0 : energyBar += value;
		}
	}

	public void AddHunger(int value)
	{
		if(value > 0)
		{
			hungerBar = (hungerBar + value > 100) ? 100 : hungerBar += value;
		}
		else
		{
			hungerBar = (hungerBar + value <= 0) ? 0 : hungerBar += value;
		}
	}

	public void AddHappiness(int value)
	{
		if(value > 0)
		{
			happinessBar = (happinessBar + value > 100) ? 100 : happinessBar += value;
		}
		else
		{
			happinessBar = (happinessBar + value <= 0) ? 0 : happinessBar += value;
		}
	}

	public void AddWeight(int value)
	{
		// Weight has a floor of 0 but no ceiling. CheckWeight then updates the alert.
		weight = (weight + value <= 0.0f) ? 0.0f : weight += value;
		CheckWeight();
	}

	public void CheckWeight()
	{
		// Weights outside the 10 to 200 range, endpoints included as safe, raise the alert.
		if(weight > 200.0f || weight < 10.0f)
		{
			weightAlert = 1;
		}
		else if(weight >= 10.0f && weight <= 200.0f)
		{
			weightAlert = 0;
		}
	}

	public void ResetAllTimeCounter()
	{
		// happinessTimeCounter and eatWitnessCounter are left as they are.
		hungerTimeCouter =  0;
		healthTimeCounter =  0;
		energyTimeCounter =  0;
		poopOnScreenTimeCounter =  0;
		ageTimeCounter = 0;
		stinkOnScreenTimeCounter = 0;
	}

	public void StopAllPetCoroutines()
	{
		StopAllCoroutines();
	}

	public void UpdateWitnessAliveCounter()
	{
		int count = 0;
		// Recounts from witnessStatus, so it realigns the counter after the arrays are replaced.
		for(int i = 0; i < witnessStatus.Length; i++)
		{
			if (witnessStatus[i] == 1)
			{
				count++;
			}
		}
		witnessAliveCounter = count;
	}

	public int SacrificeWitness()
	{
		// Always takes the lowest-index living witness, and decrements witnessAliveCounter itself
		// to stay in step.
		for(int i = 0; i < witnessStatus.Length; i++)
		{
			if (witnessStatus[i] == 1)
			{
				witnessStatus[i] = 0;
				witnessAliveCounter--;
				return i;
			}
		}
		return -1;
	}

}
