/*
 * Packs three fields into one long: masks 0x70, 0x380 and 0x7000 pick out the basic, revision and
 * subclass parts. BasicFlat, RevisionNone and SubclassNone all equal zero. For example, 0x3120 &
 * MaskSubclass gives 0x3000, which is SubclassJoin.
 */
namespace RALTAZA.Advantage
{
		public enum ViewProtocol : long
		{
			BasicFlat        = 0x0000000,
			BasicBatch       = 0x0000010,
			BasicHeader      = 0x0000020,
			BasicDetail      = 0x0000030,
			BasicSuper       = 0x0000040,
			RevisionNone     = 0x0000000,
			RevisionSequenced= 0x0000080,
			RevisionOrdered  = 0x0000100,
			GenerateKey      = 0x0000400,
			HeaderMustExist  = 0x0000800,
			SubclassNone     = 0x0000000,
			SubclassOverride = 0x0001000,
			SubclassAlter    = 0x0002000,
			SubclassJoin     = 0x0003000,
			MaskBasic        = 0x0000070,
			MaskRevision     = 0x0000380,
			MaskSubclass     = 0x0007000,
			MaskSegmentsAdded= 0x000000F
		}
}
