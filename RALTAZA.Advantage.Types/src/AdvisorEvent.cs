/*
 * Names four advisor event kinds as ints, with Error at zero.
 */
namespace RALTAZA.Advantage
{
		public enum AdvisorEvent : int
		{
			Error  = 0,
			Help   = 1,
			Task   = 2,
			Report = 3
		}
}
