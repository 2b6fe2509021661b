using System;
using System.Runtime.InteropServices;
using Srvr = RALTAZA.Advantage.Server;

namespace RALTAZA.Advantage
{
    /// <summary>
    /// Collection of a view's keys backed by a KeyInfo array that may be null. A null array is
    /// treated as having no keys.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("DFBC929E-F354-4c85-A011-57CE0AA103C3")]
    public class ViewKeys : IViewKeys, IViewKeysComInterop
    {
        internal ViewKeys(View parent, Srvr.View.KeyInfo[] keysInfo)
        {
            _parentView = parent;
            _keysInfo = keysInfo;
        }

        /// <summary>
        /// This object's parent View of Views
        /// </summary>
        public View Parent
        {
            get { return _parentView; }
        }

        /// <summary>
        /// This object's parent View of Views via IViewKeys
        /// </summary>
        public IView IParent
        {
            get { return Parent; }
        }

        /// <summary>
        /// The number of Keys this collection contains
        /// </summary>
        public int  Count
        {
            get
            {
                // A null array reports 0 instead of throwing. This matches the indexer, which
                // rejects every index in that case.
                if(_keysInfo != null)
                {
                    return _keysInfo.Length;
                }

                return 0;
            }
        }

        /// <summary>
        /// The keys this object contains
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public ViewKey this[int i]
        {
            get
            {
                if (_keysInfo == null || i < 0 || i >= _keysInfo.Length)
                {
                    throw new ArgumentOutOfRangeException();
                }
                
                // Each access wraps the stored KeyInfo in a new ViewKey, so repeated lookups
                // return distinct objects.
                return new ViewKey(this, _keysInfo[i]);
            }
        }

        /// <summary>
        /// The keys this object contains via IViewKeys
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public IViewKey IViewKeyByIndex(int index)
        {
            return this[index];
        }

        private RALTAZA.Advantage.Server.View.KeyInfo[] _keysInfo = null;
        private View _parentView = null;
    }
}
