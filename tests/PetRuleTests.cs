/*
 * Tests Pet's per-tick rules on a pet made outside any scene. NewPet sets all four bars to one
 * value, resets and counts the witnesses, and makes the pet idle, so each test starts from a known
 * state. Each test then calls one logic method with elapsed seconds and checks bars, mood, stage
 * or counters. The rows fix the rule numbers: a 160-second period, the mood thresholds, the
 * level-to-stage steps and the clamping bounds.
 */
using UnityEngine;
using Xunit;

/// <summary>The living rules of Pet that the game rests on, on a pet of its own.</summary>
public class PetRuleTests : Harness
{
    static Pet NewPet(int bars = 50)
    {
        var p = new GameObject("Pet").AddComponent<Pet>();
        p.hungerBar = p.energyBar = p.healthBar = p.happinessBar = bars;
        // RestartWitness comes first so that the alive count reflects the fresh witness list.
        p.RestartWitness();
        p.UpdateWitnessAliveCounter();
        p.state = Pet.enState.idle;
        return p;
    }

    [Fact]
    public void HungerDropsOnceWhenItsPeriodHasPassed()
    {
        var p = NewPet();
        p.LivingLogics(159);
        Assert.Equal(50, p.hungerBar);
        // 159 seconds leave hunger at 50, and one more second reaches 160 and drops it once. A
        // single 1000-second call drops it by only one more, not six.
        p.LivingLogics(1);
        Assert.Equal(49, p.hungerBar);
        p.LivingLogics(1000);
        Assert.Equal(48, p.hungerBar);
    }

    [Theory]
    [InlineData(Pet.enState.idle, 1, 1, 0, 48)]
    [InlineData(Pet.enState.idle, 0, 0, 0, 50)]
    [InlineData(Pet.enState.sleeping, 1, 1, 0, 50)]
    public void HealthDrainsWhileIdleForEachOfStinkPoopAndSickness(Pet.enState state, int stink, int poop, int sick, int health)
    {
        var p = NewPet();
        p.state = state;
        p.stinkOnScreen = stink;
        p.poopOnScreen = poop;
        p.sick = sick;
        // A counter of 159 plus 1 second makes the period elapse in this call. Idle with stink and
        // poop loses 2 (50 to 48), idle with neither keeps 50, and sleeping keeps 50 even with
        // both.
        p.healthTimeCounter = 159;
        p.HealthLogic(1);
        Assert.Equal(health, p.healthBar);
    }

    [Fact]
    public void AnEmptyHealthBarMakesThePetSick()
    {
        var p = NewPet();
        p.healthBar = 1;
        p.poopOnScreen = 1;
        // Health 1 drained by the poop reaches 0, which sets sick to 1.
        p.HealthLogic(160);
        Assert.Equal(0, p.healthBar);
        Assert.Equal(1, p.sick);
    }

    [Theory]
    [InlineData(Pet.enState.sleeping, 50, 0, 70)]
    [InlineData(Pet.enState.sleeping, 0, 0, 49)]
    [InlineData(Pet.enState.sleeping, 50, 1, 48)]
    [InlineData(Pet.enState.idle, 50, 0, 49)]
    public void EnergyRisesOnlyInAFedAndHealthySleep(Pet.enState state, int hunger, int sick, int energy)
    {
        var p = NewPet();
        p.state = state;
        p.hungerBar = hunger;
        p.sick = sick;
        // A fed, healthy sleep over 160 s raises energy from 50 to 70. Hunger 0 or sickness lowers
        // it instead, to 49 or 48, and an idle pet loses 1.
        p.EnergyLogic(160);
        Assert.Equal(energy, p.energyBar);
    }

    [Theory]
    [InlineData(85, Pet.enMoodState.exited)]
    [InlineData(84, Pet.enMoodState.happy)]
    [InlineData(60, Pet.enMoodState.happy)]
    [InlineData(59, Pet.enMoodState.none)]
    [InlineData(49, Pet.enMoodState.sad)]
    [InlineData(34, Pet.enMoodState.sad)]
    [InlineData(33, Pet.enMoodState.angry)]
    public void MoodFollowsTheAverageOfTheFourBars(int bars, Pet.enMoodState mood)
    {
        // All four bars are equal, so their average is the value itself: 85 is exited, 60 to 84
        // happy, 59 none, 34 to 49 sad and 33 angry.
        var p = NewPet(bars);
        p.MoodLogic();
        Assert.Equal(mood, p.moodState);
    }

    [Fact]
    public void AnAngryPetEatsAWitnessAtOnceThenOneEachPeriod()
    {
        var p = NewPet(10);
        p.MoodLogic();
        // Bars of 10 make the pet angry, so witness 0 is eaten at once (10 alive to 9). Another
        // 43190 seconds eat one more.
        p.EatWitnessLogic(10);
        Assert.Equal(9, p.witnessAliveCounter);
        Assert.Equal(0, p.witnessStatus[0]);
        p.EatWitnessLogic(43190);
        Assert.Equal(8, p.witnessAliveCounter);
        p.moodState = Pet.enMoodState.happy;
        // Once the pet is happy, the next call resets eatWitnessCounter to 0 and sets
        // isFirstSacrifice to 1.
        p.EatWitnessLogic(10);
        Assert.Equal(1, p.isFirstSacrifice);
        Assert.Equal(0, p.eatWitnessCounter);
    }

    [Fact]
    public void NoWitnessLeftIsEatenNoMore()
    {
        var p = NewPet();
        // An all-zero status array leaves no witness alive. SacrificeWitness then returns -1, and
        // a long LevelLogic keeps levelBar at 0 while raising witnessAlert.
        p.witnessStatus = new int[10];
        p.UpdateWitnessAliveCounter();
        Assert.Equal(-1, p.SacrificeWitness());
        p.LevelLogic(100000);
        Assert.Equal(0f, p.levelBar);
        Assert.Equal(1, p.witnessAlert);
    }

    [Theory]
    [InlineData(0, Pet.enStage.Adolescence)]
    [InlineData(1, Pet.enStage.Prime)]
    [InlineData(2, Pet.enStage.Elder)]
    [InlineData(3, Pet.enStage.God)]
    [InlineData(7, Pet.enStage.God)]
    public void AFullLevelBarRaisesTheLevelAndTheStage(int level, Pet.enStage stage)
    {
        var p = NewPet();
        p.level = level;
        p.levelBar = 99.99f;
        // 99.99 plus 100 seconds fills the bar, so the level rises by one and the bar resets to 0.
        // Stage follows the new level: 1 Adolescence, 2 Prime, 3 Elder, 4 or more God.
        p.LevelLogic(100);
        Assert.Equal(level + 1, p.level);
        Assert.Equal(0f, p.levelBar);
        Assert.Equal(stage, p.stage);
    }

    [Fact]
    public void BarsWeightAndCoinsStayInTheirBounds()
    {
        var p = NewPet();
        // Bars clamp to 0 through 100. A weight of 195 + 5 = 200 raises no alert, but 201 does.
        // Weight and coins never go below 0.
        p.AddHunger(200);
        p.AddHealth(-500);
        Assert.Equal(100, p.hungerBar);
        Assert.Equal(0, p.healthBar);
        p.weight = 195;
        p.AddWeight(5);
        Assert.Equal(0, p.weightAlert);
        p.AddWeight(1);
        Assert.Equal(1, p.weightAlert);
        p.AddWeight(-500);
        Assert.Equal(0f, p.weight);

        var data = new GameObject("GameData").AddComponent<GameData>();
        data.coins = 30;
        data.AddCoins(-50);
        Assert.Equal(0, data.coins);
    }
}
