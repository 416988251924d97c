/*
 * Tests the dungeon mini-game from the pet screen. Each test hatches a pet and loads the RogueLike
 * scene. It then sends player moves and waits as command strings, and checks positions, texts,
 * panels and the pet's bars. Enter shapes the board before the waits let it run, and Lay puts
 * walls, pickups or enemies on exact cells. Moves only count once the controller is active, which
 * the round-trip test shows happens within the two-second wait after entry.
 */
using System;
using System.Linq;
using Completed;
using UnityEngine;
using Xunit;

/// <summary>The dungeon mini-game, entered from the pet screen as its scene button does.</summary>
public class DungeonTests : Harness
{
    /// <summary>
    /// Find is called on every access, not cached, so each use sees what Find returns at that
    /// moment, for example after a scene load or a new day.
    /// </summary>
    RogueLikeGameManager game => Find<RogueLikeGameManager>();
    Player player => Find<Player>();

    /// <summary>Into the dungeon; a rule test gets a bare board (no walls nor pickups) with its enemy far away.</summary>
    void Enter(bool bare = true, Action<RogueLikeGameManager> setup = null)
    {
        Hatch();
        Run("call CthulhuSceneManager.LoadScene RogueLike", "wait 0.1");
        var board = game.GetComponent<BoardManager>();
        // Setting both the minimum and the maximum to zero for walls and food leaves no random
        // obstacles or pickups. A move's outcome then depends only on tiles the test lays.
        if (bare) board.wallMinimum = board.wallMaximum = board.foodMinimum = board.foodMaximum = 0;
        // Runs after the load but before the further waits, so a test's level, food points or
        // saved best score are set before the game goes on.
        setup?.Invoke(game);
        Run("wait 0.1");
        // Moves an enemy to the far cell (6,6), so it neither bites nor blocks moves near the
        // start cell (0,0).
        if (bare) Lay("Enemy", 6, 6);
        Run("wait 2");
    }

    /// <summary>Puts the board's tile of that name (the one after the first <paramref name="skip"/>, or a new one) on a cell.</summary>
    static GameObject Lay(string name, int x, int y, int skip = 0)
    {
        // Matches clones by their "(Clone)" suffix and active state. Passing skip takes a later
        // match, so two Lay calls can return two distinct enemies. When no match is left, a new
        // copy of the named object is made.
        var tile = Engine.objects.Where(g => g.name == name + "(Clone)" && g.activeInHierarchy).Skip(skip).FirstOrDefault()
            ?? (GameObject)UnityEngine.Object.Instantiate(Object(name));
        tile.transform.position = new Vector3(x, y, 0f);
        // Activated in case the reused or new tile was inactive.
        tile.SetActive(true);
        return tile;
    }

