using System;
using System.Runtime.InteropServices;
using Srvr = RALTAZA.Advantage.Server;
using SrvrXml = RALTAZA.Advantage.Server.XmlView;
namespace RALTAZA.Advantage
{
    /// <summary>
    /// Thin COM-exposed layer over the server XML view. Most calls pass straight through and return
    /// their results as the updatedInfo byte array. LookupValue, Compose and GetComposedView go
    /// through the parent view's server object instead.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4910ABFE-FB22-4358-9A30-51BB0AB3C427")]
    public class ViewInternal : IViewInternal
    {
        internal ViewInternal(View parent, 
            RALTAZA.Advantage.Server.XmlView svrXmlView)
        {
            _parentView = parent;
            // Neither argument is checked, so a null XML view only shows up on the first forwarded
            // call.
            _svrXmlView = svrXmlView;
        }

        /// <summary>
        /// Retrieve the view information by passing the fieldIdentifier fields.
        /// The view information will be returned to the updatedInfo XML structure.
        /// </summary>
        /// <param name="fieldIdentifiers"></param>
        /// <returns></returns>
        public byte[] GetViewInfo(ref Object[] fieldIdentifiers)
        {
            // Passed by ref, so the server side can replace the caller's array.
            return _svrXmlView.GetViewInfo(ref fieldIdentifiers);
        }

        /// <summary>
        /// Retrieve the information of one field and store it to the passed updatedInfo XML structure.
        /// </summary>
        /// <param name="fieldID"></param>
        /// <param name="fieldIDType"></param>
        /// <returns></returns>
        public byte[] GetFieldInfo(ref Object fieldID,
                                    int fieldIDType)
        {
            return _svrXmlView.GetFieldInfo(ref fieldID, fieldIDType);
        }

        /// <summary>
        /// Write one field value.
        /// The updatedFieldInfo contains updaated information with regards to the
        /// field affected by the Put function as well as the status of the put operation.
        /// This information will be returned in the updatedInfo XML structure.
        /// </summary>
        /// <param name="fieldID"></param>
        /// <param name="fieldValue"></param>
        /// <param name="verify"></param>
        /// <returns></returns>
        public byte[] Put(int fieldID,
                           ref Object fieldValue,
                           bool verify)
        {
            // verify is forwarded unchanged. Whether the value is validated is decided by the XML
            // view.
            return _svrXmlView.Put(fieldID, ref fieldValue, verify);
        }

        /// <summary>
        /// Moves to the next record in the view and returns the xmlResult XML structure
        /// containing the result of the last put functions if there were any.
        /// Since multiple put functions may be called before and goto function
        /// the fields updated by the last put operation are not included in this XML
        /// object but in the final call to a goto function.
        /// </summary>
        /// <param name="putFieldIDs"></param>
        /// <param name="putFieldValues"></param>
        /// <param name="getFieldIDs"></param>
        /// <param name="updatedInfo"></param>
        /// <returns></returns>
        public bool GoNext(ref Object putFieldIDs,
                           ref Object putFieldValues,
                           ref Object getFieldIDs,
                           out byte[] updatedInfo)
        {
            // The ref object arguments are handed on untouched. Any check on the shape or length
            // of the ID and value arrays is left to the XML view.
            return _svrXmlView.GoNext(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, out updatedInfo);
        }

        /// <summary>
        /// Moves to the previous record and returns the xmlResult XML structure
        /// containing the result of the last put functions if there were any.
        /// Since multiple put functions may be called before and goto function
        /// the fields updated by the last put operation are not included in this XML
        /// object but in the final call to a goto function.
        /// </summary>
        /// <param name="putFieldIDs"></param>
        /// <param name="putFieldValues"></param>
        /// <param name="getFieldIDs"></param>
        /// <param name="updatedInfo"></param>
        /// <returns></returns>
        public bool GoPrev(ref Object putFieldIDs,
                           ref Object putFieldValues,
                           ref Object getFieldIDs,
                           out byte[] updatedInfo)
        {
            return _svrXmlView.GoPrev(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, out updatedInfo);
        }

