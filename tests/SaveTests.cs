/*
 * Tests the save cycle through PlayerPrefs and the harness's pause, quit and start commands.
 * AwayFor back-dates the saved close time, kept as DateTime.ToBinary text under timeLapseOff, so
 * the next Start replays that many seconds. The tests check which keys a pause writes and in what
 * format, how the replay is split into capped steps, and that saving schedules notifications
 * without touching the live pet. They also check that deep sleep skips the replay and that an
 * older save is migrated on load.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The save: what pause and quit write, what a start replays, notifications ahead, deep sleep, migration.</summary>
public class SaveTests : Harness
{
    static void AwayFor(double seconds) =>
        PlayerPrefs.SetString("timeLapseOff", DateTime.Now.AddSeconds(-seconds).ToBinary().ToString());

    [Fact]
    public void PauseWritesTheSaveAndNothingIsSavedBeforeAHatch()
    {
        Start();
        Run("pause");
        // Before a hatch nothing is written, so the coins key is absent.
        Assert.False(PlayerPrefs.HasKey("coins"));

        Hatch(coins: 42);
        pet.namePet = "Bob";
        pet.witnessStatus[2] = 0;
        pet.state = Pet.enState.eating;
        Run("pause");
        Assert.Equal(42, PlayerPrefs.GetInt("coins"));
        Assert.Equal("Bob", PlayerPrefs.GetString("namePet"));
        // The ten witness statuses are joined with '#', and witness 2 shows as 0.
        Assert.Equal("1#1#0#1#1#1#1#1#1#1", PlayerPrefs.GetString("witnessStatusString"));
        // A pet saved while eating is stored as idle.
        Assert.Equal((int)Pet.enState.idle, PlayerPrefs.GetInt("state"));
        Assert.Equal("2.0.3", PlayerPrefs.GetString("version"));
        var closed = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("timeLapseOff")));
        Assert.True((DateTime.Now - closed).TotalSeconds < 5);
        // The prefs file holds the key, type and value separated by tabs.
        Assert.Contains("coins\tint\t42", File.ReadAllText(prefs));
    }

    [Fact]
    public void AStartReplaysAnHourAwayAndThePetLivesOn()
    {
        Hatch();
        pet.hungerBar = 100;
        pet.state = Pet.enState.sleeping;
        Run("quit");
        int age = PlayerPrefs.GetInt("ageTimeCounter"), hunger = PlayerPrefs.GetInt("hungerBar");
        AwayFor(3600);
        Start();
        Assert.Equal(Pet.enState.sleeping, pet.state);
        // An hour away adds 3600 s to the age, plus up to 11 s of slack. From full hunger while
        // sleeping the bar drops by 22 or 23.
        Assert.InRange(pet.ageTimeCounter - age, 3600, 3611);
        Assert.InRange(hunger - pet.hungerBar, 22, 23);
        int counter = pet.ageTimeCounter;
        Run("wait 10");
        // After the replay, the live clock goes on at one count per second.
        Assert.Equal(counter + 10, pet.ageTimeCounter);
    }

    [Fact]
    public void APauseAndResumeInTheDungeonLeavesThePetLivingBackOnThePetScreen()
    {
        Hatch();
        Run("call CthulhuSceneManager.LoadScene RogueLike", "wait 3", "pause", "resume");
        Assert.DoesNotContain("exception", Output);
        // A LoadScene call with no scene name brings the pet screen back, where VP is active and
        // the pet ages normally.
        Run("call CthulhuSceneManager.LoadScene", "wait 2");
        Assert.True(Object("VP").activeSelf);
        int counter = pet.ageTimeCounter;
        Run("wait 100");
        Assert.Equal(counter + 100, pet.ageTimeCounter);
    }

    [Theory]
    [InlineData(5, 0)]
    [InlineData(3605, 360)]
    [InlineData(864000, 4321)]
    public void TheReplayTakesTenSecondStepsUpToACap(double seconds, int steps)
    {
        Hatch();
        // Zero modifiers and full bars leave only the level bar moving during the replay.
        // _totalSecond is set through reflection.
        pet.hungerModifier = pet.energyModifier = pet.healthModifier = pet.happinessModifier = 0;
        pet.hungerBar = pet.energyBar = pet.healthBar = pet.happinessBar = 100;
        pet.levelBar = 0;
        typeof(GameData).GetField("_totalSecond", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(GameData.instance, seconds);
        GameData.instance.RecoveryCuroutineStates();
        // levelBar × 432 recovers the step count: 5 s gives none, 3605 s gives 360 ten-second
        // steps, and 864000 s is capped at 4321.
        Assert.Equal(steps, (int)Math.Round(pet.levelBar * 432));
    }

    [Fact]
    public void ASaveSchedulesTheAlertsOfTheNextDayAndLeavesThePetUntouched()
    {
        Hatch();
        pet.hungerBar = 1;
        // Hunger 1 with its timer at 0 makes the hunger alert the first notification, 150 s ahead.
        pet.hungerTimeCouter = 0;
        var witnesses = (int[])pet.witnessStatus.Clone();
        int hunger = pet.hungerBar, age = pet.ageTimeCounter;
        Forget();
        Run("pause", "wait 0.1");
        Assert.Contains("notification 1 in 150 s: I'm hungry! | I know you don’t want me to be angry", Output);
        Assert.Contains(": Where are you? | I´m angry and ate George", Output);
        Assert.Contains(": I’m stinky | I don’t like it", Output);
        // The bars, age and witnesses are unchanged and no Pet clone remains, so looking ahead
        // leaves the live pet untouched.
        Assert.Equal(hunger, pet.hungerBar);
        Assert.Equal(age, pet.ageTimeCounter);
        Assert.Equal(witnesses, pet.witnessStatus);
        Assert.DoesNotContain(Engine.objects, g => g.name == "Pet(Clone)");

        Forget();
        // A restart cancels notification 1 and clears the rest.
        Restart();
        Assert.Contains("notification 1 cancelled", Output);
        Assert.Contains("notifications cleared", Output);
    }

    [Fact]
    public void NoNotificationIsScheduledWhenTheyAreOff()
    {
        Hatch();
        GameData.instance.areNotificationsOn = 0;
        Forget();
        Run("pause");
        // " in " occurs only in scheduled-notification lines, so its absence means none were
        // scheduled.
        Assert.DoesNotContain(" in ", Output);
    }

    [Fact]
    public void DeepSleepQuitsAndTheNextStartReplaysNothing()
    {
        Hatch();
        Forget();
        // Deep sleep quits, sets inDeepSleep and schedules nothing. An hour later, the start
        // replays at most a second and sets the flag back to 0.
        Run("call GameData.EnterDeepSleepMode");
        Assert.True(Engine.hasQuit);
        Assert.Equal(1, PlayerPrefs.GetInt("inDeepSleep"));
        Assert.DoesNotContain(" in ", Output);
        int age = PlayerPrefs.GetInt("ageTimeCounter"), hunger = PlayerPrefs.GetInt("hungerBar");
        AwayFor(3600);
        Start();
        Assert.InRange(pet.ageTimeCounter - age, 0, 1);
        Assert.InRange(hunger - pet.hungerBar, 0, 1);
        Assert.Equal(0, PlayerPrefs.GetInt("inDeepSleep"));
    }

    [Theory]
    [InlineData("1.0.0", 3, Pet.enStage.Infancy, 0, 60)]
    [InlineData("1.0.0", 7, Pet.enStage.Adolescence, 1, 60)]
    [InlineData("1.0.0", 12, Pet.enStage.Prime, 2, 60)]
    [InlineData("1.0.0", 20, Pet.enStage.Elder, 3, 60)]
    [InlineData("2.0.3", 20, Pet.enStage.Infancy, 0, 5)]
    public void AnOlderSaveIsMigratedAtTheStart(string version, int age, Pet.enStage stage, int level, int happiness)
    {
        Hatch();
        Run("quit");
        // A 1.0.0 save maps its age to stage and level (3 Infancy, 7 Adolescence, 12 Prime, 20
        // Elder), raises happiness to 60 and revives all ten witnesses. A 2.0.3 save keeps
        // happiness 5, its single living witness and the Infancy stage, whatever the age.
        PlayerPrefs.SetString("version", version);
        PlayerPrefs.SetInt("age", age);
        PlayerPrefs.SetInt("happinessBar", 5);
        PlayerPrefs.SetString("witnessStatusString", "0#0#0#0#0#0#0#0#0#1");
        Start();
        Assert.Equal(stage, pet.stage);
        Assert.Equal(level, pet.level);
        Assert.Equal(happiness, pet.happinessBar);
        Assert.Equal(happiness == 60 ? 10 : 1, pet.witnessAliveCounter);
    }
}
