using System;
using System.Runtime.InteropServices;
using Srvr = RALTAZA.Advantage.Server;
using SrvrXml = RALTAZA.Advantage.Server.XmlView;

namespace RALTAZA.Advantage
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3A78976B-ED51-4461-85C0-9AA8773EAADC")]
    public class ViewField : IViewFieldComInterop, IViewField
    {
        internal ViewField(ViewFields parent, Srvr.View svrView, Srvr.View.FieldStaticInfo fieldInfo)
        {
            _parentViewFields = parent;
            _svrView = svrView;
            _fieldInfo = fieldInfo;
        }

        /// <summary>
        /// The parent ViewFields of this object
        /// </summary>
        /// 
        public ViewFields Parent
        {
            get { return _parentViewFields; }
        }

        /// <summary>
        /// The parent ViewFields of this object via IViewField
        /// </summary>
        public IViewFields IParent
        {
            get { return Parent; }
        }

        /// <summary>
        /// The View instance used to create this ViewField
        /// </summary>
        public View View
        {
            get { return _parentViewFields.Parent; }
        }

        /// <summary>
        /// The View instance used to create this ViewField via IViewField
        /// </summary>
        public IView IView
        {
            get { return this.View; }
        }

        /// <summary>
        /// The index of this field
        /// </summary>
        public int Index
        {
            get { return (_fieldInfo.Index); }
        }

        /// <summary>
        /// The id of this field
        /// </summary>
        public int ID
        {
            get { return (_fieldInfo.ID); }
        }
        
        /// <summary>
        /// The name of this field
        /// </summary>
        public string Name
        {
            get { return (_fieldInfo.Name); }
        }
        
        /// <summary>
        /// The description of this field
        /// </summary>
        public string Description
        {
            get { return (_fieldInfo.Description); }
        }

        /// <summary>
        /// The type of this field
        /// </summary>
        public ViewFieldType Type
        {
            get { return (_fieldInfo.Type); }
        }
        
        /// <summary>
        /// The size of this field
        /// </summary>
        public short Size
        {
            get { return (_fieldInfo.Size); }
        }

        /// <summary>
        /// Indicates whether or not this is a virtual field
        /// </summary>
        public bool IsVirtual
        {
            get
            {
                return (_svrView.FieldGetDynamicInfo(
                    _fieldInfo.ID,
                    Srvr.View.FieldDynamicInfoType.IsVirtual).IsVirtual);
            }
        }

        /// <summary>
        /// The current state of the attributes of this field
        /// </summary>
        public ViewFieldAttributes Attributes
        {
            get
            {
                return (_svrView.FieldGetDynamicInfo(
                    _fieldInfo.ID,
                    Srvr.View.FieldDynamicInfoType.Attributes).Attributes);
            }
        }

        /// <summary>
        /// The current precision of this field
        /// </summary>
        public short Precision
        {
            get
            {
                return (_svrView.FieldGetDynamicInfo(
                    _fieldInfo.ID,
                    Srvr.View.FieldDynamicInfoType.Precision).Precision);
            }
        }

        /// <summary>
        /// The current presentation type of this field
        /// </summary>
        public ViewFieldPresentationType PresentationType
        {
            get
            {
                return (_svrView.FieldGetDynamicInfo(
                    _fieldInfo.ID,
                    Srvr.View.FieldDynamicInfoType.Presentation).PresentationType);
            }
        }

        /// <summary>
        /// The current presentation mask for this field
        /// </summary>
        public string PresentationMask
        {
            get
            {
                return (_svrView.FieldGetDynamicInfo(
                    _fieldInfo.ID,
                    Srvr.View.FieldDynamicInfoType.Presentation).PresentationMask);
            }
        }

        /// <summary>
        /// The current presentation list for this field,
        /// NULL if the presentation type is not "List"
        /// </summary>
        public ViewFieldPresentationList PresentationList
        {
            get
            {
                Srvr.View.FieldDynamicInfo info = _svrView.FieldGetDynamicInfo(
                    _fieldInfo.ID,
                    Srvr.View.FieldDynamicInfoType.Presentation);

                ViewFieldPresentationList plist = null;

                if (info.PresentationType == ViewFieldPresentationType.List)
                {
                    plist = new ViewFieldPresentationList(this, info.PresentationList);
                }

                return plist;
            }
        }

        /// <summary>
        /// The current presentation list for this field,
        /// NULL if the presentation type is not "List"
        /// </summary>
        public IViewFieldPresentationList IPresentationList
        {
            get
            {
                return PresentationList;
            }
        }

        /// <summary>
        /// The min value for this field
        /// </summary>
        public Object MinValue
        {
            get
            {
                return (_svrView.FieldGetDynamicInfo(
                    _fieldInfo.ID,
                    Srvr.View.FieldDynamicInfoType.MinMaxValue).MinValue);
            }
        }

        /// <summary>
        /// The max value for this field
        /// </summary>
        public Object MaxValue
        {
            get
            {
                return (_svrView.FieldGetDynamicInfo(
                    _fieldInfo.ID,
                    Srvr.View.FieldDynamicInfoType.MinMaxValue).MaxValue);
             }
        }

        /// <summary>
        /// The value of this field
        /// </summary>
        public Object Value
        {
            get
            {
                return (_svrView.FieldGetDynamicInfo(
                    _fieldInfo.ID,
                    Srvr.View.FieldDynamicInfoType.Value).Value);
            }
        }

        /// <summary>
        /// Set the value of this field
        /// </summary>
        public void SetValue(Object newValue, bool verify)
        {
            Srvr.View.FieldValue fieldVal = new Srvr.View.FieldValue();
            fieldVal.ID = _fieldInfo.ID;
            fieldVal.Value = newValue;

            _svrView.BlkPut(new Srvr.View.FieldValue[] { fieldVal }, verify);
        }

        /// <summary>
        /// Set the value of this field to its minimum value
        /// </summary>
        public void SetToMin()
        {
            _svrView.FieldSetToMin(_fieldInfo.ID);
        }

        /// <summary>
        /// Set the value of this field to its maximum value
        /// </summary>
        public void SetToMax()
        {
            _svrView.FieldSetToMax(_fieldInfo.ID);
        }

        private ViewFields  _parentViewFields = null;
        private Srvr.View   _svrView = null;
        private Srvr.View.FieldStaticInfo   _fieldInfo;
    }

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("779F8C03-AF9C-4603-AFD7-ABB61E81B87C")]
    public class ViewFieldPresentationList : IViewFieldPresentationListComInterop, IViewFieldPresentationList
    {
        internal ViewFieldPresentationList(ViewField parent,
                                      Srvr.View.PresentationItem[] items)
        {
            _parentViewField = parent;
            _items = items;
        }

        /// <summary>
        /// The parent ViewField of this object
        /// </summary>
        public ViewField Parent
        {
            get { return _parentViewField; }
        }

        /// <summary>
        /// The parent ViewField of this object via IViewFieldPresentationList
        /// </summary>
        public IViewField IParent
        {
            get { return Parent; }
        }

        /// <summary>
        /// The count of number of items available through this object
        /// </summary>
        public int  Count
        {
            get { return _items.Length; }
        }

        /// <summary>
        /// Retrieve item value from this presentation list
        /// </summary>
        /// <param name="index">Index of the item</param>
        /// <returns></returns>
        public Object PredefinedValue(int index)
        {
            if (index < 0 || index >= _items.Length)
            {
                throw new ArgumentOutOfRangeException();
            }

            return _items[index].Value;
        }

        /// <summary>
        /// Retrieve display string from this presentation list
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string PredefinedString(int index)
        {
            if (index < 0 || index >= _items.Length)
            {
                throw new ArgumentOutOfRangeException();
            }

            return _items[index].DisplayString;
        }

        /// <summary>
        /// Indexed property used to access the string from this presentation list
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public string this[int i]
        {
            get { return PredefinedString(i); }
        }

        /// <summary>
        /// Refresh the list of items on this object
        /// </summary>
        public void Refresh()
        {
            Srvr.View.FieldDynamicInfo info = _parentViewField.View.SvrView.FieldGetDynamicInfo(
                _parentViewField.ID,
                Srvr.View.FieldDynamicInfoType.Presentation);

            _items = info.PresentationList;
        }

        /// <summary>
        /// Convenience method to retrieve the string currently displayed by the field
        /// this list is associated with
        /// </summary>
        public string FieldString
        {
            get
            {
                Object fieldValue = _parentViewField.Value;

                for (int i = 0; i < _items.Length; i++)
                {
                    if (_items[i].Value.Equals(fieldValue))
                    {
                        return _items[i].DisplayString;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Convenience method used to update the parent ViewField full of this
        /// presentation list object
        /// </summary>
        /// <param name="index"></param>
        public void SetFieldValue(int index)
        {
            Object item = PredefinedValue(index);
            _parentViewField.SetValue(item, true);
        }

        private ViewField   _parentViewField = null;
        private Srvr.View.PresentationItem[] _items = null;
    }
}
