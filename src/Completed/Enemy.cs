using UnityEngine;

namespace Completed
{
	/// <summary>
	/// Steps toward the player on the enemies' turn; when the player stands in the way, it bites.
	/// </summary>
	public class Enemy : MovingObject
	{
		public RogueLikeGameManager rogueLikeGameManager;
		public Transform target;
		public int playerDamage = 10;

		protected override void Start ()
		{
			rogueLikeGameManager.AddEnemyToList (this);
			base.Start ();
		}

		public void MoveEnemy ()
		{
			int xDir = 0;
			int yDir = 0;
			float dx = target.position.x - transform.position.x;
			float dy = target.position.y - transform.position.y;
			// Along the column when it shares the player's column, else along the row.
			if (System.Math.Abs (dx) < 0.5f)
			{
				yDir = dy > 0 ? 1 : -1;
			}
			else
			{
				xDir = dx > 0 ? 1 : -1;
			}
			AttemptMove <Player> (xDir, yDir);
		}

		protected override void OnCantMove <T> (T component)
		{
			Player hitPlayer = component as Player;
			hitPlayer.LoseFood (playerDamage);
		}
	}
}
