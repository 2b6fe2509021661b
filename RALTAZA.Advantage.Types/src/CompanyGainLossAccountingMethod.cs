/*
 * Two gain and loss methods numbered from one; the default value 0 matches no member.
 */
namespace RALTAZA.Advantage
{
		public enum CompanyGainLossAccountingMethod : int
		{
			Unrealized = 1,
			Recognized = 2
		}
}
