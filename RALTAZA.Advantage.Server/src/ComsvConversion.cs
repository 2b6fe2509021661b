using System;
using System.IO; // BinaryReader
using System.Text;
using System.Runtime.InteropServices; // StructLayout
using System.Linq;

// Advantage namespaces.
using RALTAZA.Advantage;

namespace RALTAZA.Advantage.Server
{
	/// <summary>
	/// Class that converts an incoming COM type to its .NET equivalent.
	/// </summary>
	internal class ComsvConversion
	{
		// COMSVR structure sizes.
		static int SIZEOF_ORGID = 6;
		/// <summary>
		/// All sizes are byte counts, with one byte per character, and BinaryReader reads numbers
		/// in little-endian order.
		/// </summary>
		static int SIZEOF_ORGDESC = 60;
		static int SIZEOF_CURRENCY_CODE = 3;
		static int SIZEOF_CURRENCY_DESC = 60;
		static int SIZEOF_CURRENCY_SYMBOL = 4;
		static int SIZEOF_RATE_TYPE_CODE = 2;
		static int SIZEOF_PGMID = 2;
		static int SIZEOF_APPL_SEQUENCE = 2;
		static int SIZEOF_VERSION = 3;
		static int SIZEOF_COMP_NAME = 60;
		static int SIZEOF_COMP_ADDRESS = 60;
		static int SIZEOF_COMP_CITY = 30;
		static int SIZEOF_COMP_STATE = 30;
		static int SIZEOF_COMP_POSTCODE = 20;
		static int SIZEOF_COMP_COUNTRY = 30;
		static int SIZEOF_COMP_LOCATION_TYPE = 6;
		static int SIZEOF_COMP_LOCATION_CODE = 30;
		static int SIZEOF_COMP_PHONE = 30;
		static int SIZEOF_COMP_FAX = 30;
		static int SIZEOF_COMP_CONTACT = 60;
		static int SIZEOF_COMP_COUNTRY_CODE = 6;
		static int SIZEOF_COMP_BRANCH_CODE = 6;
		static int SIZEOF_COMP_TAXNBR = 20;
		static int SIZEOF_COMP_LEGALNAME = 60;
		static int SIZEOF_PHONE_MASK = 50;

		/// <summary>
		/// Layout of a COM decimal value.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		class COMDecimal
		{
			public UInt16 Reserved;
			public Byte Scale;
			public Byte Sign;
			public UInt32 Hi32;
			public UInt32 Lo32;
			public UInt32 Mid32;
		}

		public ComsvConversion()
		{}

		/// <summary>
		/// Convert the incoming COM data type to all supported organizations.
		/// </summary>
		public static RALTAZA.Advantage.Server.Session.Organization[] ConvertOrganizations(
			int count,
			Byte[] comOrgs)
		{
			BinaryReader reader = new BinaryReader(new MemoryStream(comOrgs));
			RALTAZA.Advantage.Server.Session.Organization[] orgs =
				new RALTAZA.Advantage.Server.Session.Organization[count];

			// The buffer must hold at least count records. A count of 0 returns an empty array,
			// and a negative count throws when the array is allocated.
			for (int iIndex = 0; iIndex < count; iIndex++)
			{
				RALTAZA.Advantage.Server.Session.Organization org =
					new RALTAZA.Advantage.Server.Session.Organization();
				// ID and SystemID keep their trailing padding, so they are always exactly 6
				// characters long.
				org.ID = ReadCharDirectNoTrim(ref reader, SIZEOF_ORGID);
				// Name is decoded with the system ANSI code page, while the other text fields map
				// each byte straight to the char with the same code. Bytes above 0x7F can
				// therefore decode differently here. Name is also not trimmed, so padding stays in
				// the string.
				org.Name = System.Text.Encoding.Default.GetString(
					reader.ReadBytes(SIZEOF_ORGDESC));
				org.SystemID = ReadCharDirectNoTrim(ref reader, SIZEOF_ORGID);

				// .NET enum use is byte, but COM uses int. Hence, it requires
				// a few steps to get it right.
				Int16 value = reader.ReadInt16();
				// Every value other than 0 and 1, including 2, maps to Combined.
				switch (value)
				{
					case 0:
						org.Type = OrganizationType.System;
						break;

					case 1:
						org.Type = OrganizationType.Company;
						break;

					case 2:
					default:
						org.Type = OrganizationType.Combined;
						break;
				}

				// These 2 padding bytes put the 32-bit flag on a 4-byte boundary. Each record is
				// 6+60+6+2+2+4 = 80 bytes, so record i starts at byte i*80.
				reader.ReadInt16(); // so next is aligned

				org.SecurityEnabled = reader.ReadInt32() != 0;

				orgs[iIndex] = org;
			}

			return orgs;
		}

