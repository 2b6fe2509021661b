/*
 * Status codes where zero, the default, is the only named value.
 */
namespace RALTAZA.Advantage
{
		public enum PropertyStatus : int
		{
			Success = 0
		}
}
