/*
 * Runs the pet's timed actions as coroutines. Each one sets the pet's state, applies stat and coin
 * changes, and shows an indicator. It then waits actionTimeSec seconds, hides the indicator and
 * puts the state back to idle. All of them use the PetManager and IndicatorManager that Start
 * caches from the same GameObject, so they must only be started after Start has run. Healing,
 * cleaning and bathing also flash a coin indicator and award 10 coins once the wait is over.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(PetManager))]
public class ActionCoroutines : MonoBehaviour
{
    [HideInInspector]
    public IndicatorManager indicatorManager;
    [HideInInspector]
    private PetManager _petManager;
    [HideInInspector]
    public int actionTimeSec = 3;

    public enum enPlayItem
    {
        cardio,
        game,
        meditation,
        muscle,
        virus,
    }

    // Use this for initialization
    private void Start()
    {
        _petManager = GetComponent<PetManager>();
        indicatorManager = GetComponent<IndicatorManager>();
    }

    /// <summary>
    /// Applies the food's effects at once, plays the eating animation, and after the wait hides the
    /// food and closes the open UI button.
    /// </summary>
    public IEnumerator EatingCoroutine(int weight, int energy, int hunger, int health, int happiness, int coins, string foodName)
    {
        _petManager.pet.state = Pet.enState.eating;

        // The names must match exactly. With a favorite food passed as hunger 10 and happiness 5,
        // the pet receives hunger 15 and happiness 15.
        if (foodName == _petManager.pet.favoriteFood)
        {
            hunger += 5;
            happiness += 10;
        }

        _petManager.pet.AddWeight(weight);
        _petManager.pet.AddHunger(hunger);
        _petManager.pet.AddHappiness(happiness);
        GameData.instance.AddCoins(coins);
        indicatorManager.PlayEatingAnimation(foodName);
        // Runs after AddWeight so that it sees the weight this meal just added.
        _petManager.pet.CheckWeight();
        yield return new WaitForSeconds(actionTimeSec);
        indicatorManager.foodContainer.SetActive(false);

        _petManager.pet.state = Pet.enState.idle;
        _petManager.uiManager.CloseButton();
        // Each meal pushes the poop timer counter forward by 100.
        _petManager.pet.poopOnScreenTimeCounter += 100;
    }

    /// <summary>
    /// Applies the activity's weight, energy and health changes, shows the activity, and after the
    /// wait hides it and closes the UI button before returning to idle.
    /// </summary>
    public IEnumerator ActivitiesCoroutine(int weight, int energy, int hunger, int health, int happiness, int coins, string activity)
    {
        _petManager.pet.state = Pet.enState.playing;

        _petManager.pet.AddWeight(weight);
        _petManager.pet.AddEnergy(energy);
        _petManager.pet.AddHealth(health);
        GameData.instance.AddCoins(coins);
        indicatorManager.PlayShowActivity(activity);
        _petManager.pet.CheckWeight();
        yield return new WaitForSeconds(actionTimeSec);
        _petManager.uiManager.activityContainer.SetActive(false);
        indicatorManager.PlayHideActivity();
        _petManager.uiManager.CloseButton();

        _petManager.pet.state = Pet.enState.idle;
    }

    public IEnumerator HealingCoroutine()
    {
        _petManager.pet.state = Pet.enState.healing;

        indicatorManager.actionContainer.SetActive(true);
        indicatorManager.healContainer.SetActive(true);
        // Health is set rather than added, so healing always leaves it at 80, even from a higher
        // value.
        _petManager.pet.healthBar = 80;
        _petManager.pet.AddEnergy(5);
        _petManager.pet.AddHunger(5);

        yield return new WaitForSeconds(actionTimeSec);
        indicatorManager.healContainer.SetActive(false);

        indicatorManager.actionContainer.SetActive(false);

        indicatorManager.sicknessIndicator.SetActive(false);
        // Sickness is cleared only after the wait, so the pet still counts as sick while the heal
        // animation plays.
        _petManager.pet.sick = 0;
        _petManager.pet.state = Pet.enState.idle;

        // The coin flash runs as its own coroutine, so this coroutine ends without waiting the 0.4
        // seconds.
        StartCoroutine(CoinAnimation());
        GameData.instance.AddCoins(10);
    }

    public IEnumerator CleaningCoroutine()
    {
        _petManager.pet.state = Pet.enState.cleaning;

        indicatorManager.actionContainer.SetActive(true);
        indicatorManager.cleanContainer.SetActive(true);
        _petManager.pet.AddHealth(5);
        _petManager.pet.AddEnergy(-5);

        yield return new WaitForSeconds(actionTimeSec);
        indicatorManager.poopContainer.SetActive(false);
        indicatorManager.cleanContainer.SetActive(false);
        indicatorManager.actionContainer.SetActive(false);
        _petManager.pet.poopOnScreen = 0;
        _petManager.pet.state = Pet.enState.idle;

        StartCoroutine(CoinAnimation());
        GameData.instance.AddCoins(10);
    }

    public IEnumerator BathingCoroutine()
    {
        _petManager.pet.state = Pet.enState.bathing;

        indicatorManager.actionContainer.SetActive(true);
        indicatorManager.bathContainer.SetActive(true);
        // Stink is removed as soon as bathing starts, unlike poop, which cleaning hides only after
        // the wait.
        indicatorManager.stinkContainer.SetActive(false);
        _petManager.pet.stinkOnScreen = 0;
        _petManager.pet.stinkOnScreenTimeCounter = 0;
        _petManager.pet.AddHealth(5);
        _petManager.pet.AddEnergy(-5);

        yield return new WaitForSeconds(actionTimeSec);
        indicatorManager.bathContainer.SetActive(false);

        indicatorManager.actionContainer.SetActive(false);

        _petManager.pet.state = Pet.enState.idle;

        StartCoroutine(CoinAnimation());
        GameData.instance.AddCoins(10);
	}

    /// <summary>
    /// Shows the coin indicator for 0.4 seconds as feedback for the reward.
    /// </summary>
    private IEnumerator CoinAnimation()
	{
        indicatorManager.coinContainer.SetActive(true);
        yield return new WaitForSeconds(0.4f);
        indicatorManager.coinContainer.SetActive(false);
    }

    /// <summary>
    /// Highlights the bar named in bar, unless the pet is sick (sick == 1), in which case none is
    /// highlighted. It holds the negativeAnswer state for the wait, then costs 2 energy. An empty
    /// or unknown name highlights nothing.
    /// </summary>
    public IEnumerator NegativeAnswerCoroutine(string bar = "")
    {
        // Clears any earlier highlight so that only the requested bar is shown.
        _petManager.uiManager.CleanBarsContainersImages();
        _petManager.pet.state = Pet.enState.negativeAnswer;

        if (_petManager.pet.sick != 1)
        {
            switch (bar)
            {
                case "hungerBar":
                    _petManager.uiManager.hungerBarContainer.enabled = true;
                    break;
                case "healthBar":
                    _petManager.uiManager.healthBarContainer.enabled = true;
                    break;
                case "energyBar":
                    _petManager.uiManager.energyBarContainer.enabled = true;
                    break;
                default:
                    break;
            }
        }

        yield return new WaitForSeconds(actionTimeSec);
        // The energy penalty is applied only after the wait has finished.
        _petManager.pet.AddEnergy(-2);
        _petManager.pet.state = Pet.enState.idle;
        _petManager.uiManager.CleanBarsContainersImages();
    }
}
