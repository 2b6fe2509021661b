/*
 * Field type codes one to nine; zero matches no member.
 */
namespace RALTAZA.Advantage
{
		public enum ViewFieldType : int
		{
			Char    = 1,
			Byte    = 2,
			Int     = 3,
			Long    = 4,
			Bool    = 5,
			Real    = 6,
			Decimal = 7,
			Date    = 8,
			Time    = 9
		}
}
