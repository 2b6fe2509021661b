/*
 * Each nonzero mode is a distinct power of two, so modes combine with bitwise OR.
 */
namespace RALTAZA.Advantage
{
		public enum ViewOpenModes : int
		{
			None        = 0,
			Readonly    = 64,
			UnRevisioned= 128,
			UnValidated = 256,
			Raw         = 512,
			NoCascade   = 1024,
			NoInherit   = 2048,
			Immediate   = 32768
		}
}
