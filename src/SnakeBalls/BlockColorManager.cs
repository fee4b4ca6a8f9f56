/*
 * Maps a block's value to a colour from the inspector list, reached through Instance.
 */
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/BlockColorManager")]
	public class BlockColorManager : MonoBehaviour
	{
		private static BlockColorManager instance;
		public static BlockColorManager Instance { get { return instance; } }

		// colors[0] is for value 1; higher values take the last colour.
		public Color[] colors;

		void Awake()
		{
			instance = this;
		}

		void OnDestroy()
		{
			if(instance == this)
			{
				instance = null;
			}
		}

		public Color GetBlockColor(int value)
		{
			// Values of 0 or less give colors[0]; with 3 colours, value 5 gives colors[2]. An
			// empty array throws.
			return colors[Mathf.Clamp(value - 1, 0, colors.Length - 1)];
		}
	}
}
