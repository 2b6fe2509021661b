/*
 * Wraps one view object from the RaltazaCOMSVR COM library so that .NET remoting clients can drive
 * it by reference, with results returned as small serializable classes. Most navigation and
 * procedure methods follow one sequence: write any supplied field values through BlkPut, run the
 * view operation, then read back the requested fields through BlkGetInternal together with the
 * current record number. Many single-call wrappers turn a COMException into a ViewException that
 * carries the view's LastReturnCode. Any other exception is written to the Windows Application
 * event log and then thrown again. The wrapped view lives in _comView until Dispose or the
 * finalizer closes and releases it.
 */
using System;
using System.Runtime.Remoting;
using RaltazaCOMSVR;

namespace RALTAZA.Advantage.Server
{
    /// <summary>
    /// The constructor is internal, so only code in this assembly can create a View. As a
    /// MarshalByRefObject, a View stays in the server process and clients call it through a proxy.
    /// That is why the nested result classes below are marked Serializable: they are the values
    /// that cross the boundary.
    /// </summary>
    public class View : MarshalByRefObject, IDisposable
    {
        /// <summary>
        /// Assigned internally by the framework
        /// </summary>
        private RaltazaSvrView _comView;

        /// <summary>
        /// A snapshot of a view's identity and open settings, built by GetViewInfo so that it can
        /// be sent to a client without keeping a reference to the COM object.
        /// </summary>
        [Serializable]
        public class ViewInfo
        {
            public string ViewID;
            public string Description;
            public DateTime TemplateDate;
            public string TemplateVersion;
            /// <summary>
            /// Holds a combination of flags that GetViewInfo derives from six separate boolean
            /// Instance properties on the COM view.
            /// </summary>
            public ViewOpenModes OpenModes;
            public int Prefetch;
        }

        /// <summary>
        /// One entry of a field's list presentation, pairing a stored value with the text to show
        /// for it; GeneratePresentationList fills it.
        /// </summary>
        [Serializable]
        public class PresentationItem
        {
            public object Value;
            public string DisplayString;
        }

        /// <summary>
        /// Field metadata copied by FieldCreateStaticInfo and looked up by ID, by name or by index.
        /// </summary>
        [Serializable]
        public class FieldStaticInfo
        {
            /// <summary>
            /// The field's position in the view's field collection, which FieldGetStaticInfoByIndex
            /// uses; it is separate from ID, which get_FieldByID uses.
            /// </summary>
            public int Index;
            public int ID;
            public string Name;
            public string Description;
            public ViewFieldType Type;
            public short Size;
        }

        /// <summary>
        /// Bit flags that FieldGetDynamicInfo tests with a bitwise AND to decide which parts of
        /// FieldDynamicInfo to fill. Values can be combined, for example Value | Attributes =
        /// 0x0005.
        /// </summary>
        public enum FieldDynamicInfoType
        {
            Value = 0x0001,
            Precision = 0x0002,
            Attributes = 0x0004,
            Presentation = 0x0008,
            MinMaxValue = 0x0010,
            IsVirtual = 0x0020,
            /// <summary>
            /// 0x00FF covers all six defined bits from 0x0001 to 0x0020, so passing All fills every
            /// section.
            /// </summary>
            All = 0x00FF
        }

        /// <summary>
        /// Per-field values that can change between records. Only the parts whose
        /// FieldDynamicInfoType flag was requested are filled; all other members keep their
        /// defaults (null, 0 or false).
        /// </summary>
        [Serializable]
        public class FieldDynamicInfo
        {
            public int ID;
            public Object Value;
            public Object MinValue;
            public Object MaxValue;
            public short Precision;
            public ViewFieldAttributes Attributes;
            public ViewFieldPresentationType PresentationType;
            public string PresentationMask;
            /// <summary>
            /// Filled only when Presentation was requested and PresentationType is List; otherwise
            /// it stays null.
            /// </summary>
            public PresentationItem[] PresentationList;
            public bool IsVirtual;
        }

        /// <summary>
        /// Describes one key of the view, as built by KeyGetAllInfo.
        /// </summary>
        [Serializable]
        public class KeyInfo
        {
            /// <summary>
            /// This is the key's zero-based position in the view's key collection, assigned by
            /// KeyGetAllInfo, and not an ID read from the key itself.
            /// </summary>
            public int ID;
            public string Name;
            public int[] FieldIDs;
        }

        /// <summary>
        /// A field ID paired with a boxed value. BlkPut uses it to send values and BlkGetInternal
        /// uses it to return them.
        /// </summary>
        [Serializable]
        public class FieldValue
        {
            public int ID;
            public object Value;
        }

        /// <summary>
        /// The result of every navigation method: whether the move worked, the requested field
        /// values, and the record number after the move.
        /// </summary>
        [Serializable]
        public class NavResult
        {
            public bool Success;
            /// <summary>
            /// Null when Success is false, and also null when the caller passed no field IDs,
            /// because navigation reads with treatEmptyAsAll set to false.
            /// </summary>
            public FieldValue[] Values;
            /// <summary>
            /// Read even after a failed move, so it reports wherever the view ended up rather than
            /// the record that was asked for.
            /// </summary>
            public int RecordNumber;
        }

        /// <summary>
        /// The result of the record procedures. It has no success flag, so a procedure failure can
        /// only reach the caller as an exception from the COM call.
        /// </summary>
        [Serializable]
        public class ProcResult
        {
            public FieldValue[] Values;
            public int RecordNumber;
        }

        /// <summary>
        /// Builds a ViewInfo from a live COM view. Clone and GetComposedView use it for the views
        /// they create, and other code in the assembly can use it because it is internal and
        /// static.
        /// </summary>
        internal static ViewInfo GetViewInfo(RaltazaSvrView comView)
        {
            ViewInfo info = new ViewInfo();
            info.ViewID = comView.ViewID;
            info.Description = comView.Description;
            info.TemplateDate = comView.TemplateDate;
            info.TemplateVersion = comView.TemplateVersion;
            // Starts with no flags set and ORs in one flag for each true Instance property. For
            // example, if only InstanceReadonly and InstanceNoncascading are true, the result is
            // Readonly | NoCascade and every other mode bit stays clear.
            info.OpenModes = 0;
            if ( comView.InstanceReadonly ) info.OpenModes |= ViewOpenModes.Readonly;
            if ( comView.InstanceUnrevisioned ) info.OpenModes |= ViewOpenModes.UnRevisioned;
            if ( comView.InstanceUnvalidated ) info.OpenModes |= ViewOpenModes.UnValidated;
            if ( comView.InstanceRawPut ) info.OpenModes |= ViewOpenModes.Raw;
            if ( comView.InstanceNoncascading ) info.OpenModes |= ViewOpenModes.NoCascade;
            if ( comView.InstanceNonheritable ) info.OpenModes |= ViewOpenModes.NoInherit;
            // Copied straight from the view, with no conversion or range check.
            info.Prefetch = comView.InstancePrefetch;
            return info;
        }

