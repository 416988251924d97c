/*
 * Starts a fresh game, hatches the pet, lets time pass so hunger falls, quits, then starts again
 * and checks the saved pet returns idle without hatching.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : Harness
{
    [Fact]
    public void FirstStartHatchesThePetAndASecondStartFindsIt()
    {
        Start();
        var manager = Find<PetManager>();
        var language = Find<LanguageManager>();
        Assert.True(language.startGamePanel.activeSelf);
        Assert.False(manager.petSprite.activeSelf);

        // At 3.9 seconds the born sprite shows while the state is still none; 0.2 seconds later
        // (4.1 total) the pet sprite and idle state replace it.
        Run("call PetManager.Invoke", "wait 3.9");
        Assert.True(manager.bornSprite.activeSelf);
        Assert.Equal(Pet.enState.none, pet.state);
        Run("wait 0.2");
        Assert.False(manager.bornSprite.activeSelf);
        Assert.True(manager.petSprite.activeSelf);
        Assert.Equal(Pet.enState.idle, pet.state);
        Assert.Equal("Cthulhu", language.petName.text);

        int hunger = pet.hungerBar;
        Run("wait 200");
        Assert.True(pet.hungerBar < hunger);
        // Quitting must write the name to the prefs file before the second start.
        Run("quit");
        Assert.Contains("namePet\tstring\tCthulhu", File.ReadAllText(prefs));

        Start();
        Assert.False(GameData.instance.isFirstTime);
        Assert.True(Find<PetManager>().petSprite.activeSelf);
        Assert.False(Find<PetManager>().bornSprite.activeSelf);
        Assert.Equal(Pet.enState.idle, pet.state);
    }
}
