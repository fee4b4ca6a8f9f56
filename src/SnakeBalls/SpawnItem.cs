/*
 * Base of the pooled spawned objects, each supplying an Extent.
 */
namespace SnakeBalls
{
	public abstract class SpawnItem : UniPool.PoolInstance
	{
		protected abstract float Extent { get; }
	}
}