        /// <summary>
        /// Takes ownership of an already opened COM view; this object closes it later. The SpyLog
        /// must be created before the first trace write below.
        /// </summary>
        internal View(RaltazaSvrView comView) 
        {
            _comView = comView;
            // _trace is assigned here, in the only constructor, so the finalizer and Dispose can
            // both write to it without a null check.
            _trace = new SpyLog(this);
            _trace.Write("View created: {0}", _comView.ViewID);
        }

        /// <summary>
        /// Acts as a fallback when Dispose was never called. It closes and releases the COM view
        /// only if _comView is still set, so a view already released by Dispose is not closed
        /// twice.
        /// </summary>
        ~View()
        {
            if ( _comView != null )
            {
                _comView.Close();
                // FinalReleaseComObject throws for objects that are not runtime callable wrappers,
                // so the IsComObject guard lets a non-COM implementation of the view interface
                // pass through. FinalReleaseComObject drops every reference count the wrapper
                // holds, not just one.
                if (System.Runtime.InteropServices.Marshal.IsComObject(_comView)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_comView);
                _comView = null;
            }
            // This line runs even when the COM view was already released, so a finalized object
            // always leaves a trace entry.
            _trace.Write("Finalized");
        }

	    /// <summary>
	    /// Internal accessor that lets other View instances and assembly code reach the raw COM
	    /// view. Compose uses it to pass views to each other.
	    /// </summary>
	    internal RaltazaSvrView ComView
	    {
		    get{ return _comView; }
	    }

        /// <summary>
        /// Closes the view first and then releases the COM wrapper, so Close runs while the wrapper
        /// is still valid. A second call finds _comView null and only writes the two trace lines.
        /// </summary>
        public void Dispose()
        {
			_trace.Write("Dispose");
            if ( _comView != null ) 
            {
                _comView.Close();
                if (System.Runtime.InteropServices.Marshal.IsComObject(_comView)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_comView);
                // Clearing the field is what keeps the finalizer from closing the view again. It
                // also makes later calls on this object fail on the null reference.
                _comView = null;
            }
			_trace.Write("Disposed");
		}

        /// <summary>
        /// Prevent idle lifetime services for this object
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // In .NET remoting, a null lease means the object never expires from idleness. It
            // stays reachable until it is disconnected or its domain ends, which is why Dispose is
            // the way to free the COM view.
            return null;
        }

        /// <summary>
        /// Returns the equivalent XmlView (Use View.Dispose on the XmlView)
        /// </summary>
        /// <returns></returns>
        public XmlView GetXmlView()
        {
            // Hands the XmlView the same COM view reference this object holds, instead of opening
            // a new one.
            return new XmlView( _comView );
        }

        public string Description
        {
            get { return _comView.Description; }
	    }

        public bool Dirty
        {
            get { return _comView.Dirty; }
        }

        public bool Exists
        {
            get { return _comView.Exists; }
        }

        public string[] CompositeNames
        {
            get
            {
                int viewArraySize;
                // The COM getter also reports the array size through an out parameter. Here the
                // size is discarded and only the returned string array is passed on.
                return _comView.get_CompositeNames( out viewArraySize );
            }
        }

        public ViewSecurity Security
        {
            // Security and Type are converted by an explicit enum cast, so any underlying value
            // passes through even if it has no named member.
            get { return (ViewSecurity)_comView.Security; }
        }

        public ViewRotoType Type
        {
            get { return (ViewRotoType)_comView.Type; }
        }

        public bool UnpostedRevisions
        {
            get { return _comView.UnpostedRevisions; }
        }

        public ViewSystemAccess SystemAccess
        {
            get { return _comView.SystemAccess; }
            set { _comView.SystemAccess = value; }
        }

        public ViewReferentialIntegrity ReferentialIntegrity
        {
            get { return _comView.ReferentialIntegrity; }
            set { _comView.ReferentialIntegrity = value; }
        }

        public int LastReturnCode
        {
            // Cast to int because the catch blocks throughout the class pass this value to the
            // ViewException constructor as an int.
            get { return (int)_comView.LastReturnCode; }
        }

        public Object RecordBookmark
        {
            // An opaque value that is handed back unchanged to GotoBookmark; the wrapper never
            // inspects it.
            get { return _comView.RecordBookMark; }
        }

        public int RecordNumber
        {
            get { return _comView.RecordNumber; }
        }

        public bool UseRecordNumbering
        {
            get { return _comView.UseRecordNumbering; }
            set { _comView.UseRecordNumbering = value; }
        }

        public short HeaderLinkedKeyFieldCount
        {
            get
            {
                // COM failures become ViewException with the return code read right after the
                // failure. Any other exception type falls through to the event log handler below.
                try { return _comView.HeaderLinkedKeyFieldCount; }
                catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
                catch(System.Exception ce)
                {
                    // Creates a new EventLog object for each failure. It logs a fixed first line,
                    // a label naming the member, and then the exception's message, source and
                    // stack trace as separate entries.
                    System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                    
                    // Registering an event source needs rights the process may not have, so this
                    // line can itself throw and replace the original exception.
                    if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                        System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                    appLog.Source = "RALTAZA";
                    appLog.WriteEntry("View Exception");
                    appLog.WriteEntry("HeaderLinkedKeyFieldCount");
                    appLog.WriteEntry(ce.Message);
                    appLog.WriteEntry(ce.Source);
                    appLog.WriteEntry(ce.StackTrace);
                    // Because the original exception object is thrown again after logging, callers
                    // still see the non-COM failure type.
                    throw ce;
                }
            }
            set 
            {
                try { _comView.HeaderLinkedKeyFieldCount = value; }
                catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
                catch(System.Exception ce)
                {
                    System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                    
                    if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                        System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                    appLog.Source = "RALTAZA";
                    appLog.WriteEntry("View Exception");
                    // The "(2)" suffix marks the setter, so its log entries can be told apart from
                    // the getter's entries under the same name. Order uses the same convention.
                    appLog.WriteEntry("HeaderLinkedKeyFieldCount(2)");
                    appLog.WriteEntry(ce.Message);
                    appLog.WriteEntry(ce.Source);
                    appLog.WriteEntry(ce.StackTrace);
                    throw ce;
                }
            }
        }

