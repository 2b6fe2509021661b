/*
 * Exposes one COM server view as a remotable object: each public method forwards its arguments to
 * the matching Ex-prefixed method on the wrapped view and hands back that method's result and out
 * byte array. Integer or local enum arguments are cast to the COM enum types on the way in, and
 * InstanceProtocol casts its result back. Remoting lifetime is unlimited, so the object lives
 * until Dispose or finalization drops the COM reference; any call after that fails with a
 * NullReferenceException.
 */
using System;

namespace RALTAZA.Advantage.Server
{
	/// <summary>
	/// Deriving from MarshalByRefObject means remote callers hold a proxy, and every call runs
	/// here, on the server, against the same COM view.
	/// </summary>
	public class XmlView : MarshalByRefObject, IDisposable
	{
		/// <summary>
		/// Each operation goes through this reference. It is null after Dispose or finalization, so
		/// it must be set before any method runs.
		/// </summary>
		private RaltazaCOMSVR.RaltazaSvrView _comView = null;
		/// <summary>
		/// Created once in the constructor and used only for the creation and Dispose messages.
		/// </summary>
		private SpyLog _trace = null;
		/// <summary>
		/// Only code in this assembly can create an XmlView. Reading ViewID for the log means a
		/// null comView throws here, not on the first call.
		/// </summary>
		internal XmlView(RaltazaCOMSVR.RaltazaSvrView comView)
		{
			_comView = comView;
			_trace = new SpyLog(this);
			_trace.Write("XmlView created: {0}", _comView.ViewID);
		}

		/// <summary>
		/// Only drops the COM reference. It writes no log entry and makes no explicit COM release.
		/// </summary>
		~XmlView()
		{
			_comView = null;
		}

		/// <summary>
		/// Dispose can run more than once: a second call just logs again and nulls an already-null
		/// field. The finalizer still runs afterwards, which only repeats the nulling.
		/// </summary>
		public void Dispose()
		{
			_trace.Write("Dispose");
			_comView = null;
			_trace.Write("Disposed");
		}

		/// <summary>
		/// A null lease makes the remoting lifetime unlimited, so the server object stays reachable
		/// as long as its channel holds it, whether or not clients call it.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// The identifier array is passed by ref, so the COM call can replace it and the caller
		/// sees the new array.
		/// </summary>
		public byte[] GetViewInfo(ref object[] fieldIdentifiers)
		{
			return _comView.ExGetViewInfo(ref fieldIdentifiers);
		}
		public byte[] GetFieldInfo(ref object fieldID, int fieldIDType)
		{
			// The int is cast to the COM enum with no range check, so any value, valid or not,
			// reaches the COM method unchanged.
			return _comView.ExGetFieldInfo(ref fieldID, (RaltazaCOMSVR.tagSvrFieldIDType)fieldIDType);
		}
		public byte[] Put(int fieldID, ref object fieldValue, bool verify)
		{
			return _comView.ExPut(fieldID, ref fieldValue, verify);
		}

		/// <summary>
		/// The four navigation methods pass their field sets by ref and return the COM call's bool
		/// unchanged. The byte array comes from the COM method's own out parameter.
		/// </summary>
		public bool GoNext(ref object putFieldIDs, ref object putFieldValues, ref object getFieldIDs, out byte[] updatedInfo)
		{
			return _comView.ExGoNext(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, out updatedInfo);
		}

		public bool GoPrev(ref object putFieldIDs, ref object putFieldValues, ref object getFieldIDs, out byte[] updatedInfo)
		{
			return _comView.ExGoPrev(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, out updatedInfo);
		}

		public bool GoTop(ref object getFieldIDs, out byte[] updatedInfo)
		{
			return _comView.ExGoTop(ref getFieldIDs, out updatedInfo);
		}

		public bool GoBottom(ref object getFieldIDs, out byte[] updatedInfo)
		{
			return _comView.ExGoBottom(ref getFieldIDs, out updatedInfo);
		}

		public bool GotoBookmark(ref object bookmark, ref object getFieldIDs, out byte[] updatedInfo)
		{
			return _comView.ExGoToBookMark(ref bookmark, ref getFieldIDs, out updatedInfo);
		}

		public bool GotoRecordNumber(int recordNumber, ref object getFieldIDs, out byte[] updatedInfo)
		{
			return _comView.ExGoToRecordNumber(recordNumber, ref getFieldIDs, out updatedInfo);
		}

		/// <summary>
		/// lockRecord only picks which COM method runs. For example, Read(..., true, ...) calls
		/// ExReadLock with the same four arguments, and false calls ExRead.
		/// </summary>
		public bool Read(ref object putFieldIDs, ref object putFieldValues, ref object getFieldIDs, bool lockRecord, out byte[] updatedInfo)
		{
			if (lockRecord)
			{
				return _comView.ExReadLock(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, out updatedInfo);
			}
			return _comView.ExRead(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, out updatedInfo);
		}

		/// <summary>
		/// Uses the same dispatch as Read: true calls ExFetchLock, false calls ExFetch.
		/// </summary>
		public bool Fetch(ref object putFieldIDs, ref object putFieldValues, ref object getFieldIDs, bool lockRecord, out byte[] updatedInfo)
		{
			if (lockRecord)
			{
				return _comView.ExFetchLock(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, out updatedInfo);
			}
			return _comView.ExFetch(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, out updatedInfo);
		}

