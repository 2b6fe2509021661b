/*
 * Three negative-number display styles numbered 1 to 3; the value 0 matches no member.
 */
namespace RALTAZA.Advantage
{
		public enum CurrencyNegativeDisplay : int
		{
			TrailingMinus = 1,
			LeadingMinus  = 2,
			Brackets      = 3
		}
}
