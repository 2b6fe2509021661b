// Stand-in for the native engine's COM server: views over the records kept in Engine.Records,
// in key order, with filters, keys, composition and the Ex* calls of the XML view. The field
// values are kept as put, converted to the field's type; no business rules run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using RALTAZA.Advantage;

namespace RaltazaCOMSVR
{
    /// <summary>
    /// Views share rows through Engine.Records, one list per org ID and view ID, taken under a
    /// lock. Each view edits a working copy of a row: Put converts a value to the field's type, and
    /// Read, Update and Delete find the stored row by the first key, or by the current row when the
    /// view has no key. Stepping and going to top or bottom rebuild the filtered list, sorted by
    /// the key that Order picks; filters are terms joined by AND. Most Ex calls run the plain call,
    /// some after putting given values, and return the chosen fields as UTF-8 XML.
    /// </summary>
    public class RaltazaSvrView
    {
        static readonly Regex FilterTerm = new Regex(@"\G\s*(\w+)\s*(!=|<=|>=|=|<|>)\s*(?:""([^""]*)""|'([^']*)'|([^\s""']+))\s*(?:\bAND\b\s*|$)", RegexOptions.IgnoreCase);

        readonly RaltazaSvrDBLink _dbLink;
        readonly ViewDef _def;
        readonly int _openModes;
        readonly List<RaltazaSvrView> _composed = new List<RaltazaSvrView>();
        object[] _record;
        object[] _current;
        Func<object[], bool> _filter = r => true;
        bool _ascending = true;

        internal RaltazaSvrView(RaltazaSvrDBLink dbLink, ViewDef def, int openModes)
        {
            _dbLink = dbLink;
            _def = def;
            _openModes = openModes;
            _record = def.Fields.Select(Engine.Blank).ToArray();
            Fields = new RaltazaSvrViewFields(this, def);
            Keys = new RaltazaSvrViewKeys(def);
            UseRecordNumbering = true;
        }

        internal ViewDef Def { get { return _def; } }
        internal object[] Record { get { return _record; } }

        public string ViewID { get { return _def.ID; } }
        public string Description { get { return _def.Description; } }
        public DateTime TemplateDate { get { return new DateTime(2000, 1, 1); } }
        public string TemplateVersion { get { return "1.0"; } }
        public bool InstanceReadonly { get { return (_openModes & (int)ViewOpenModes.Readonly) != 0; } }
        public bool InstanceUnrevisioned { get { return (_openModes & (int)ViewOpenModes.UnRevisioned) != 0; } }
        public bool InstanceUnvalidated { get { return (_openModes & (int)ViewOpenModes.UnValidated) != 0; } }
        public bool InstanceRawPut { get { return (_openModes & (int)ViewOpenModes.Raw) != 0; } }
        public bool InstanceNoncascading { get { return (_openModes & (int)ViewOpenModes.NoCascade) != 0; } }
        public bool InstanceNonheritable { get { return (_openModes & (int)ViewOpenModes.NoInherit) != 0; } }
        public int InstancePrefetch { get { return _openModes & 63; } }
        public int InstanceProtocol { get { return (int)(_def.Keys.Length == 0 ? ViewProtocol.BasicDetail : ViewProtocol.BasicFlat); } }
        public ViewSecurity InstanceSecurity { get { return Security; } }
        public ViewSecurity Security { get { return ViewSecurity.Add | ViewSecurity.Modify | ViewSecurity.Delete | ViewSecurity.Inquire | ViewSecurity.Post; } }
        public ViewRotoType Type { get { return ViewRotoType.View; } }
        public bool UnpostedRevisions { get { return false; } }
        public ViewSystemAccess SystemAccess { get; set; }
        public ViewReferentialIntegrity ReferentialIntegrity { get; set; }
        public int LastReturnCode { get; private set; }
        public bool Dirty { get; private set; }
        public bool UseRecordNumbering { get; set; }
        public bool CheckDuplicateKeys { get; set; }
        public short HeaderLinkedKeyFieldCount { get; set; }
        public RaltazaSvrViewFields Fields { get; private set; }
        public RaltazaSvrViewKeys Keys { get; private set; }

