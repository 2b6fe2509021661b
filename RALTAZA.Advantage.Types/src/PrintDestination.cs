/*
 * Output destinations numbered 1 to 7, then 9; the value 8 has no name.
 */
namespace RALTAZA.Advantage
{
		public enum PrintDestination : int
		{
			Printer   = 1,
			File      = 2,
			Html      = 3,
			PrintConf = 4,
			Preview   = 5,
			Email     = 6,
			Schedule  = 7,
			WebEmail  = 9
		}

}
