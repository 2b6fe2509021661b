/*
 * System, Company or Combined as 0 to 2; the default value is System.
 */
namespace RALTAZA.Advantage
{
		public enum OrganizationType : int
		{
			System   = 0,
			Company  = 1,
			Combined = 2
		}
}