        int _order;
        public int Order
        {
            get { return _order; }
            set
            {
                if (value < 0 || (value > 0 && value >= _def.Keys.Length))
                    throw Fail(ViewReturnCode.KeyNumber, "Key " + value + " does not exist.");
                _order = value;
            }
        }

        internal System.Runtime.InteropServices.COMException Fail(int returnCode, string message)
        {
            LastReturnCode = returnCode;
            return Engine.Fail(0x80004005, ViewID + ": " + message);
        }

        bool Succeed(bool result, int failCode)
        {
            LastReturnCode = result ? ViewReturnCode.Success : failCode;
            return result;
        }

        public void Close() { }

        #region -- Records --

        List<object[]> Table
        {
            get
            {
                string key = _dbLink.OrgID + "|" + _def.ID;
                lock (Engine.Records)
                {
                    List<object[]> table;
                    if (!Engine.Records.TryGetValue(key, out table))
                        Engine.Records[key] = table = new List<object[]>();
                    return table;
                }
            }
        }

        int[] KeyFields { get { return _def.Keys.Length == 0 ? new int[0] : _def.Keys[_order].FieldIndexes; } }

        static int Compare(object a, object b)
        {
            if (a is string sa && b is string sb)
                return string.CompareOrdinal(sa, sb);
            return Comparer.Default.Compare(a, b);
        }

        int CompareKeys(object[] a, object[] b, int[] fields)
        {
            foreach (int f in fields)
            {
                int c = Compare(a[f], b[f]);
                if (c != 0)
                    return c;
            }
            return 0;
        }

        /// <summary>The records within the filter, in key order (insertion order without a key).</summary>
        List<object[]> Ordered(bool filtered = true)
        {
            List<object[]> list = Table.Where(r => !filtered || _filter(r)).ToList();
            int[] keys = KeyFields;
            if (keys.Length > 0)
                list = list.OrderBy(r => r, Comparer<object[]>.Create((a, b) => CompareKeys(a, b, keys))).ToList();
            if (!_ascending)
                list.Reverse();
            return list;
        }

        object[] FindByKey(object[] record)
        {
            int[] primary = _def.Keys.Length == 0 ? null : _def.Keys[0].FieldIndexes;
            if (primary == null)
                return Table.Contains(_current) ? _current : null;
            return Table.FirstOrDefault(r => CompareKeys(r, record, primary) == 0);
        }

        bool MoveTo(object[] stored)
        {
            if (stored == null)
                return Succeed(false, ViewReturnCode.RecordNoMoreData);
            _current = stored;
            _record = (object[])stored.Clone();
            Dirty = false;
            return Succeed(true, 0);
        }

        public int RecordNumber
        {
            get { return _current == null ? 0 : Ordered(false).IndexOf(_current) + 1; }
        }

        public object RecordBookMark { get { return _def.Keys.Length == 0 ? (object)RecordNumber : KeyFields.Select(f => _record[f]).ToArray(); } }

        internal void Put(int index, object value, bool verify)
        {
            FieldDef field = _def.Fields[index];
            object converted = value == null ? Engine.Blank(field) : Engine.Convert(field, value);
            if (converted == null)
                throw Fail(ViewReturnCode.FieldInvalid, "Invalid value for " + field.Name + ".");
            _record[index] = converted;
            Dirty = true;
            LastReturnCode = 0;
        }

        internal int IndexOfID(int fieldID)
        {
            if (fieldID < 1 || fieldID > _def.Fields.Length)
                throw Fail(ViewReturnCode.FieldNumber, "Field " + fieldID + " does not exist.");
            return fieldID - 1;
        }

        public void BlkGet(ref object fieldIDs, out object values)
        {
            values = ((int[])fieldIDs).Select(id => _record[IndexOfID(id)]).ToArray();
        }