        public int Order
        {
            get 
            {
                try 
                {
                    // Same wrapping as HeaderLinkedKeyFieldCount: COM errors become ViewException
                    // and anything else is logged and thrown again.
                    return _comView.Order; 
                }
                catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
                catch(System.Exception ce)
                {
                    System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                    
                    if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                        System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                    appLog.Source = "RALTAZA";
                    appLog.WriteEntry("View Exception");
                    appLog.WriteEntry("Order");
                    appLog.WriteEntry(ce.Message);
                    appLog.WriteEntry(ce.Source);
                    appLog.WriteEntry(ce.StackTrace);
                    throw ce;
                }
            }
            set
            {
                try { _comView.Order = value; }
                catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
                catch(System.Exception ce)
                {
                    System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                    
                    if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                        System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                    appLog.Source = "RALTAZA";
                    appLog.WriteEntry("View Exception");
                    appLog.WriteEntry("Order(2)");
                    appLog.WriteEntry(ce.Message);
                    appLog.WriteEntry(ce.Source);
                    appLog.WriteEntry(ce.StackTrace);
                    throw ce;
                }
            }
        }

        #region -- Composition --

        /// <summary>
        /// Unwraps each View to its COM view and passes them to the COM Compose in the same order,
        /// so positions in the array are preserved.
        /// </summary>
        public void Compose(View[] svrViews)
        {
            var viewArray = new RaltazaSvrView[svrViews.Length];
            for ( int i = 0; i < svrViews.Length; i++ ) 
            {
                // A null entry stays null in the same slot instead of being removed, so the index
                // of every following view is unchanged.
                if ( svrViews[i] != null ) 
                    viewArray[i] = svrViews[i].ComView;
                else
                    viewArray[i] = null;
            }
            // The COM method takes a by-ref object, so the typed array is boxed into an object
            // variable first. Whatever the COM side writes back through the reference is not read
            // afterwards.
            object vvArray = viewArray;
            _comView.Compose( ref vvArray );
        }

        #endregion

        #region -- Record Access --

        /// <summary>
        /// Reads several fields in one COM BlkGet call. With an empty or null ID list it either
        /// expands the list to every field (treatEmptyAsAll true, used by the public BlkGet) or
        /// returns null (false, used by navigation and procedures).
        /// </summary>
        private FieldValue[] BlkGetInternal( int[] fieldIDs, bool treatEmptyAsAll )
        {
            if ( fieldIDs == null || fieldIDs.Length < 1 ) 
            {
                // For example, with three fields and treatEmptyAsAll true, the loop asks for
                // indexes 0, 1 and 2 and builds a three-element ID array from the IDs the view
                // reports.
                if ( treatEmptyAsAll )
                {
                    // Read once, so the array size and the loop bound agree even if the collection
                    // were to change during the loop.
                    int fieldCount = _comView.Fields.Count;
                    fieldIDs = new int[fieldCount];
                    for ( int i = 0; i < fieldCount; i++ ) 
                    {
                        RaltazaSvrViewField comField;
                        int fieldID;
                        // The extended lookup returns both the field object and its ID. Only the
                        // ID is kept, so the caller's result carries IDs and not positions.
                        _comView.Fields.get_FieldByIndexEx( i, out comField, out fieldID );
                        fieldIDs[i] = fieldID;
                    }
                }
                else 
                    return null;
            }
            object oArray = fieldIDs, // to avoid ambiguous call
                valArray;
            // The COM side receives the IDs and returns a variant holding an array of values. The
            // code assumes that array has at least as many elements as there are IDs.
            _comView.BlkGet( ref oArray, out valArray );
            // Array is used instead of object[] so that any element type the COM marshaller
            // produces can be read with GetValue.
            Array retValues = (Array)valArray;
            FieldValue[] retVal = new FieldValue[fieldIDs.Length];
            for ( int i = 0; i < fieldIDs.Length; i++ ) 
            {
                retVal[i] = new FieldValue();
                retVal[i].ID = fieldIDs[i];
                // Values are matched to IDs by position only: element i of the returned array is
                // stored under fieldIDs[i].
                retVal[i].Value = retValues.GetValue( i );
            }
            return retVal;
        }

        /// <summary>
        /// The public version treats a null or empty list as "all fields", unlike the navigation
        /// methods, which return no values in that case.
        /// </summary>
        public FieldValue[] BlkGet( int[] fieldIDs )
        {
            return BlkGetInternal( fieldIDs, true );
        }

        /// <summary>
        /// Splits the FieldValue array into two parallel arrays, one of IDs and one of values, for
        /// a single COM BlkPut call. A null or empty array returns without calling COM at all.
        /// </summary>
        public void BlkPut( FieldValue[] newValues, bool verify )
        {
            // This early return is what lets the navigation and procedure methods pass null when
            // they have nothing to write.
            if ( newValues == null || newValues.Length < 1 ) 
                return;

            int[] fieldIDs = new int[newValues.Length];
            object[] values = new object[newValues.Length];
            for ( int i = 0; i < newValues.Length; i++ ) 
            {
                // A null element in newValues throws NullReferenceException here, before any value
                // reaches the view.
                fieldIDs[i] = newValues[i].ID;
                values[i] = newValues[i].Value;
            }
            object oFIDArray = fieldIDs,
                oValuesArray = values;

            // The verify flag is passed through unchanged. Every internal caller in this class
            // passes false.
            _comView.BlkPut( ref oFIDArray, ref oValuesArray, verify );
        }
        #endregion

        #region -- Record Navigation --

