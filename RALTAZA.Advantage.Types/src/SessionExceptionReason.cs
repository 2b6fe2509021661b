using System.Runtime.InteropServices ;

using ACAV = RALTAZA.Advantage ; 

namespace RALTAZA.Advantage
{
	/// <summary>
	/// Thrown when a Session has an error.  There are specific exceptions for these reasons
	/// to help make it easier for calling applications to take appropriate action.
	/// </summary>
	[ComVisible(  false )]
	public enum SessionExceptionReason : int
	{
		/// <summary>
		/// Not specified.
		/// </summary>
		NotSpecified   = 0,
		/// <summary>
		/// Reserved for future use.
		/// </summary>
		Reserved       = 1,
		/// <summary>
		/// Not intialized.
		/// </summary>
		NotInitialized = 2,
		/// <summary>
		/// Not opened.
		/// </summary>
		NotOpened      = 3,
		/// <summary>
		/// Bad open parameters.
		/// </summary>
		BadOpenParams  = 4,
		/// <summary>
		/// LanPak users reached maximum.
		/// </summary>
		LanpakMaxUsers = 5,
		/// <summary>
		/// Bad sign on.
		/// </summary>
		BadSignon      = 6,
		/// <summary>
		/// Not a valid user ID.
		/// </summary>
		BadUserID      = 7,
		/// <summary>
		/// TL users reached maximum.
		/// </summary>
		TLMaxUsers     = 8,
		/// <summary>
		/// Not authorized to access this User ID.
		/// </summary>
		TLNoAccess     = 9,
		/// <summary>
		/// The session was created without the key of the .NET wrapper.
		/// </summary>
		UnknownISVKey  = 10,
		/// <summary>
		/// The Windows account could not be resolved.
		/// </summary>
		ErrorInSecurity = 11
	}
}
