/*
 * Rights are powers of two, so they combine bitwise: Add|Inquire equals 9.
 */
namespace RALTAZA.Advantage
{
		public enum ViewSecurity : int
		{
			Add     = 1,
			Modify  = 2,
			Delete  = 4,
			Inquire = 8,
			Post    = 16
		}
}
