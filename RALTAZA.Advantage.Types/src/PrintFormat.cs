/*
 * Output formats numbered 0 to 2; the default value is None.
 */
namespace RALTAZA.Advantage
{
		public enum PrintFormat : int
		{
			None = 0,
			PDF  = 1,
			RTF  = 2
		}

}
