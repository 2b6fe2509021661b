#region Using...

using System;
using System.Resources;
using System.Runtime.InteropServices;

using RALTAZA.Advantage;

#endregion

namespace RALTAZA.Advantage
{
	/// <summary>
	/// Provides access to information about an Advantage organization.
	/// </summary>
	/// <remarks>
	/// Obtain Organization objects from the <see cref="Organizations"/> class.
	/// </remarks>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("E9D0CEE2-062E-4a14-8EE8-4DAA18EB4A6B")]
	public class Organization : IOrganizationComInterop, IOrganization
	{
		#region Constructors
		
		/// <summary>
		/// The wrapper holds the server record and reads its fields live on each access.
		/// </summary>
		internal Organization(RALTAZA.Advantage.Server.Session.Organization org)
		{
			_org = org;
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Returns an organization's ID. Read-only.
		/// </summary>
		public string ID									
		{
			get{ return _org.ID;}
		}

		/// <summary>
		/// Returns an organization's name. Read-only.
		/// </summary>
		public string Name									
		{
			// Trailing blanks are trimmed from the name. The other string properties are returned
			// exactly as the server gives them.
			get{ return _org.Name.TrimEnd();}
		}

		/// <summary>
		/// Returns an organization's system ID. Read-only.
		/// </summary>
		public string SystemID								
		{
			get{ return _org.SystemID;}
		}

		/// <summary>
		/// Returns the type of an organization. Read-only.
		/// </summary>
		public OrganizationType Type						
		{
			get{ return _org.Type;}
		}

		/// <summary>
		/// Determines whether an organization can use database security. Read-only.
		/// </summary>
		public bool SecurityEnabled			
		{
			get {return _org.SecurityEnabled;}
		}

		#endregion

		#region Private members
		private RALTAZA.Advantage.Server.Session.Organization _org = null;
		#endregion

	}
}
