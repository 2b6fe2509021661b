using System;
using System.Runtime.InteropServices;

namespace RALTAZA.Advantage
{
    /// <summary>
    /// One key of a view. It pairs a KeyInfo with its owning ViewKeys so key positions can be
    /// mapped to view fields.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("A644F501-F6B6-4df0-AB77-CD8BDCE3AD9B")]
    public class ViewKey : IViewKey, IViewKeyComInterop
    {
        internal ViewKey(ViewKeys parent, Server.View.KeyInfo keyInfo)
        {
            _parentViewKeys = parent;
            _keyInfo = keyInfo;
        }

        /// <summary>
        /// This object's parent ViewKeys object
        /// </summary>
        public ViewKeys Parent
        {
            get { return _parentViewKeys; }
        }

        /// <summary>
        /// This object's parent ViewKeys object via IViewKey
        /// </summary>
        public IViewKeys IParent
        {
            get { return Parent; }
        }

        /// <summary>
        /// The id of this key
        /// </summary>
        public int ID
        {
            get { return _keyInfo.ID; }
        }

        /// <summary>
        /// The name of this key
        /// </summary>
        public string Name
        {
            get { return _keyInfo.Name; }
        }

        /// <summary>
        /// The number of fields that identifies this key
        /// </summary>
        public int FieldCount
        {
            // Read from the field ID array on every call. A key over field IDs 3 and 7 reports 2.
            get { return _keyInfo.FieldIDs.Length; }
        }

        /// <summary>
        /// Returns the view's field that exists at the given index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ViewField Field(int index)
        {
            // index is a position within this key, not an index into the view's fields.
            if (index < 0 || index >= _keyInfo.FieldIDs.Length)
            {
                throw new ArgumentOutOfRangeException();
            }

            // Resolved by ID through the owning view's Fields. For a key with field IDs {3, 7},
            // Field(1) returns the field whose ID is 7, as a new ViewField each time.
            return _parentViewKeys.Parent.Fields.FieldByID(_keyInfo.FieldIDs[index]);

        }

        /// <summary>
        /// Return the view's fields that exists at the given index via
        /// IViewKey
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public IViewField IField(int index)
        {
            return Field(index);
        }

        private ViewKeys _parentViewKeys = null;
        private Server.View.KeyInfo _keyInfo;
    }
}
