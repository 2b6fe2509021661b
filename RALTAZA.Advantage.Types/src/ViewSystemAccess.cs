/*
 * Access contexts numbered 0 to 7, then Posting at 10; the values 8 and 9 have no name.
 */
namespace RALTAZA.Advantage
{
		public enum ViewSystemAccess : int
		{
			Normal         = 0,
			Import         = 1,
			Export         = 2,
			IntegrityCheck = 3,
			Macro          = 4,
			Activation     = 5,
			Conversion     = 6,
			Finder         = 7,
			Posting        = 10
		}
}