        public void BlkPut(ref object fieldIDs, ref object values, bool verify)
        {
            int[] ids = ((IEnumerable)fieldIDs).Cast<object>().Select(Convert.ToInt32).ToArray();
            object[] vals = ((IEnumerable)values).Cast<object>().ToArray();
            for (int i = 0; i < ids.Length; i++)
                Put(IndexOfID(ids[i]), vals[i], verify);
        }

        public void RecordClear()
        {
            _record = _def.Fields.Select(Engine.Blank).ToArray();
            _current = null;
            Dirty = false;
            LastReturnCode = 0;
        }

        public void RecordCreate(tagSvrViewRecordCreateEnum flags)
        {
            RecordClear();
            if ((flags & tagSvrViewRecordCreateEnum.SvrInsert) != 0)
                Insert();
        }

        public void RecordGenerate(bool insert)
        {
            RecordCreate(insert ? tagSvrViewRecordCreateEnum.SvrInsert : tagSvrViewRecordCreateEnum.SvrNoInsert);
        }

        public void Init() { RecordClear(); }
        public void InitPrimaryKeyFields(ref object bookmark) { foreach (int f in KeyFields) _record[f] = Engine.Blank(_def.Fields[f]); }

        public void Insert()
        {
            if (InstanceReadonly)
                throw Fail(ViewReturnCode.PermissionNone, "The view is read-only.");
            lock (Engine.Records)
            {
                if (_def.Keys.Length > 0 && FindByKey(_record) != null)
                    throw Fail(ViewReturnCode.RecordDuplicate, "Record already exists.");
                object[] stored = (object[])_record.Clone();
                Table.Add(stored);
                MoveTo(stored);
            }
        }

        public void Update()
        {
            lock (Engine.Records)
            {
                object[] stored = FindByKey(_record);
                if (stored == null)
                    throw Fail(ViewReturnCode.RecordNotFound, "Record not found.");
                Array.Copy(_record, stored, _record.Length);
                MoveTo(stored);
            }
        }

        public void Delete()
        {
            lock (Engine.Records)
            {
                object[] stored = FindByKey(_record);
                if (stored == null)
                    throw Fail(ViewReturnCode.RecordNotFound, "Record not found.");
                Table.Remove(stored);
                RecordClear();
            }
        }

        public bool Read()
        {
            lock (Engine.Records)
            {
                object[] stored = FindByKey(_record);
                return stored == null ? Succeed(false, ViewReturnCode.RecordNotFound) : MoveTo(stored);
            }
        }

        public bool ReadLock() { return Read(); }
        public void UnLock() { LastReturnCode = 0; }
        public bool Exists { get { return FindByKey(_record) != null; } }
        public void Verify() { LastReturnCode = 0; }
        public void Process() { LastReturnCode = 0; }
        public void Post() { LastReturnCode = 0; }
        public void Cancel() { LastReturnCode = 0; }
        public void TableEmpty() { lock (Engine.Records) Table.Clear(); RecordClear(); }
        public void ResetRecordNumbers() { }
        public void macroAppend(string command) { }
        public void InternalSet(int settings) { }
        public string GetETag() { return _current == null ? "" : string.Join("\t", _current).GetHashCode().ToString("x"); }
        public void RevisionCancel(int level) { LastReturnCode = 0; }
        public void RevisionPost(int level) { LastReturnCode = 0; }
        public bool RevisionExists(int level) { return false; }
        public bool RevisionUnposted(int level) { return false; }

        public RaltazaSvrView Clone()
        {
            RaltazaSvrView clone = new RaltazaSvrView(_dbLink, _def, _openModes);
            clone._record = (object[])_record.Clone();
            clone._current = _current;
            clone._order = _order;
            return clone;
        }

        #endregion

        #region -- Navigation and filters --