		static private string ReadCharDirectNoTrim(
			ref BinaryReader reader,
			int iSize)
		{
			string strChar = "";
			// This reads exactly iSize bytes and throws EndOfStreamException if the buffer ends
			// early. Each byte becomes the char with the same numeric code.
			for (int iIndex = 0; iIndex < iSize; iIndex++)
				strChar = strChar + ((char)(reader.ReadByte())).ToString();

			return strChar;
		}

		static private string ReadCharDirect(
			ref BinaryReader reader,
			int iSize)
		{
			string strChar = "";
			for (int iIndex = 0; iIndex < iSize; iIndex++)
				strChar = strChar + ((char)(reader.ReadByte())).ToString();

			// TrimEnd(null) removes trailing white space only, so NUL padding bytes stay in the
			// result.
			return strChar.TrimEnd(null);
		}

		/// <summary>
		/// Convert the incoming COM data type to the type data required by
		/// Advantage Session.
		/// </summary>
		public static RALTAZA.Advantage.Server.Session.Currency ConvertCurrency(
			Byte[] comCur)
		{
			BinaryReader reader = new BinaryReader(new MemoryStream(comCur));
			RALTAZA.Advantage.Server.Session.Currency cur =
				new RALTAZA.Advantage.Server.Session.Currency();
			cur.Code = ReadCharDirect(
				ref reader, SIZEOF_CURRENCY_CODE);
			cur.Description = ReadCharDirect(
				ref reader, SIZEOF_CURRENCY_DESC);

			// Instantiate a character array, where each element is a single character.
			// Convert each COM character value (a byte value) to characters
			// and store the result in the array.
			Byte[] byteText = reader.ReadBytes(SIZEOF_CURRENCY_SYMBOL);
			Char[] charText = new Char[byteText.Length];
			for (int iIndex = 0; iIndex < byteText.Length; iIndex++)
				charText[iIndex] = Convert.ToChar(byteText[iIndex]);

			// Set the symbol from the COM-version character array.
			cur.Symbol = new String(charText);

			// Code, description and symbol take 3+60+4 = 67 bytes. This pad byte brings the offset
			// to 68, so the Int16 fields that follow are read at an even offset.
			reader.ReadByte(); // align integer

			cur.Decimals = (UInt16)reader.ReadInt16();
			// Casting to an enum does not check the value, so numbers with no defined member pass
			// through unchanged.
			cur.SymbolDisplay = (CurrencySymbolDisplay)reader.ReadInt16();

			cur.ThousandsSeparator = Convert.ToChar(reader.ReadByte());
			cur.DecimalSeparator = Convert.ToChar(reader.ReadByte());

			cur.NegativeDisplay = (CurrencyNegativeDisplay)reader.ReadInt16();

			return cur;
		}

