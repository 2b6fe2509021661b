/*
 * Three rate kinds numbered 1 to 3; the default value 0 matches no member.
 */
namespace RALTAZA.Advantage
{
		public enum CurrencyRateType : int
		{
			RateTable     = 1,
			RateComposite = 2,
			RateFloating  = 3
		}
}