        /// <summary>
        /// Moves to the first record and returns the xmlResult XML structure
        /// containing the result of the last put functions if there were any.
        /// Since multiple put functions may be called before and goto function
        /// the fields updated by the last put operation are not included in this XML
        /// object but in the final call to a goto function.
        /// </summary>
        /// <param name="getFieldIDs"></param>
        /// <param name="updatedInfo"></param>
        /// <returns></returns>
        public bool GoTop(ref Object getFieldIDs,
                          out byte[] updatedInfo)
        {
            // GoTop and GoBottom take no put arrays, so pending values cannot be batched into
            // these moves. Earlier Put calls are needed for that.
            return _svrXmlView.GoTop(ref getFieldIDs, out updatedInfo);
        }

        /// <summary>
        /// Moves to the last record and returns the xmlResult XML structure
        /// containing the result of the last put functions if there were any.
        /// Since multiple put functions may be called before and goto function
        /// the fields updated by the last put operation are not included in this XML
        /// object but in the final call to a goto function.
        /// </summary>
        /// <param name="getFieldIDs"></param>
        /// <param name="updatedInfo"></param>
        /// <returns></returns>
        public bool GoBottom(ref Object getFieldIDs,
                             out byte[] updatedInfo)
        {
            return _svrXmlView.GoBottom(ref getFieldIDs, out updatedInfo);
        }

        /// <summary>
        /// Moves to a record defined by bookmark and returns the xmlResult XML structure
        /// containing the result of the last put functions if there were any.
        /// Since multiple put functions may be called before and goto function
        /// the fields updated by the last put operation are not included in this XML
        /// object but in the final call to a goto function.
        /// </summary>
        /// <param name="bookmark"></param>
        /// <param name="getFieldIDs"></param>
        /// <param name="updatedInfo"></param>
        /// <returns></returns>
        public bool GotoBookmark(ref Object bookmark,
                                 ref Object getFieldIDs,
                                 out byte[] updatedInfo)
        {
            return _svrXmlView.GotoBookmark(ref bookmark, ref getFieldIDs, out updatedInfo);
        }

        /// <summary>
        /// Moves to the record defined by the recordNumber and returns the
        /// xmlResult XML structure containing the result of the last put functions
        /// if there were any. Since multiple put functions may be called before and
        /// goto function the fields updated by the last put operation are not included
        /// in this XML object but in the final call to a goto function.
        /// </summary>
        /// <param name="recordNumber"></param>
        /// <param name="getFieldIDs"></param>
        /// <param name="updatedInfo"></param>
        /// <returns></returns>
        public bool GotoRecordNumber(int recordNumber,
                                    ref Object getFieldIDs,
                                    out byte[] updatedInfo)
        {
            return _svrXmlView.GotoRecordNumber(recordNumber, ref getFieldIDs, out updatedInfo);
        }

        /// <summary>
        /// This method will return fieldValues for the getFieldIDs in the updatedInfo
        /// XML structure. Note that this method would return the first matching record only.
        /// </summary>
        /// <param name="putFieldIDs"></param>
        /// <param name="putFieldValues"></param>
        /// <param name="getFieldIDs"></param>
        /// <param name="lockRecord"></param>
        /// <param name="updatedInfo"></param>
        /// <returns></returns>
        public bool Read(ref Object putFieldIDs,
						  ref Object putFieldValues,
						  ref Object getFieldIDs,
						  bool lockRecord,
						  out byte[] updatedInfo)
        {
            // lockRecord is passed through, and the server's bool is returned as is.
            return _svrXmlView.Read(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, lockRecord, out updatedInfo);
        }

        /// <summary>
        /// This method will return fieldValues for the getFieldIDs in the
        /// updatedInfo XML structure based on the order and what fields have
        /// been filled with query criteria.
        /// </summary>
        /// <param name="putFieldIDs"></param>
        /// <param name="putFieldValues"></param>
        /// <param name="getFieldIDs"></param>
        /// <param name="lockRecord"></param>
        /// <param name="updatedInfo"></param>
        /// <returns></returns>
        public bool Fetch(ref Object putFieldIDs,
                           ref Object putFieldValues,
                           ref Object getFieldIDs,
                           bool lockRecord,
                           out byte[] updatedInfo)
        {
            return _svrXmlView.Fetch(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, lockRecord, out updatedInfo);
        }

