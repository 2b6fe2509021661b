/*
 * OK is zero and failures are negative, so a check like status < 0 finds every failure.
 */
namespace RALTAZA.Advantage
{
		public enum LicenseStatus : int
		{
			OK       =  0,
			NotFound = -1,
			Expired  = -2
		}
}
