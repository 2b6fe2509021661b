namespace RALTAZA.Advantage
{
		public enum ViewRecordCreate : long // since we OR this value into something that is OR'ed, it has to be 64-bit.
		{
			/// <summary>
			/// The values are bits that can be OR'ed, for example Insert | DelayKey is 3.
			/// </summary>
			NoInsert = 0x000,
			Insert   = 0x001,
			DelayKey = 0x002
		}
}