        /// <summary>
        /// Initialize all fields in view
        /// </summary>
        /// <param name="getFieldIDs"></param>
        /// <param name="updatedInfo"></param>
        public void Init(ref Object getFieldIDs,
                         out byte[] updatedInfo)
        {
            // Init, Cancel and the other void calls have no return value, so updatedInfo is where
            // their outcome comes back.
            _svrXmlView.Init(ref getFieldIDs, out updatedInfo);
        }

        /// <summary>
        /// Reload the current record and release any current lock
        /// This will also cancel any revision
        /// </summary>
        /// <param name="getFieldIDs"></param>
        /// <param name="updatedInfo"></param>
        public void Cancel(ref Object getFieldIDs,
                           out byte[] updatedInfo)
        {
            _svrXmlView.Cancel(ref getFieldIDs, out updatedInfo);
        }

        /// <summary>
        /// This is used to populate all the fields with fieldValues specified in the
        /// putFieldValues and insert this passed values into a new record after
        /// a successful verfification. The updatedfieldInfo and updatedInfo will
        /// contains the results of this operation.
        /// </summary>
        /// <param name="putFieldIDs"></param>
        /// <param name="putFieldValues"></param>
        /// <param name="getFieldIDs"></param>
        /// <param name="updatedInfo"></param>
        public void Insert(ref Object putFieldIDs,
                           ref Object putFieldValues,
                           ref Object getFieldIDs,
                           out byte[] updatedInfo)
        {
            _svrXmlView.Insert(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, out updatedInfo);
        }

        /// <summary>
        /// Update the current record with the fields passed to this method.
        /// The result will be returned in the updatedInfo structure.
        /// </summary>
        /// <param name="putFieldIDs"></param>
        /// <param name="putFieldValues"></param>
        /// <param name="getFieldIDs"></param>
        /// <param name="updatedInfo"></param>
        public void Update(ref Object putFieldIDs,
                           ref Object putFieldValues,
                           ref Object getFieldIDs,
                           out byte[] updatedInfo)
        {
            _svrXmlView.Update(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, out updatedInfo);
        }

        /// <summary>
        ///	Performance optimization over a Verify + Update + Unlock call.
        /// Used to validate the field values passed to it along with the
        /// current fields in the view.  If there are no errors, the current
        /// record pointed to by the view is updated with the passed field
        /// values along with any other field updated by calls to put method(s).
        /// 
        /// If successful, any lock on the current record will be released.
        /// 
        /// The updatedInfo will contain result of this operation.
        /// </summary>
        /// <param name="putFieldIDs"></param>
        /// <param name="putFieldValues"></param>
        /// <param name="getFieldIDs"></param>
        /// <param name="updatedInfo"></param>
        public void Post(ref Object putFieldIDs,
                           ref Object putFieldValues,
                           ref Object getFieldIDs,
                           out byte[] updatedInfo)
        {
            _svrXmlView.Post(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, out updatedInfo);
        }

        /// <summary>
        ///	Method is used to process the one or more records from
        /// a current View based on the query filter criteria.
        /// </summary>
        /// <param name="putFieldIDs"></param>
        /// <param name="putFieldValues"></param>
        /// <param name="getFieldIDs"></param>
        /// <param name="updatedInfo"></param>
        /// <returns></returns>
        public void Process(ref Object putFieldIDs,
                            ref Object putFieldValues,
							ref Object getFieldIDs,
                            out byte[] updatedInfo)
        {
            _svrXmlView.Process(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, out updatedInfo);
        }

        /// <summary>
        ///	Method is used to validate non-database fields in a view
        /// per specs of each component.
        /// Returns the value used for the flag usage by a component.
        /// </summary>
        /// <param name="putFieldIDs"></param>
        /// <param name="putFieldValues"></param>
        /// <param name="getFieldIDs"></param>
        /// <param name="updatedInfo"></param>
        public void Verify(ref Object putFieldIDs,
                           ref Object putFieldValues,
                           ref Object getFieldIDs,
                           out byte[] updatedInfo)
        {
            _svrXmlView.Verify(ref putFieldIDs, ref putFieldValues, ref getFieldIDs, out updatedInfo);
        }

