using UnityEngine;
using System.Collections;

namespace Completed
{
	/// <summary>
	/// Base of the board's movers: a move goes one whole cell, and arrives moveTime later; a blocking
	/// collider on that cell stops it.
	/// </summary>
	public abstract class MovingObject : MonoBehaviour
	{
		public float moveTime = 0.1f;

		protected virtual void Start ()
		{
		}

		protected bool Move (int xDir, int yDir, out RaycastHit2D hit)
		{
			Vector2 start = transform.position;
			Vector2 end = start + new Vector2 (xDir, yDir);
			hit = Physics2D.Linecast (start, end);
			if (hit.transform != null)
			{
				return false;
			}
			StartCoroutine (Arrive (end));
			return true;
		}

		IEnumerator Arrive (Vector3 end)
		{
			yield return new WaitForSeconds (moveTime);
			transform.position = end;
		}

		protected virtual void AttemptMove <T> (int xDir, int yDir) where T : Component
		{
			RaycastHit2D hit;
			if (Move (xDir, yDir, out hit))
			{
				return;
			}
			T hitComponent = hit.transform.GetComponent<T> ();
			if (hitComponent != null)
			{
				OnCantMove (hitComponent);
			}
		}

		protected abstract void OnCantMove <T> (T component) where T : Component;
	}
}
