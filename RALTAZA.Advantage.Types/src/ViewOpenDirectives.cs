/*
 * Open directives numbered 0 to 2; the default value is None.
 */
namespace RALTAZA.Advantage
{
		public enum ViewOpenDirectives : int
		{
			None           = 0,
			InstanceOpen   = 1,
			InstanceNotify = 2
		}
}