        /// <summary>
        ///	Switches the current view to a previously defined access
        /// path order.
        /// </summary>
        /// <param name="order"></param>
        /// <param name="unique"></param>
        /// <param name="getFieldIDs"></param>
        /// <param name="updatedInfo"></param>
        public void SetOrder(int order,
                             bool unique,
                             ref Object getFieldIDs,
                             out byte[] updatedInfo)
        {
            _svrXmlView.SetOrder(order, unique, ref getFieldIDs, out updatedInfo);
        }

        /// <summary>
        ///	This method causes the current values of all the
        /// specified keyfields to be retrieved from the Advantage
        /// application and put in a temporary buffer within
        /// the view.  These values can be then be retrieved
        /// individually using the Get method.  Only simple (string or
        /// numeric) field types may be used with this method.
        /// </summary>
        /// <param name="fieldIDs"></param>
        /// <param name="updatedInfo"></param>
        public void BlkGet(ref Object fieldIDs,
                           out byte[] updatedInfo)
        {
            _svrXmlView.BlkGet(ref fieldIDs, out updatedInfo);
        }

        /// <summary>
        ///	This method causes all the keyfields to be set to the
        /// corresponding values in the array.  It is the equivalent
        /// of calling the Put method individually for each field.
        /// Only simple (string or numeric) field types may be used
        /// with this method.
        /// </summary>
        /// <param name="fieldIDs"></param>
        /// <param name="fieldValues"></param>
        /// <param name="verify"></param>
        /// <param name="updatedInfo"></param>
        public void BlkPut(ref Object fieldIDs,
                           ref Object fieldValues,
                           bool verify,
                           out byte[] updatedInfo)
        {
            _svrXmlView.BlkPut(ref fieldIDs, ref fieldValues, verify, out updatedInfo);
        }

        /// <summary>
        /// This method will refresh the field presentation for the list and
        /// will return the FieldStaticInfo structure in the updatedInfo XML structure
        /// </summary>
        /// <param name="fieldIDs"></param>
        /// <param name="updatedInfo"></param>
        public void RefreshPresentation(ref Object fieldIDs,
                                        out byte[] updatedInfo)
        {
            _svrXmlView.RefreshPresentation(ref fieldIDs, out updatedInfo);
        }

        /// <summary>
        /// This method will set the ViewSystemAccess flags for the view object
        /// </summary>
        /// <param name="systemAccess"></param>
        /// <param name="getFieldIDs"></param>
        /// <param name="updatedInfo"></param>
        public void SetSystemAccess(int systemAccess,
                                    ref Object getFieldIDs,
                                    out byte[] updatedInfo)
        {
            _svrXmlView.SetSystemAccess(systemAccess, ref getFieldIDs, out updatedInfo);
        }

        /// <summary>
        /// This method will reset fields to a default value.
        /// When the mFields parameter is NULL, all fields will be cleared.
        /// Otherwise, only the fields present in mFields will be set to their field default.
        /// </summary>
        /// <param name="fieldIDs"></param>
        /// <param name="updatedInfo"></param>
        public void RecordClear(ref Object fieldIDs,
                                out byte[] updatedInfo)
        {
            _svrXmlView.RecordClear(ref fieldIDs, out updatedInfo);
        }

        /// <summary>
        /// This method will set the new field defaults.  The fields in
        /// mFields and their new flags for the defaults to be generated are
        /// supplied. If insert is true then all fields in mFields that need to be defaulted
        /// will be set to default.  Otherwise, only Mass Maintenance and
        /// non NULL default fields will be defaulted.
        /// </summary>
        /// <param name="insert"></param>
        /// <param name="fieldIDs"></param>
        /// <param name="updatedInfo"></param>
        public void RecordGenerate(bool insert,
                                   ref Object fieldIDs,
                                   out byte[] updatedInfo)
        {
            _svrXmlView.RecordGenerate(insert, ref fieldIDs, out updatedInfo);
        }

        /// <summary>
        /// This method does the same processing as Set Defaults but allows
        /// for more control over what exactly is done in this method.
        /// The flags parameter allows to specify what fields to process.
        /// </summary>
        /// <param name="flags"></param>
        /// <param name="fieldIDs"></param>
        /// <param name="updatedInfo"></param>
        public void RecordCreate(ViewRecordCreate flags,
                                     ref Object fieldIDs,
                                     out byte[] updatedInfo)
        {
            _svrXmlView.RecordCreate(flags, ref fieldIDs, out updatedInfo);
        }

