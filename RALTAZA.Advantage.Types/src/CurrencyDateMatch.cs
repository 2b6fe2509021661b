/*
 * Three date-matching rules numbered from one; the default value 0 matches no member.
 */
namespace RALTAZA.Advantage
{
		public enum CurrencyDateMatch : int
		{
			Exact   = 1,
			Later   = 2,
			Earlier = 3
		}
}