        /// <summary>
        /// Moves to the first record and reads the requested fields only if the move worked. No
        /// values are written first, unlike GoNext and GoPrev.
        /// </summary>
        public NavResult GoTop( int[] getFieldIDs ) 
        {
            NavResult ret = new NavResult();
            ret.Success = _comView.GoTop();
            if ( ret.Success ) 
                ret.Values = BlkGetInternal( getFieldIDs, false );
            // Read after the optional BlkGet, so it reflects the view's state after both calls.
            ret.RecordNumber = _comView.RecordNumber;
            return ret;
        }

        /// <summary>
        /// Writes the supplied values to the current record and then moves. If the write throws, no
        /// move happens and no NavResult is returned.
        /// </summary>
        public NavResult GoNext( FieldValue[] putFieldValues, int[] getFieldIDs ) 
        {
            BlkPut( putFieldValues, false );
            NavResult ret = new NavResult();
            ret.Success = _comView.GoNext();
            if ( ret.Success ) 
                ret.Values = BlkGetInternal( getFieldIDs, false );
            ret.RecordNumber = _comView.RecordNumber;
            return ret;
        }

        /// <summary>
        /// Mirrors GoNext: write first, then move back, then read only on success.
        /// </summary>
        public NavResult GoPrev( FieldValue[] putFieldValues, int[] getFieldIDs ) 
        {
            BlkPut( putFieldValues, false );
            NavResult ret = new NavResult();
            ret.Success = _comView.GoPrev();
            if ( ret.Success ) 
                ret.Values = BlkGetInternal( getFieldIDs, false );
            ret.RecordNumber = _comView.RecordNumber;
            return ret;
        }

        /// <summary>
        /// Mirrors GoTop. It takes no values to write, so the current record's buffer is left as it
        /// is before the move.
        /// </summary>
        public NavResult GoBottom( int[] getFieldIDs ) 
        {
            NavResult ret = new NavResult();
            ret.Success = _comView.GoBottom();
            if ( ret.Success ) 
                ret.Values = BlkGetInternal( getFieldIDs, false );
            ret.RecordNumber = _comView.RecordNumber;
            return ret;
        }

        /// <summary>
        /// Passes the filter and direction to the view. Any records it selects are then reached
        /// through the navigation methods.
        /// </summary>
        public void Browse(string filter, bool ascending)
        {
            try { _comView.Browse(filter, ascending); }
            catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
            catch(System.Exception ce)
            {
                System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                
                if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                appLog.Source = "RALTAZA";
                appLog.WriteEntry("View Exception");
                appLog.WriteEntry("Browse");
                appLog.WriteEntry(ce.Message);
                appLog.WriteEntry(ce.Source);
                appLog.WriteEntry(ce.StackTrace);
                throw ce;
            }
        }

        /// <summary>
        /// Same handling as Browse, with an extra offset passed through unchanged.
        /// </summary>
        public void BrowseWithOffset(string filter, int offset, bool ascending)
        {
            try { _comView.BrowseWithOffset(filter, offset, ascending); }
            catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
            catch(System.Exception ce)
            {
                System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                
                if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                appLog.Source = "RALTAZA";
                appLog.WriteEntry("View Exception");
                appLog.WriteEntry("Browse");
                appLog.WriteEntry(ce.Message);
                appLog.WriteEntry(ce.Source);
                appLog.WriteEntry(ce.StackTrace);
                throw ce;
            }
        }

        /// <summary>
        /// Writes the supplied values, then fetches with or without a lock, depending on
        /// lockRecord.
        /// </summary>
        public NavResult Fetch( FieldValue[] putFieldValues, int[] getFieldIDs, bool lockRecord ) 
        {
            BlkPut( putFieldValues, false );
            NavResult ret = new NavResult();
            // When lockRecord is true, the COM FetchLock is called instead of Fetch; any lock
            // taken there stays in place until Unlock or other view calls release it.
            ret.Success = ( lockRecord ) ? _comView.FetchLock() : _comView.Fetch();
            if ( ret.Success ) 
                ret.Values = BlkGetInternal( getFieldIDs, false );
            ret.RecordNumber = _comView.RecordNumber;
            return ret;
        }

        /// <summary>
        /// Same sequence as Fetch, choosing between the COM ReadLock and Read. Values written just
        /// before can serve as the lookup input, because BlkPut runs first.
        /// </summary>
        public NavResult Read( FieldValue[] putFieldValues, int[] getFieldIDs, bool lockRecord ) 
        {
            BlkPut( putFieldValues, false );
            NavResult ret = new NavResult();
            ret.Success = ( lockRecord ) ? _comView.ReadLock() : _comView.Read();
            if ( ret.Success ) 
                ret.Values = BlkGetInternal( getFieldIDs, false );
            ret.RecordNumber = _comView.RecordNumber;
            return ret;
        }

        /// <summary>
        /// Calls the view's UnLock with the standard error handling, so it can be paired with Fetch
        /// or Read when lockRecord was true.
        /// </summary>
        public void Unlock()
        {
            try { _comView.UnLock(); }
            catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
            catch(System.Exception ce)
            {
                System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                
                if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                appLog.Source = "RALTAZA";
                appLog.WriteEntry("View Exception");
                appLog.WriteEntry("Unlock");
                appLog.WriteEntry(ce.Message);
                appLog.WriteEntry(ce.Source);
                appLog.WriteEntry(ce.StackTrace);
                throw ce;
            }
        }

        /// <summary>
        /// The bookmark is passed by reference because the COM signature demands it. Any change
        /// made to it through the ref parameter is not passed back to the caller.
        /// </summary>
        public NavResult GotoBookmark( Object bookmark, int[] getFieldIDs ) 
        {
            NavResult ret = new NavResult();
            ret.Success = _comView.GoToBookMark( ref bookmark );
            if ( ret.Success ) 
                ret.Values = BlkGetInternal( getFieldIDs, false );
            ret.RecordNumber = _comView.RecordNumber;
            return ret;
        }

        /// <summary>
        /// Moves by record number. The returned RecordNumber shows where the view ended up, which
        /// is useful when the move fails.
        /// </summary>
        public NavResult GotoRecordNumber( int recordNumber, int[] getFieldIDs ) 
        {
            NavResult ret = new NavResult();
            ret.Success = _comView.GoToRecordNumber( recordNumber );
            if ( ret.Success ) 
                ret.Values = BlkGetInternal( getFieldIDs, false );
            ret.RecordNumber = _comView.RecordNumber;
            return ret;
        }
        #endregion

        #region -- Record Procedures --

