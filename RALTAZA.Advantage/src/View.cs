/*
 * Wraps one server-side view object so .NET and COM callers can read its metadata, move through
 * its records and run its record operations. Nearly every member forwards to the held server view.
 * The overloads that take field lists pack parallel ID and value arrays into FieldValue arrays on
 * the way in. On the way out they unpack the server's result values into a plain object array,
 * plus a record number where the overload has one. The held server view is shared by all members
 * and released by Dispose or the finalizer, which set it to null. A lazily built ViewFields
 * wrapper is cached beside it; Compose drops that cache and InternalSet rebuilds it. Many members
 * catch ViewException and rethrow it in a form chosen by the parent's ManagedClient flag.
 */
using System;
using System.Runtime.InteropServices;

namespace RALTAZA.Advantage
{
    /// <summary>
    /// Exposes view services to COM (Visual Basic, etc.) environments.
    /// </summary>
    /// <remarks>
    /// Please consult Advantage interface documentation if you are planning to implement this interface.
    /// </remarks>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("A5F6A18B-7D78-4c6f-9AE0-01CE9EEEB269")]
    public class View : IViewComInterop, IDisposable, IView
    {
        /// <summary>
        /// The parent's own Parent supplies the IsRemote and ManagedClient flags. ManagedClient is
        /// read on every error, so the parent must stay reachable for this object's lifetime.
        /// </summary>
        private DBLink                          _parentDBLink;          // DBLink object that created this View object
        /// <summary>
        /// A metadata snapshot taken at construction. ViewID, Description, the template values, the
        /// OpenModes bits and Prefetch are all read from here, not asked of the server, so they do
        /// not change after the view is created.
        /// </summary>
        private Server.View.ViewInfo            _viewInfo;              // View information
        /// <summary>
        /// Every operation forwards to this object. Clear disposes it and sets it to null.
        /// </summary>
        private Server.View                     _svrView;               // Reference to server-side View instance
        /// <summary>
        /// Built on first read of Fields and kept. Compose disposes it and sets it to null;
        /// InternalSet replaces it outright.
        /// </summary>
        private ViewFields                      _viewFields;
        /// <summary>
        /// Copied once from the parent chain in the constructor, so a later change on the parent is
        /// not seen here.
        /// </summary>
        private Boolean                         _isRemote;
        /// <summary>
        /// Writes trace entries for this instance when it is disposed or finalized.
        /// </summary>
        private SpyLog                          _trace;
        /// <summary>
        /// Kept in step with the server by the UseRecordNumbering setter. RecordBookmark reads this
        /// copy instead of asking the server.
        /// </summary>
        private Boolean                         _useRecordNumbering;	// Should View return number of record it is currently at?

        #region Construction/destruction

        /// <summary>
        /// Internal, so instances are created by library code, for example Clone further down. The
        /// parent must be non-null and must have a Parent, because IsRemote is read from it here.
        /// </summary>
        internal View(DBLink parent, Server.View svrView, Server.View.ViewInfo viewInfo)
        {
            _parentDBLink                       = parent;
            _svrView                            = svrView;
            _viewInfo                           = viewInfo;

            _trace                              = new SpyLog(this);
            _isRemote                           = _parentDBLink.Parent.IsRemote;
        }

        /// <summary>
        /// Disposes the server view and nulls the reference. The null check makes a second call a
        /// no-op, which matters because both Dispose and the finalizer call this.
        /// </summary>
        private void Clear ()
        {
            if (_svrView != null)
            {
                _svrView.Dispose();
                _svrView                        = null;
            }
        }

