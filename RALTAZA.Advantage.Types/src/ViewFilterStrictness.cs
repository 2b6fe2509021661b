/*
 * Three filter strictness levels numbered 1 to 3; the value 0 matches no member.
 */
namespace RALTAZA.Advantage
{
		public enum ViewFilterStrictness : int
		{
			Strict   = 1,
			Try      = 2,
			Simulate = 3
		}
}