        /// <summary>
        /// Determines the number of records that satisfy the filter argument
        /// as an SQL WHERE clause.
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="flags"></param>
        /// <param name="fieldIDs"></param>
        /// <param name="updatedInfo"></param>
        /// <returns></returns>
        public int FilterCount(string filter,
                                int flags,
                                ref Object fieldIDs,
                                out byte[] updatedInfo)
        {
            // The filter string reaches the server unaltered. No escaping or validation happens
            // here.
            return _svrXmlView.FilterCount(filter, flags, ref fieldIDs, out updatedInfo);
        }

        /// <summary>
        /// This method will return the ViewProtocol information for the current session or
        /// instance protocol for the multi-threaded sessions situation. In the multi-threaded
        /// environment the instance protocol will return ViewProtocol.MultiThreaded and the
        /// concurrency state information for this instance will be stored to the updatedInfo
        /// strucutre. Non-multi-threaded will return the current session protocol and will
        /// not return the concurrency state.
        /// </summary>
        /// <param name="fieldIDs"></param>
        /// <param name="updatedInfo"></param>
        /// <returns></returns>
        public ViewProtocol InstanceProtocol(ref Object fieldIDs,
                                             out byte[] updatedInfo)
        {
            return _svrXmlView.InstanceProtocol(ref fieldIDs, out updatedInfo);
        }

        /// <summary>
        /// This method allows to cancel a specified revision for the
        /// current view record.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="fieldIDs"></param>
        /// <param name="updatedInfo"></param>
        public void RevisionCancel(int level,
                                   ref Object fieldIDs,
                                   out byte[] updatedInfo)
        {
            _svrXmlView.RevisionCancel(level, ref fieldIDs, out updatedInfo);
        }

        /// <summary>
        /// This method can set a new revision level in a revision sequence.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="putFieldIDs"></param>
        /// <param name="putFieldValues"></param>
        /// <param name="fieldIDs"></param>
        /// <param name="updatedInfo"></param>
        public void RevisionPost(int level,
                                    ref Object putFieldIDs,
                                    ref Object putFieldValues,
                                    ref Object fieldIDs,
                                    out byte[] updatedInfo)
        {
            _svrXmlView.RevisionPost(level, ref putFieldIDs, ref putFieldValues, ref fieldIDs, out updatedInfo);
        }

        /// <summary>
        /// Combines functionality of Set Filter, Move First and Verify fields.
        /// Generally, this should not be used unless maintaining control over
        /// another application.
        /// </summary>
        /// <param name="lockRecord"></param>
        /// <param name="putFieldIDs"></param>
        /// <param name="putFieldValues"></param>
        /// <param name="fieldIDs"></param>
        /// <param name="updatedInfo"></param>
        /// <returns></returns>
        public bool FilterFetch(bool lockRecord,
                                ref Object putFieldIDs,
                                ref Object putFieldValues,
                                ref Object fieldIDs,
                                out byte[] updatedInfo)
        {
            return _svrXmlView.FilterFetch(lockRecord, ref putFieldIDs, ref putFieldValues, ref fieldIDs, out updatedInfo);
        }

        /// <summary>
        /// This function is generally used to switch to a different linear view
        /// of the records that currently satisfy the filter parameter.  However,
        /// the order that will be used to present records cannot be specified.
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="ascending"></param>
        /// <param name="order"></param>
        /// <param name="fieldIDs"></param>
        /// <param name="updatedInfo"></param>
        public void FilterSelect(string filter,
                                 bool ascending,
                                 int order,
                                 ViewFilterOrigin origin,
                                 ref Object fieldIDs,
                                 out byte[] updatedInfo)
        {
            _svrXmlView.FilterSelect(filter, ascending, order, origin, ref fieldIDs, out updatedInfo);
        }

