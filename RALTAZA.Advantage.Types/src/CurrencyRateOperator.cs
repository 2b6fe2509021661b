/*
 * Multiplication or Division as 1 or 2; the default value 0 matches no member.
 */
namespace RALTAZA.Advantage
{
		public enum CurrencyRateOperator : int
		{
			Multiplication = 1,
			Division       = 2
		}
}