		public void Init(ref object getFieldIDs, out byte[] updatedInfo)
		{
			_comView.ExInit(ref getFieldIDs, out updatedInfo);
		}

		public void Cancel(ref object getFieldIDs, out byte[] updatedInfo)
		{
			_comView.ExCancel(ref getFieldIDs, out updatedInfo);
		}

		public void Insert(ref object putFieldIDs, ref object putFieldValues, ref object getFieldIDs, out byte[] updatedInfo)
		{
			_comView.ExInsert(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, out updatedInfo);
		}

		public void Update(ref object putFieldIDs, ref object putFieldValues, ref object getFieldIDs, out byte[] updatedInfo)
		{
			_comView.ExUpdate(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, out updatedInfo);
		}

		public void Post(ref object putFieldIDs, ref object putFieldValues, ref object getFieldIDs, out byte[] updatedInfo)
		{
			_comView.ExPost(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, out updatedInfo);
		}

		public void Process(ref object putFieldIDs, ref object putFieldValues, ref object getFieldIDs, out byte[] updatedInfo)
		{
			_comView.ExProcess(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, out updatedInfo);
		}

		public void Verify(ref object putFieldIDs, ref object putFieldValues, ref object getFieldIDs, out byte[] updatedInfo)
		{
			_comView.ExVerify(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, out updatedInfo);
		}

		public void SetOrder(int order, bool unique, ref object getFieldIDs, out byte[] updatedInfo)
		{
			_comView.ExSetOrder(order, unique, ref getFieldIDs, out updatedInfo);
		}
		public void BlkGet(ref object fieldIDs, out byte[] updatedInfo)
		{
			_comView.ExBlkGet(ref fieldIDs, out updatedInfo);
		}
		public void BlkPut(ref object fieldIDs, ref object fieldValues, bool verify, out byte[] updatedInfo)
		{
			_comView.ExBlkPut(ref fieldIDs, ref fieldValues, verify, out updatedInfo);
		}

		public void RefreshPresentation(ref object fieldIDs, out byte[] updatedInfo)
		{
			_comView.ExRefreshPresentation(ref fieldIDs, out updatedInfo);
		}

		/// <summary>
		/// Cast like fieldIDType in GetFieldInfo: no check that systemAccess is a defined member.
		/// </summary>
		public void SetSystemAccess(int systemAccess, ref object getFieldIDs, out byte[] updatedInfo)
		{
			_comView.ExSetSystemAccess((RaltazaCOMSVR.tagSvrSystemAccessEnum)systemAccess, ref getFieldIDs, out updatedInfo);
		}

		public void RecordClear(ref object fieldIDs, out byte[] updatedInfo)
		{
			_comView.ExRecordClear(ref fieldIDs, out updatedInfo);
		}

		public void RecordGenerate(bool insert, ref object fieldIDs, out byte[] updatedInfo)
		{
			_comView.ExRecordGenerate(insert, ref fieldIDs, out updatedInfo);
		}

		/// <summary>
		/// The cast keeps the numeric value, so each ViewRecordCreate member must match the COM
		/// enum member with the same meaning.
		/// </summary>
		public void RecordCreate(ViewRecordCreate flags, ref object fieldIDs, out byte[] updatedInfo)
		{
			_comView.ExRecordCreate((RaltazaCOMSVR.tagSvrViewRecordCreateEnum)flags, ref fieldIDs, out updatedInfo);
		}

		public int FilterCount(string filter, int flags, ref object fieldIDs, out byte[] updatedInfo)
		{
			return _comView.ExFilterCount(filter, flags, ref fieldIDs, out updatedInfo);
		}
		/// <summary>
		/// The reverse cast likewise keeps the COM value, so ViewProtocol has to stay in step with
		/// the COM result.
		/// </summary>
		public ViewProtocol InstanceProtocol(ref object fieldIDs, out byte[] updatedInfo)
		{
			return (ViewProtocol)_comView.ExInstanceProtocol(ref fieldIDs, out updatedInfo);
		}
		public void RevisionCancel(int level,
			ref object fieldIDs,
			out byte[] updatedInfo)
		{
			_comView.ExRevisionCancel(level, ref fieldIDs, out updatedInfo);
		}
		public void RevisionPost(int level,
			ref object putFieldIDs, ref object putFieldValues,
			ref object fieldIDs,
			out  byte[] updatedInfo)
		{
			_comView.ExRevisionPost(level, ref putFieldIDs, ref putFieldValues, ref fieldIDs, out updatedInfo);
		}
		public bool FilterFetch(bool lockRecord,
			ref object putFieldIDs, ref object putFieldValues,
			ref object fieldIDs,
			out byte[] updatedInfo)
		{
			return _comView.ExFilterFetch(lockRecord, ref putFieldIDs, ref putFieldValues, ref fieldIDs, out updatedInfo);
		}
		/// <summary>
		/// origin is passed without a cast, unlike the enum arguments above, so the COM method
		/// accepts ViewFilterOrigin as declared.
		/// </summary>
		public void FilterSelect(string filter, bool ascending, int order, ViewFilterOrigin origin,
			ref object fieldIDs,
			out byte[] updatedInfo)
		{
			_comView.ExFilterSelect(filter, ascending, order, origin, ref fieldIDs, out updatedInfo);
		}
	} // class XmlView
} // namespace RALTAZA.Advantage.Server
