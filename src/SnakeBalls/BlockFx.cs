/*
 * Particle effect that returns itself to its pool on the first LateUpdate after its particle
 * system is no longer alive.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/BlockFx")]
	[SelectionBase]
	public class BlockFx : UniPool.PoolInstance
	{
		public ParticleSystem particleSystemComponent;

		void Awake()
		{
		}

		void LateUpdate()
		{
			if(!particleSystemComponent.IsAlive())
			{
				DestroyPoolInstance();
			}
		}
	}
}
