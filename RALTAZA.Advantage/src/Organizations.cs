#region Using...

using System;
using System.Resources;
using System.Collections;
using System.Runtime.InteropServices;

using RALTAZA.Advantage;

#endregion

namespace RALTAZA.Advantage
{
	/// <summary>
	/// Lists the Advantage organizations defined for the Advantage session.
	/// </summary>
	/// <remarks>
	/// Use <see cref="Session.Organizations"/> to obtain an instance of this class.
	/// </remarks>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("7E9EBB34-8DE0-4a30-84EE-AFFFC5DBF013")]
	public class Organizations : IOrganizationsComInterop, IOrganizations, IEnumerable
	{
		#region Inner Classes

		/// <summary>
		/// Lists the Advantage organizations defined for the database.
		/// </summary>
		private class OrganizationsEnumerator : IEnumerator
		{

			#region Constructors
			/// <summary>
			/// The position starts at -1, so the first MoveNext moves to element 0.
			/// </summary>
			public OrganizationsEnumerator(Organizations orgsObj)
			{
				_orgsObj = orgsObj;
				_position = -1;
			}
			#endregion

			#region IEnumerator Members
		
			public bool MoveNext()
			{
				_position ++;
				// The length is read on every call, so an empty array makes the first MoveNext
				// return false.
				return (_position < _orgsObj._orgs.Length);
			}

			public void Reset()
			{
				_position = -1;
			}

			public object Current
			{
				get
				{
					// Outside the valid range, Current returns null rather than throwing.
					if(_position < 0 || _position >= _orgsObj._orgs.Length)
						return null;
					else return new Organization(_orgsObj._orgs[_position]);
				}
			}
							
			#endregion			

			#region Private fields
			private Organizations _orgsObj;
			private int _position;

			#endregion

		}
		#endregion

		#region Constructors

		/// <summary>
		/// The array is stored by reference, and the count and items are read from it on each
		/// access.
		/// </summary>
		internal Organizations(RALTAZA.Advantage.Server.Session.Organization[] orgs)
		{
			_orgs = orgs;
		}		

		#endregion

		#region Public methods
		/// <summary>
		/// Obtains an enumeration object to enumerate the Advantage organizations within the system.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return new OrganizationsEnumerator(this);
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Returns the number of organizations in the system. Read-only.
		/// </summary>
		public int Count
		{
			get{ return _orgs.Length ;}
		}

		/// <summary>
		/// Returns <see cref="Organization"/> object, given an index into the collection of organizations.
		/// Read-only.
		/// </summary>
		public Organization this[int i]
		{
			get
			{
				// Out-of-range indexes throw, unlike the enumerator's Current, which returns null.
				if(i < 0 || i >= _orgs.Length)
					throw new IndexOutOfRangeException();

				// Each indexer access builds a fresh wrapper object.
				return new Organization(_orgs[i]);
			}
		}

		/// <summary>
		/// Returns <see cref="Organization"/> object, given org index into the collection of organizations.
		/// Read-only.
		/// </summary>
		public IOrganization IOrganizationByIndex(int index)
		{
			// This gives COM callers interface-typed access through the same range check as the
			// indexer.
			return this[index];
		}
		#endregion

		#region Private members
		private RALTAZA.Advantage.Server.Session.Organization[] _orgs;

		#endregion
	}
}