    [Fact]
    public void ARoundTripFromThePetScreenAndBack()
    {
        Hatch();
        var data = GameData.instance;
        var living = pet;
        int happiness = pet.happinessBar;
        Run("call CthulhuSceneManager.LoadScene RogueLike");
        Assert.Equal("RogueLike", data.loadScene);
        var empty = Find<EmptyScene>();
        Run("wait 0.1");
        Assert.Equal("Loading...", empty.loadingText.text);
        Assert.Equal("RogueLike", Engine.scene);
        Run("wait 0.1");
        Assert.Equal("Day 1", game.levelText.text);
        Assert.Equal("Best record 1 Days", game.score.text);
        Assert.False(game.controller.activeSelf);
        Assert.Contains("analytics screen Rogue Like", Output);
        // No Enter here, so the board keeps its random walls, at least five of them.
        Assert.True(Engine.objects.Count(g => g.name == "Wall(Clone)") >= 5);
        Run("wait 2");
        Assert.True(game.controller.activeSelf);

        Run("call Player.MoveRight", "wait 0.5");
        Assert.Equal(1f, player.transform.position.x);
        // A step costs one food point, 100 to 99. The pickup test's 109 after +10 agrees with a
        // starting food of 100.
        Assert.Equal("Food: 99", player.foodText.text);
        Run("call RogueLikeGameManager.ShowBackToPetPanel");
        Assert.True(game.language.backToPetLang.activeSelf);
        // Ending from the back-to-pet panel still shows the game-over panel, scores day 1 and adds
        // 1 to happiness.
        Run("call RogueLikeGameManager.ConfirmButtonEndGame");
        Assert.False(game.language.backToPetLang.activeSelf);
        Assert.True(game.gameoverPanelLang.activeSelf);
        Assert.Equal("1", game.resultScore.text);
        Assert.Equal(happiness + 1, pet.happinessBar);

        Run("call CthulhuSceneManager.LoadScene Main", "wait 0.2");
        Assert.Equal("Main", Engine.scene);
        // GameData and the pet are the same objects after both loads, and only one GameData
        // exists.
        Assert.Same(data, GameData.instance);
        Assert.Same(living, pet);
        Assert.Single(Engine.objects, g => g.GetComponent<GameData>() != null);
        Assert.True(Find<PetManager>().petSprite.activeSelf);
        int age = pet.ageTimeCounter;
        Run("wait 10");
        Assert.Equal(age + 10, pet.ageTimeCounter);
    }

    /// <summary>Two enemies wait next to the player's next cell: a game over ends every turn, even a second tap, and pays once.</summary>
    [Theory]
    [InlineData(0, 0, 1, 0, "1")]
    [InlineData(1, 9, 1, 12, "9")]
    [InlineData(3, 0, 11, 24, "4")]
    public void AtNoFoodTheGameIsOverAndPaysOnceFromDayTwo(int levelBefore, int best, int food, int coins, string shownBest)
    {
        // Rows: level 0 with food 1 ends on day 1, pays nothing and shows 1 as best. Level 1 ends
        // on day 2, pays 12 and keeps the stored best of 9. Level 3 with food 11 ends on day 4,
        // pays 24 and shows 4 as the new best.
        Enter(setup: g => { g.level = levelBefore; g.playerFoodPoints = food; PlayerPrefs.SetInt("highScore", best); });
        int happiness = pet.happinessBar;
        // This first match is the enemy Enter parked at (6,6), now moved to (1,1). With skip 1 the
        // next Lay takes a different enemy, so two enemies flank (0,1), the cell the first MoveUp
        // targets.
        Lay("Enemy", 1, 1);
        Lay("Enemy", 0, 2, 1);
        // The second MoveUp comes after the game is over and must add no turn, payment or sound.
        Run("call Player.MoveUp", "call Player.MoveUp", "wait 1");
        Assert.True(game.gameoverPanelLang.activeSelf);
        Assert.Equal((levelBefore + 1).ToString(), game.resultScore.text);
        Assert.Equal(shownBest, game.resultBestScore.text);
        Assert.Equal(coins.ToString(), game.coinsValue.text);
        Assert.Equal(coins, GameData.instance.coins);
        Assert.Equal(happiness + levelBefore + 1, pet.happinessBar);
        // A single game-over sound shows that the second tap did not end the game again.
        Assert.Single(Find<SoundManagerRoguelike>().efxSource.played, c => c.name == "gameOverSound");
        Assert.Equal("Score:", game.resultScoreLabel.text);
    }

    [Fact]
    public void AWallInTheWayIsChoppedUntilItGoes()
    {
        Enter();
        var wall = Lay("Wall", 1, 0);
        Run("call Player.MoveRight", "wait 0.5");
        Assert.Equal(0f, player.transform.position.x);
        Assert.Equal("Food: 99", player.foodText.text);
        // The blocked move still spends a food point (100 to 99), leaves the player at x = 0 and
        // lowers the wall's hp to 2.
        Assert.Equal(2, wall.GetComponent<Wall>().hp);
        Assert.Contains("playerChop", player.GetComponent<Animator>().triggers);
        // After two more taps the wall is inactive and the player stands on its cell at x = 1.
        Run("call Player.MoveRight", "wait 0.5", "call Player.MoveRight", "wait 0.5");
        Assert.False(wall.activeSelf);
        Assert.Equal(1f, player.transform.position.x);
    }

