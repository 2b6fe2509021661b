// Stand-in for the native engine's COM server: the data file and the state shared by every
// session of the process (records, locks). Plain and in memory; no business rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using RALTAZA.Advantage;

namespace RaltazaCOMSVR
{
    internal class FieldDef
    {
        public string Name;
        public ViewFieldType Type;
        public short Size;
        public short Precision;
        public string[] ListValues = new string[0];
        public string[] ListNames = new string[0];
    }

    internal class KeyDef
    {
        public string Name;
        public int[] FieldIndexes;
    }

    internal class ViewDef
    {
        public string ID;
        public string Description;
        public FieldDef[] Fields;
        public KeyDef[] Keys;
    }

    internal static class Engine
    {
        public static readonly XElement Data = XElement.Load(Path.Combine(
            Path.GetDirectoryName(new Uri(typeof(Engine).Assembly.CodeBase).LocalPath), "RaltazaCOMSVR.xml"));

        /// <summary>Records per company and view ID, shared by every view instance of the process.</summary>
        public static readonly Dictionary<string, List<object[]>> Records = new Dictionary<string, List<object[]>>();

        /// <summary>Lock table of the process: resource name to the holding sessions and mode.</summary>
        public static readonly Dictionary<string, Tuple<HashSet<object>, bool>> Locks = new Dictionary<string, Tuple<HashSet<object>, bool>>();

        public static IEnumerable<XElement> All(string name) { return Data.Elements(name); }

        public static XElement Find(string name, string attribute, string value)
        {
            return Data.Elements(name).FirstOrDefault(e => string.Equals((string)e.Attribute(attribute), value, StringComparison.OrdinalIgnoreCase));
        }

        public static string Attr(XElement e, string name, string fallback = "")
        {
            return (string)e.Attribute(name) ?? fallback;
        }

        public static COMException Fail(uint hresult, string message)
        {
            return new COMException(message, unchecked((int)hresult));
        }

        public static ViewDef GetViewDef(string viewID)
        {
            XElement v = Find("View", "ID", viewID);
            if (v == null)
                return null;
            FieldDef[] fields = v.Elements("Field").Select(f =>
            {
                FieldDef def = new FieldDef
                {
                    Name = Attr(f, "Name"),
                    Type = (ViewFieldType)Enum.Parse(typeof(ViewFieldType), Attr(f, "Type", "Char")),
                    Size = short.Parse(Attr(f, "Size", "0")),
                    Precision = short.Parse(Attr(f, "Precision", "0")),
                };
                string list = Attr(f, "List");
                if (list != "")
                {
                    string[][] items = list.Split(';').Select(i => i.Split('=')).ToArray();
                    def.ListValues = items.Select(i => i[0]).ToArray();
                    def.ListNames = items.Select(i => i[1]).ToArray();
                }
                return def;
            }).ToArray();
            KeyDef[] keys = v.Elements("Key").Select(k => new KeyDef
            {
                Name = Attr(k, "Name"),
                FieldIndexes = Attr(k, "Fields").Split(',').Select(n => Array.FindIndex(fields, f => f.Name == n.Trim())).ToArray(),
            }).ToArray();
            return new ViewDef { ID = Attr(v, "ID"), Description = Attr(v, "Description"), Fields = fields, Keys = keys };
        }

        /// <summary>Converts a value to the field's type; null when it cannot be converted.</summary>
        public static object Convert(FieldDef field, object value)
        {
            var culture = System.Globalization.CultureInfo.InvariantCulture;
            try
            {
                if (value is string s && field.Type != ViewFieldType.Char)
                    value = s.Trim();
                switch (field.Type)
                {
                    case ViewFieldType.Char:
                        string text = System.Convert.ToString(value, culture) ?? "";
                        return field.Size > 0 && text.Length > field.Size ? text.Substring(0, field.Size) : text;
                    case ViewFieldType.Byte: return System.Convert.ToByte(value, culture);
                    case ViewFieldType.Int: return System.Convert.ToInt16(value, culture);
                    case ViewFieldType.Long: return System.Convert.ToInt32(value, culture);
                    case ViewFieldType.Bool:
                        if (value is string b && (b == "0" || b == "1"))
                            return b == "1";
                        return System.Convert.ToBoolean(value, culture);
                    case ViewFieldType.Real: return System.Convert.ToDouble(value, culture);
                    case ViewFieldType.Decimal: return Math.Round(System.Convert.ToDecimal(value, culture), field.Precision);
                    case ViewFieldType.Date:
                    case ViewFieldType.Time:
                        if (value is string d)
                        {
                            DateTime date;
                            if (d == "" || d == "0")
                                return DateTime.MinValue;
                            if (DateTime.TryParseExact(d, "yyyyMMdd", culture, System.Globalization.DateTimeStyles.None, out date)
                                || DateTime.TryParse(d, culture, System.Globalization.DateTimeStyles.None, out date))
                                return date;
                            return null;
                        }
                        return System.Convert.ToDateTime(value, culture);
                }
            }
            catch (FormatException) { }
            catch (InvalidCastException) { }
            catch (OverflowException) { }
            return null;
        }

        public static object Blank(FieldDef field)
        {
            switch (field.Type)
            {
                case ViewFieldType.Char: return "";
                case ViewFieldType.Date:
                case ViewFieldType.Time: return DateTime.MinValue;
                case ViewFieldType.Bool: return false;
                default: return Convert(field, 0);
            }
        }
    }
}