        Func<object[], bool> ParseFilter(string filter)
        {
            var terms = new List<Func<object[], bool>>();
            int at = 0;
            filter = filter ?? "";
            while (at < filter.Length && filter.Substring(at).Trim() != "")
            {
                Match m = FilterTerm.Match(filter, at);
                int index = m.Success ? Array.FindIndex(_def.Fields, f => f.Name.Equals(m.Groups[1].Value, StringComparison.OrdinalIgnoreCase)) : -1;
                if (index < 0)
                    throw Fail(ViewReturnCode.FilterSyntax, "Invalid filter: " + filter);
                string text = m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Success ? m.Groups[4].Value : m.Groups[5].Value;
                object value = Engine.Convert(_def.Fields[index], text);
                if (value == null)
                    throw Fail(ViewReturnCode.FilterSyntax, "Invalid filter value: " + text);
                string op = m.Groups[2].Value;
                terms.Add(r =>
                {
                    int c = Compare(r[index], value);
                    return op == "=" ? c == 0 : op == "!=" ? c != 0 : op == "<" ? c < 0 : op == "<=" ? c <= 0 : op == ">" ? c > 0 : c >= 0;
                });
                at = m.Index + m.Length;
            }
            return r => terms.All(t => t(r));
        }

        public void Browse(string filter, bool ascending)
        {
            _filter = ParseFilter(filter);
            _ascending = ascending;
            _current = null;
            LastReturnCode = 0;
        }

        public void BrowseWithOffset(string filter, int offset, bool ascending)
        {
            Browse(filter, ascending);
            List<object[]> list = Ordered();
            if (offset > 0 && offset <= list.Count)
                _current = list[offset - 1];
        }

        bool Step(int direction)
        {
            List<object[]> list = Ordered();
            int index = _current == null ? (direction > 0 ? -1 : list.Count) : list.IndexOf(_current);
            if (index < 0 && _current != null)
                index = list.FindIndex(r => CompareKeys(r, _current, KeyFields) * (_ascending ? 1 : -1) > 0) - 1;
            int next = index + direction;
            return MoveTo(next >= 0 && next < list.Count ? list[next] : null);
        }

        public bool GoTop() { return MoveTo(Ordered().FirstOrDefault()); }
        public bool GoBottom() { return MoveTo(Ordered().LastOrDefault()); }
        public bool GoNext() { return Step(1); }
        public bool GoPrev() { return Step(-1); }
        public bool Fetch() { return Step(1); }
        public bool FetchLock() { return Step(1); }

        public bool GoToRecordNumber(int number)
        {
            List<object[]> list = Ordered(false);
            return MoveTo(number >= 1 && number <= list.Count ? list[number - 1] : null);
        }

        public bool GoToBookMark(ref object bookmark)
        {
            if (_def.Keys.Length == 0)
                return GoToRecordNumber(Convert.ToInt32(bookmark));
            object[] values = (object[])bookmark;
            int[] keys = KeyFields;
            return MoveTo(Table.FirstOrDefault(r => keys.Select((f, i) => Compare(r[f], values[i]) == 0).All(b => b)));
        }

        public int FilterCount(string filter, int flags)
        {
            Func<object[], bool> match = ParseFilter(filter);
            LastReturnCode = 0;
            return Table.Count(match);
        }

        public void FilterDelete(string filter, ViewFilterStrictness strictness)
        {
            Func<object[], bool> match = ParseFilter(filter);
            if (strictness != ViewFilterStrictness.Simulate)
                lock (Engine.Records)
                    Table.RemoveAll(r => match(r));
            LastReturnCode = 0;
        }

        public void FilterSelect(string filter, bool ascending, int order, ViewFilterOrigin origin)
        {
            Order = order;
            object[] from = _current;
            Browse(filter, ascending);
            if (origin == ViewFilterOrigin.FromCurrent)
                _current = from;
        }

        public bool FilterFetch(bool lockRecord) { return Step(1); }