        /// <summary>
        /// Writes values, runs Init, then reads fields back without checking any result flag.
        /// Failures arrive only as exceptions from the COM calls, and those are not wrapped here.
        /// </summary>
        public ProcResult Init( FieldValue[] putFieldValues, int[] getFieldIDs ) 
        {
            BlkPut( putFieldValues, false );
            _comView.Init();
            ProcResult ret = new ProcResult();
            ret.Values = BlkGetInternal( getFieldIDs, false );
            ret.RecordNumber = _comView.RecordNumber;
            return ret;
        }

        /// <summary>
        /// Same sequence as Init. The values written first are the ones on the record when Insert
        /// runs.
        /// </summary>
        public ProcResult Insert( FieldValue[] putFieldValues, int[] getFieldIDs ) 
        {
            BlkPut( putFieldValues, false );
            _comView.Insert();
            ProcResult ret = new ProcResult();
            ret.Values = BlkGetInternal( getFieldIDs, false );
            ret.RecordNumber = _comView.RecordNumber;
            return ret;
        }

        /// <summary>
        /// Same sequence, so changes supplied in putFieldValues are applied to the view before
        /// Update runs.
        /// </summary>
        public ProcResult Update( FieldValue[] putFieldValues, int[] getFieldIDs ) 
        {
            BlkPut( putFieldValues, false );
            _comView.Update();
            ProcResult ret = new ProcResult();
            ret.Values = BlkGetInternal( getFieldIDs, false );
            ret.RecordNumber = _comView.RecordNumber;
            return ret;
        }

        /// <summary>
        /// Unlike the other procedures, Delete takes no values and returns nothing. Failures are
        /// wrapped as ViewException or logged.
        /// </summary>
        public void Delete()
        {
            try { _comView.Delete(); }
            catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
            catch(System.Exception ce)
            {
                System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                
                if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                appLog.Source = "RALTAZA";
                appLog.WriteEntry("View Exception");
                appLog.WriteEntry("Delete");
                appLog.WriteEntry(ce.Message);
                appLog.WriteEntry(ce.Source);
                appLog.WriteEntry(ce.StackTrace);
                throw ce;
            }
        }

        /// <summary>
        /// Same write, call and read sequence as Update.
        /// </summary>
        public ProcResult Post( FieldValue[] putFieldValues, int[] getFieldIDs ) 
        {
            BlkPut( putFieldValues, false );
            _comView.Post();
            ProcResult ret = new ProcResult();
            ret.Values = BlkGetInternal( getFieldIDs, false );
            ret.RecordNumber = _comView.RecordNumber;
            return ret;
        }

        /// <summary>
        /// Same sequence. Process runs on whatever values are in the view after the write.
        /// </summary>
        public ProcResult Process( FieldValue[] putFieldValues, int[] getFieldIDs ) 
        {
            BlkPut( putFieldValues, false );
            _comView.Process();
            ProcResult ret = new ProcResult();
            ret.Values = BlkGetInternal( getFieldIDs, false );
            ret.RecordNumber = _comView.RecordNumber;
            return ret;
        }

        /// <summary>
        /// Same sequence. The fields read afterwards reflect any changes Verify made to the view.
        /// </summary>
        public ProcResult Verify( FieldValue[] putFieldValues, int[] getFieldIDs ) 
        {
            BlkPut( putFieldValues, false );
            _comView.Verify();
            ProcResult ret = new ProcResult();
            ret.Values = BlkGetInternal( getFieldIDs, false );
            ret.RecordNumber = _comView.RecordNumber;
            return ret;
        }

        /// <summary>
        /// Writes nothing before the cancel, so any pending values in the view are handled only by
        /// the COM Cancel. The fields are read back afterwards.
        /// </summary>
        public ProcResult Cancel( int[] getFieldIDs ) 
        {
            _comView.Cancel();
            ProcResult ret = new ProcResult();
            ret.Values = BlkGetInternal( getFieldIDs, false );
            ret.RecordNumber = _comView.RecordNumber;
            return ret;
        }

        /// <summary>
        /// A direct call with no exception wrapping, so COM failures surface as COMException.
        /// </summary>
        public void ResetRecordNumbers()
        {
            _comView.ResetRecordNumbers();
        }

        /// <summary>
        /// Passes the command string to the COM macroAppend and uses the standard wrapping.
        /// </summary>
        public void MacroAppend(string command)
        {
            try { _comView.macroAppend(command); }
            catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
            catch(System.Exception ce)
            {
                System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                
                if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                appLog.Source = "RALTAZA";
                appLog.WriteEntry("View Exception");
                appLog.WriteEntry("MacroAppend");
                appLog.WriteEntry(ce.Message);
                appLog.WriteEntry(ce.Source);
                appLog.WriteEntry(ce.StackTrace);
                throw ce;
            }
        }

        /// <summary>
        /// The caller's bookmark variable is passed by reference straight through, so any value the
        /// COM side writes back reaches the caller.
        /// </summary>
        public void InitPrimaryKeyFields(ref Object bookmark)
        {
            try { _comView.InitPrimaryKeyFields(ref bookmark); }
            catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
            catch(System.Exception ce)
            {
                System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                
                if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                appLog.Source = "RALTAZA";
                appLog.WriteEntry("View Exception");
                appLog.WriteEntry("InitPrimaryKeyFields");
                appLog.WriteEntry(ce.Message);
                appLog.WriteEntry(ce.Source);
                appLog.WriteEntry(ce.StackTrace);
                throw ce;
            }
        }
    
        /// <summary>
        /// The COM clone runs inside the error wrapper. Building the new View and its ViewInfo
        /// happens outside it, so errors there are not logged.
        /// </summary>
        public View Clone(out ViewInfo viewInfo)
        {
            RaltazaSvrView newView;
            try { newView = _comView.Clone(); }
            catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
            catch(System.Exception ce)
            {
                System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                
                if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                appLog.Source = "RALTAZA";
                appLog.WriteEntry("View Exception");
                appLog.WriteEntry("Clone");
                appLog.WriteEntry(ce.Message);
                appLog.WriteEntry(ce.Source);
                appLog.WriteEntry(ce.StackTrace);
                throw ce;
            }
            // The new View owns the cloned COM view. Disposing it closes only the clone, not this
            // view.
            View result = new View(newView);
            viewInfo = GetViewInfo(newView);
            return result;
        }
        #endregion

