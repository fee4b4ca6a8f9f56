/*
 * Singleton pool of block particle effects, used when a block is killed; CreateBlockFx parents
 * each pooled effect under blockFxsRoot, keeping its local transform.
 */
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/BlockFxFactory")]
	public class BlockFxFactory : UniPool.Pool<BlockFx>
	{
		private static BlockFxFactory instance;
		public static BlockFxFactory Instance { get { return instance; } }

		public BlockFx blockFxModel;
		public Transform blockFxsRoot;

		public BlockFx CreateBlockFx()
		{
			var item = CreatePoolInstance();
			item.transform.SetParent(blockFxsRoot, false);
			return item;
		}

		protected override void Awake()
		{
			// A second instance logs a warning and destroys itself without initialising the pool.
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
