/*
 * Singleton pool of bars: CreateBar takes a pooled Bar and parents it under barsRoot, keeping its
 * local transform.
 */
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/BarFactory")]
	public class BarFactory : UniPool.Pool<Bar>
	{
		private static BarFactory instance;
		public static BarFactory Instance { get { return instance; } }

		public Transform barsRoot;

		public Bar CreateBar()
		{
			var item = CreatePoolInstance();
			item.transform.SetParent(barsRoot, false);
			return item;
		}

		protected override void Awake()
		{
			// Only the first instance sets up the pool; a duplicate logs a warning and destroys
			// its own object.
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
