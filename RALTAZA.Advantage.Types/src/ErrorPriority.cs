/*
 * Priorities numbered 0 to 4; the default value 0 is SevereError.
 */
namespace RALTAZA.Advantage
{
		public enum ErrorPriority : int
		{
			SevereError = 0,
			Message     = 1,
			Warning     = 2,
			Error       = 3,
			Security    = 4
		}
}