        public object ExLookupValue(ref object fieldIDs, ref object fieldValues, int order, int targetFieldID)
        {
            int[] ids = (int[])fieldIDs;
            object[] values = (object[])fieldValues;
            object[] found = Table.FirstOrDefault(r => ids.Select((id, i) => Compare(r[IndexOfID(id)], Engine.Convert(_def.Fields[IndexOfID(id)], values[i])) == 0).All(b => b));
            LastReturnCode = found == null ? ViewReturnCode.RecordNotFound : 0;
            return found == null ? null : found[IndexOfID(targetFieldID)];
        }

        #endregion

        #region -- Composition --

        public void Compose(ref object views)
        {
            _composed.Clear();
            _composed.AddRange(((object[])views).OfType<RaltazaSvrView>());
            LastReturnCode = 0;
        }

        public void ExCompose(ref string[] viewIDs, RaltazaSvrView parent)
        {
            _composed.Clear();
            foreach (string id in viewIDs)
            {
                RaltazaSvrView view;
                if (parent != null && parent.ViewID.Equals(id, StringComparison.OrdinalIgnoreCase))
                    view = parent;
                else
                    _dbLink.ExOpenViewInstance(id, out view, 0, 0, null, null);
                _composed.Add(view);
            }
        }

        public void ExGetComposedView(string viewID, out RaltazaSvrView view)
        {
            view = _composed.FirstOrDefault(v => v.ViewID.Equals(viewID, StringComparison.OrdinalIgnoreCase));
            if (view == null)
                throw Fail(ViewReturnCode.ComposeFailed, viewID + " is not composed with this view.");
        }

        public string[] get_CompositeNames(out int count)
        {
            count = _composed.Count;
            return _composed.Select(v => v.ViewID).ToArray();
        }

        #endregion

        #region -- XML view --

        IEnumerable<int> Indexes(object ids)
        {
            IEnumerable list = ids as IEnumerable;
            if (list == null || ids is string)
                return ids == null ? Enumerable.Range(0, _def.Fields.Length) : new[] { IndexOf(ids) };
            var indexes = list.Cast<object>().Select(IndexOf).ToList();
            return indexes.Count == 0 ? Enumerable.Range(0, _def.Fields.Length) : indexes;
        }