        /// <summary>
        ///	Scans a view to retrieve the minimum or maximum value
        /// of the targetField fields of the records that meet the
        /// specified criteria. The caller can also specify which
        /// order to scan by as well. The scan is limited to the
        /// records in a view's current filter.
        /// To specify the minimum value, use start.  For the
		/// maximum value, use end.
        /// </summary>
        /// <param name="fieldIDs"></param>
        /// <param name="fieldValues"></param>
        /// <param name="order"></param>
        /// <param name="targetFieldID"></param>
        /// <returns></returns>
        public Object LookupValue(ref Object fieldIDs,
                                ref Object fieldValues,
                                int order,
                                int targetFieldID)
        {
            try
            {
                // Goes through the parent's server view rather than the XML view, so the result
                // comes back as an object, not an XML byte array.
                return (_parentView.SvrView.LookupValue(ref fieldIDs, ref fieldValues, order, targetFieldID));
            }
            catch (ViewException e)
            {
                // Managed clients get the ViewException itself, with its stack kept by the bare
                // throw. Other clients get only the inner exception, with the wrapper stripped.
                // Compose and GetComposedView use the same translation, so change all three
                // together.
                if (_parentView.Parent.Parent.ManagedClient)
                {
                    throw; //re-throw the exception
                }
                else
                {
                    throw (e.InnerException);
                }
            }
        }

        /// <summary>
        /// 		Allows a parent view to request that a list of child views
        /// be returned as a special collection. This call should be made
        /// by parent views before calling GotoRecord on their children
        /// to get the ids in one server round trip.
        /// </summary>
        /// <param name="viewIDs"></param>
        /// <param name="parentView"></param>
        public void Compose(string[] viewIDs, View parentView)
        {
            Srvr.View parentSrvrView;
            
            // Checked before parentView.SvrView is read, so a null argument surfaces as
            // ArgumentNullException instead of NullReferenceException.
            if (viewIDs == null || parentView == null)
            {
                throw new ArgumentNullException();
            }

            // Read outside the try, so anything thrown while getting it bypasses the ViewException
            // translation below.
            parentSrvrView = parentView.SvrView;
            try
            {
                // Requested on this view's server object, which is the same object GetComposedView
                // reads from later.
                _parentView.SvrView.Compose(viewIDs, parentSrvrView);
            }
            catch (ViewException e)
            {
                if (_parentView.Parent.Parent.ManagedClient)
                {
                    throw; //re-throw the exception
                }
                else
                {
                    throw (e.InnerException);
                }
            }
        }

        /// <summary>
        /// 		Allows a parent view to request that a list of child views
        /// be returned as a special collection. This call should be made
        /// by parent views before calling GotoRecord on their children
        /// to get the ids in one server round trip.
        /// </summary>
        /// <param name="viewIDs"></param>
        /// <param name="parentView"></param>
        public void Compose(string[] viewIDs, IView parentView)
        {
            if (parentView == null)
            {
                throw new ArgumentNullException();
            }

            if (!(parentView is View))
            {
                throw new ArgumentException("The given parent is not suitable for this method");
            }
        }

        /// <summary>
        /// Retrieve the given view using the previously composed bulk data.
        /// Its required to first invoke Compose() to populate the bulk data.
        /// </summary>
        /// <param name="viewID"></param>
        /// <returns></returns>
        public View GetComposedView(string viewID)
        {
            Srvr.View pSrvrView;
            Srvr.View.ViewInfo pViewInfo;

            try
            {
                // Compose must already have been called on this same view. pViewInfo comes back
                // with the server view and is needed to build the wrapper.
                pSrvrView = _parentView.SvrView.GetComposedView(viewID, out pViewInfo);
            }
            catch (ViewException e)
            {
                if (_parentView.Parent.Parent.ManagedClient)
                {
                    throw; //re-throw the exception
                }
                else
                {
                    throw (e.InnerException);
                }
            }

            // The new View is given this view's own parent, so a composed view sits beside this
            // one, not beneath it. It is built outside the try, so constructor exceptions are not
            // translated.
            return new View(_parentView.Parent, pSrvrView, pViewInfo);
        }

        /// <summary>
        /// Retrieve the given view using the previously composed bulk data.
        /// Its required to first invoke Compose() to populate the bulk data.
        /// </summary>
        /// <param name="viewID"></param>
        /// <returns></returns>
        public IView GetComposedIView(string viewID)
        {
            return GetComposedView(viewID);
        }
        
        private SrvrXml _svrXmlView = null;
        private View _parentView = null;
    }
}