        #region -- Rototype Extended --

        /// <summary>
        /// Standard wrapper around the COM RecordClear; no field values are written or read.
        /// </summary>
        public void RecordClear()
        {
            try{ _comView.RecordClear(); }
            catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
            catch(System.Exception ce)
            {
                System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                
                if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                appLog.Source = "RALTAZA";
                appLog.WriteEntry("View Exception");
                appLog.WriteEntry("RecordClear");
                appLog.WriteEntry(ce.Message);
                appLog.WriteEntry(ce.Source);
                appLog.WriteEntry(ce.StackTrace);
                throw ce;
            }
        }

        /// <summary>
        /// The insert flag is passed through unchanged.
        /// </summary>
        public void RecordGenerate(bool insert)
        {
            try { _comView.RecordGenerate(insert); }
            catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
            catch(System.Exception ce)
            {
                System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                
                if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                appLog.Source = "RALTAZA";
                appLog.WriteEntry("View Exception");
                appLog.WriteEntry("RecordGenerate");
                appLog.WriteEntry(ce.Message);
                appLog.WriteEntry(ce.Source);
                appLog.WriteEntry(ce.StackTrace);
                throw ce; 
            }
        }
        /// <summary>
        /// ViewRecordCreate and the COM enum are converted by a plain enum cast, which carries the
        /// underlying numeric value as it is.
        /// </summary>
        public void RecordCreate(ViewRecordCreate flags)
        {
            try { _comView.RecordCreate((RaltazaCOMSVR.tagSvrViewRecordCreateEnum)flags); }
            catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
            catch(System.Exception ce)
            {
                System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                
                if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                appLog.Source = "RALTAZA";
                appLog.WriteEntry("View Exception");
                appLog.WriteEntry("RecordCreate");
                appLog.WriteEntry(ce.Message);
                appLog.WriteEntry(ce.Source);
                appLog.WriteEntry(ce.StackTrace);
                throw ce; 
            }
        }
        #endregion

        #region -- Rototype Access --

        /// <summary>
        /// Returns the COM count unchanged. The flags value is passed straight through without any
        /// check here.
        /// </summary>
        public int FilterCount(string filter, int flags)
        {
            try { return _comView.FilterCount(filter, flags); }
            catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
            catch(System.Exception ce)
            {
                System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                
                if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                appLog.Source = "RALTAZA";
                appLog.WriteEntry("View Exception");
                appLog.WriteEntry("FilterCount");
                appLog.WriteEntry(ce.Message);
                appLog.WriteEntry(ce.Source);
                appLog.WriteEntry(ce.StackTrace);
                throw ce;
            }

        }

        /// <summary>
        /// This getter catches only the general exception type, so a COMException here is logged
        /// and thrown again as it is, rather than turned into a ViewException.
        /// </summary>
        public ViewProtocol InstanceProtcol
        {
            get
            {
                try { return (ViewProtocol)_comView.InstanceProtocol; }
                catch(System.Exception ce)
                {
                    System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                    
                    if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                        System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                    appLog.Source = "RALTAZA";
                    appLog.WriteEntry("View Exception");
                    appLog.WriteEntry("InstanceProtcol");
                    appLog.WriteEntry(ce.Message);
                    appLog.WriteEntry(ce.Source);
                    appLog.WriteEntry(ce.StackTrace);
                    throw ce;
                }
            }
        }
        /// <summary>
        /// Returns the COM value without a cast, unlike the Security property, which casts.
        /// </summary>
        public ViewSecurity InstanceSecurity
        {
            get 
            {
                try { return _comView.InstanceSecurity; }
                catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
                catch(System.Exception ce)
                {
                    System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                    
                    if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                        System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                    appLog.Source = "RALTAZA";
                    appLog.WriteEntry("View Exception");
                    appLog.WriteEntry("InstanceSecurity");
                    appLog.WriteEntry(ce.Message);
                    appLog.WriteEntry(ce.Source);
                    appLog.WriteEntry(ce.StackTrace);
                    throw ce;
                }
            }
        }

        /// <summary>
        /// Standard wrapper with no arguments or result.
        /// </summary>
        public void TableEmpty()
        {
            try { _comView.TableEmpty(); }
            catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
            catch(System.Exception ce)
            {
                System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                
                if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                appLog.Source = "RALTAZA";
                appLog.WriteEntry("View Exception");
                appLog.WriteEntry("TableEmpty");
                appLog.WriteEntry(ce.Message);
                appLog.WriteEntry(ce.Source);
                appLog.WriteEntry(ce.StackTrace);
                throw ce; 
            }
        }
        #endregion

        #region -- Revisioning --

        /// <summary>
        /// The revision level is passed straight through, and so is every level argument in this
        /// region.
        /// </summary>
        public void RevisionCancel(int level)
        {
            try { _comView.RevisionCancel(level); }
            catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
            catch(System.Exception ce)
            {
                System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                
                if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                appLog.Source = "RALTAZA";
                appLog.WriteEntry("View Exception");
                appLog.WriteEntry("RevisionCancel");
                appLog.WriteEntry(ce.Message);
                appLog.WriteEntry(ce.Source);
                appLog.WriteEntry(ce.StackTrace);
                throw ce; 
            }
        }

        /// <summary>
        /// Standard wrapper; the outcome is reported only through exceptions.
        /// </summary>
        public void RevisionPost(int level)
        {
            try { _comView.RevisionPost(level); }
            catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
            catch(System.Exception ce)
            {
                System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                
                if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                appLog.Source = "RALTAZA";
                appLog.WriteEntry("View Exception");
                appLog.WriteEntry("RevisionPost");
                appLog.WriteEntry(ce.Message);
                appLog.WriteEntry(ce.Source);
                appLog.WriteEntry(ce.StackTrace);
                throw ce; 
            }
        }

        /// <summary>
        /// Returns the COM boolean unchanged, with the same wrapping as the void methods.
        /// </summary>
        public bool RevisionExists(int level)
        {
            try { return _comView.RevisionExists(level); }
            catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
            catch(System.Exception ce)
            {
                System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                
                if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                appLog.Source = "RALTAZA";
                appLog.WriteEntry("View Exception");
                appLog.WriteEntry("RevisionExists");
                appLog.WriteEntry(ce.Message);
                appLog.WriteEntry(ce.Source);
                appLog.WriteEntry(ce.StackTrace);
                throw ce; 
            }
        }

