/*
 * Four symbol placements numbered 1 to 4; the default value 0 matches no member.
 */
namespace RALTAZA.Advantage
{
		public enum CurrencySymbolDisplay : int
		{
			BeforeWithSpace    = 1,
			BeforeWithoutSpace = 2,
			AfterWithSpace     = 3,
			AfterWithoutSpace  = 4
		}
}
