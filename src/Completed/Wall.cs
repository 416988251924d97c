using UnityEngine;

namespace Completed
{
	/// <summary>
	/// An inner wall: each chop takes hit points, and at zero it leaves the board.
	/// </summary>
	public class Wall : MonoBehaviour
	{
		public int hp = 3;

		public void DamageWall (int loss)
		{
			hp -= loss;
			if (hp <= 0)
			{
				gameObject.SetActive (false);
			}
		}
	}
}
