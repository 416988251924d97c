/*
 * Drives the room's on-screen indicators from the pet's state. Each frame it shows or hides the
 * poop, stink and top alert objects to match the pet's flags, and it rearranges the stage decor
 * when the pet's stage changes. Its public methods show and hide the activity and eating
 * animations. The sun, mid-sun or moon icon is chosen from the device's current hour.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class IndicatorManager : MonoBehaviour 
{
    [HideInInspector]
    public PetManager       petManager;
    [HideInInspector]
    private Pet             _pet;
    [HideInInspector]
    public MainGameManager  mainGameManger;

	public GameObject foodContainer;
	public Animator foodController;

	public GameObject actionContainer;
    
    public GameObject playContainer;
    public GameObject playPray;
    public GameObject playDestroyCity;
    public GameObject playSinkBoat;
    public GameObject playNightmare;
    public GameObject playVirus;

    public GameObject healContainer;

    public GameObject poopContainer;
    public GameObject stinkContainer;
    public GameObject cleanContainer;
    public GameObject bathContainer; 

	public GameObject weightIndicator;        
    public GameObject sicknessIndicator;
    public GameObject witnessIndicator;	

    public GameObject babyContainer;
    public GameObject adolescentContainer;
	public GameObject adultContainer;

    // Day / Night
	public GameObject sun;
	public GameObject midSun;
	public GameObject moon;

	public SpriteRenderer lampLightSprite;

	public Sprite lightsOn;
	public Sprite lightsOff;

	public int theTime;

    public GameObject coinContainer;
    
	private SpriteRenderer      indicatorSprite;
	/// <summary>
	/// The stage seen at the last ChangeStage, so Update rearranges the decor only when the stage
	/// changes.
	/// </summary>
	private Pet.enStage         _lastStageChecked;
    public GameObject           editElements;

	void Start()
    {
        // Needs a PetManager on this object, and that manager's MainGameManager, to reach the pet.
        petManager  = GetComponent<PetManager>();
        mainGameManger = petManager.mainGameManager;
        _pet = mainGameManger.pet;

        ChangeIndicatorDayOrNight();
        ChangeStage();
        _lastStageChecked = _pet.stage;
	}

    void Update()
    {
        LogicScreenElements();

        if (_lastStageChecked != _pet.stage)
        {
            ChangeStage();
            _lastStageChecked = _pet.stage;
        }
    } 

    /// <summary>
    /// A flag of 1 shows its object and 0 hides it; any other value leaves it as it is. SetActive
    /// is called only on a mismatch, so most frames change nothing.
    /// </summary>
    public void LogicScreenElements()
    {
        // Poop
        if (_pet.poopOnScreen == 1 && !poopContainer.activeSelf)
        {
            poopContainer.SetActive(true);
        }
        else if (_pet.poopOnScreen == 0 && poopContainer.activeSelf)
        {
            poopContainer.SetActive(false);
        }


        // Stink
        if (_pet.stinkOnScreen == 1 && !stinkContainer.activeSelf)
        {
            stinkContainer.SetActive(true);
        }
        else if (_pet.stinkOnScreen == 0 && stinkContainer.activeSelf)
        {
            stinkContainer.SetActive(false);
        }

        TopIndicators();
    }

    public void TopIndicators()
    {
        // The top icons stay untouched until MainGameManager.isInitialize is true.
        if(!mainGameManger.isInitialize) return;
        
        // Sickness
        if (_pet.sick == 1 && !sicknessIndicator.activeSelf)
        {
            // Sickness is only ever switched on here; HideAllObjectsOnScreen is what hides it.
            sicknessIndicator.SetActive(true);
        }


        // Weight alert
        if (_pet.weightAlert == 1 && !weightIndicator.activeSelf)
        {
            weightIndicator.SetActive(true);
        }
        else if (_pet.weightAlert == 0 && weightIndicator.activeSelf)
        {
            weightIndicator.SetActive(false);
        }


        // witness
        if (_pet.witnessAlert == 1 && !witnessIndicator.activeSelf)
        {
            witnessIndicator.SetActive(true);
        }
        else if (_pet.witnessAlert == 0 && witnessIndicator.activeSelf)
        {
            witnessIndicator.SetActive(false);
        }
    }

    /// <summary>
    /// Hides every object at once. LogicScreenElements shows again, on the next frame, those whose
    /// flags are still set, with the top icons waiting for isInitialize.
    /// </summary>
    public void HideAllObjectsOnScreen()
    {
        poopContainer.SetActive(false);
        stinkContainer.SetActive(false);
        sicknessIndicator.SetActive(false);
        witnessIndicator.SetActive(false);
        weightIndicator.SetActive(false);
    }

    public void PlayShowActivity(string activityName)
    {
        // Raza => "DestroyCities", "Nightmare", "Prays", "SinkBoats"
        playContainer.SetActive(true);
        // An unknown name leaves only the container shown. Activities shown earlier are not hidden
        // here; PlayHideActivity hides them all.
        switch (activityName)
        {
            case "DestroyCities":
                playDestroyCity.SetActive(true);
                break;

            case "Nightmare":
                playNightmare.SetActive(true);
                break;

            case "Prays":
                playPray.SetActive(true);
                break;

            case "SinkBoats":
                playSinkBoat.SetActive(true);
                break;

            default:
                break;
        }
        
    }

    public void PlayHideActivity()
    {
        playDestroyCity.SetActive(false);        
        playPray.SetActive(false);
        playSinkBoat.SetActive(false);
        playVirus.SetActive(false);
        playNightmare.SetActive(false);
        playContainer.SetActive(false);
    }

	public void PlayEatingAnimation(string foodName)
	{
		// An unknown food shows the container without playing a clip; "triton" plays the
		// food_chicken state.
		foodContainer.SetActive (true);
		switch (foodName) {
		case "triton":
			foodController.Play ("food_chicken");
			break;

		case "fish":
			foodController.Play ("food_fish");
			break;

		case "men":
			foodController.Play ("food_men");
			break;

		default:
			break;
		}
				
	}

	public void ChangeStage()
	{
		// The decor builds up with the stage. Infancy shows only the baby set, at y 7. Adolescence
		// adds the adolescent set and lifts the baby set to y 56, and Prime, Elder and God also
		// add the adult set.
		switch(GameData.instance.pet.stage)
		{
		case Pet.enStage.Infancy:
			babyContainer.transform.localPosition = new Vector3(30f , 7f, 0f );
			adolescentContainer.SetActive(false);
			adultContainer.SetActive(false);
			break;

		case Pet.enStage.Adolescence:
			babyContainer.transform.localPosition = new Vector3(30f, 56f, 0);
			adolescentContainer.SetActive(true);
			adultContainer.SetActive(false);
			break;

		case Pet.enStage.Prime:
		case Pet.enStage.Elder:
		case Pet.enStage.God:
			babyContainer.transform.localPosition = new Vector3(30f, 56f, 0);
			adolescentContainer.SetActive(true);
			adultContainer.SetActive(true);
			break;

		default:
			break;
		}
	}

	public void ChangeIndicatorDayOrNight()
	{		
		// The hour comes from the "HH" format, 0 to 23. Hours 0–5 show the moon, 6–7 the mid-sun,
		// 8–17 the sun, 18 the mid-sun, and 19–23 the moon; 18:45 gives 18 and the mid-sun.
		theTime = int.Parse (DateTime.Now.ToString ("HH"));
		if (theTime >= 0 && theTime < 6) {
			DisableDayOrNightObj ();
			moon.SetActive (true);
		}else if (theTime >= 6 && theTime < 8) {
			DisableDayOrNightObj ();
			midSun.SetActive (true);
		} else if (theTime >= 8 && theTime < 18) {
			DisableDayOrNightObj ();
			sun.SetActive (true);
		}else if (theTime >=18 && theTime < 19) {
			DisableDayOrNightObj ();
			midSun.SetActive (true);
		} else if (theTime >= 19) {
			DisableDayOrNightObj ();
			moon.SetActive (true);
		}

	}

	public void DisableDayOrNightObj()
	{
		// Called before each choice, so exactly one of the three icons ends up active.
		midSun.SetActive (false);
		sun.SetActive (false);
		moon.SetActive (false);
	}

}
