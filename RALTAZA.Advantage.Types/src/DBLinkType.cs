/*
 * Distinguishes System (0, the default) from Company (1) links.
 */
namespace RALTAZA.Advantage
{
		public enum DBLinkType : int
		{
			System  = 0,
			Company = 1
		}
}