    [Theory]
    [InlineData("Food", "+10 Food: 109")]
    [InlineData("Soda", "+20 Food: 119")]
    public void FoodAndSodaOnTheWayGiveFood(string pickup, string text)
    {
        Enter();
        var item = Lay(pickup, 1, 0);
        Run("call Player.MoveRight", "wait 0.5");
        // The text shows the gain followed by the new total: 100 − 1 + 10 = 109, or 100 − 1 + 20 =
        // 119.
        Assert.Equal(text, player.foodText.text);
        Assert.False(item.activeSelf);
    }

    [Fact]
    public void AnEnemyNextToThePlayerBitesOnItsTurn()
    {
        Enter();
        var enemy = Lay("Enemy", 1, 0);
        Run("call Player.MoveLeft", "wait 0.5");
        // The left move costs its food point, then the adjacent enemy bites for 10: 100 − 1 − 10 =
        // 89. The enemy stays at x = 1 rather than stepping onto the player.
        Assert.Equal("-10 Food: 89", player.foodText.text);
        Assert.Contains("playerHit", player.GetComponent<Animator>().triggers);
        Assert.Equal(1f, enemy.transform.position.x);
    }

    [Fact]
    public void AnEnemyStepsTowardThePlayer()
    {
        Enter();
        var enemy = Lay("Enemy", 4, 3);
        Run("call Player.MoveLeft", "wait 0.5");
        // From (4,3) the first turn brings the enemy to x = 3. Moved into the player's column at
        // (0,3), it next closes along y, from 3 to 2.
        Assert.Equal(3f, enemy.transform.position.x);
        enemy.transform.position = new Vector3(0f, 3f, 0f);
        Run("call Player.MoveLeft", "wait 0.5");
        Assert.Equal(2f, enemy.transform.position.y);
    }

    [Fact]
    public void EnemiesMoveOneAfterAnotherAndNeverShareACell()
    {
        Enter();
        var first = Lay("Enemy", 1, 1);
        var second = Lay("Enemy", 0, 2, 1);
        Run("call Player.MoveLeft", "wait 0.6");
        Assert.Equal(new Vector3(0f, 1f, 0f), first.transform.position);
        // The first enemy takes (0,1), so the second enemy, already in the player's column, keeps
        // (0,2). The 0.6 s wait covers both turns.
        Assert.Equal(new Vector3(0f, 2f, 0f), second.transform.position);
    }

    [Fact]
    public void TheExitBringsTheNextDayOnANewBoard()
    {
        Enter();
        var exit = Engine.objects.Single(g => g.name == "Exit(Clone)");
        Assert.Equal(new Vector3(7f, 7f, 0f), exit.transform.position);
        player.transform.position = new Vector3(7f, 6f, 0f);
        Run("call Player.MoveUp", "wait 0.3");
        // On reaching the exit at (7,7) from (7,6), the player is disabled and the controller
        // hidden during the change.
        Assert.False(player.enabled);
        Assert.False(game.controller.activeSelf);
        Run("wait 1");
        Assert.Equal("Day 2", game.levelText.text);
        Assert.Equal(new Vector3(0f, 0f, 0f), player.transform.position);
        // A single Board and a single exit on day 2 show the old board was replaced, not added to.
        Assert.Single(Engine.objects, g => g.name == "Board");
        Assert.Single(Engine.objects, g => g.name == "Exit(Clone)");
        // Moves work again after the same two-second opening as on entry.
        Run("wait 2", "call Player.MoveRight", "wait 0.5");
        Assert.Equal(1f, player.transform.position.x);
    }
}
