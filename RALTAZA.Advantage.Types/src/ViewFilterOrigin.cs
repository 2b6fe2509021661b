/*
 * Filter start points numbered 1 and 2; the value 0 matches no member.
 */
namespace RALTAZA.Advantage
{
		public enum ViewFilterOrigin : int
		{
			FromStart   = 1,
			FromCurrent = 2
		}
}