		/// <summary>
		/// Convert the incoming COM data type to the type required to
		/// access Advantage Session.
		/// </summary>
		public static RALTAZA.Advantage.Server.Session.CurrencyRate ConvertRate(
			Byte[] comRate)
		{
			BinaryReader reader = new BinaryReader(new MemoryStream(comRate));
			RALTAZA.Advantage.Server.Session.CurrencyRate rate =
				new RALTAZA.Advantage.Server.Session.CurrencyRate();
			rate.HomeCurrency = ReadCharDirect(ref reader, SIZEOF_CURRENCY_CODE);
			rate.RateType = ReadCharDirect(ref reader, SIZEOF_RATE_TYPE_CODE);
			rate.SourceCurrency = ReadCharDirect(ref reader, SIZEOF_CURRENCY_CODE);
			// An OLE Automation date is a double counting days from 30 Dec 1899, so 2.0 gives 1
			// Jan 1900. Values outside the supported range make FromOADate throw.
			rate.RateDate = DateTime.FromOADate(reader.ReadDouble());

			COMDecimal decimalValue = new COMDecimal();
			decimalValue.Reserved = reader.ReadUInt16();
			decimalValue.Scale = reader.ReadByte();
			decimalValue.Sign = reader.ReadByte();
			decimalValue.Hi32 = reader.ReadUInt32();
			decimalValue.Lo32 = reader.ReadUInt32();
			decimalValue.Mid32 = reader.ReadUInt32();
			// The 16-byte COM DECIMAL layout is a 2-byte reserved field, a scale byte, a sign
			// byte, then Hi32, Lo32 and Mid32 in that order, so the fields are read in stored
			// order and then reordered for the decimal constructor (lo, mid, hi). A Scale above 28
			// makes the constructor throw. For example, 1.25 arrives as Lo32=125, Mid32=0, Hi32=0,
			// Scale=2, Sign=0.
			rate.Rate = new decimal(
					unchecked((int)decimalValue.Lo32),
					unchecked((int)decimalValue.Mid32),
					unchecked((int)decimalValue.Hi32),
					decimalValue.Sign != 0, decimalValue.Scale);

			// The spread follows the rate directly with the same 16-byte layout. Every field is
			// overwritten, so nothing carries over from the rate.
			decimalValue.Reserved = reader.ReadUInt16();
			decimalValue.Scale = reader.ReadByte();
			decimalValue.Sign = reader.ReadByte();
			decimalValue.Hi32 = reader.ReadUInt32();
			decimalValue.Lo32 = reader.ReadUInt32();
			decimalValue.Mid32 = reader.ReadUInt32();
			rate.Spread = new decimal(
					unchecked((int)decimalValue.Lo32),
					unchecked((int)decimalValue.Mid32),
					unchecked((int)decimalValue.Hi32),
					decimalValue.Sign != 0, decimalValue.Scale);

			rate.DateMatch = (CurrencyDateMatch)reader.ReadInt16();

			rate.RateOperator = (CurrencyRateOperator)reader.ReadInt16();

			return rate;
		}

		/// <summary>
		/// Convert the incoming COM data type to all supported applications
		/// of which the calling user is authorized to receive.
		/// </summary>
		public static RALTAZA.Advantage.Server.DBLink.AppInfo[] ConvertApplication(
			int count,
			Byte[] comApps)
		{
			BinaryReader reader = new BinaryReader(new MemoryStream(comApps));
			RALTAZA.Advantage.Server.DBLink.AppInfo[] apps =
				new RALTAZA.Advantage.Server.DBLink.AppInfo[count];

			for (int iIndex = 0; iIndex < count; iIndex++)
			{
				RALTAZA.Advantage.Server.DBLink.AppInfo app =
					new RALTAZA.Advantage.Server.DBLink.AppInfo();
				app.Selector = ReadCharDirect(
					ref reader, SIZEOF_PGMID);
				app.Sequence = ReadCharDirect(
					ref reader, SIZEOF_APPL_SEQUENCE);
				app.AppID = ReadCharDirect(
					ref reader, SIZEOF_PGMID);

				// Instantiate a character array, where each element is a single character.
				// Convert each COM character value (a byte value) to characters
				// and store the result in the array.
				Byte[] byteText = reader.ReadBytes(SIZEOF_VERSION);
				Char[] charText = new Char[byteText.Length];
				for (int iIdx = 0; iIdx < byteText.Length; iIdx++)
					charText[iIdx] = Convert.ToChar(byteText[iIdx]);

				// Set the version from the COM version character array.
				app.AppVersion = new String(charText);

				// The four text fields take 2+2+2+3 = 9 bytes. One pad byte aligns DataLevel at
				// offset 10, IsInstalled sits at 12, and each record is 16 bytes.
				reader.ReadByte(); // align integer value
				app.DataLevel = reader.ReadInt16();
				app.IsInstalled = reader.ReadInt32() != 0;

				apps[iIndex] = app;
			}

			return apps;
		}

