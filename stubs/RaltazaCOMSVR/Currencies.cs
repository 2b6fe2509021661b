// Stand-in for the native engine's COM server: currencies, rate tables and rates of
// RaltazaCOMSVR.xml in the byte layouts the engine hands out; and the profile store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace RaltazaCOMSVR
{
    internal static class Currencies
    {
        const uint NOT_FOUND = 0x80004005;

        public static bool RateTypeDescription(string code, out string description)
        {
            XElement t = Engine.Find("RateType", "Code", code);
            description = t == null ? "" : Engine.Attr(t, "Description");
            return t != null;
        }

        public static byte[] Currency(string code)
        {
            XElement c = Engine.Find("Currency", "Code", code);
            if (c == null)
                throw Engine.Fail(NOT_FOUND, "Currency " + code + " not found.");
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            RaltazaSvrSession.Text(writer, Engine.Attr(c, "Code"), 3);
            RaltazaSvrSession.Text(writer, Engine.Attr(c, "Description"), 60);
            RaltazaSvrSession.Text(writer, Engine.Attr(c, "Symbol"), 4);
            writer.Write((byte)0);
            writer.Write(short.Parse(Engine.Attr(c, "Decimals", "2")));
            writer.Write(short.Parse(Engine.Attr(c, "SymbolDisplay", "0")));
            writer.Write((byte)Engine.Attr(c, "ThousandsSeparator", ",")[0]);
            writer.Write((byte)Engine.Attr(c, "DecimalSeparator", ".")[0]);
            writer.Write(short.Parse(Engine.Attr(c, "NegativeDisplay", "0")));
            return stream.ToArray();
        }

        static XElement FindTable(string curCode, string rateType)
        {
            return Engine.All("RateTable").FirstOrDefault(t => Engine.Attr(t, "Currency").Equals(curCode, StringComparison.OrdinalIgnoreCase)
                && Engine.Attr(t, "RateType").Equals(rateType, StringComparison.OrdinalIgnoreCase));
        }

        public static void Table(string curCode, string rateType, out string description, out tagSvrDateMatchEnum dateMatch, out tagSvrRateOperatorEnum rateOperator, out string source)
        {
            XElement t = FindTable(curCode, rateType);
            if (t == null)
                throw Engine.Fail(NOT_FOUND, "Rate table " + curCode + " " + rateType + " not found.");
            description = Engine.Attr(t, "Description");
            dateMatch = (tagSvrDateMatchEnum)int.Parse(Engine.Attr(t, "DateMatch", "3"));
            rateOperator = (tagSvrRateOperatorEnum)int.Parse(Engine.Attr(t, "RateOperator", "1"));
            source = Engine.Attr(t, "Source");
        }

        /// <summary>The latest rate on or before the date.</summary>
        public static byte[] Rate(string home, string rateType, string sourceCurrency, DateTime date, tagSvrRateTypeEnum type)
        {
            if (Engine.Find("Currency", "Code", sourceCurrency) == null)
                throw Engine.Fail(NOT_FOUND, "Currency " + sourceCurrency + " not found.");
            XElement rate = Engine.All("Rate")
                .Where(r => Engine.Attr(r, "Home").Equals(home, StringComparison.OrdinalIgnoreCase)
                    && Engine.Attr(r, "RateType").Equals(rateType, StringComparison.OrdinalIgnoreCase)
                    && Engine.Attr(r, "Source").Equals(sourceCurrency, StringComparison.OrdinalIgnoreCase)
                    && DateTime.Parse(Engine.Attr(r, "Date"), CultureInfo.InvariantCulture) <= date)
                .OrderBy(r => DateTime.Parse(Engine.Attr(r, "Date"), CultureInfo.InvariantCulture))
                .LastOrDefault();
            if (rate == null)
                throw Engine.Fail(NOT_FOUND, "No " + sourceCurrency + " rate on or before " + date.ToShortDateString() + ".");
            XElement table = FindTable(home, rateType);
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            RaltazaSvrSession.Text(writer, home.ToUpperInvariant(), 3);
            RaltazaSvrSession.Text(writer, rateType.ToUpperInvariant(), 2);
            RaltazaSvrSession.Text(writer, sourceCurrency.ToUpperInvariant(), 3);
            writer.Write(DateTime.Parse(Engine.Attr(rate, "Date"), CultureInfo.InvariantCulture).ToOADate());
            WriteDecimal(writer, decimal.Parse(Engine.Attr(rate, "Rate"), CultureInfo.InvariantCulture));
            WriteDecimal(writer, decimal.Parse(Engine.Attr(rate, "Spread", "0"), CultureInfo.InvariantCulture));
            writer.Write(short.Parse(table == null ? "3" : Engine.Attr(table, "DateMatch", "3")));
            writer.Write(short.Parse(table == null ? "1" : Engine.Attr(table, "RateOperator", "1")));
            return stream.ToArray();
        }

        /// <summary>A COM DECIMAL: reserved, scale, sign, hi32, lo32, mid32.</summary>
        static void WriteDecimal(BinaryWriter writer, decimal value)
        {
            int[] bits = decimal.GetBits(value);
            writer.Write((ushort)0);
            writer.Write((byte)((bits[3] >> 16) & 0xFF));
            writer.Write((byte)(bits[3] < 0 ? 0x80 : 0));
            writer.Write(bits[2]);
            writer.Write(bits[0]);
            writer.Write(bits[1]);
        }
    }

    internal static class Profiles
    {
        static readonly Dictionary<string, string> _profiles = new Dictionary<string, string>();
        static readonly Dictionary<string, string[]> _customizations = new Dictionary<string, string[]>();

        public static void Create(string id, string description) { lock (_profiles) _profiles[id] = description; }

        public static void Get(out string[] ids, out string[] descriptions)
        {
            lock (_profiles)
            {
                ids = _profiles.Keys.ToArray();
                descriptions = _profiles.Values.ToArray();
            }
        }

        public static string[] Customizations(string key)
        {
            lock (_customizations)
                return _customizations.TryGetValue(key, out string[] hidden) ? hidden : new string[0];
        }

        public static void Save(string[] ids, string uiKey, string[] hidden)
        {
            lock (_customizations)
                foreach (string id in ids)
                    _customizations[id + "|" + uiKey] = hidden;
        }
    }
}