        /// <summary>
        /// Same pattern as RevisionExists.
        /// </summary>
        public bool RevisionUnposted(int level)
        {
            try { return _comView.RevisionUnposted(level); }
            catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
            catch(System.Exception ce)
            {
                System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                
                if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                appLog.Source = "RALTAZA";
                appLog.WriteEntry("View Exception");
                appLog.WriteEntry("RevisionUnposted");
                appLog.WriteEntry(ce.Message);
                appLog.WriteEntry(ce.Source);
                appLog.WriteEntry(ce.StackTrace);
                throw ce; 
            }
        }
        #endregion

        #region -- Filter Control --

        /// <summary>
        /// Passes the filter and strictness value through. The strictness is not cast, because the
        /// COM method takes this type directly.
        /// </summary>
        public void FilterDelete(string filter, ViewFilterStrictness strictness)
        {
            try { _comView.FilterDelete(filter, strictness); }
            catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
            catch(System.Exception ce)
            {
                System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                
                if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                appLog.Source = "RALTAZA";
                appLog.WriteEntry("View Exception");
                appLog.WriteEntry("FilterDelete");
                appLog.WriteEntry(ce.Message);
                appLog.WriteEntry(ce.Source);
                appLog.WriteEntry(ce.StackTrace);
                throw ce; 
            }
        }
        /// <summary>
        /// All four arguments are forwarded unchanged, with the standard wrapping.
        /// </summary>
        public void FilterSelect(string filter, bool ascending, int order, ViewFilterOrigin origin)
        {
            try { _comView.FilterSelect(filter, ascending, order, origin); }
            catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
            catch(System.Exception ce)
            {
                System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                
                if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                appLog.Source = "RALTAZA";
                appLog.WriteEntry("View Exception");
                appLog.WriteEntry("FilterSelect");
                appLog.WriteEntry(ce.Message);
                appLog.WriteEntry(ce.Source);
                appLog.WriteEntry(ce.StackTrace);
                throw ce; 
            }
        }

