/*
 * None (0, the default) or Cascade (1) integrity handling.
 */
namespace RALTAZA.Advantage
{
		public enum ViewReferentialIntegrity : int
		{
			None    = 0,
			Cascade = 1
		}
}
