/*
 * Checks localized texts by setting LANG before the game starts. A theory goes from the pet screen
 * through the loading scene into the mini-game, comparing each text with its row. The English row
 * expects empty strings for the invoke button, loading panel and restore text. Two more tests
 * cover a Russian notification and a lone mini-game language manager.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The texts of the pet screen, the loading screen and the mini-game in the device's language.</summary>
public class LanguageTests : Harness
{
    [Theory]
    [InlineData("en_US.UTF-8", "", "", "I'm hungry!", "Infancy", "", "Loading...", "Day ", "Paused")]
    [InlineData("es_ES.UTF-8", "INVOCAR", "Cargando...", "¡Tengo hambre!", "infante", "RESTAURAR COMPRA", "Cargando...", "Día ", "Pausado")]
    [InlineData("fr_FR.UTF-8", "INVOQUER", "Chargement...", "J'ai faim", "enfant", "RESTAURER ACHATS", "Chargement...", "Jour ", "En pause")]
    [InlineData("pt_BR.UTF-8", "INVOCAR", "Carregando...", "Estou com fome", "infância", "RESTAURAR COMPRA", "Carregando...", "Dia ", "Pausa")]
    [InlineData("it_IT.UTF-8", "INVOCA", "Caricamento...", "Sono affamato!", "neonato", "RIPRISTINA ACQUISTI", "Caricamento...", "Giorno ", "Pausa")]
    [InlineData("ru_RU.UTF-8", "ПРИЗВАТЬ", "Загрузка...", "Я голоден", "Детеныш", "ВОССТАНОВИТЬ ПОКУПКИ", "Загрузка...", "день ", "пауза")]
    public void EveryScreenSpeaksTheDevicesLanguage(string lang, string invoke, string loading, string hungry, string stage,
        string restore, string emptyLoading, string day, string paused)
    {
        // Set before Start, so the language is in place before the game starts.
        Environment.SetEnvironmentVariable("LANG", lang);
        Start();
        var language = Find<LanguageManager>();
        Assert.Equal(invoke, language.startGamePanelButton.text);
        Assert.Equal(loading, language.loadingPanelText.text);
        Assert.Equal(restore, language.restorePurchaseText.text);
        Assert.Equal(stage, language.stringStageSelected);
        Assert.Equal(hungry, LanguageManager.HUNGRY);
        // EAT_PEOPLE ends in a space so a witness name can follow it. The reward text holds
        // exactly two '#' markers.
        Assert.EndsWith(" ", LanguageManager.EAT_PEOPLE);
        Assert.Equal(2, language.rewardPanelString.Split('#').Length - 1);

        // The pet is invoked and given five seconds before the scene change.
        Run("call PetManager.Invoke", "wait 5", "call CthulhuSceneManager.LoadScene RogueLike");
        var empty = Find<EmptyScene>();
        Run("wait 0.2");
        Assert.Equal(emptyLoading, empty.loadingText.text);
        Assert.Equal(day + "1", Find<Completed.RogueLikeGameManager>().levelText.text);
        Assert.Equal(paused, Find<MiniGameLanguageManager>().paused.text);
    }

    [Fact]
    public void ARussianNotificationKeepsTheSpaceBeforeTheWitnessName()
    {
        Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
        Hatch();
        pet.hungerBar = pet.energyBar = pet.healthBar = pet.happinessBar = 5;
        Run("pause");
        // All bars at 5 make the pet angry, so the pause writes a notification that names an eaten
        // witness, with the space before the name kept.
        Assert.Contains("Ты где? | Я был зол и поел Francis", Output);
    }

    [Fact]
    public void TheMiniGameSkipsTheTextsThatItsSceneLacks()
    {
        Environment.SetEnvironmentVariable("LANG", "fr_FR.UTF-8");
        // A bare object with none of the scene's texts still fills the static DAY and FOOD
        // strings, and no exception reaches the output.
        new GameObject("labels").AddComponent<MiniGameLanguageManager>();
        Assert.Equal("Jour ", MiniGameLanguageManager.DAY);
        Assert.Equal("Nourriture", MiniGameLanguageManager.FOOD);
        Assert.DoesNotContain("exception", Output);
    }
}
