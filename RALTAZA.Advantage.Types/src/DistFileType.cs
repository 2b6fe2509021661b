/*
 * Kinds of distributed file; the default value, zero, means COM.
 */
namespace RALTAZA.Advantage
{
		public enum DistFileType : int
		{
			COM       = 0,
			Scriptlet = 1
		}
}
