namespace RALTAZA.Advantage
{
		/// <summary>
		/// Each value is the character code of the letter shown beside it.
		/// </summary>
		public enum ViewFieldPresentationType : int
		{
			None = 32, // Space     - ' '
			List = 76, // UpperCase - 'L'
			Mask = 77  // UpperCase - 'M'
		}
}
