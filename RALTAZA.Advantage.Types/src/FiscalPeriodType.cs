/*
 * Three period kinds numbered 1 to 3; the default value 0 matches no member.
 */
namespace RALTAZA.Advantage
{
		public enum FiscalPeriodType : int
		{
			SevenDays = 1,
			Weekly    = 2,
			Monthly   = 3
		}
}