        /// <summary>
        /// Returns whether the COM FilterFetch succeeded. Unlike Fetch, it neither writes nor reads
        /// any field values.
        /// </summary>
        public bool FilterFetch(bool lockRecord)
        {
            try { return _comView.FilterFetch(lockRecord); }
            catch(System.Runtime.InteropServices.COMException e) { throw new ViewException((int)_comView.LastReturnCode, e); }
            catch(System.Exception ce)
            {
                System.Diagnostics.EventLog appLog = new System.Diagnostics.EventLog();
                
                if(!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                appLog.Source = "RALTAZA";
                appLog.WriteEntry("View Exception");
                appLog.WriteEntry("FilterFetch");
                appLog.WriteEntry(ce.Message);
                appLog.WriteEntry(ce.Source);
                appLog.WriteEntry(ce.StackTrace);
                throw ce; 
            }
        }
        #endregion

        #region -- Fields --

        /// <summary>
        /// A direct read and write of the COM property, with no error wrapping.
        /// </summary>
        public bool CheckDuplicateKeys
        {
            get { return _comView.CheckDuplicateKeys; }
            set { _comView.CheckDuplicateKeys = value; }
        }

        /// <summary>
        /// Reads the count from the field collection each time instead of caching it.
        /// </summary>
        public int FieldCount
        {
            get { return (int)_comView.Fields.Count; }
        }

        /// <summary>
        /// Copies six properties from a COM field into a FieldStaticInfo. Each lookup method below
        /// calls it on the field it found.
        /// </summary>
        private FieldStaticInfo FieldCreateStaticInfo(RaltazaSvrViewField comField)
        {
            FieldStaticInfo retVal = new FieldStaticInfo();
            retVal.Index = comField.Index;
            retVal.ID = comField.ID;
            retVal.Name = comField.Name;
            retVal.Description = comField.Description;
            retVal.Type = comField.Type;
            retVal.Size = comField.Size;
            return retVal;
        }

        /// <summary>
        /// Looks the field up by ID. If the lookup returns null, the copy step throws
        /// NullReferenceException.
        /// </summary>
        public FieldStaticInfo FieldGetStaticInfo(int fieldID)
        {
            RaltazaSvrViewField comField = null;
            comField = _comView.Fields.get_FieldByID( fieldID );
            return FieldCreateStaticInfo( comField );
        }

        /// <summary>
        /// The same copy step, with the field found by name.
        /// </summary>
        public FieldStaticInfo FieldGetStaticInfo(string fieldName)
        {
            RaltazaSvrViewField comField = null;
            comField = _comView.Fields.get_FieldByName( fieldName );
            return FieldCreateStaticInfo( comField );
        }


        /// <summary>
        /// The same copy step, with the field found by its position in the collection.
        /// </summary>
        public FieldStaticInfo FieldGetStaticInfoByIndex(int fieldIndex)
        {
            RaltazaSvrViewField comField = null;
            comField = _comView.Fields.get_FieldByIndex( fieldIndex );
            return FieldCreateStaticInfo( comField );
        }

        /// <summary>
        /// Builds the list of value and display-text pairs for a list-presented field from two
        /// parallel arrays returned by one GetAll call.
        /// </summary>
        private PresentationItem[] GeneratePresentationList( RaltazaSvrViewField comField )
        {
            var presentString = comField.PresentationStrings;
            // Refresh runs before GetAll so the list reflects the field's current state.
            presentString.Refresh();
            // GetAll returns a count, a value the code does not read, an array of display strings
            // and an array of values. The loop runs cnt times and assumes both arrays have at
            // least cnt elements.
            presentString.GetAll( out int cnt, out object dspEnt, out object dArray, out object aArray );
            Array dEnt = (Array)dArray;
            Array aEnt = (Array)aArray;
            PresentationItem[] retVal = new PresentationItem[cnt];
            for ( int i = 0; i < cnt; i++ ) 
            {
                retVal[i] = new PresentationItem();
                // The value is taken from aArray, while the display text comes from dArray at the
                // same index.
                retVal[i].Value = aEnt.GetValue( i );
                // A null display entry or any exception while reading or converting it gives an
                // empty string, so a single bad entry does not cancel the whole list.
                try 
                {
                    if ( dEnt.GetValue( i ) != null ) 
                        retVal[i].DisplayString = dEnt.GetValue( i ).ToString();
                    else
                        retVal[i].DisplayString = "";
                }
                catch(Exception) 
                {
                    retVal[i].DisplayString = "";
                }
            }
            return retVal;
        }

        /// <summary>
        /// Fills only the parts of the result that infoType requests. For example, with Value |
        /// Attributes (0x0005), the Presentation bit (0x0008) is clear, so PresentationType stays
        /// at its default and no mask or list is read.
        /// </summary>
        public FieldDynamicInfo FieldGetDynamicInfo(int fieldID, FieldDynamicInfoType infoType)
        {
            RaltazaSvrViewField comField = null;
            comField = _comView.Fields.get_FieldByID( fieldID );
            FieldDynamicInfo retVal = new FieldDynamicInfo();
            // The ID is copied from the field object regardless of which flags were passed.
            retVal.ID = comField.ID;
            if ( (infoType & FieldDynamicInfoType.Value) != 0 ) 
            {
                retVal.Value = comField.Value;
            }
            if ( (infoType & FieldDynamicInfoType.MinMaxValue) != 0 ) 
            {
                retVal.MinValue = comField.MinValue;
                retVal.MaxValue = comField.MaxValue;
            }
            if ( (infoType & FieldDynamicInfoType.Attributes) != 0 ) 
            {
                retVal.Attributes = comField.Attributes;
            }
            if ( (infoType & FieldDynamicInfoType.Precision) != 0 ) 
            {
                retVal.Precision = comField.Precision;
            }
            if ( (infoType & FieldDynamicInfoType.IsVirtual) != 0 ) 
            {
                retVal.IsVirtual = comField.IsVirtual;
            }
            if ( (infoType & FieldDynamicInfoType.Presentation) != 0 ) 
            {
                retVal.PresentationType = comField.PresentationType;
                // Only the Mask and List types need more data. For other presentation types,
                // PresentationMask and PresentationList stay null.
                switch ( retVal.PresentationType ) 
                {
                    case ViewFieldPresentationType.Mask :
                        retVal.PresentationMask = comField.PresentationMask;
                        break;
                    case ViewFieldPresentationType.List :
                        retVal.PresentationList = GeneratePresentationList( comField );
                        break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Looks the field up by ID and calls its SetToMin; a failed lookup surfaces as an
        /// exception.
        /// </summary>
        public void FieldSetToMin(int fieldID)
        {
            RaltazaSvrViewField comField = null;
            comField = _comView.Fields.get_FieldByID( fieldID );
            comField.SetToMin();
        }

        /// <summary>
        /// Same as FieldSetToMin, but calls SetToMax.
        /// </summary>
        public void FieldSetToMax(int fieldID)
        {
            RaltazaSvrViewField comField = null;
            comField = _comView.Fields.get_FieldByID( fieldID );
            comField.SetToMax();
        }
        #endregion

        #region -- Keys --

        /// <summary>
        /// Builds a KeyInfo for every key, each holding the key's name and field IDs. If the view
        /// has no keys, it returns null rather than an empty array.
        /// </summary>
        public KeyInfo[] KeyGetAllInfo()
        {
            RaltazaSvrViewKeys comKeys = _comView.Keys;
            int count = comKeys.Count;
            KeyInfo[] retVal = null;
            // Callers must check for null, because count 0 skips the allocation.
            if ( count > 0 ) 
            {
                retVal = new KeyInfo[count];
                for ( int i = 0; i < count; i++ ) 
                {
                    RaltazaSvrViewKey comKey = comKeys.Item(i);
                    retVal[i] = new KeyInfo();
                    // Here the ID is the loop position, so key 0 is the first key in the
                    // collection.
                    retVal[i].ID = i;
                    retVal[i].Name = comKey.Name;
                    int fieldCount;
                    object _fidArray;
                    comKey.GetFieldsInfo( out fieldCount, out _fidArray );
                    Array fidArray = (Array)_fidArray;
                    retVal[i].FieldIDs = new int[fieldCount];
                    for ( int j = 0; j < fieldCount; j++ ) 
                    {
                        // Each element is converted through its string form, so any numeric type
                        // the COM array holds becomes an int; a value that cannot be read as an
                        // integer makes Int32.Parse throw.
                        int fieldID = Int32.Parse( fidArray.GetValue( j ).ToString() );
                        retVal[i].FieldIDs[j] = fieldID;
                    }
                }
            }
            return retVal;
        }
        #endregion

        #region -- Additional Methods --

        /// <summary>
        /// Forwards all four arguments to the COM ExLookupValue and returns its result. The two
        /// by-ref objects are passed through, so any values the COM side writes back reach the
        /// caller.
        /// </summary>
        public Object LookupValue(ref Object fieldIDs, ref Object fieldValues, int order, int targetFieldID)
        {
            return _comView.ExLookupValue(ref fieldIDs, ref fieldValues, order, targetFieldID);
        }

        /// <summary>
        /// Unlike the array overload, this one takes view IDs and a parent View. A null parentView
        /// throws NullReferenceException before the COM call.
        /// </summary>
        public void Compose(string[] viewIDs, View parentView)
        {
            RaltazaSvrView comParentView = parentView.ComView;
            _comView.ExCompose( ref viewIDs, comParentView );
        }

        /// <summary>
        /// Wraps the composed COM view in a new View and builds its ViewInfo. The caller owns the
        /// returned View and should dispose it.
        /// </summary>
        public View GetComposedView(string viewID, out ViewInfo viewInfo)
        {
            RaltazaSvrView comSvrView;
            _comView.ExGetComposedView( viewID, out comSvrView );
            viewInfo = GetViewInfo(comSvrView);
            return new View( comSvrView );
        }

        /// <summary>
        /// The settings integer is forwarded to the COM InternalSet without any check or wrapping.
        /// </summary>
        public void InternalSet(int settings)
        {
            _comView.InternalSet(settings);
        }

        /// <summary>
        /// Returns the COM GetETag result unchanged.
        /// </summary>
        public string GetETag()
        { 
            return _comView.GetETag();
        }
        #endregion

	    /// <summary>
	    /// The trace writer used by the constructor, Dispose and the finalizer. It is assigned once
	    /// in the constructor and never cleared.
	    /// </summary>
	    private SpyLog _trace;
    }
}
