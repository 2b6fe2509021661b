using System;
using System.Runtime.InteropServices;
using Srvr = RALTAZA.Advantage.Server;
using SrvrXml = RALTAZA.Advantage.Server.XmlView;
using RALTAZA.Advantage.Server;

namespace RALTAZA.Advantage
{
	/// <summary>
	/// COM-exposed collection of a view's fields. Every lookup builds a new ViewField over the same
	/// server view.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("A6E6CB2F-F936-4a2a-954F-26D48ECBD197")]
	public class ViewFields : IViewFieldsComInterop, IDisposable, IViewFields
	{
		internal ViewFields(View parent, Srvr.View svrView)
		{
			_parentView = parent;
			_svrView = svrView;
			// The count is captured once here. Count and the indexer's range check both use this
			// snapshot instead of asking the server again.
			_fieldCount = _svrView.FieldCount;		
		}
		
		public void  Dispose()
		{
			// After this, Count still answers from the snapshot, but every lookup reads _svrView.
			_parentView = null;
			_svrView = null;
			
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Returns a reference to the parent object
		/// </summary>
		public View Parent
		{
			get { return _parentView; }
		}

		/// <summary>
		/// Returns a reference to the parent object
		/// </summary>
		public IView IParent
		{
			get { return Parent; }
		}

		/// <summary>
		/// Number of fields on this object
		/// </summary>
		public int  Count
		{
			get { return _fieldCount; }
		}

		/// <summary>
		/// Returns the field at the provided index
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		public ViewField this[int i]
		{
			get
			{
				// Valid indexes run from 0 to Count - 1, so with 5 fields the last one is 4.
				if (i < 0 || i >= _fieldCount)
				{
					throw new ArgumentOutOfRangeException();
				}
				
				Srvr.View.FieldStaticInfo info = _svrView.FieldGetStaticInfoByIndex(
					i);
				
				return new ViewField(this, _svrView, info);
			}
		}

		/// <summary>
		/// Returns the field at the provided index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public IViewField IFieldByIndex(int index)
		{
			return this[index];
		}

		/// <summary>
		/// Returns the field with the provided ID
		/// </summary>
		/// <param name="fieldID"></param>
		/// <returns></returns>
		public ViewField FieldByID(int fieldID)
		{
			// The ID is not checked here. An unknown ID is left to the server view.
			Srvr.View.FieldStaticInfo info = _svrView.FieldGetStaticInfo(fieldID);

			return new ViewField(this, _svrView, info);
		}

		/// <summary>
		/// Returns the field with the provided ID
		/// </summary>
		/// <param name="fieldID"></param>
		/// <returns></returns>
		public IViewField IFieldByID(int fieldID)
		{
			return FieldByID(fieldID);
		}

		/// <summary>
		/// Returns the field with the provided name
		/// </summary>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public ViewField FieldByName(string fieldName)
		{
			Srvr.View.FieldStaticInfo info = _svrView.FieldGetStaticInfo(fieldName);

			return new ViewField(this, _svrView, info);
		}

		/// <summary>
		/// Returns the field with the provided name
		/// </summary>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public IViewField IFieldByName(string fieldName)
		{
			return FieldByName(fieldName);
		}

		private View                                    _parentView = null;
		private Srvr.View                               _svrView = null;
		private int                                     _fieldCount;
	}
}
