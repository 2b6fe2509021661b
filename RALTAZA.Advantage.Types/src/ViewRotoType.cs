/*
 * Three roto kinds numbered 1 to 3; the default value 0 matches no member.
 */
namespace RALTAZA.Advantage
{
		public enum ViewRotoType : int
		{
			View         = 1,
			ViewSubclass = 2,
			ViewStub     = 3
		}
}