        int IndexOf(object id)
        {
            if (id is string name && !int.TryParse(name, out _))
            {
                int index = Array.FindIndex(_def.Fields, f => f.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                if (index < 0)
                    throw Fail(ViewReturnCode.FieldNumber, "Field " + name + " does not exist.");
                return index;
            }
            return IndexOfID(Convert.ToInt32(id));
        }

        static string Text(object value)
        {
            return value is DateTime d ? d.ToString("yyyy-MM-dd") : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        byte[] Xml(object fieldIDs)
        {
            XElement view = new XElement("View", new XAttribute("ID", ViewID), new XAttribute("RecordNumber", RecordNumber), new XAttribute("ReturnCode", LastReturnCode),
                Indexes(fieldIDs).Select(i => new XElement("Field", new XAttribute("ID", i + 1), new XAttribute("Name", _def.Fields[i].Name), Text(_record[i]))));
            return Encoding.UTF8.GetBytes(view.ToString(SaveOptions.DisableFormatting));
        }

        XElement FieldInfo(int i)
        {
            FieldDef f = _def.Fields[i];
            return new XElement("Field", new XAttribute("ID", i + 1), new XAttribute("Name", f.Name), new XAttribute("Type", f.Type),
                new XAttribute("Size", f.Size), new XAttribute("Precision", f.Precision));
        }

        public byte[] ExGetViewInfo(ref object[] fieldIdentifiers)
        {
            XElement view = new XElement("View", new XAttribute("ID", ViewID), new XAttribute("Description", Description),
                _def.Keys.Select(k => new XElement("Key", new XAttribute("Name", k.Name), new XAttribute("Fields", string.Join(",", k.FieldIndexes.Select(f => f + 1))))),
                Indexes(fieldIdentifiers).Select(FieldInfo));
            return Encoding.UTF8.GetBytes(view.ToString(SaveOptions.DisableFormatting));
        }

        public byte[] ExGetFieldInfo(ref object fieldID, tagSvrFieldIDType type)
        {
            int index = type == tagSvrFieldIDType.SvrFieldName ? IndexOf(Convert.ToString(fieldID))
                : type == tagSvrFieldIDType.SvrFieldIndex ? Convert.ToInt32(fieldID) : IndexOfID(Convert.ToInt32(fieldID));
            return Encoding.UTF8.GetBytes(FieldInfo(index).ToString(SaveOptions.DisableFormatting));
        }

        void PutAll(object ids, object values)
        {
            if (ids == null)
                return;
            int[] indexes = Indexes(ids).ToArray();
            object[] vals = ((IEnumerable)values).Cast<object>().ToArray();
            for (int i = 0; i < indexes.Length; i++)
                Put(indexes[i], vals[i], false);
        }

        public byte[] ExPut(int fieldID, ref object value, bool verify) { Put(IndexOfID(fieldID), value, verify); return Xml(new[] { fieldID }); }
        public bool ExGoTop(ref object getIDs, out byte[] info) { bool r = GoTop(); info = Xml(getIDs); return r; }
        public bool ExGoBottom(ref object getIDs, out byte[] info) { bool r = GoBottom(); info = Xml(getIDs); return r; }
        public bool ExGoNext(ref object putIDs, ref object putValues, ref object getIDs, out byte[] info) { PutAll(putIDs, putValues); bool r = GoNext(); info = Xml(getIDs); return r; }
        public bool ExGoPrev(ref object putIDs, ref object putValues, ref object getIDs, out byte[] info) { PutAll(putIDs, putValues); bool r = GoPrev(); info = Xml(getIDs); return r; }
        public bool ExGoToBookMark(ref object bookmark, ref object getIDs, out byte[] info) { bool r = GoToBookMark(ref bookmark); info = Xml(getIDs); return r; }
        public bool ExGoToRecordNumber(int number, ref object getIDs, out byte[] info) { bool r = GoToRecordNumber(number); info = Xml(getIDs); return r; }
        public bool ExRead(ref object putIDs, ref object putValues, ref object getIDs, out byte[] info) { PutAll(putIDs, putValues); bool r = Read(); info = Xml(getIDs); return r; }
        public bool ExReadLock(ref object putIDs, ref object putValues, ref object getIDs, out byte[] info) { return ExRead(ref putIDs, ref putValues, ref getIDs, out info); }
        public bool ExFetch(ref object putIDs, ref object putValues, ref object getIDs, out byte[] info) { PutAll(putIDs, putValues); bool r = Fetch(); info = Xml(getIDs); return r; }
        public bool ExFetchLock(ref object putIDs, ref object putValues, ref object getIDs, out byte[] info) { return ExFetch(ref putIDs, ref putValues, ref getIDs, out info); }
        public bool ExFilterFetch(bool lockRecord, ref object putIDs, ref object putValues, ref object getIDs, out byte[] info) { return ExFetch(ref putIDs, ref putValues, ref getIDs, out info); }
        public void ExInit(ref object getIDs, out byte[] info) { Init(); info = Xml(getIDs); }
        public void ExCancel(ref object getIDs, out byte[] info) { Cancel(); info = Xml(getIDs); }
        public void ExInsert(ref object putIDs, ref object putValues, ref object getIDs, out byte[] info) { PutAll(putIDs, putValues); Insert(); info = Xml(getIDs); }
        public void ExUpdate(ref object putIDs, ref object putValues, ref object getIDs, out byte[] info) { PutAll(putIDs, putValues); Update(); info = Xml(getIDs); }
        public void ExPost(ref object putIDs, ref object putValues, ref object getIDs, out byte[] info) { PutAll(putIDs, putValues); Post(); info = Xml(getIDs); }
        public void ExProcess(ref object putIDs, ref object putValues, ref object getIDs, out byte[] info) { PutAll(putIDs, putValues); Process(); info = Xml(getIDs); }
        public void ExVerify(ref object putIDs, ref object putValues, ref object getIDs, out byte[] info) { PutAll(putIDs, putValues); Verify(); info = Xml(getIDs); }
        public void ExSetOrder(int order, bool unique, ref object getIDs, out byte[] info) { Order = order; info = Xml(getIDs); }
        public void ExBlkGet(ref object fieldIDs, out byte[] info) { info = Xml(fieldIDs); }
        public void ExBlkPut(ref object fieldIDs, ref object values, bool verify, out byte[] info) { PutAll(fieldIDs, values); info = Xml(fieldIDs); }
        public void ExRefreshPresentation(ref object fieldIDs, out byte[] info) { info = Xml(fieldIDs); }
        public void ExSetSystemAccess(tagSvrSystemAccessEnum access, ref object getIDs, out byte[] info) { SystemAccess = (ViewSystemAccess)access; info = Xml(getIDs); }
        public void ExRecordClear(ref object fieldIDs, out byte[] info) { RecordClear(); info = Xml(fieldIDs); }
        public void ExRecordGenerate(bool insert, ref object fieldIDs, out byte[] info) { RecordGenerate(insert); info = Xml(fieldIDs); }
        public void ExRecordCreate(tagSvrViewRecordCreateEnum flags, ref object fieldIDs, out byte[] info) { RecordCreate(flags); info = Xml(fieldIDs); }
        public int ExFilterCount(string filter, int flags, ref object fieldIDs, out byte[] info) { int n = FilterCount(filter, flags); info = Xml(fieldIDs); return n; }
        public int ExInstanceProtocol(ref object fieldIDs, out byte[] info) { info = Xml(fieldIDs); return InstanceProtocol; }
        public void ExRevisionCancel(int level, ref object fieldIDs, out byte[] info) { RevisionCancel(level); info = Xml(fieldIDs); }
        public void ExRevisionPost(int level, ref object putIDs, ref object putValues, ref object fieldIDs, out byte[] info) { PutAll(putIDs, putValues); RevisionPost(level); info = Xml(fieldIDs); }
        public void ExFilterSelect(string filter, bool ascending, int order, ViewFilterOrigin origin, ref object fieldIDs, out byte[] info) { FilterSelect(filter, ascending, order, origin); info = Xml(fieldIDs); }

        #endregion
    }

    public class RaltazaSvrViewFields
    {
        readonly RaltazaSvrViewField[] _fields;

        internal RaltazaSvrViewFields(RaltazaSvrView view, ViewDef def)
        {
            _fields = def.Fields.Select((f, i) => new RaltazaSvrViewField(view, f, i)).ToArray();
        }

        public int Count { get { return _fields.Length; } }

        public RaltazaSvrViewField get_FieldByIndex(int index)
        {
            if (index < 0 || index >= _fields.Length)
                throw _fields[0].View.Fail(ViewReturnCode.FieldIndex, "Field index " + index + " does not exist.");
            return _fields[index];
        }

        public void get_FieldByIndexEx(int index, out RaltazaSvrViewField field, out int fieldID)
        {
            field = get_FieldByIndex(index);
            fieldID = field.ID;
        }

        public RaltazaSvrViewField get_FieldByID(int fieldID) { return get_FieldByIndex(fieldID - 1); }

        public RaltazaSvrViewField get_FieldByName(string name)
        {
            RaltazaSvrViewField field = _fields.FirstOrDefault(f => f.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (field == null)
                throw _fields[0].View.Fail(ViewReturnCode.FieldNumber, "Field " + name + " does not exist.");
            return field;
        }
    }

    public class RaltazaSvrViewField
    {
        readonly FieldDef _def;

        internal RaltazaSvrViewField(RaltazaSvrView view, FieldDef def, int index)
        {
            View = view;
            _def = def;
            Index = index;
            PresentationStrings = new RaltazaSvrPresentationStrings(def);
        }

        internal RaltazaSvrView View { get; private set; }
        public int Index { get; private set; }
        public int ID { get { return Index + 1; } }
        public string Name { get { return _def.Name; } }
        public string Description { get { return _def.Name; } }
        public ViewFieldType Type { get { return _def.Type; } }
        public short Size { get { return _def.Size; } }
        public short Precision { get { return _def.Precision; } }
        public bool IsVirtual { get { return false; } }
        public object Value { get { return View.Record[Index]; } }
        public ViewFieldPresentationType PresentationType { get { return _def.ListValues.Length > 0 ? ViewFieldPresentationType.List : ViewFieldPresentationType.None; } }
        public string PresentationMask { get { return ""; } }
        public RaltazaSvrPresentationStrings PresentationStrings { get; private set; }

        public ViewFieldAttributes Attributes
        {
            get
            {
                bool key = View.Def.Keys.Any(k => k.FieldIndexes.Contains(Index));
                return ViewFieldAttributes.Editable | (key ? ViewFieldAttributes.Key | ViewFieldAttributes.Required : ViewFieldAttributes.None);
            }
        }

        public object MinValue
        {
            get
            {
                switch (_def.Type)
                {
                    case ViewFieldType.Char: return "";
                    case ViewFieldType.Int: return short.MinValue;
                    case ViewFieldType.Long: return int.MinValue;
                    case ViewFieldType.Decimal: return -MaxDecimal;
                    case ViewFieldType.Bool: return false;
                    default: return Engine.Blank(_def);
                }
            }
        }

        public object MaxValue
        {
            get
            {
                switch (_def.Type)
                {
                    case ViewFieldType.Char: return new string('~', _def.Size);
                    case ViewFieldType.Int: return short.MaxValue;
                    case ViewFieldType.Long: return int.MaxValue;
                    case ViewFieldType.Decimal: return MaxDecimal;
                    case ViewFieldType.Bool: return true;
                    case ViewFieldType.Date: return new DateTime(9999, 12, 31);
                    default: return Engine.Blank(_def);
                }
            }
        }

        /// <summary>The largest value of Size digits with Precision decimals.</summary>
        decimal MaxDecimal { get { return (decimal)Math.Pow(10, Math.Min((int)_def.Size, 28) - _def.Precision) - (decimal)Math.Pow(10, -_def.Precision); } }

        public void SetToMin() { View.Put(Index, MinValue, false); }
        public void SetToMax() { View.Put(Index, MaxValue, false); }
    }

    public class RaltazaSvrPresentationStrings
    {
        readonly FieldDef _def;

        internal RaltazaSvrPresentationStrings(FieldDef def) { _def = def; }

        public void Refresh() { }

        public void GetAll(out int count, out object displayEntries, out object displayArray, out object valueArray)
        {
            count = _def.ListValues.Length;
            displayEntries = count;
            displayArray = _def.ListNames;
            valueArray = _def.ListValues.Select(v => Engine.Convert(_def, v)).ToArray();
        }
    }

    public class RaltazaSvrViewKeys
    {
        readonly ViewDef _def;

        internal RaltazaSvrViewKeys(ViewDef def) { _def = def; }

        public int Count { get { return _def.Keys.Length; } }
        public RaltazaSvrViewKey Item(int index) { return new RaltazaSvrViewKey(_def.Keys[index]); }
    }

    public class RaltazaSvrViewKey
    {
        readonly KeyDef _key;

        internal RaltazaSvrViewKey(KeyDef key) { _key = key; }

        public string Name { get { return _key.Name; } }

        public void GetFieldsInfo(out int count, out object fieldIDs)
        {
            count = _key.FieldIndexes.Length;
            fieldIDs = _key.FieldIndexes.Select(i => i + 1).ToArray();
        }
    }
}
