/*
 * Database series codes; the value 1 has no name, so it falls between Pervasive and SQLServer.
 */
namespace RALTAZA.Advantage
{
		public enum DatabaseSeries : int
		{
			Pervasive = 0,
			SQLServer = 2,
			DB2       = 3,
			Oracle    = 4
		}
}
