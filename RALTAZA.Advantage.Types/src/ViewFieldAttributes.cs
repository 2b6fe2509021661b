namespace RALTAZA.Advantage
{
		/// <summary>
		/// Single bits that combine with OR.
		/// </summary>
		public enum ViewFieldAttributes : int
		{
			None     = 0,
			Editable = 1,
			Key      = 2,
			Required = 4,
			Calculated = 8
		}
}
