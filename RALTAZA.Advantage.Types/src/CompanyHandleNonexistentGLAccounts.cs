/*
 * Ignore, Warning or Error as 0 to 2; the default value is Ignore.
 */
namespace RALTAZA.Advantage
{
		public enum CompanyHandleNonexistentGLAccounts : int
		{
			Ignore  = 0,
			Warning = 1,
			Error   = 2
		}
}