        /// <summary>
        /// Runs when the garbage collector reclaims an instance. If Dispose already ran, _svrView
        /// is null and Clear does nothing, so the server view is released at most once.
        /// </summary>
        ~View ()
        {
            _trace.Write("Finalize");
            Clear();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases the server view through Clear and then records the event in the trace log.
        /// </summary>
        public void Dispose()
        {
            Clear();

            _trace.Write("Disposed");
        }

        #endregion

        #region Internal Methods and Properties

        /// <summary>
        /// Exposes the wrapped server view so that Compose can collect the server views of other
        /// View instances.
        /// </summary>
        internal Server.View   SvrView
        {
            get { return _svrView; }
        }

        /// <summary>
        /// A managed client receives the ViewException itself; any other client receives its
        /// InnerException. Both branches throw. The compiler cannot see that, so callers that must
        /// return a value add an unreachable fallback return after the call.
        /// </summary>
        private void ThrowViewException(ViewException e)
        {
            if (_parentDBLink.Parent.ManagedClient)
                throw e;
            throw e.InnerException;
        }


        #endregion

        #region IViewComInterop methods

        /// <summary>
        /// Returns a ViewInternal built over the server's XML view only when key equals the fixed
        /// constant below. Any other key throws ArgumentException with no message, and the server
        /// is not contacted.
        /// </summary>
        public ViewInternal GetViewInternal(int key)
        {
      if (key == 0x0c07ba84)
      {
        Server.XmlView svrXmlView = _svrView.GetXmlView();

        return new ViewInternal(this, svrXmlView);
      }

      throw new ArgumentException();
    }

        /// <summary>
        /// Same gate and result as GetViewInternal, returned through the interface type.
        /// </summary>
        public IViewInternal GetIViewInternal(int key)
        {
            return this.GetViewInternal(key);
        }
        #endregion

        #region IView Members

        public DBLink Parent
        {
            get { return _parentDBLink; }
        }

        /// <summary>
        /// Returns the same object as Parent, typed as the interface.
        /// </summary>
        public IDBLink IParent
        {
            get { return this.Parent; }
        }

        /// <summary>
        /// This property and the three that follow read the construction-time snapshot, so they
        /// stay the same even if the server view changes later.
        /// </summary>
        public string ViewID
        {
            get { return _viewInfo.ViewID; }
        }

        public string Description
        {
            get { return _viewInfo.Description; }
        }

        public DateTime TemplateDate
        {
            get { return _viewInfo.TemplateDate; }
        }

        public string TemplateVersion
        {
            get { return _viewInfo.TemplateVersion; }
        }

        /// <summary>
        /// From here the properties query the server view on every read, so each value reflects the
        /// server's current state.
        /// </summary>
        public string[] CompositeNames
        {
            get { return _svrView.CompositeNames; }
        }

        public bool Dirty
        {
            get { return _svrView.Dirty; }
        }

        public bool Exists
        {
            get { return _svrView.Exists; }
        }

        public bool UnpostedRevisions
        {
            get { return _svrView.UnpostedRevisions; }
        }

        /// <summary>
        /// The setter passes the value straight to the server; no local copy is kept.
        /// </summary>
        public ViewSystemAccess SystemAccess
        {
            get { return _svrView.SystemAccess; }
            set { _svrView.SystemAccess = value; }
        }

        public ViewRotoType Type
        {
            get { return _svrView.Type; }
        }

        public ViewReferentialIntegrity ReferentialIntegrity
        {
            get { return _svrView.ReferentialIntegrity; }
            set { _svrView.ReferentialIntegrity = value; }
        }

        public ViewSecurity Security
        {
            get { return _svrView.Security; }
        }

        public int LastReturnCode
        {
            get { return _svrView.LastReturnCode; }
        }

        /// <summary>
        /// Returns the server's bookmark only while record numbering is on through this wrapper;
        /// otherwise it returns a boxed 0. The flag is the local copy, so turning numbering on by
        /// any route other than UseRecordNumbering leaves this returning 0.
        /// </summary>
        public object RecordBookmark
        {
            get
            {
                if (_useRecordNumbering)
                    return _svrView.RecordBookmark;
                else
                    return 0;
            }
        }

        public bool UseRecordNumbering
        {
            get { return _useRecordNumbering; }
            // The server is updated first. If that call throws, the local flag keeps its old
            // value, so the wrapper and the server stay in agreement.
            set
            {
                _svrView.UseRecordNumbering = value;
                _useRecordNumbering = value;
            }
        }

        /// <summary>
        /// Read straight from the server, whatever the local numbering flag says.
        /// </summary>
        public int RecordNumber
        {
            get { return _svrView.RecordNumber; }
        }

        public int Order
        {
            get { return _svrView.Order; }
            set { _svrView.Order = value; }
        }

        /// <summary>
        /// Both accessors route a server ViewException through ThrowViewException. The final return
        /// 0 exists only to satisfy the compiler.
        /// </summary>
        public short HeaderLinkedKeyFieldCount
        {
            get 
            { 
                try
                {
                    return _svrView.HeaderLinkedKeyFieldCount;
                }
                catch (ViewException e)
                {
                    ThrowViewException(e);
                }
                return 0;
            }
            set 
            {
                try
                {
                    _svrView.HeaderLinkedKeyFieldCount = value;
                }
                catch (ViewException e)
                {
                    ThrowViewException(e);
                }
            }
        }

        /// <summary>
        /// Lazily creates one ViewFields bound to the current server view and returns that cached
        /// instance on later reads, until Compose clears it or InternalSet replaces it.
        /// </summary>
        public ViewFields Fields
        {
            get 
            {
                if (_viewFields == null)
                    _viewFields = new ViewFields(this, _svrView);
                return _viewFields;
            }
        }

        /// <summary>
        /// Returns the same cached object as Fields, typed as the interface.
        /// </summary>
        public IViewFields IFields
        {
            get
            {
                return this.Fields;
            }
        }

        /// <summary>
        /// Asks the server for all key info on every read and wraps it in a new ViewKeys each time,
        /// so two reads give different objects. The catch rethrows the original exception
        /// unchanged, so errors here are not translated by ThrowViewException.
        /// </summary>
        public ViewKeys Keys
        {
            get
            {
                Server.View.KeyInfo[] keyInfoList;
                try
                {
                    keyInfoList = _svrView.KeyGetAllInfo();
                }
                catch (Exception)
                {
                    throw;
                }
                return new ViewKeys(this, keyInfoList);
            }
        }

        public IViewKeys IKeys
        {
            get
            {
                return this.Keys;
            }
        }
        #endregion

        /// <summary>
        /// Compose this view using the views provided in the input array. On a COM interface we're forced to do this, since COM
        /// does not directly support arrays of objects, in which case we'd make this a property.
        /// </summary>
        /// <param name="views">The list of views that this view is built over.</param>
        public void Compose(IView[] views)
        {
            // ConvertAll maps each element in place. A null element stays null, an element that is
            // an IView but not a View throws ArgumentException, and a View passes through. A null
            // outer array makes ConvertAll throw ArgumentNullException.
            View[] viewArray = Array.ConvertAll<IView, View>(views, delegate(IView v) { 
                if (v == null) return null;
                View vx = v as View;
                if (!(v is View))
                {
                    throw new System.ArgumentException("For this method the views must actually be views or null pointers");
                }
                return vx;
            });
            this.Compose(viewArray);
        }

        /// <summary>
        /// Compose this view using the views provided in the input array. For COM interfaces where the user can 
        /// pass in a safe array of views we must convert this across to the server-side views. For .NET this is
        /// somewhat redundant, but it does not hurt to have it.
        /// </summary>
        /// <param name="views">The list of views that this view is built over.</param>
        public void Compose(View[] views)
        {
            // Both a null array and an empty array are rejected with ArgumentNullException, so a
            // view cannot be composed over zero views.
            if (views == null || views.Length < 1)
            {
                throw new ArgumentNullException();
            }

            // Builds a server-view array of the same length in the same order. Null slots are kept
            // as null, so for example {a, null, b} becomes {a.SvrView, null, b.SvrView} and each
            // position still lines up.
            Server.View[] svrViews = new Server.View[views.Length];
            for (int i = 0; i < views.Length; i++)
            {
                if (views[i] != null)
                    svrViews[i] = views[i].SvrView;
                else
                    svrViews[i] = null;
            }

            // Passes the whole array to the server in one call. The fields wrapper is dropped only
            // afterwards, so if the server throws, the cache is left untouched.
            _svrView.Compose(svrViews);

            // Will need to call this every time since Compose always breaks the fields hook
            // up with the underlying view instance.
            if (_viewFields != null) {
                // Sets the cache to null so that the next read of Fields builds a fresh ViewFields
                // over _svrView.
                _viewFields.Dispose();
                _viewFields = null;
            }
        }

        /// <summary>
        /// Copies each returned value into a plain object array in the order the server returned
        /// them. An empty server result gives null, not an empty array: three values give a
        /// three-element array, none give null.
        /// </summary>
        public object[] BlkGet(int[] fieldIDs)
        {
            Server.View.FieldValue[] flds = _svrView.BlkGet(fieldIDs);
            object[] answer = null;
            if (flds.Length != 0)
            {
                answer = new object[flds.Length];
                for (int i = 0; i < flds.Length; i++)
                    answer[i] = flds[i].Value;
            }
            return answer;
        }

        /// <summary>
        /// Fetches the view ETag.
        /// </summary>
        /// <returns>The view ETag.</returns>
        public string GetETag()
        {
            return _svrView.GetETag();
        }

        public void BlkPut(int[] fieldIDs, object[] fieldValues, bool verifyValues)
        {
            // Rejects a null array, an empty ID list or mismatched lengths with ArgumentException
            // before anything is sent to the server.
            if (fieldIDs == null || fieldValues == null || fieldIDs.Length < 1 || fieldIDs.Length != fieldValues.Length)
            {
                throw new ArgumentException();
            }
            // Pairs IDs and values by index: IDs {3, 7} with values {"A", 5} become FieldValue(3,
            // "A") and FieldValue(7, 5). verifyValues goes to the server unchanged.
            Server.View.FieldValue[] flds = new Server.View.FieldValue[fieldIDs.Length];
            for (int i = 0; i < fieldIDs.Length; i++)
            {
                flds[i]     = new Server.View.FieldValue();
                flds[i].ID  = fieldIDs[i];
                flds[i].Value = fieldValues[i];
            }
            _svrView.BlkPut(flds, verifyValues);
        }

        /// <summary>
        /// A null or empty list gives null. Otherwise each boxed Int32 is unboxed, and any other
        /// element is parsed from its ToString text. For example, {5, "12", (short)3} gives {5, 12,
        /// 3}, because a short is not an Int32 and goes through the text "3". A null element throws
        /// NullReferenceException, non-numeric text throws FormatException, and a value outside
        /// Int32 range throws OverflowException.
        /// </summary>
        private int[] ConvertFieldIDList(object[] inList)
        {
            if (inList == null || inList.Length < 1)
                return null;
            int[] outList = new int[inList.Length];

            for (int i = 0; i < inList.Length; i++)
            {
                object current = inList[i];
                if (current is Int32)
                    outList[i] = (Int32)current;
                else
                    outList[i] = Int32.Parse(current.ToString());
            }
            return outList;
        }

        //--------------------------------------------------------
        // Searches
        //--------------------------------------------------------
        public void Browse(string filter, bool ascending)
        {
            // A server ViewException is rethrown through ThrowViewException, so the exception type
            // the caller sees depends on the ManagedClient setting.
            try
            {
                _svrView.Browse(filter, ascending);
            }
            catch (ViewException e)
            {
                this.ThrowViewException(e);
            }
        }

        public void BrowseWithOffset(string filter, int offset, bool ascending)
        {
            // Same as Browse, with an offset passed through to the server unchanged.
            try
            {
				_svrView.BrowseWithOffset(filter, offset, ascending); 
            }
            catch (ViewException e)
            {
                this.ThrowViewException(e);
            }
        }

        //--------------------------------------------------------
        // Navigation
        //--------------------------------------------------------
        public bool GoTop()
        {
            // Passes no field list, so the server returns no values and only the success flag is
            // kept.
            return _svrView.GoTop(null).Success;
        }

        /// <summary>
        /// inFieldIDs names the fields to read back. The returned values are copied in the server's
        /// order, a null or empty result gives a null outFieldValues, and recordNumber is always
        /// assigned from the result. This overload has no try block, so ViewException is not
        /// translated.
        /// </summary>
        public bool GoTop(int[] inFieldIDs, out object[] outFieldValues, out int recordNumber)
        {
            Server.View.NavResult r = _svrView.GoTop(inFieldIDs);
            if (r.Values != null && r.Values.Length != 0)
            {
                outFieldValues = new object[r.Values.Length];
                for (int i = 0; i < r.Values.Length; i++)
                    outFieldValues[i] = r.Values[i].Value;
            }
            else
                outFieldValues = null;
            recordNumber = r.RecordNumber;
            return r.Success;
        }

        public bool GoBottom()
        {
            // Moves to the last record; only the success flag is returned.
            return _svrView.GoBottom(null).Success;
        }

        /// <summary>
        /// Same unpacking as the GoTop overload, after moving to the last record.
        /// </summary>
        public bool GoBottom(int[] inFieldIDs, out object[] outFieldValues, out int recordNumber)
        {
            Server.View.NavResult r = _svrView.GoBottom(inFieldIDs);
            if (r.Values != null && r.Values.Length != 0)
            {
                outFieldValues = new object[r.Values.Length];
                for (int i = 0; i < r.Values.Length; i++)
                    outFieldValues[i] = r.Values[i].Value;
            }
            else
                outFieldValues = null;
            recordNumber = r.RecordNumber;
            return r.Success;
        }

        public bool GoNext()
        {
            // Sends no values to put and asks for no fields back.
            return _svrView.GoNext(null, null).Success;
        }

        public bool GoNext(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber)
        {
            Server.View.FieldValue[] fv = null;
            // The put arrays are checked only when putFieldIDs is non-empty. If it is null or
            // empty, putFieldValues is ignored and no put list is sent. IDs {1, 2} with values {x}
            // throw ArgumentOutOfRangeException before the server is called.
            if (putFieldIDs != null && putFieldIDs.Length != 0)
            {
                if (putFieldValues == null || putFieldValues.Length != putFieldIDs.Length)
                    throw new ArgumentOutOfRangeException("putFieldValues");

                fv = new RALTAZA.Advantage.Server.View.FieldValue[putFieldIDs.Length];
                for (int i = 0; i < putFieldIDs.Length; i++)
                {
                    fv[i] = new RALTAZA.Advantage.Server.View.FieldValue();
                    fv[i].ID = putFieldIDs[i];
                    fv[i].Value = putFieldValues[i];
                }
            }
            // One server call both applies the put values and returns the fields named in
            // inFieldIDs for the record it lands on.
            Server.View.NavResult r = _svrView.GoNext(fv, inFieldIDs);
            if (r.Values != null && r.Values.Length != 0)
            {
                outFieldValues = new object[r.Values.Length];
                for (int i = 0; i < r.Values.Length; i++)
                    outFieldValues[i] = r.Values[i].Value;
            }
            else
                outFieldValues = null;
            recordNumber = r.RecordNumber;
            return r.Success;
        }

        public bool GoPrev()
        {
            // Moves back one record with no put values and no fields requested.
            return _svrView.GoPrev(null, null).Success;
        }

        /// <summary>
        /// Same put validation, packing and unpacking as the GoNext overload, moving back one
        /// record instead.
        /// </summary>
        public bool GoPrev(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber)
        {
            Server.View.FieldValue[] fv = null;
            if (putFieldIDs != null && putFieldIDs.Length != 0)
            {
                if (putFieldValues == null || putFieldValues.Length != putFieldIDs.Length)
                    throw new ArgumentOutOfRangeException("putFieldValues");

                fv = new RALTAZA.Advantage.Server.View.FieldValue[putFieldIDs.Length];
                for (int i = 0; i < putFieldIDs.Length; i++)
                {
                    fv[i] = new RALTAZA.Advantage.Server.View.FieldValue();
                    fv[i].ID = putFieldIDs[i];
                    fv[i].Value = putFieldValues[i];
                }
            }
            Server.View.NavResult r = _svrView.GoPrev(fv, inFieldIDs);
            if (r.Values != null && r.Values.Length != 0)
            {
                outFieldValues = new object[r.Values.Length];
                for (int i = 0; i < r.Values.Length; i++)
                    outFieldValues[i] = r.Values[i].Value;
            }
            else
                outFieldValues = null;
            recordNumber = r.RecordNumber;
            return r.Success;
        }

        public bool Fetch(bool lockRecord)
        {
            // lockRecord is passed to the server as the last argument; only success is returned.
            return _svrView.Fetch(null, null, lockRecord).Success;
        }

        /// <summary>
        /// Same put and read-back pattern as GoNext, with lockRecord passed through to the server's
        /// Fetch.
        /// </summary>
        public bool Fetch(bool lockRecord, int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber)
        {
            Server.View.FieldValue[] fv = null;
            if (putFieldIDs != null && putFieldIDs.Length != 0)
            {
                if (putFieldValues == null || putFieldValues.Length != putFieldIDs.Length)
                    throw new ArgumentOutOfRangeException("putFieldValues");

                fv = new RALTAZA.Advantage.Server.View.FieldValue[putFieldIDs.Length];
                for (int i = 0; i < putFieldIDs.Length; i++)
                {
                    fv[i] = new RALTAZA.Advantage.Server.View.FieldValue();
                    fv[i].ID = putFieldIDs[i];
                    fv[i].Value = putFieldValues[i];
                }
            }
            Server.View.NavResult r = _svrView.Fetch(fv, inFieldIDs, lockRecord);
            if (r.Values != null && r.Values.Length != 0)
            {
                outFieldValues = new object[r.Values.Length];
                for (int i = 0; i < r.Values.Length; i++)
                    outFieldValues[i] = r.Values[i].Value;
            }
            else
                outFieldValues = null;
            recordNumber = r.RecordNumber;
            return r.Success;
        }

        public bool Read(bool lockRecord)
        {
            // Same shape as Fetch, but calls the server's Read.
            return _svrView.Read(null, null, lockRecord).Success;
        }

        /// <summary>
        /// Same put and read-back pattern, forwarding lockRecord to the server's Read.
        /// </summary>
        public bool Read(bool lockRecord, int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber)
        {
            Server.View.FieldValue[] fv = null;
            if (putFieldIDs != null && putFieldIDs.Length != 0)
            {
                if (putFieldValues == null || putFieldValues.Length != putFieldIDs.Length)
                    throw new ArgumentOutOfRangeException("putFieldValues");

                fv = new RALTAZA.Advantage.Server.View.FieldValue[putFieldIDs.Length];
                for (int i = 0; i < putFieldIDs.Length; i++)
                {
                    fv[i] = new RALTAZA.Advantage.Server.View.FieldValue();
                    fv[i].ID = putFieldIDs[i];
                    fv[i].Value = putFieldValues[i];
                }
            }
            Server.View.NavResult r = _svrView.Read(fv, inFieldIDs, lockRecord);
            if (r.Values != null && r.Values.Length != 0)
            {
                outFieldValues = new object[r.Values.Length];
                for (int i = 0; i < r.Values.Length; i++)
                    outFieldValues[i] = r.Values[i].Value;
            }
            else
                outFieldValues = null;
            recordNumber = r.RecordNumber;
            return r.Success;
        }

        public bool GotoBookmark(object bookmark)
        {
            // Passes the bookmark object through unchanged, with no fields requested back.
            return _svrView.GotoBookmark(bookmark, null).Success;
        }

        /// <summary>
        /// Same read-back unpacking as GoTop, after moving to the given bookmark.
        /// </summary>
        public bool GotoBookmark(object bookmark, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber)
        {
            Server.View.NavResult r = _svrView.GotoBookmark(bookmark, inFieldIDs);
            if (r.Values != null && r.Values.Length != 0)
            {
                outFieldValues = new object[r.Values.Length];
                for (int i = 0; i < r.Values.Length; i++)
                    outFieldValues[i] = r.Values[i].Value;
            }
            else
                outFieldValues = null;

            recordNumber = r.RecordNumber;

            return r.Success;
        }

        public bool GotoRecordNumber(int recordNumber)
        {
            // Moves to the given record number with no fields requested; only success is returned.
            return _svrView.GotoRecordNumber(recordNumber, null).Success;
        }

        /// <summary>
        /// The caller supplies the record number, so this overload returns only the field values
        /// and the success flag.
        /// </summary>
        public bool GotoRecordNumber(int recordNumber, int[] inFieldIDs, out object[] outFieldValues)
        {
            Server.View.NavResult r = _svrView.GotoRecordNumber(recordNumber, inFieldIDs);
            if (r.Values != null && r.Values.Length != 0)
            {
                outFieldValues = new object[r.Values.Length];
                for (int i = 0; i < r.Values.Length; i++)
                    outFieldValues[i] = r.Values[i].Value;
            }
            else
                outFieldValues = null;
            return r.Success;
        }

        //--------------------------------------------------------
        // Processes
        //--------------------------------------------------------
        public void Insert()
        {
            // The server's ProcResult is discarded; nothing comes back to the caller.
            _svrView.Insert(null, null);
        }

        /// <summary>
        /// Same put validation and packing as the navigation overloads. The success flag on
        /// ProcResult is not read here; only the values and the record number are passed back.
        /// </summary>
        public void Insert(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber)
        {
            Server.View.FieldValue[] fv = null;
            if (putFieldIDs != null && putFieldIDs.Length != 0)
            {
                if (putFieldValues == null || putFieldValues.Length != putFieldIDs.Length)
                    throw new ArgumentOutOfRangeException("putFieldValues");

                fv = new RALTAZA.Advantage.Server.View.FieldValue[putFieldIDs.Length];
                for (int i = 0; i < putFieldIDs.Length; i++)
                {
                    fv[i] = new RALTAZA.Advantage.Server.View.FieldValue();
                    fv[i].ID = putFieldIDs[i];
                    fv[i].Value = putFieldValues[i];
                }
            }
            Server.View.ProcResult r = _svrView.Insert(fv, inFieldIDs);
            if (r.Values != null && r.Values.Length != 0)
            {
                outFieldValues = new object[r.Values.Length];
                for (int i = 0; i < r.Values.Length; i++)
                    outFieldValues[i] = r.Values[i].Value;
            }
            else
                outFieldValues = null;
            recordNumber = r.RecordNumber;
        }

        public void Update()
        {
            // Update with no put values and no fields requested; the result is discarded.
            _svrView.Update(null, null);
        }

        /// <summary>
        /// Same pattern as the Insert overload, forwarding to the server's Update.
        /// </summary>
        public void Update(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber)
        {
            Server.View.FieldValue[] fv = null;
            if (putFieldIDs != null && putFieldIDs.Length != 0)
            {
                if (putFieldValues == null || putFieldValues.Length != putFieldIDs.Length)
                    throw new ArgumentOutOfRangeException("putFieldValues");

                fv = new RALTAZA.Advantage.Server.View.FieldValue[putFieldIDs.Length];
                for (int i = 0; i < putFieldIDs.Length; i++)
                {
                    fv[i] = new RALTAZA.Advantage.Server.View.FieldValue();
                    fv[i].ID = putFieldIDs[i];
                    fv[i].Value = putFieldValues[i];
                }
            }
            Server.View.ProcResult r = _svrView.Update(fv, inFieldIDs);
            if (r.Values != null && r.Values.Length != 0)
            {
                outFieldValues = new object[r.Values.Length];
                for (int i = 0; i < r.Values.Length; i++)
                    outFieldValues[i] = r.Values[i].Value;
            }
            else
                outFieldValues = null;
            recordNumber = r.RecordNumber;
        }

        public void Init()
        {
            // Init with no put values and no fields requested; the result is discarded.
            _svrView.Init(null, null);
        }

        /// <summary>
        /// Same pattern as the Insert overload, forwarding to the server's Init.
        /// </summary>
        public void Init(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber)
        {
            Server.View.FieldValue[] fv = null;
            if (putFieldIDs != null && putFieldIDs.Length != 0)
            {
                if (putFieldValues == null || putFieldValues.Length != putFieldIDs.Length)
                    throw new ArgumentOutOfRangeException("putFieldValues");

                fv = new RALTAZA.Advantage.Server.View.FieldValue[putFieldIDs.Length];
                for (int i = 0; i < putFieldIDs.Length; i++)
                {
                    fv[i] = new RALTAZA.Advantage.Server.View.FieldValue();
                    fv[i].ID = putFieldIDs[i];
                    fv[i].Value = putFieldValues[i];
                }
            }
            Server.View.ProcResult r = _svrView.Init(fv, inFieldIDs);
            if (r.Values != null && r.Values.Length != 0)
            {
                outFieldValues = new object[r.Values.Length];
                for (int i = 0; i < r.Values.Length; i++)
                    outFieldValues[i] = r.Values[i].Value;
            }
            else
                outFieldValues = null;
            recordNumber = r.RecordNumber;
        }

        public void Cancel()
        {
            // Only a field list can be passed to the server's Cancel, and here it is null.
            _svrView.Cancel(null);
        }

        /// <summary>
        /// Takes no put values and returns no record number; only the requested field values come
        /// back.
        /// </summary>
        public void Cancel(int[] inFieldIDs, out object[] outFieldValues)
        {
            Server.View.ProcResult r = _svrView.Cancel(inFieldIDs);
            if (r.Values != null && r.Values.Length != 0)
            {
                outFieldValues = new object[r.Values.Length];
                for (int i = 0; i < r.Values.Length; i++)
                    outFieldValues[i] = r.Values[i].Value;
            }
            else
                outFieldValues = null;
        }
        public void Post()
        {
            // Post with no put values and no fields requested; the result is discarded.
            _svrView.Post(null, null);
        }

        /// <summary>
        /// Same put pattern as Insert, but returns only the field values, with no record number.
        /// </summary>
        public void Post(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues)
        {
            Server.View.FieldValue[] fv = null;
            if (putFieldIDs != null && putFieldIDs.Length != 0)
            {
                if (putFieldValues == null || putFieldValues.Length != putFieldIDs.Length)
                    throw new ArgumentOutOfRangeException("putFieldValues");

                fv = new RALTAZA.Advantage.Server.View.FieldValue[putFieldIDs.Length];
                for (int i = 0; i < putFieldIDs.Length; i++)
                {
                    fv[i] = new RALTAZA.Advantage.Server.View.FieldValue();
                    fv[i].ID = putFieldIDs[i];
                    fv[i].Value = putFieldValues[i];
                }
            }
            Server.View.ProcResult r = _svrView.Post(fv, inFieldIDs);
            if (r.Values != null && r.Values.Length != 0)
            {
                outFieldValues = new object[r.Values.Length];
                for (int i = 0; i < r.Values.Length; i++)
                    outFieldValues[i] = r.Values[i].Value;
            }
            else
                outFieldValues = null;
        }

        public void Process()
        {
            // Process with no put values and no fields requested; the result is discarded.
            _svrView.Process(null, null);
        }

        /// <summary>
        /// Same put pattern as Post, forwarding to the server's Process.
        /// </summary>
        public void Process(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues)
        {
            Server.View.FieldValue[] fv = null;
            if (putFieldIDs != null && putFieldIDs.Length != 0)
            {
                if (putFieldValues == null || putFieldValues.Length != putFieldIDs.Length)
                    throw new ArgumentOutOfRangeException("putFieldValues");

                fv = new RALTAZA.Advantage.Server.View.FieldValue[putFieldIDs.Length];
                for (int i = 0; i < putFieldIDs.Length; i++)
                {
                    fv[i] = new RALTAZA.Advantage.Server.View.FieldValue();
                    fv[i].ID = putFieldIDs[i];
                    fv[i].Value = putFieldValues[i];
                }
            }
            Server.View.ProcResult r = _svrView.Process(fv, inFieldIDs);
            if (r.Values != null && r.Values.Length != 0)
            {
                outFieldValues = new object[r.Values.Length];
                for (int i = 0; i < r.Values.Length; i++)
                    outFieldValues[i] = r.Values[i].Value;
            }
            else
                outFieldValues = null;
        }

        public void Delete()
        {
            // A server ViewException is rethrown through ThrowViewException; Unlock below works
            // the same way.
            try
            {
                _svrView.Delete();
            }
            catch (ViewException e)
            {
                this.ThrowViewException(e);
            }
        }

        public void Unlock()
        {
            try
            {
                _svrView.Unlock();
            }
            catch (ViewException e)
            {
                this.ThrowViewException(e);
            }
        }

        public void Verify()
        {
            try
            {
                // The parameterless Verify translates ViewException. The overload with field lists
                // below does not catch it.
                _svrView.Verify(null, null);
            }
            catch (ViewException e)
            {
                this.ThrowViewException(e);
            }
        }

        /// <summary>
        /// Same put validation and value unpacking as Post, without a try block, so errors reach
        /// the caller untranslated.
        /// </summary>
        public void Verify(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues)
        {
            Server.View.FieldValue[] fv = null;
            if (putFieldIDs != null && putFieldIDs.Length != 0)
            {
                if (putFieldValues == null || putFieldValues.Length != putFieldIDs.Length)
                    throw new ArgumentOutOfRangeException("putFieldValues");

                fv = new RALTAZA.Advantage.Server.View.FieldValue[putFieldIDs.Length];
                for (int i = 0; i < putFieldIDs.Length; i++)
                {
                    fv[i] = new RALTAZA.Advantage.Server.View.FieldValue();
                    fv[i].ID = putFieldIDs[i];
                    fv[i].Value = putFieldValues[i];
                }
            }
            Server.View.ProcResult r = _svrView.Verify(fv, inFieldIDs);
            if (r.Values != null && r.Values.Length != 0)
            {
                outFieldValues = new object[r.Values.Length];
                for (int i = 0; i < r.Values.Length; i++)
                    outFieldValues[i] = r.Values[i].Value;
            }
            else
                outFieldValues = null;
        }

        //---------------------------------------------
        // Bookmarks and Record Positioning
        //---------------------------------------------
        public void InitPrimaryKeyFields(ref object bookmark)
        {
            try
            {
                // bookmark is passed by ref, so whatever value the server assigns replaces the
                // caller's variable.
                _svrView.InitPrimaryKeyFields(ref bookmark);
            }
            catch (ViewException e)
            {
                this.ThrowViewException(e);
            }
        }

        public void ResetRecordNumbers()
        {
            try
            {
                // Errors are translated through ThrowViewException.
                _svrView.ResetRecordNumbers();
            }
            catch (ViewException e)
            {
                this.ThrowViewException(e);
            }
        }

        //---------------------------------------------
        // Macro Services
        //---------------------------------------------
        public void MacroAppend(string command)
        {
            try
            {
                // The command string is passed to the server unchanged; errors are translated.
                _svrView.MacroAppend(command);
            }
            catch (ViewException e)
            {
                this.ThrowViewException(e);
            }
        }

        //---------------------------------------------
        // Record generation and cloning
        //---------------------------------------------
        public void RecordClear()
        {
            try
            {
                // This and the two methods below forward to the server and translate
                // ViewException; their arguments are passed through unchanged.
                _svrView.RecordClear();
            }
            catch (ViewException e)
            {
                this.ThrowViewException(e);
            }
        }

        public void RecordGenerate(Boolean insertRecord)
        {
            try
            {
                _svrView.RecordGenerate(insertRecord);
            }
            catch (ViewException e)
            {
                this.ThrowViewException(e);
            }
        }

        public void RecordCreate(ViewRecordCreate flags)
        {
            try
            {
                _svrView.RecordCreate(flags);
            }
            catch (ViewException e)
            {
                this.ThrowViewException(e);
            }
        }

        //---------------------------------------------
        // Filter Services
        //---------------------------------------------

        public int FilterCount(string filter, int flags)
        {
            // No try block, so a ViewException from the server reaches the caller untranslated.
            return _svrView.FilterCount(filter, flags);
        }


        //---------------------------------------------
        // Miscellaneous Services
        //---------------------------------------------

        public ViewProtocol InstanceProtcol
        {
            // Read from the server on every access, with no error translation.
            get { return _svrView.InstanceProtcol; }
        }

        public void TableEmpty()
        {
            try
            {
                // Errors are translated through ThrowViewException.
                _svrView.TableEmpty();
            }
            catch (ViewException e)
            {
                ThrowViewException(e);
            }
        }

        public void RevisionCancel(int level)
        {
            try
            {
                // level is passed to the server unchanged; RevisionPost below works the same way.
                _svrView.RevisionCancel(level);
            }
            catch (ViewException e)
            {
                ThrowViewException(e);
            }
        }

        public void RevisionPost(int level)
        {
            try
            {
                _svrView.RevisionPost(level);
            }
            catch (ViewException e)
            {
                ThrowViewException(e);
            }
        }

        public bool RevisionExists(int level)
        {
            try
            {
                // The return false after the catch only satisfies the compiler, because
                // ThrowViewException always throws.
                return _svrView.RevisionExists(level);
            }
            catch (ViewException e)
            {
                ThrowViewException(e);
            }
            return false;
        }

        public bool RevisionUnposted(int level)
        {
            try
            {
                // Same fallback pattern as RevisionExists.
                return _svrView.RevisionUnposted(level);
            }
            catch (ViewException e)
            {
                ThrowViewException(e);
            }
            return false;
        }

        public void FilterDelete(string filter, ViewFilterStrictness strictness)
        {
            try
            {
                // The filter and strictness go to the server unchanged; errors are translated.
                _svrView.FilterDelete(filter, strictness);
            }
            catch (ViewException e)
            {
                ThrowViewException(e);
            }
        }

        public void FilterSelect(string filter, bool ascending, int order, ViewFilterOrigin origin)
        {
            try
            {
                // All four selection arguments are passed through unchanged.
                _svrView.FilterSelect(filter, ascending, order, origin);
            }
            catch (ViewException e)
            {
                ThrowViewException(e);
            }
        }

        public bool FilterFetch(bool lockRecord)
        {
            try
            {
                // Returns the server's result; the fallback false after the catch is never
                // reached.
                return _svrView.FilterFetch(lockRecord);
            }
            catch (ViewException e)
            {
                ThrowViewException(e);
            }
            return false;
        }

        public void InternalSet(int settings)
        {
            try
            {
                // The cache is replaced only after the server accepts the settings. If the server
                // throws, the old ViewFields stays cached.
                _svrView.InternalSet(settings);
                // Unlike Compose, this creates a new ViewFields right away instead of waiting for
                // the next read of Fields.
                _viewFields = new ViewFields(this, _svrView);
            }
            catch (ViewException e)
            {
                ThrowViewException(e);
            }
        }

        public bool InstanceReadonly
        {
            get
            {
                // Each Instance flag property tests one bit of the snapshot's OpenModes: 64, 128,
                // 256, 512, 1024 and 2048. For example, OpenModes 320 (256 + 64) makes
                // InstanceReadonly and InstanceUnvalidated true and the others false.
                return (((int)_viewInfo.OpenModes & 64) != 0);
            }
        }

        public bool InstanceUnrevisioned
        {
            get
            {
                // Tests bit 128 of OpenModes.
                return (((int)_viewInfo.OpenModes & 128) != 0);
            }
        }

        public bool InstanceUnvalidated
        {
            get
            {
                // Tests bit 256 of OpenModes.
                return (((int)_viewInfo.OpenModes & 256) != 0);
            }
        }

        public bool InstanceRawPut
        {
            get
            {
                // Tests bit 512 of OpenModes.
                return (((int)_viewInfo.OpenModes & 512) != 0);
            }
        }

        public bool InstanceNoncascading
        {
            get
            {
                // Tests bit 1024 of OpenModes.
                return (((int)_viewInfo.OpenModes & 1024) != 0);
            }
        }

        public int InstancePrefetch
        {
            get
            {
                // Taken from the construction-time snapshot, not from the server.
                return _viewInfo.Prefetch;
            }
        }

        public bool InstanceNonheritable
        {
            get
            {
                // Tests bit 2048 of OpenModes.
                return (((int)_viewInfo.OpenModes & 2048) != 0);
            }
        }

        public ViewSecurity InstanceSecurity
        {
            get
            {
                try
                {
                    return _svrView.InstanceSecurity;
                }
                catch (ViewException e)
                {
                    ThrowViewException(e);
                    // Never reached, because ThrowViewException always throws; it only gives the
                    // compiler a return value.
                    return (ViewSecurity)0;
                }
            }
        }

        public View Clone()
        {
            Server.View newBaseView;
            Server.View.ViewInfo newInfo;
            try
            {
                // The server produces both the new server view and its metadata snapshot in one
                // call.
                newBaseView = _svrView.Clone(out newInfo);
            }
            catch (ViewException e)
            {
                ThrowViewException(e);
                // Never reached after ThrowViewException; it only satisfies the compiler.
                return null;
            }

            // The clone shares this object's parent but gets its own trace log. It starts with no
            // cached fields and with the local record-numbering flag false, so its RecordBookmark
            // returns 0 until UseRecordNumbering is set on it.
            return new View(_parentDBLink, newBaseView, newInfo);
        }

        public IView IClone()
        {
            // Returns the result of Clone, typed as the interface.
            return this.Clone();
        }

        /// <summary>
        /// Flag to request that the view check for duplicate values in non-index unique constraint fields during inserts/updates.
        /// True to request that this view check for duplicate keys, false if not.
        /// </summary>
        public Boolean CheckDuplicateKeys
        {
            // Both accessors go straight to the server; unlike UseRecordNumbering, no local copy
            // is kept.
            get { return _svrView.CheckDuplicateKeys; }
            set { _svrView.CheckDuplicateKeys = value; }
        }
    }
}
