/*
 * Controls the player in a turn-based grid minigame. Each move button spends one food point and
 * tries to step through MovingObject, striking a Wall when the way is blocked, and then hands the
 * turn to the enemies. Touching food or soda adds points. Reaching the exit disables the player
 * and schedules Restart, which rebuilds the board through RogueLikeGameManager. When food reaches
 * zero or less, the manager's GameOver is called. The starting food comes from the manager's
 * playerFoodPoints.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Completed
{
	public class Player : MovingObject
	{
        public RogueLikeGameManager rogueLikeGameManager;
        public SoundManagerRoguelike soundManager;

        private Animator animator;
		private int food;

        public Text foodText;

        public AudioClip moveSound1;
        public AudioClip moveSound2;
        public AudioClip eatSound1;
        public AudioClip eatSound2;
        public AudioClip drinkSound1;
        public AudioClip drinkSound2;
        public AudioClip gameOverSound;

        public float restartLevelDelay = 1f;

        public int pointsPerFood = 10;
		public int pointsPerSoda = 20;
		public int wallDamage = 1;

		protected override void Start ()
		{
			animator = GetComponent<Animator> ();
            food = rogueLikeGameManager.playerFoodPoints;
            foodText.text = MiniGameLanguageManager.FOOD + ": " + food;
            base.Start ();
		}

        public void MoveLeft()
        {
            // A move is ignored while the player is disabled during a level change, or while it is
            // the enemies' turn.
            if (!enabled || !rogueLikeGameManager.playersTurn)
            {
                return;
            }

            AttemptMove<Wall>(-1, 0);
        }

        public void MoveRight()
        {
            if (!enabled || !rogueLikeGameManager.playersTurn)
            {
                return;
            }

            AttemptMove<Wall>(1, 0);
        }

        public void MoveUp()
        {
            if (!enabled || !rogueLikeGameManager.playersTurn)
            {
                return;
            }

            AttemptMove<Wall>(0, 1);
        }

        public void MoveDown()
        {
            if (!enabled || !rogueLikeGameManager.playersTurn)
            {
                return;
            }

            AttemptMove<Wall>(0, -1);
        }

		protected override void AttemptMove <T> (int xDir, int yDir)
		{
			// Food is spent before the move is tried, so a blocked step or a wall strike still
			// costs one point.
			food--;
            foodText.text = MiniGameLanguageManager.FOOD + ": " + food;
            base.AttemptMove <T> (xDir, yDir);

            RaycastHit2D hitValue;

            // Move reports whether the step succeeded, and the move sound plays only in that case.
            if (Move (xDir, yDir, out hitValue))
            {
                soundManager.RandomizeSfx(moveSound1, moveSound2);
            }

            CheckIfGameOver ();

			// Clearing this flag lets the manager's Update start the enemies' turn.
			rogueLikeGameManager.playersTurn = false;
		}

		protected override void OnCantMove <T> (T component)
		{
			// The cast relies on the move methods calling AttemptMove with Wall as the blocking
			// type.
			Wall hitWall = component as Wall;
			hitWall.DamageWall (wallDamage);
			animator.SetTrigger ("playerChop");
		}

		private void OnTriggerEnter2D (Collider2D other)
		{
			if(other.tag == "Exit")
			{
                Invoke ("Restart", restartLevelDelay);
				// While the next level is built the player is disabled and controls hidden.
				// Restart enables the player again and HideLevelImage shows the controls after levelStartDelay.
				enabled = false;
                rogueLikeGameManager.controller.SetActive(false);
                rogueLikeGameManager.closeButton.SetActive(false);
			}
			else if(other.tag == "Food")
			{
                food += pointsPerFood;
                // With 40 food, picking up food with the default 10 points shows "+10" followed by
                // the food label and 50.
                foodText.text = "+" + pointsPerFood + " " + MiniGameLanguageManager.FOOD + ": " + food;
                soundManager.RandomizeSfx(eatSound1, eatSound2);
				// The pickup is deactivated rather than destroyed.
				other.gameObject.SetActive (false);
			}
			else if(other.tag == "Soda")
			{
                food += pointsPerSoda;
                foodText.text = "+" + pointsPerSoda + " " + MiniGameLanguageManager.FOOD + ": " + food;
                soundManager.RandomizeSfx(drinkSound1, drinkSound2);
				other.gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// Called by name through Invoke, so the method name has to stay as it is. It builds the
		/// next level, puts the player back at the origin and re-enables input.
		/// </summary>
		public void Restart ()
		{
            rogueLikeGameManager.InitGame();
            transform.position = new Vector3(0f, 0f, 0f);
            enabled = true;
        }
		
		public void LoseFood (int loss)
		{
			animator.SetTrigger ("playerHit");
			// A loss can end the run at once through CheckIfGameOver.
			food -= loss;
            foodText.text = "-"+loss +" " + MiniGameLanguageManager.FOOD + ": " + food;
            CheckIfGameOver ();
		}

		public void CheckIfGameOver ()
		{
			// The check is less than or equal to zero, so a loss that overshoots into negative
			// food also ends the game.
			if (food <= 0)
			{
                soundManager.PlaySingle(gameOverSound);
                soundManager.musicSource.Stop();
                rogueLikeGameManager.GameOver ();
			}
		}
	}
}
