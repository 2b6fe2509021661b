/*
 * Product codes 1 and 4 to 7; the values 2 and 3 have no name.
 */
namespace RALTAZA.Advantage
{
		public enum ProductSeries : int
		{
			Enterprise    = 1,
			Corporate     = 4,
			Discovery     = 5,
			SmallBusiness = 6,
			USAV45        = 7
		}
}
