using UnityEngine;
using System.Collections.Generic;

namespace Completed
{
	/// <summary>
	/// Lays the dungeon's board for a level from the scene's template objects: outer walls around
	/// columns × rows cells, inner walls, food and soda, more enemies as the level rises, and the exit in
	/// the corner opposite the player's start at the origin. A new board replaces the last one.
	/// </summary>
	public class BoardManager : MonoBehaviour
	{
		public int columns = 8;
		public int rows = 8;
		public int wallMinimum = 5;
		public int wallMaximum = 9;
		public int foodMinimum = 1;
		public int foodMaximum = 5;

		public GameObject exit;
		public GameObject outerWallTile;
		public GameObject wallTile;
		public GameObject foodTile;
		public GameObject sodaTile;
		public GameObject enemyTile;

		private Transform boardHolder;
		private List<Vector3> freeCells = new List<Vector3> ();

		public void SetupScene (int level)
		{
			if (boardHolder != null)
			{
				Destroy (boardHolder.gameObject);
			}
			boardHolder = new GameObject ("Board").transform;

			for (int x = -1; x <= columns; x++)
			{
				for (int y = -1; y <= rows; y++)
				{
					if (x == -1 || x == columns || y == -1 || y == rows)
					{
						Lay (outerWallTile, new Vector3 (x, y, 0f));
					}
				}
			}

			// The first row and the last column stay free, so that a path always leads to the exit.
			freeCells.Clear ();
			for (int x = 1; x < columns - 1; x++)
			{
				for (int y = 1; y < rows - 1; y++)
				{
					freeCells.Add (new Vector3 (x, y, 0f));
				}
			}

			LayAtRandom (wallTile, Random.Range (wallMinimum, wallMaximum + 1));
			int pickups = Random.Range (foodMinimum, foodMaximum + 1);
			int food = Random.Range (0, pickups + 1);
			LayAtRandom (foodTile, food);
			LayAtRandom (sodaTile, pickups - food);
			LayAtRandom (enemyTile, (level + 1) / 2);

			Lay (exit, new Vector3 (columns - 1, rows - 1, 0f));
		}

		void LayAtRandom (GameObject template, int count)
		{
			for (int i = 0; i < count && freeCells.Count > 0; i++)
			{
				int index = Random.Range (0, freeCells.Count);
				Lay (template, freeCells[index]);
				freeCells.RemoveAt (index);
			}
		}

		void Lay (GameObject template, Vector3 position)
		{
			GameObject tile = Instantiate (template) as GameObject;
			tile.transform.parent = boardHolder;
			tile.transform.position = position;
			tile.SetActive (true);
		}
	}
}
