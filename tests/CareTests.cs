/*
 * Drives a pet's care actions through the Harness commands that the screen's buttons would issue,
 * then checks coins, bars, pet state, animator states and which indicator objects are active. Each
 * test sets up a pet with Hatch or Start, writes fields of pet directly, and advances simulated
 * time with "wait", so timed effects such as the three-second food and activity displays are
 * checked both before and after they end. Refusals show as the negativeAnswer state, unchanged
 * coins and an enabled bar container acting as a highlight. The expected numbers fix the game's
 * prices and bar gains, so changing a price in the game means changing the InlineData here.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The care actions on the pet screen, from a hatched pet, as the buttons call them.</summary>
public class CareTests : Harness
{
    PetManager manager => Find<PetManager>();
    UIManager ui => Find<UIManager>();
    IndicatorManager indicators => Find<IndicatorManager>();

    /// <summary>
    /// Fish is not the favourite here, so the gains are plain fish values: 100 − 10 = 90 coins,
    /// hunger +17 and happiness +10. The pet is still eating at 2.9 s and idle by 3.1 s, so the
    /// display lasts three seconds.
    /// </summary>
    [Fact]
    public void FeedingCostsThePriceAndShowsTheFoodForThreeSeconds()
    {
        Hatch(coins: 100);
        pet.favoriteFood = "men";
        int hunger = pet.hungerBar, happiness = pet.happinessBar;
        Run("who confirmButtonFoodWho fish", "call PetManager.Feed");
        Assert.Equal(90, GameData.instance.coins);
        Assert.Equal(hunger + 17, pet.hungerBar);
        Assert.Equal(happiness + 10, pet.happinessBar);
        Assert.Equal(46f, pet.weight);
        Assert.Equal("eat", manager.petAnimations.state);
        Assert.Equal("food_fish", indicators.foodController.state);
        Assert.True(indicators.foodContainer.activeSelf);
        Run("wait 2.9");
        Assert.Equal(Pet.enState.eating, pet.state);
        Run("wait 0.2");
        Assert.False(indicators.foodContainer.activeSelf);
        Assert.Equal(Pet.enState.idle, pet.state);
    }

    /// <summary>
    /// Coins equal the price, so a purchase with exactly enough money must succeed and leave 0.
    /// Making the food the favourite adds 5 hunger and 10 happiness: fish gives 17 + 5 = 22 hunger
    /// and 10 + 10 = 20 happiness. Triton is shown with the food_chicken clip.
    /// </summary>
    [Theory]
    [InlineData("triton", 15, 20, 15, "food_chicken")]
    [InlineData("fish", 10, 17, 10, "food_fish")]
    [InlineData("men", 20, 25, 20, "food_men")]
    public void EachFoodTakesExactlyItsPriceAndTheFavouriteGivesMore(string food, int price, int hunger, int happiness, string clip)
    {
        Hatch(coins: price);
        pet.favoriteFood = food;
        int hungerBefore = pet.hungerBar, happinessBefore = pet.happinessBar;
        Run("who confirmButtonFoodWho " + food, "call PetManager.Feed");
        Assert.Equal(0, GameData.instance.coins);
        Assert.Equal(hungerBefore + hunger + 5, pet.hungerBar);
        Assert.Equal(happinessBefore + happiness + 10, pet.happinessBar);
        Assert.Equal(clip, indicators.foodController.state);
    }

    /// <summary>
    /// Each case has one coin fewer than the price (triton 15, SinkBoats 10), so nothing is bought,
    /// hunger is unchanged and the pet stays idle.
    /// </summary>
    [Theory]
    [InlineData("PetManager.Feed", "confirmButtonFoodWho triton", 14)]
    [InlineData("PetManager.DoActivities", "confirmButtonActivityWho SinkBoats", 9)]
    public void TooFewCoinsShowTheNoMoneyPanel(string action, string item, int coins)
    {
        Hatch(coins);
        int hunger = pet.hungerBar;
        Run("who " + item, "call " + action);
        Assert.True(Find<LanguageManager>().noMoneyPanel.activeSelf);
        Assert.Equal(coins, GameData.instance.coins);
        Assert.Equal(hunger, pet.hungerBar);
        Assert.Equal(Pet.enState.idle, pet.state);
    }

    /// <summary>
    /// A full pet (hunger 100) gets its hunger bar highlighted, while a sick pet with hunger 50 is
    /// refused without the highlight. Either way the refusal has cost 2 energy by the time it ends,
    /// about three seconds later.
    /// </summary>
    [Theory]
    [InlineData(100, 0, true)]
    [InlineData(50, 1, false)]
    public void AFullOrSickPetRefusesFood(int hunger, int sick, bool highlighted)
    {
        Hatch(coins: 100);
        pet.hungerBar = hunger;
        pet.sick = sick;
        int energy = pet.energyBar;
        Run("who confirmButtonFoodWho fish", "call PetManager.Feed", "wait 0.1");
        Assert.Equal(100, GameData.instance.coins);
        Assert.Equal(Pet.enState.negativeAnswer, pet.state);
        Assert.Equal("negative", manager.petAnimations.state);
        Assert.Equal(highlighted, ui.hungerBarContainer.enabled);
        Run("wait 3");
        Assert.Equal(energy - 2, pet.energyBar);
        Assert.False(ui.hungerBarContainer.enabled);
        Assert.Equal(Pet.enState.idle, pet.state);
    }

    /// <summary>
    /// Weight and energy start at 100 and 50, so the signed changes show directly: DestroyCities
    /// costs 10 coins and leaves weight 80 and energy 40. The named scene object stays shown until
    /// about three seconds have passed.
    /// </summary>
    [Theory]
    [InlineData("DestroyCities", 10, -20, -10, "playDestroyCity")]
    [InlineData("Nightmare", 5, -10, -5, "playNightmare")]
    [InlineData("Prays", 5, 10, 5, "playPray")]
    [InlineData("SinkBoats", 10, 20, 10, "playSinkBoat")]
    public void AnActivityCostsItsPriceAndShowsForThreeSeconds(string activity, int price, int weight, int energy, string shown)
    {
        Hatch(coins: price);
        pet.weight = 100;
        pet.energyBar = 50;
        Run("who confirmButtonActivityWho " + activity, "call PetManager.DoActivities");
        Assert.Equal(0, GameData.instance.coins);
        Assert.Equal(100 + weight, pet.weight);
        Assert.Equal(50 + energy, pet.energyBar);
        Assert.Equal("play", manager.petAnimations.state);
        var item = Object(shown);
        Assert.True(item.activeSelf);
        Run("wait 3.1");
        Assert.False(item.activeSelf);
        Assert.False(indicators.playContainer.activeSelf);
        Assert.Equal(Pet.enState.idle, pet.state);
    }

    /// <summary>
    /// Energy 10 is too low for an activity. The energy bar is highlighted only in the tired case,
    /// not in the sick case.
    /// </summary>
    [Theory]
    [InlineData(10, 0)]
    [InlineData(50, 1)]
    public void AnActivityIsRefusedToATiredOrSickPet(int energy, int sick)
    {
        Hatch(coins: 100);
        pet.energyBar = energy;
        pet.sick = sick;
        Run("who confirmButtonActivityWho Prays", "call PetManager.DoActivities");
        Assert.Equal(100, GameData.instance.coins);
        Assert.Equal(Pet.enState.negativeAnswer, pet.state);
        Assert.Equal(sick == 0, ui.energyBarContainer.enabled);
    }

    /// <summary>
    /// Sleep dims the pet to 159/255 on each channel and switches the lamp sprite off. 160 s of
    /// sleep must restore at least 19 energy from 50, and a second Sleep call wakes the pet and
    /// undoes both changes.
    /// </summary>
    [Fact]
    public void SleepTogglesAndRestoresEnergy()
    {
        Hatch();
        pet.energyBar = 50;
        Run("call PetManager.Sleep");
        Assert.Equal(Pet.enState.sleeping, pet.state);
        Assert.Equal("sleep", manager.petAnimations.state);
        Assert.True(manager.sleepBarIcon.bools["isSleeping"]);
        Assert.Equal((Color)new Color32(159, 159, 159, 255), manager.idle1.GetComponent<SpriteRenderer>().color);
        Assert.Same(indicators.lightsOff, indicators.lampLightSprite.sprite);
        Run("wait 160");
        Assert.True(pet.energyBar >= 69);
        Run("call PetManager.Sleep");
        Assert.Equal(Pet.enState.idle, pet.state);
        Assert.False(manager.sleepBarIcon.bools["isSleeping"]);
        Assert.Equal((Color)new Color32(255, 255, 255, 255), manager.idle1.GetComponent<SpriteRenderer>().color);
        Assert.Same(indicators.lightsOn, indicators.lampLightSprite.sprite);
    }

    /// <summary>
    /// An empty hunger bar and sickness each cause sleep to be refused.
    /// </summary>
    [Theory]
    [InlineData(0, 0)]
    [InlineData(50, 1)]
    public void SleepIsRefusedToAHungryOrSickPet(int hunger, int sick)
    {
        Hatch();
        pet.hungerBar = hunger;
        pet.sick = sick;
        Run("call PetManager.Sleep");
        Assert.Equal(Pet.enState.negativeAnswer, pet.state);
    }

    /// <summary>
    /// Feeding a sleeping pet wakes it first, so the sleep icon clears and the food is still bought
    /// for 10 coins.
    /// </summary>
    [Fact]
    public void AnyOtherCareActionWakesThePetFirst()
    {
        Hatch(coins: 100);
        Run("call PetManager.Sleep", "who confirmButtonFoodWho fish", "call PetManager.Feed");
        Assert.Equal(Pet.enState.eating, pet.state);
        Assert.Equal(90, GameData.instance.coins);
        Assert.False(manager.sleepBarIcon.bools["isSleeping"]);
    }

    /// <summary>
    /// Healing sets health to 80 at once but clears sickness only when the three-second heal
    /// display ends. The 10-coin reward then shows the coin display, which is gone about half a
    /// second later.
    /// </summary>
    [Fact]
    public void HealingCuresASickPetAfterThreeSecondsAndEarnsCoins()
    {
        Hatch();
        pet.sick = 1;
        pet.healthBar = 0;
        Run("call PetManager.Heal");
        Assert.Equal(80, pet.healthBar);
        Assert.Equal(1, pet.sick);
        Assert.True(indicators.healContainer.activeSelf);
        Run("wait 3.1");
        Assert.Equal(0, pet.sick);
        Assert.False(indicators.healContainer.activeSelf);
        Assert.Equal(10, GameData.instance.coins);
        Assert.True(indicators.coinContainer.activeSelf);
        Run("wait 0.5");
        Assert.False(indicators.coinContainer.activeSelf);
    }

    /// <summary>
    /// The poop display runs during cleaning. By about 3.1 s the poop count is 0 and 10 coins have
    /// been earned.
    /// </summary>
    [Fact]
    public void CleaningRemovesThePoopAfterThreeSeconds()
    {
        Hatch();
        pet.poopOnScreen = 1;
        Run("call PetManager.Clean", "wait 0.1");
        Assert.True(indicators.poopContainer.activeSelf);
        Run("wait 3");
        Assert.Equal(0, pet.poopOnScreen);
        Assert.False(indicators.poopContainer.activeSelf);
        Assert.Equal(10, GameData.instance.coins);
    }

    /// <summary>
    /// Unlike cleaning, bathing drops the stink count to 0 at once; the 10 coins arrive only after
    /// the bath's three seconds.
    /// </summary>
    [Fact]
    public void BathingRemovesTheStinkAtOnce()
    {
        Hatch();
        pet.stinkOnScreen = 1;
        Run("call PetManager.Bath");
        Assert.Equal(0, pet.stinkOnScreen);
        Assert.Equal("bathBubbles", manager.petAnimations.state);
        Run("wait 3.1");
        Assert.Equal(10, GameData.instance.coins);
        Assert.Equal(Pet.enState.idle, pet.state);
    }

    /// <summary>
    /// Heal on a pet that is not sick highlights the health bar, while Clean with no poop is
    /// refused without that highlight even though the pet is sick. Neither action earns coins.
    /// </summary>
    [Theory]
    [InlineData("PetManager.Heal", 0, true)]
    [InlineData("PetManager.Clean", 1, false)]
    public void HealingAHealthyPetOrCleaningNoPoopIsRefused(string action, int sick, bool healthHighlighted)
    {
        Hatch();
        pet.poopOnScreen = 0;
        pet.sick = sick;
        Run("call " + action);
        Assert.Equal(Pet.enState.negativeAnswer, pet.state);
        Assert.Equal(healthHighlighted, ui.healthBarContainer.enabled);
        Run("wait 3.1");
        Assert.Equal(0, GameData.instance.coins);
    }

    /// <summary>
    /// After a real name has been set, an empty SetName leaves namePet at Bob.
    /// </summary>
    [Fact]
    public void RenamingShowsTheNewNameAndAnEmptyNameChangesNothing()
    {
        Hatch();
        Run("call PetManager.SetName Bob", "call UIManager.UpdateName");
        Assert.Equal("Bob", Find<LanguageManager>().petName.text);
        Assert.Equal("Bob", Find<LanguageManager>().nameOnStatics.text);
        Run("call PetManager.SetName", "call UIManager.UpdateName");
        Assert.Equal("Bob", pet.namePet);
    }

    /// <summary>
    /// After Restart the Prime pet shows its adult layer. RestartGame, called while the pet sleeps,
    /// must reset the bars, the level and the witness counter, show the birth for about 4 s, and
    /// then show an awake baby in full colour with the lights on.
    /// </summary>
    [Fact]
    public void RestartingASleepingPrimePetGivesTheDefaultsAndTheBirthAgain()
    {
        Hatch();
        pet.hungerBar = 90;
        pet.level = 3;
        pet.stage = Pet.enStage.Prime;
        pet.witnessStatus[0] = 0;
        Restart();
        Assert.True(manager.adultSprite.activeSelf);
        Run("call PetManager.Sleep", "call PetManager.RestartGame");
        Assert.Equal(10, pet.hungerBar);
        Assert.Equal(0, pet.level);
        Assert.Equal(10, pet.witnessAliveCounter);
        Assert.Equal(Pet.enState.none, pet.state);
        Assert.True(manager.bornSprite.activeSelf);
        Run("wait 4.1");
        Assert.False(manager.bornSprite.activeSelf);
        Assert.Equal(Pet.enState.idle, pet.state);
        Assert.True(manager.petSprite.activeSelf);
        Assert.False(manager.adolescentSprite.activeSelf);
        Assert.False(manager.adultSprite.activeSelf);
        Assert.Equal((Color)new Color32(255, 255, 255, 255), manager.idle1.GetComponent<SpriteRenderer>().color);
        Assert.Same(indicators.lightsOn, indicators.lampLightSprite.sprite);
        Assert.False(manager.sleepBarIcon.bools["isSleeping"]);
    }

    /// <summary>
    /// Right after Start, sickness set on the pet shows no indicator. After the PetManager.Invoke
    /// call and its 4.2 s wait, each flag shows within 0.1 s. Adolescence moves the baby container
    /// to y 56, and God shows the adult container.
    /// </summary>
    [Fact]
    public void IndicatorsFollowThePetOnceTheGameIsInitialised()
    {
        Start();
        pet.sick = 1;
        Run("wait 0.1");
        Assert.False(indicators.sicknessIndicator.activeSelf);

        Run("call PetManager.Invoke", "wait 4.2");
        pet.sick = 1;
        pet.weightAlert = 1;
        pet.stinkOnScreen = 1;
        Run("wait 0.1");
        Assert.True(indicators.sicknessIndicator.activeSelf);
        Assert.True(indicators.weightIndicator.activeSelf);
        Assert.True(indicators.stinkContainer.activeSelf);
        pet.weightAlert = 0;
        pet.stage = Pet.enStage.Adolescence;
        Run("wait 0.1");
        Assert.False(indicators.weightIndicator.activeSelf);
        Assert.True(indicators.adolescentContainer.activeSelf);
        Assert.False(indicators.adultContainer.activeSelf);
        Assert.Equal(56f, indicators.babyContainer.transform.localPosition.y);
        pet.stage = Pet.enStage.God;
        Run("wait 0.1");
        Assert.True(indicators.adultContainer.activeSelf);
    }

    [Fact]
    public void TheDayOrNightIconFollowsTheHour()
    {
        Start();
        int hour = DateTime.Now.Hour;
        // The expected icon comes from the local hour: moon before 6 or from 19, sun from 8
        // through 17, and the middle sun at 6, 7 and 18; hour 7, for example, gives midSun.
        // Exactly one of the three icons may be active.
        var shown = hour < 6 || hour >= 19 ? indicators.moon : hour >= 8 && hour < 18 ? indicators.sun : indicators.midSun;
        Assert.True(shown.activeSelf);
        Assert.Equal(1, new[] { indicators.sun, indicators.midSun, indicators.moon }.Count(o => o.activeSelf));
    }

    /// <summary>
    /// All four bars are set to 10 for the angry case and 70 for the happy case, together with
    /// moodState. After StartAnimation, both the pet's animator and the world's animator must be in
    /// that mood's states.
    /// </summary>
    [Theory]
    [InlineData(Pet.enMoodState.angry, "mood_angry", "eatingWorld")]
    [InlineData(Pet.enMoodState.happy, "mood_happy", "smilingWorld")]
    public void TheMoodShowsWhileIdle(Pet.enMoodState mood, string animation, string world)
    {
        Hatch();
        pet.hungerBar = pet.energyBar = pet.healthBar = pet.happinessBar = mood == Pet.enMoodState.angry ? 10 : 70;
        pet.moodState = mood;
        Run("wait 0.1", "call PetAndWorldAnimation.StartAnimation");
        Assert.Equal(animation, manager.petAnimations.state);
        Assert.Equal(world, Find<PetAndWorldAnimation>().petAndWorldAnimation.state);
    }

    /// <summary>
    /// A restored Elder or God pet keeps its stage and must show the baby, adolescent and adult
    /// layers together, as a Prime pet does.
    /// </summary>
    [Theory]
    [InlineData(Pet.enStage.Elder)]
    [InlineData(Pet.enStage.God)]
    public void ARestoredElderOrGodPetIsShownWithPrimesLayers(Pet.enStage stage)
    {
        Hatch();
        pet.stage = stage;
        Restart();
        Assert.Equal(stage, pet.stage);
        Assert.True(manager.petSprite.activeSelf);
        Assert.True(manager.adolescentSprite.activeSelf);
        Assert.True(manager.adultSprite.activeSelf);
    }
}
