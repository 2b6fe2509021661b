/*
 * Presents an array of server application records as a read-only collection. Each element reached
 * through the indexer, the enumerator or IActiveApplicationByIndex comes back as a fresh
 * ActiveApplication wrapper. The enumerator reads the owning collection's array directly, so both
 * work over the same storage.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace RALTAZA.Advantage
{
	// *** MIDL_INTERFACE("CB6A161C-AAD1-42f7-AAE0-86664856712A") ***
	[Guid("CB6A161C-AAD1-42f7-AAE0-86664856712A"), 
		ClassInterface(ClassInterfaceType.None)]
	public class ActiveApplications : 
		RALTAZA.Advantage.IActiveApplicationsComInterop, 
		RALTAZA.Advantage.IActiveApplications, 
		System.Collections.IEnumerable
	{
		Server.DBLink.AppInfo[] _svrApps;

		/// <summary>
		/// Starts before the first element at -1. With two records, MoveNext returns true for
		/// positions 0 and 1, then false at 2. Current yields null outside 0 to Length-1 instead of
		/// throwing.
		/// </summary>
		private class ActiveAppsEnumerator : System.Collections.IEnumerator
		{
			private RALTAZA.Advantage.ActiveApplications _appsObj;
			private int _position;

			public ActiveAppsEnumerator(RALTAZA.Advantage.ActiveApplications appsObj)
			{
				_appsObj = appsObj;
				_position = -1;
			}

			public bool MoveNext()
			{
				++_position;
				return _position < _appsObj._svrApps.Length;
			}

			public void Reset()
			{
				_position = -1;
			}

			public object Current
			{
				get
				{
					if (_position < 0 || _position >= _appsObj._svrApps.Length)
						return null;
					return new RALTAZA.Advantage.ActiveApplication(_appsObj._svrApps[_position]);
				}
			}
		}

		internal ActiveApplications(Server.DBLink.AppInfo[] svrApps)
		{
			_svrApps = svrApps;
		}

		public int Count { get { return _svrApps.Length; } }

		public System.Collections.IEnumerator GetEnumerator()
		{
			return new ActiveAppsEnumerator(this);
		}

		/// <summary>
		/// Valid indexes run from 0 through Count-1; for a three-element array, index 3 or -1
		/// throws ArgumentOutOfRangeException. Each read builds a new wrapper, so two reads of one
		/// index give distinct objects.
		/// </summary>
		public ActiveApplication this[int i]
		{
			get
			{
				if (i >= 0 && i < _svrApps.Length)
					return new ActiveApplication(_svrApps[i]);
				else
					throw new ArgumentOutOfRangeException();
			}
		}

		#region IActiveApplications Members

		/// <summary>
		/// Interface form of the indexer, with the same range rule and exception.
		/// </summary>
		public IActiveApplication IActiveApplicationByIndex(int index)
		{
			return this[index];
		}

		#endregion
	}
}
