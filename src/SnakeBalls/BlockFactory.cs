/*
 * Singleton pool of blocks; CreateBlock hands out a pooled Block parented under blocksRoot, with
 * its local transform kept as is.
 */
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/BlockFactory")]
	public class BlockFactory : UniPool.Pool<Block>
	{
		private static BlockFactory instance;
		public static BlockFactory Instance { get { return instance; } }

		public Transform blocksRoot;

		public Block CreateBlock()
		{
			var item = CreatePoolInstance();
			item.transform.SetParent(blocksRoot, false);
			return item;
		}

		protected override void Awake()
		{
			// A duplicate factory logs a warning and destroys itself, leaving the first pool as
			// the only one initialised.
			if(instance == null)
			{
				instance = this;
				base.Awake();
			}
			else
			{
				Debug.LogWarning("A singleton can only be instantiated once!");
				Destroy(gameObject);
			}
		}

		void OnDestroy()
		{
			if(instance == this)
			{
				instance = null;
			}
		}
	}
}
