/*
 * Five open flags numbered 0 to 4, each a distinct value rather than a bit.
 */
namespace RALTAZA.Advantage
{
		public enum DBLinkFlags : int
		{
			ReadWrite       = 0,
			ReadOnly        = 1,
			ReadUncommitted = 2,
			ReadWriteShared = 3,
			ReadOnlyShared  = 4
		}
}
