/*
 * Client (0, the default) or Company (1) file location.
 */
namespace RALTAZA.Advantage
{
		public enum FileLocation : int
		{
			Client  = 0,
			Company = 1
		}
}
