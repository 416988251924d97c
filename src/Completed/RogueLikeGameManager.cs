/*
 * Runs the minigame's levels and turns. InitGame advances the level, builds the board through
 * BoardManager, shows the day banner for levelStartDelay seconds and records the best level
 * reached in PlayerPrefs. Update starts MoveEnemies whenever the player has moved, no enemies are
 * moving and setup is finished. MoveEnemies moves every registered enemy in list order and then
 * gives the turn back. GameOver stops everything, shows the results, and awards coins and pet
 * happiness through GameData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Completed;

namespace Completed
{
    public class RogueLikeGameManager : MonoBehaviour
    {
        public float levelStartDelay = 2f;
        public float turnDelay = 0.1f;
        public int playerFoodPoints = 100;
        [HideInInspector]
        public bool playersTurn = true;
        public Text levelText;
        public GameObject levelImage;

        public int level = 0;

        private BoardManager boardScript;
        private List<Enemy> enemies;
        private bool enemiesMoving;
        /// <summary>
        /// While this is true, enemies cannot take a turn; it stays true until the day banner is
        /// hidden.
        /// </summary>
        private bool doingSetup = true;

        public Text score;

        public GameObject controller;
        public GameObject closeButton;

        public MiniGameLanguageManager language;
        public GameObject gameoverPanelLang;

        public Text resultScore;
        public Text resultBestScore;
        public Text coinsValue;

        public Text resultScoreLabel;
        public Text resultBestScoreLabel;

        void Start()
        {
            enemies = new List<Enemy>();
            boardScript = GetComponent<BoardManager>();

            if (GameData.instance != null)
            {
                GameData.instance.SetGoogleAnalyticsScreen("Rogue Like");
            }

            // While inMiniGame is set, AdsManager neither requests nor shows interstitials.
            AdsManager.instance.inMiniGame = true;

            InitGame();
        }

        public void InitGame()
        {
            // Incremented before setup, so with the default of 0 the first board is level 1.
            level++;
            doingSetup = true;
            levelText.text = MiniGameLanguageManager.DAY + level;

            controller.SetActive(false);
            
            levelImage.SetActive(true);
            // Called by name, so the banner is hidden and setup ends levelStartDelay seconds
            // later.
            Invoke("HideLevelImage", levelStartDelay);

            // The list is cleared before the board is built, so enemies from the previous level
            // are dropped and the new ones register again.
            enemies.Clear();
            boardScript.SetupScene(level);
            
            // The level number is the score, so the high score is the highest day reached.
            StoreHighScore(level);
        }

        private void HideLevelImage()
        {
            ShowLevelImage(true);
            doingSetup = false;
        }

        /// <summary>
        /// Passing true hides the banner and shows the score, controls and close button; passing
        /// false does the reverse.
        /// </summary>
        private void ShowLevelImage(bool value)
        {
            levelImage.SetActive(!value);
            score.gameObject.SetActive(value);
            controller.SetActive(value);
            closeButton.SetActive(value);
        }

        void Update()
        {
            if (playersTurn || enemiesMoving || doingSetup)
            {
                return;
            }

            // MoveEnemies sets enemiesMoving before its first wait, so a later frame will not
            // start a second enemy turn.
            StartCoroutine(MoveEnemies());
        }

        public void AddEnemyToList(Enemy enemy)
        {
            enemies.Add(enemy);
        }

        public void GameOver()
        {
            // No turn is taken after a game over: Update stops, and an enemies' turn ends here.
            enabled = false;
            StopAllCoroutines();
            ShowLevelImage(false);

            gameoverPanelLang.SetActive(true);

            resultScoreLabel.text = MiniGameLanguageManager.SCORE;
            resultBestScoreLabel.text = MiniGameLanguageManager.HIGH_SCORE;

            resultScore.text = string.Empty + level;
            resultBestScore.text = string.Empty + PlayerPrefs.GetInt("highScore", 0);

            // Coins are six per level, so reaching level 5 pays 30. Level 1 pays nothing.
            if (level > 1)
            {
                coinsValue.text = string.Empty + (level * 6);
            }
            else
            {
                coinsValue.text = "0";
            }

            if (GameData.instance != null)
            {
                if (level > 1)
                {
                    GameData.instance.AddCoins(level * 6);
                }
				// Happiness rises by the level reached, even at level 1.
				GameData.instance.pet.AddHappiness(level);
            }
        }

        public void ShowBackToPetPanel()
        {
            language.backToPetLang.SetActive(true);
        }

        /// <summary>
        /// Closes the back-to-pet prompt and ends the run; GameOver turns the results panel back
        /// on.
        /// </summary>
        public void ConfirmButtonEndGame()
        {
            gameoverPanelLang.SetActive(false);
            language.backToPetLang.SetActive(false);
            ShowLevelImage(false);
            GameOver();
        }

        private IEnumerator MoveEnemies()
        {
            enemiesMoving = true;
            yield return new WaitForSeconds(turnDelay);

            // Adds a second pause when there are no enemies, so the turn still takes some time.
            if (enemies.Count == 0)
            {
                yield return new WaitForSeconds(turnDelay);
            }

            for (int i = 0; i < enemies.Count; i++)
            {
                enemies[i].MoveEnemy();
                // Waits for each enemy's moveTime, so the enemies move one after another.
                yield return new WaitForSeconds(enemies[i].moveTime);
            }

            playersTurn = true;

            enemiesMoving = false;
        }

        private void StoreHighScore(int newHighScore)
        {
            int oldHighScore = PlayerPrefs.GetInt("highScore", 0);

            if (newHighScore > oldHighScore)
            {
                PlayerPrefs.SetInt("highScore", newHighScore);
            }

            // Shows the stored best level between the language labels.
            score.text = MiniGameLanguageManager.Best_Record + PlayerPrefs.GetInt("highScore", 0) + MiniGameLanguageManager.DAYS;
        }
    }
}
