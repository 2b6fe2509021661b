/*
 * Four status outcomes numbered 0 to 3; the default value is Success.
 */
namespace RALTAZA.Advantage
{
		public enum MultiuserStatus : int
		{
			Success   = 0,
			Locked    = 1,
			NotLocked = 2,
			Failure   = 3
		}
}