		/// <summary>
		/// Convert the incoming COM data type to a .NET type that describes
		/// a Company.
		/// </summary>
		public static RALTAZA.Advantage.Server.DBLink.CompanyInfo
			ConvertCompany(
				Byte[] comCompany)
		{
			BinaryReader reader = new BinaryReader(new MemoryStream(comCompany));
			RALTAZA.Advantage.Server.DBLink.CompanyInfo company =
				new RALTAZA.Advantage.Server.DBLink.CompanyInfo();

			// This layout is read with no padding skips, so every field must stay in exactly this
			// order and size. Inserting, removing or resizing one shifts every later field.
			company.OrgID = ReadCharDirect(ref reader, SIZEOF_ORGID);
			company.Name = ReadCharDirect(ref reader, SIZEOF_COMP_NAME);
			company.Address1 = ReadCharDirect(ref reader, SIZEOF_COMP_ADDRESS);
			company.Address2 = ReadCharDirect(ref reader, SIZEOF_COMP_ADDRESS);
			company.Address3 = ReadCharDirect(ref reader, SIZEOF_COMP_ADDRESS);
			company.Address4 = ReadCharDirect(ref reader, SIZEOF_COMP_ADDRESS);
			company.City = ReadCharDirect(ref reader, SIZEOF_COMP_CITY);
			company.State = ReadCharDirect(ref reader, SIZEOF_COMP_STATE);
			company.PostCode = ReadCharDirect(ref reader, SIZEOF_COMP_POSTCODE);
			company.Country = ReadCharDirect(ref reader, SIZEOF_COMP_COUNTRY);
			company.LocationType = ReadCharDirect(ref reader, SIZEOF_COMP_LOCATION_TYPE);
			company.LocationCode = ReadCharDirect(ref reader, SIZEOF_COMP_LOCATION_CODE);
			company.PhoneFormat = reader.ReadInt16() != 0;
			company.Phone = ReadCharDirect(ref reader, SIZEOF_COMP_PHONE);
			company.Fax = ReadCharDirect(ref reader, SIZEOF_COMP_FAX);
			company.Contact = ReadCharDirect(ref reader, SIZEOF_COMP_CONTACT);
			company.CountryCode = ReadCharDirect(ref reader, SIZEOF_COMP_COUNTRY_CODE);
			company.BranchCode = ReadCharDirect(ref reader, SIZEOF_COMP_BRANCH_CODE);
			company.FiscalPeriods = reader.ReadInt16();
			company.FourPeriodQuarter = reader.ReadInt16();
			company.HomeCurrency = ReadCharDirect(ref reader, SIZEOF_CURRENCY_CODE);
			company.Multicurrency = reader.ReadInt16() != 0;
			company.RateType = ReadCharDirect(ref reader, SIZEOF_RATE_TYPE_CODE);
			company.SessionWarnDays = reader.ReadInt16();
			company.EuroCurrency = reader.ReadInt16() != 0;
			company.ReportingCurrency = ReadCharDirect(ref reader, SIZEOF_CURRENCY_CODE);
			company.HandleLockedFiscalPeriods = (CompanyHandleLockedFiscalPeriods)(reader.ReadInt16());
			company.HandleInactiveGLAccounts = (CompanyHandleInactiveGLAccounts)(reader.ReadInt16());
			company.HandleNonexistentGLAccounts = (CompanyHandleNonexistentGLAccounts)(reader.ReadInt16());
			company.GainLossAccountingMethod = (CompanyGainLossAccountingMethod)(reader.ReadInt16());
			company.TaxNumber = ReadCharDirect(ref reader, SIZEOF_COMP_TAXNBR);
			company.LegalName = ReadCharDirect(ref reader, SIZEOF_COMP_LEGALNAME);
			company.PhoneMask = ReadCharDirect(ref reader, SIZEOF_PHONE_MASK);

			return company;
		}
	}
}
