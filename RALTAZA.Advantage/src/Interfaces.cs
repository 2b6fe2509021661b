#pragma warning disable 1591

namespace RALTAZA.Advantage
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Runtime.InteropServices;






	/// <summary>
	/// Interface to company.
	/// </summary>
	[Guid("50C5D1B5-308D-40c4-BAC1-B22CE046F9B3")]
	public interface ICompanyComInterop
	{
		/// <summary>
		/// Organization ID
		/// </summary>
		string OrgID {get;}
		/// <summary>
		/// Company Name
		/// </summary>
		string Name {get;}
		/// <summary>
		/// Company address
		/// </summary>
		string Address1 {get;}
		/// <summary>
		/// Company address
		/// </summary>
		string Address2 {get;}
		/// <summary>
		/// Company address
		/// </summary>
		string Address3 {get;}
		/// <summary>
		/// Company address
		/// </summary>
		string Address4 {get;}
		/// <summary>
		/// Company address
		/// </summary>
		string City {get;}
		/// <summary>
		/// Company address
		/// </summary>
		string State {get;}
		/// <summary>
		/// Company address
		/// </summary>
		string PostCode {get;}
		/// <summary>
		/// Company address
		/// </summary>
		string Country {get;}
		/// <summary>
		/// Primary location type
		/// </summary>
		string LocationType {get;}
		/// <summary>
		/// Default location code
		/// </summary>
		string LocationCode {get;}
#pragma warning disable 1419
		/// <summary>
		/// Setting for phone format
		/// </summary>
		bool PhoneFormat {get;}
#pragma warning restore 1419
		/// <summary>
		/// Company phone
		/// </summary>
		string Phone {get;}
		/// <summary>
		/// Company fax
		/// </summary>
		string Fax {get;}
		/// <summary>
		/// Format
		/// </summary>
		string PhoneMask {get;}
		/// <summary>
		/// Company contact
		/// </summary>
		string Contact {get;}
		/// <summary>
		/// Country Code
		/// </summary>
		string CountryCode {get;}
		/// <summary>
		/// Branch Code
		/// </summary>
		string BranchCode {get;}
		/// <summary>
		/// Number of fiscal periods per year (12 or 13)
		/// </summary>
		short FiscalPeriods {get;}
		/// <summary>
		/// Period number for fourth quarter
		/// </summary>
		short FourPeriodQuarter {get;}
		/// <summary>
		/// Home currency code
		/// </summary>
		string HomeCurrency {get;}
		/// <summary>
		/// Company is multicurrency
		/// </summary>
		bool Multicurrency {get;}
		/// <summary>
		/// Default rate type for new applications
		/// </summary>
		string RateType {get;}
		/// <summary>
		/// Warning years if fiscal periods are about to exceed maximum date limit
		/// </summary>
		short SessionWarnDays {get;}
		/// <summary>
		/// Attribute if company uses Euro currencies
		/// </summary>
		bool EuroCurrency {get;}
		/// <summary>
		/// Reporting currency code
		/// </summary>
		string ReportingCurrency {get;}
		/// <summary>
		/// What to do with locked fiscal periods during financial statements rollup
		/// </summary>
		CompanyHandleLockedFiscalPeriods HandleLockedFiscalPeriods {get;}
		/// <summary>
		/// What to do with inactive GL accounts during financial statements rollup
		/// </summary>
		CompanyHandleInactiveGLAccounts HandleInactiveGLAccounts {get;}
		/// <summary>
		/// What to do when nonexistent GL accounts are encountered during financial statements rollup
		/// </summary>
		CompanyHandleNonexistentGLAccounts HandleNonexistentGLAccounts {get;}
		/// <summary>
		/// What to do with exchange account (when a currency table is deleted)
		/// </summary>
		CompanyGainLossAccountingMethod GainLossAccountingMethod {get;}
		/// <summary>
		/// Company tax ID
		/// </summary>
		string TaxNumber {get;}
		/// <summary>
		/// Company formal name
		/// </summary>
		string LegalName {get;}
	}





	/// <summary>
	/// Interface to currency.
	/// </summary>
	[ComVisible(false)]
	public interface ICurrency
	{
		/// <summary>
		/// Currency code
		/// </summary>
		string Code {get;}
		/// <summary>
		/// Currency description
		/// </summary>
		string Description {get;}
		/// <summary>
		/// Currency symbol
		/// </summary>
		string Symbol {get;}
		/// <summary>
		/// Number of decimal places
		/// </summary>
		ushort Decimals {get;}
		/// <summary>
		/// Symbol display
		/// </summary>
		CurrencySymbolDisplay SymbolDisplay {get;}
		/// <summary>
		/// Thousand separator to use when displaying this currency
		/// </summary>
		char ThousandSeparator {get;}
		/// <summary>
		/// Decimal separator to use when displaying this currency
		/// </summary>
		char DecimalSeparator {get;}
		/// <summary>
		/// Negative display format
		/// </summary>
		CurrencyNegativeDisplay NegativeDisplay {get;}

		/// <summary>
		/// Indicates whether one or more rate tables with this currency contain a rate matching the date.
		/// </summary>
		bool IsBlockMaster (DateTime date, CurrencyBlockDateMatch blockDateMatch);

		/// <summary>
		/// Indicates whether there exists a rate between the current block and the currencyCode supplied.
		/// </summary>
		bool IsBlockCombinationWith (string currencyCode, DateTime date, CurrencyBlockDateMatch blockDateMatch);

		/// <summary>
		/// Determines if the current currency is a block member and retrieves the rate matching the date criteria.
		/// </summary>
		bool IsIBlockMember (DateTime date, CurrencyBlockDateMatch blockDateMatch, out ICurrencyRate rate);
	}

	/// <summary>
	/// Interface to currency.
	/// </summary>
	[Guid("36EA2BBE-236E-4385-988F-4DE7F8F12042")]
	public interface ICurrencyComInterop
	{
		/// <summary>
		/// Currency code
		/// </summary>
		string Code {get;}
		/// <summary>
		/// Currency description
		/// </summary>
		string Description {get;}
		/// <summary>
		/// Currency symbol
		/// </summary>
		string Symbol {get;}
		/// <summary>
		/// Number of decimal places
		/// </summary>
		ushort Decimals {get;}
		/// <summary>
		/// Symbol display
		/// </summary>
		CurrencySymbolDisplay SymbolDisplay {get;}
		/// <summary>
		/// Thousand separator to use when displaying this currency
		/// </summary>
		char ThousandSeparator {get;}
		/// <summary>
		/// Decimal separator to use when displaying this currency
		/// </summary>
		char DecimalSeparator {get;}
		/// <summary>
		/// Negative display format
		/// </summary>
		CurrencyNegativeDisplay NegativeDisplay {get;}

        /// <summary>
        /// With date, indicates whether one or more IBlockMembers (rate tables) contain a rate matching the date.
        /// In case a rate exists earlier on but subsequently matches the date given, the rate that matches the date
        /// will be the one returned. In the case that no rates subsequently match, the rate that came earlier will
        /// be the one returned.
        /// </summary>
        /// <param name="date">Date to apply for lookup</param>
        /// <param name="blockDateMatch">Block date matching type</param>
        /// <returns>Boolean indicating if more one or more IBlockMembers (rate tables) with this currency contain a rate matching the date
        /// specified.</returns>
        bool IsBlockMaster(DateTime date, CurrencyBlockDateMatch blockDateMatch);

        /// <summary>
        /// Indicates whether there exists a rate (IBlockMembers) between the current block and the
        /// currencyCode supplied using the latest date as criteria.
        /// <para>For example:</para>
        /// <para>IBlockMembers(USD) -> Intf1 -> intfCAD
        /// <para>IBlockMembers(CAD) -> Intf2 -> intfMXP
        /// <para>IBlockMembers(MXP) -> Intf3 -> NULL
        /// <para>You call intfUSD.IsBlockCombinationWith(CAD,HomeDate)
        /// <para>And this function will return True indicating that a block combination exists.</para>
        /// </summary>
        /// <param name="currencyCode">Currency code</param>
        /// <param name="date">Date to match rate against</param>
        /// <param name="blockDateMatch">Date matching</param>
        /// <returns>Boolean indicating if there exists a rate between the current block and the currencyCode specified using
        /// the date match given as criteria.</returns>
		bool IsBlockCombinationWith (string currencyCode, DateTime date, CurrencyBlockDateMatch blockDateMatch);

		/// <summary>
		/// Determines if the current currency (IBlockMember) is a member of a block (IBlockMember),
		/// and retrieve the rate associated with this block member that matches the date criteria
		/// given.
		/// </summary>
		/// <param name="date">Date to match rate with</param>
		/// <param name="blockDateMatch">Block date matching type</param>
		/// <param name="rate">By reference parameter containing the rate matching the date criteria</param>
		/// <returns>Boolean indicating if current currency is a block member.</returns>
		bool IsBlockMember (DateTime date, CurrencyBlockDateMatch blockDateMatch, out CurrencyRate rate);
	}

	/// <summary>
	/// Interface indicates what the rate table looks like.
	/// </summary>
	[ComVisible(false)]
	public interface ICurrencyRate
	{
		/// <summary>
		/// The currency code for this rate schedule
		/// </summary>
		string HomeCurrency {get;}
		/// <summary>
		/// The Rate Type
		/// </summary>
		string RateType {get;}
		/// <summary>
		/// This member is only used if the rate schedule is from a composite table
		///	where there may be links to multiple currencies and rate types.
		/// </summary>
		string SourceCurrency {get;}
		/// <summary>
		/// The rate date for this rate schedule
		/// </summary>
		DateTime RateDate {get;}
		/// <summary>
		/// The rate for this schedule.
		/// </summary>
		decimal Rate {get;}
		/// <summary>
		/// The spread (optional) to be applied against floating rates
		/// </summary>
		decimal Spread {get;}
		/// <summary>
		/// Date match flags
		/// </summary>
		CurrencyDateMatch DateMatch {get;}
		/// <summary>
		/// Operator to apply on rate
		/// </summary>
		CurrencyRateOperator RateOperator {get;}
	}

	/// <summary>
	/// Interface indicates what the rate table looks like.
	/// </summary>
	[Guid("62F5BBEE-4E45-4be2-91C2-BA3A356C5B2E")]
	public interface ICurrencyRateComInterop
	{
		/// <summary>
		/// The currency code for this rate schedule
		/// </summary>
		string HomeCurrency {get;}
		/// <summary>
		/// The Rate Type
		/// </summary>
		string RateType {get;}
		/// <summary>
		/// This member is only used if the rate schedule is from a composite table
		///	where there may be links to multiple currencies and rate types.
		/// </summary>
		string SourceCurrency {get;}
		/// <summary>
		/// The rate date for this rate schedule
		/// </summary>
		DateTime RateDate {get;}
		/// <summary>
		/// The rate for this schedule.
		/// </summary>
		decimal Rate {get;}
		/// <summary>
		/// The spread (optional) to be applied against floating rates
		/// </summary>
		decimal Spread {get;}
		/// <summary>
		/// Date match flags, might have multiple members for composite rate table
		/// block which links to other rate tables
		/// </summary>
		CurrencyDateMatch DateMatch {get;}
		/// <summary>
		/// Operator to apply on rate
		/// </summary>
		CurrencyRateOperator RateOperator {get;}
	}
	/// <summary>
	/// Interface indicates the rate table detail.
	/// </summary>
	[ComVisible(false)]
	public interface ICurrencyTable
	{
		/// <summary>
		/// Currency code
		/// </summary>
		string CurrencyCode {get;}
		/// <summary>
		/// Rate Type
		/// </summary>
		string RateType {get;}
		/// <summary>
		/// Description
		/// </summary>
		string Description {get;}
		/// <summary>
		/// Date match flags
		/// </summary>
		CurrencyDateMatch DateMatch {get;}
		/// <summary>
		/// Master rate operator
		/// </summary>
		CurrencyRateOperator RateOperator {get;}
		/// <summary>
		/// A description of where the rates came from
		/// </summary>
		string SourceOfRates {get;}
	}
	/// <summary>
	/// Interface indicates the rate table detail, similar to rate table maint 5-row format.
	/// </summary>
	[Guid("A5B2378F-2B00-4c0b-9D33-E1E6C2816A76")]
	public interface ICurrencyTableComInterop
	{
		/// <summary>
		/// Currency code
		/// </summary>
		string CurrencyCode {get;}
		/// <summary>
		/// Rate Type
		/// </summary>
		string RateType {get;}
		/// <summary>
		/// Description
		/// </summary>
		string Description {get;}
		/// <summary>
		/// Date match flags
		/// </summary>
		CurrencyDateMatch DateMatch {get;}
		/// <summary>
		/// Master rate operator
		/// </summary>
		CurrencyRateOperator RateOperator {get;}
		/// <summary>
		/// A description of where the rates came from (ie. Bank of Canada, or manual entry, etc)
		/// </summary>
		string SourceOfRates {get;}
	}



	/// <summary>
	/// Database link.
	/// </summary>
	[ComVisible(false)]
	public interface IDBLink : IDisposable
	{
		/// <summary>
		/// Session that opened this link.
		/// </summary>
		ISession IParent {get;}
		/// <summary>
		/// Link type.
		/// </summary>
		DBLinkType Type {get;}
		/// <summary>
		/// Link flags.
		/// </summary>
		DBLinkFlags Flags {get;}
		/// <summary>
		/// Active applications.
		/// </summary>
		IActiveApplications IActiveApplications {get;}
		/// <summary>
		/// Fiscal calendar.
		/// </summary>
		IFiscalCalendar IFiscalCalendar {get;}
		/// <summary>
		/// Company information.
		/// </summary>
		ICompany ICompany {get;}
		/// <summary>
		/// Return code of the last call.
		/// </summary>
		int LastReturnCode {get;}
		/// <summary>
		/// Database series.
		/// </summary>
		DatabaseSeries Database {get;}

		/// <summary>
		/// Opens a view.
		/// </summary>
		IView OpenIView (string viewID);
		/// <summary>
		/// Opens a view with open options.
		/// </summary>
		IView OpenIView (string viewID, ViewOpenModes openModes, int prefetch, ViewOpenDirectives openDirectives, object openExtra, IProcessServerSetup processServerSetup);
		/// <summary>
		/// Creates the tables of a view.
		/// </summary>
		void CreateViewTables (string viewID);
		/// <summary>
		/// Drops the tables of a view.
		/// </summary>
		void DropViewTables (string viewID);
		/// <summary>
		/// Checks security for a resource.
		/// </summary>
		bool SecCheck (string resourceID);
		/// <summary>
		/// Begins a transaction.
		/// </summary>
		int TransactionBegin ();
		/// <summary>
		/// Commits a transaction.
		/// </summary>
		int TransactionCommit ();
		/// <summary>
		/// Rolls back a transaction.
		/// </summary>
		int TransactionRollback ();
		/// <summary>
		/// Gets the transaction nesting level.
		/// </summary>
		int TransactionGetLevel ();
		/// <summary>
		/// Gets parameter values of a view.
		/// </summary>
		object[] ParamGet (string viewID, int[] fieldIDs);
		/// <summary>
		/// Gets process server setup for a view.
		/// </summary>
		IProcessServerSetup GetIProcessServerSetup (string viewID);
		/// <summary>
		/// Gets a currency.
		/// </summary>
		ICurrency GetICurrency (string currencyCode);
		/// <summary>
		/// Gets a currency table.
		/// </summary>
		ICurrencyTable GetICurrencyTable (string currencyCode, string rateType);
		/// <summary>
		/// Gets a currency rate.
		/// </summary>
		ICurrencyRate GetICurrencyRate (string homeCurrency, string rateType, string sourceCurrency, DateTime date);
		/// <summary>
		/// Gets a composite currency rate.
		/// </summary>
		ICurrencyRate GetIntfCurrencyRateComposite (string homeCurrency, string rateType, string sourceCurrency, DateTime date);
		/// <summary>
		/// Gets a floating currency rate.
		/// </summary>
		ICurrencyRate GetICurrencyRateFloating (string homeCurrency, string rateType, string sourceCurrency, DateTime date);
		/// <summary>
		/// Get rate type description
		/// </summary>
		bool GetCurrencyRateTypeDescription (string rateType, out string rateTypeDescription);
		/// <summary>
		/// Create a new profile.
		/// </summary>
		void CreateProfile (string profileID, string profileDesc);
		/// <summary>
		/// Returns ids and descriptions of all available profiles.
		/// </summary>
		void GetProfiles (out string[] profileIDs, out string[] profileDescs);
		/// <summary>
		/// Returns an array of control names that are hidden in the UI.
		/// </summary>
		string[] GetProfileCustomizations (string profileID, string uiKey);
		/// <summary>
		/// Sets the array of control names to hide in the UI.
		/// </summary>
		void SaveProfileCustomizations (string[] profileIDs, string uiKey, string[] hiddenControls);
		/// <summary>
		/// Returns hidden controls for a UI path.
		/// </summary>
		string[] GetUserCustomizations (string uiKey);
		/// <summary>
		/// Puts a user property.
		/// </summary>
		void UsrPutProp (string propID, string propVal);
		/// <summary>
		/// Gets a user property.
		/// </summary>
		bool UsrGetProp (string propID, out string propVal);
		/// <summary>
		/// Puts a screen customization.
		/// </summary>
		void ScreenCustomizationPut (string profileID, string screenKey, string customizationDefinition);
		/// <summary>
		/// Gets a screen customization.
		/// </summary>
		bool ScreenCustomizationGet (string profileID, string screenKey, out string customizationDefinition);
	}

	/// <summary>
	/// Database link.
	/// </summary>
	[Guid("7E755B11-4517-4f0e-A308-AA653CE126F7")]
	public interface IDBLinkComInterop : IDisposable
	{
		/// <summary>
		/// Link type.
		/// </summary>
		DBLinkType Type {get;}
		/// <summary>
		/// Link flags.
		/// </summary>
		DBLinkFlags Flags {get;}
		/// <summary>
		/// Active applications.
		/// </summary>
		ActiveApplications ActiveApplications {get;}
		/// <summary>
		/// Fiscal calendar.
		/// </summary>
		FiscalCalendar FiscalCalendar {get;}
		/// <summary>
		/// Company information.
		/// </summary>
		Company Company {get;}
		/// <summary>
		/// Return code of the last call.
		/// </summary>
		int LastReturnCode {get;}
		/// <summary>
		/// Database series.
		/// </summary>
		DatabaseSeries Database {get;}

		/// <summary>
		/// Releases the link.
		/// </summary>
		new void Dispose ();
		/// <summary>
		/// Opens a view.
		/// </summary>
		View OpenView (string viewID);
		/// <summary>
		/// Opens a view with open options.
		/// </summary>
		View OpenView (string ViewID, ViewOpenModes openModes, int prefetch, ViewOpenDirectives openDirectives, object openExtra, ProcessServerSetup processServerSetup);
		/// <summary>
		/// Creates the tables of a view.
		/// </summary>
		void CreateViewTables (string viewID);
		/// <summary>
		/// Drops the tables of a view.
		/// </summary>
		void DropViewTables (string viewID);
		/// <summary>
		/// Checks security for a resource.
		/// </summary>
		bool SecCheck (string resourceID);
		/// <summary>
		/// Begins a transaction.
		/// </summary>
		int TransactionBegin ();
		/// <summary>
		/// Commits a transaction.
		/// </summary>
		int TransactionCommit ();
		/// <summary>
		/// Rolls back a transaction.
		/// </summary>
		int TransactionRollback ();
		/// <summary>
		/// Gets the transaction nesting level.
		/// </summary>
		int TransactionGetLevel ();
		/// <summary>
		/// Gets parameter values of a view.
		/// </summary>
		object[] ParamGet (string viewID, int[] fieldIDs);
		/// <summary>
		/// Gets process server setup for a view.
		/// </summary>
		ProcessServerSetup GetProcessServerSetup (string viewID);
		/// <summary>
		/// Gets a currency.
		/// </summary>
		Currency GetCurrency (string currencyCode);
		/// <summary>
		/// Gets a currency table.
		/// </summary>
		CurrencyTable GetCurrencyTable (string currencyCode, string rateType);
		/// <summary>
		/// Gets a currency rate.
		/// </summary>
		CurrencyRate GetCurrencyRate (string homeCurrency, string rateType, string sourceCurrency, DateTime date);
		/// <summary>
		/// Gets a composite currency rate.
		/// </summary>
		CurrencyRate GetCurrencyRateComposite (string homeCurrency, string rateType, string sourceCurrency, DateTime date);
		/// <summary>
		/// Gets a floating currency rate.
		/// </summary>
		CurrencyRate GetCurrencyRateFloating (string homeCurrency, string rateType, string sourceCurrency, DateTime date);
		/// <summary>
		/// Get rate type description
		/// </summary>
		bool GetCurrencyRateTypeDescription (string rateType, out string rateTypeDescription);
		/// <summary>
		/// Create a new profile.
		/// </summary>
		void CreateProfile (string profileID, string profileDesc);
		/// <summary>
		/// Returns ids and descriptions of all available profiles.
		/// </summary>
		void GetProfiles (out string[] profileIDs, out string[] profileDescs);
		/// <summary>
		/// Returns an array of control names that are hidden in the UI.
		/// </summary>
		string[] GetProfileCustomizations (string profileID, string uiKey);
		/// <summary>
		/// Sets the array of control names to hide in the UI.
		/// </summary>
		void SaveProfileCustomizations (string[] profileIDs, string uiKey, string[] hiddenControls);
		/// <summary>
		/// Returns hidden controls for a UI path.
		/// </summary>
		string[] GetUserCustomizations (string uiKey);
		/// <summary>
		/// Puts a user property.
		/// </summary>
		void UsrPutProp (string propID, string propVal);
		/// <summary>
		/// Gets a user property.
		/// </summary>
		bool UsrGetProp (string propID, out string propVal);
		/// <summary>
		/// Puts a screen customization.
		/// </summary>
		void ScreenCustomizationPut (string profileID, string screenKey, string customizationDefinition);
		/// <summary>
		/// Gets a screen customization.
		/// </summary>
		bool ScreenCustomizationGet (string profileID, string screenKey, out string customizationDefinition);
	}


	/// <summary>
	/// Interface to an error
	/// </summary>
	[ComVisible(false)]
	public interface IError
	{
		/// <summary>
		/// Returns the message in complete expanded form.
		/// </summary>
		string Message { get; }

		/// <summary>
		/// Returns the priority of the error, e.g. Error, information or warning.
		/// </summary>
		ErrorPriority Priority { get; }

		/// <summary>
		/// The source of the error.
		/// </summary>
		string Source { get; }

		/// <summary>
		/// The message code for this message.
		/// </summary>
		string Code { get; }

		/// <summary>
		/// Help file for this message.
		/// </summary>
		string HelpFile { get; }

		/// <summary>
		/// The topic ID for this message in the help file.
		/// </summary>
		int HelpID { get; }
	}

	/// <summary>
	/// Interface to IError
	/// </summary>
	[Guid("4E0627D0-B79C-46cb-919D-BB9B392B18F2")]
	public interface IErrorComInterop
	{
		/// <summary>
		/// Returns the message in complete expanded form, eg %# fields, will be expanded by format string
		/// to return a plausible message with number and type of fields in place.
		/// </summary>
		string Message { get; }

		/// <summary>
		/// Returns the priority of the error, e.g. Error, information or warning.
		/// </summary>
		ErrorPriority Priority { get; }

		/// <summary>
		/// The source of the error, typically "INIT" or a program name.
		/// </summary>
		string Source { get; }

		/// <summary>
		/// The message code for this message.
		/// </summary>
		string Code { get; }

		/// <summary>
		/// Files in which this help is located may be null or an empty string if not provided.
		/// </summary>
		string HelpFile { get; }

		/// <summary>
		/// The topic ID for this message in the help file.
		/// </summary>
		int HelpID { get; }
	}

	/// <summary>
	/// Collection of errors
	/// </summary>
	[ComVisible(false)]
	public interface IErrors : IDisposable
	{
		/// <summary>
		/// The number of error messages
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Return error object at index.
		/// </summary>
		IError IErrorByIndex(int index);

		/// <summary>
		/// Clears all messages.
		/// </summary>
		void Clear();

		/// <summary>
		/// Put a new error object.
		/// </summary>
		void Put(string message, ErrorPriority priority, object[] parameters, string source, string code, string helpFile, int helpID);

		/// <summary>
		/// Put a new error object with the message taken from a resource.
		/// </summary>
		void Put(string appID, int rscID, ErrorPriority priority, object[] parameters, string source, string code, string helpFile, int helpID);

		/// <summary>
		/// Creates a text formatted error file and returns its path.
		/// </summary>
		string GenerateErrorFile ();
	}

	/// <summary>
	/// Interface to IErrors
	/// </summary>
	[Guid("C4D0902A-C636-4ccf-8955-FCD2F4E92F2A")]
	public interface IErrorsComInterop : System.IDisposable
	{
		/// <summary>
		/// The number of error messages in IErrors
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Return error object at index. Returns null if none exists.
		/// </summary>
		Error this[int i] { get; }

		/// <summary>
		/// Clears all messages.
		/// </summary>
		void Clear();

		/// <summary>
		/// Put a new error object.
		/// </summary>
		/// <param name="message">An expanded message with substitution markers or the length of the message may be limited.</param>
		/// <param name="priority">Priority of message being collected.</param>
		/// <param name="parameters">A number of different variant types following the formatting specifier.</param>
		/// <param name="source">The source of an error consists of 8 characters</param>
		/// <param name="code">The message number, or code to look for when creating the full text.</param>
		/// <param name="helpFile">The file path name to the help file, error file or text file that has the message.</param>
		/// <param name="helpID">The topic ID for this message.</param>
		void Put(string message, ErrorPriority priority, object[] parameters, string source, string code, string helpFile, int helpID);

		/// <summary>
		/// 	Create an error in RALTAZA format; like Put() except takes the message from a log file,
		/// or Iam message catalog file.  Parameters and optional help information are specifically
		/// identified for the message in the log file.
		/// </summary>
		/// <param name="appID">Open source application.</param>
		/// <param name="rscID">The message number (ie a result code that errors on.)</param>
		/// <param name="priority">Priority of message being collected.</param>
		/// <param name="parameters">A number of different different variant types following the formatting specifier.</param>
		/// <param name="source">The source of an error consists of 8 characters</param>
		/// <param name="code">The message number, or code to look for when creating the full text.</param>
		/// <param name="helpFile">The file path name to the help file, error file or text file that has the message.</param>
		/// <param name="helpID">The topic ID for this message.</param>
		void Put(string appID, int rscID, ErrorPriority priority, object[] parameters, string source, string code, string helpFile, int helpID);

		/// <summary>
		/// Calls the <c>GenerateErrorFile</c> to create a text formatted error file based upon the error contents
		/// of the iAErrors class. Normally this is called on termination.
		/// </summary>
		/// <returns>Returns the full UNC or read driver path of the file that was generated.</returns>
		string GenerateErrorFile ();
	}


	/// <summary>
	/// Fiscal calendar.
	/// </summary>
	[ComVisible(false)]
	public interface IFiscalCalendar
	{
		/// <summary>
		/// Database link that owns this calendar
		/// </summary>
		IDBLink IParent {get;}
		/// <summary>
		/// Returns fiscal data relative to the first year in fiscal calendar database
		/// </summary>
		bool GetFirstYear (out string year, out short periods, out short qtr4Period, out bool active);
		/// <summary>
		/// Returns fiscal data relative to the last year in fiscal calendar database
		/// </summary>
		bool GetLastYear (out string year, out short periods, out short qtr4Period, out bool active);
		/// <summary>
		/// Returns fiscal data given a year string
		/// </summary>
		bool GetYear (string year, out short periods, out short qtr4Period, out bool active);
		/// <summary>
		/// Returns the period, year and period open status given a date
		/// </summary>
		bool GetPeriod (DateTime date, out short period, out string year, out bool periodOpen);
		/// <summary>
		/// Returns the start and end date and period open status given a fiscal year and period
		/// </summary>
		bool GetPeriodDates (string year, short period, out DateTime startDate, out DateTime endDate, out bool periodOpen);
		/// <summary>
		/// Returns the fiscal quarter of a fiscal year and period
		/// </summary>
		bool GetQuarter (string year, short period, out short quarter);
		/// <summary>
		/// Returns the date range covered in the fiscal quarter of a fiscal year
		/// </summary>
		bool GetQuarterDates (string year, short quarter, out DateTime startDate, out DateTime endDate);
		/// <summary>
		/// Returns the date range covered in the fiscal year
		/// </summary>
		bool GetYearDates (string year, out DateTime startDate, out DateTime endDate);
		/// <summary>
		/// Returns the start and end dates of the period given by argument.
		/// </summary>
		bool DatesFromPeriod (short period, FiscalPeriodType periodType, short periodLength, DateTime baseDate, out DateTime startDate, out DateTime endDate);
		/// <summary>
		/// Returns the calculated period given a date argument.
		/// </summary>
		bool DateToPeriod (DateTime date, FiscalPeriodType periodType, short periodLength, DateTime baseDate, out short period);
		/// <summary>
		/// Indicates whether the given program is a fiscal application
		/// </summary>
		bool IsFiscalApp (string pgmID, string pgmVer);
		/// <summary>
		/// Get period status information for a specific fiscal period
		/// </summary>
		bool GetPeriodInfo (string pgmID, string year, short period, out byte[] pInfo);
		/// <summary>
		/// Get period status information for a specific date
		/// </summary>
		bool GetPeriodFromDate (string pgmID, DateTime date, out byte[] pInfo);
		/// <summary>
		/// Get period information for all periods in the fiscal year
		/// </summary>
		bool GetAllPeriods (string pgmID, string year, out byte[] pInfo);
	}

	/// <summary>
	/// RALTAZA fiscal calendar.
	/// </summary>
	[Guid("48D5C376-AA42-4760-960E-CD9BD15CBF0A")]
	public interface IFiscalCalendarComInterop
	{
		/// <summary>
		/// Returns fiscal data relative to the first year in fiscal calendar database
		/// </summary>
		bool GetFirstYear (out string year, out short periods, out short qtr4Period, out bool active);
		/// <summary>
		/// Returns fiscal data relative to the last year in fiscal calendar database
		/// </summary>
		bool GetLastYear (out string year, out short periods, out short qtr4Period, out bool active);
		/// <summary>
		/// Returns fiscal data given a year string
		/// </summary>
		bool GetYear (string year, out short periods, out short qtr4Period, out bool active);

		/// <summary>
		/// Returns fiscal data indicating the period, year and period open status given a date
		/// </summary>
		bool GetPeriod (DateTime date, out short period, out string year, out bool periodOpen);
		/// <summary>
		/// Returns the start and end date and period open status given a fiscal year and period
		/// </summary>
		bool GetPeriodDates (string year, short period, out DateTime startDate, out DateTime endDate, out bool periodOpen);

		/// <summary>
		/// Returns the fiscal quarter of a fiscal year and period
		/// </summary>
		bool GetQuarter (string year, short period, out short quarter);
		/// <summary>
		/// Returns the date range covered in the fiscal quarter of a fiscal year
		/// </summary>
		bool GetQuarterDates (string year, short quarter, out DateTime startDate, out DateTime endDate);

		/// <summary>
		/// Returns the date range covered in the fiscal year
		/// </summary>
		bool GetYearDates (string year, out DateTime startDate, out DateTime endDate);

		/// <summary>
		/// Returns the start and end dates of the period given by argument.
		/// This is a calculated function, does not check whether the period
		/// actually exists in a fiscal year for the specified period length
		/// corresponds to a real fiscal period.  Base date is a date when
		/// the period starts at a period count of 0.
		/// </summary>
		bool DatesFromPeriod (short period, FiscalPeriodType periodType, short periodLength, DateTime baseDate, out DateTime startDate, out DateTime endDate);

		/// <summary>
		/// Returns the calculated period given a date argument.
		/// Base date is a date when the calculated period starts at a period count of 0.
		/// </summary>
		bool DateToPeriod (DateTime date, FiscalPeriodType periodType, short periodLength, DateTime baseDate, out short period);


		/// <summary>
		/// Indicates whether the given program is a fiscal application
		/// </summary>
		bool IsFiscalApp (string PgmID, string PgmVer);
		/// <summary>
		/// Get period status information for a specific fiscal period
		/// </summary>
		bool GetPeriodInfo (string PgmID, string Year, short Period, out byte[] pInfo);
		/// <summary>
		/// Get period status information for a specific date
		/// </summary>
		bool GetPeriodFromDate (string PgmID, DateTime Date, out byte[] pInfo);
		/// <summary>
		/// Get period information for all periods in the fiscal year
		/// </summary>
		bool GetAllPeriods(string PgmID, string Year, out byte [] pInfo);
	}

	/// <summary>
	/// Represents a meter progress gauge.
	/// </summary>
	[ComVisible(false)]
	public interface IMeter
	{
		/// <summary>
		/// True or False indicating whether meter is running.
		/// </summary>
		bool IsRunning {get;}
		/// <summary>
		/// Current label text
		/// </summary>
		string Label {get;}
		/// <summary>
		/// Percent complete
		/// </summary>
		int Percent {get;}
		/// <summary>
		/// Caption of the progress meter.
		/// </summary>
		string Caption {get;}
		/// <summary>
		/// Whether to show bar gauge.
		/// </summary>
		bool ShowGauge {get;}
		/// <summary>
		/// Whether to show the Cancel button.
		/// </summary>
		bool ShowCancel {get;}
		/// <summary>
		/// Indicates that cancel button was pushed.
		/// </summary>
		void Cancel();
		/// <summary>
		/// Obtains current status.
		/// </summary>
		void GetCurrentStatus(out bool isRunning, out string label, out int percent);
	}

	/// <summary>
	/// Represents a meter progress gauge.
	/// Class is usually custodied with the Report Com class.
	/// </summary>
	[Guid("69C7F41F-48A4-438d-AAC2-310CA38E6D07")]
	public interface IMeterComInterop
	{
		/// <summary>
		/// True or False indicating wether meter is running.
		/// </summary>
		bool IsRunning {get;}
		/// <summary>
		/// Current label text, parameter of 'Set'
		/// </summary>
		string Label {get;}
		/// <summary>
		/// Percent complete, parameter of 'Set'
		/// </summary>
		int Percent {get;}
		/// <summary>
		/// Caption of the progress meter.
		/// </summary>
		string Caption {get;}
		/// <summary>
		/// Whether to show bar gauge TRUE/FALSE. Defaults to TRUE.
		/// </summary>
		bool ShowGauge {get;}
		/// <summary>
		/// Whether to show the Cancel button TRUE/FALSE. Defaults to TRUE.
		/// </summary>
		bool ShowCancel {get;}
		/// <summary>
		/// Indicates that cancel button was pushed, used to trigger abend processing and then a finalization.
		/// </summary>
		void Cancel();
		/// <summary>
		/// Obtains current status without completing a call.
		/// </summary>
		void GetCurrentStatus(out bool isRunning, out string label, out int percent);
	}


	/// <summary>
	/// Multiuser API provides extra locking.
	/// </summary>
	[ComVisible(false)]
	public interface IMultiuser
	{
		/// <summary>
		/// Locks a resource
		/// </summary>
		MultiuserStatus LockRsc (string resource, bool exclusive);

		/// <summary>
		/// Unlocks a resource lock
		/// </summary>
		MultiuserStatus UnlockRsc (string resource);

		/// <summary>
		/// Locks an application
		/// </summary>
		MultiuserStatus LockApp (string orgID, string appID, bool exclusive);

		/// <summary>
		/// Unlocks an application
		/// </summary>
		MultiuserStatus UnlockApp (string orgID, string appID);

		/// <summary>
		/// Locks all applications within an organization
		/// </summary>
		MultiuserStatus LockOrg (string orgID, bool exclusive);

		/// <summary>
		/// Unlocks all applications within an organization
		/// </summary>
		MultiuserStatus UnlockOrg (string orgID);

		/// <summary>
		/// Changes the lock level of an application.
		/// </summary>
		MultiuserStatus RegradeApp (string orgID, string appID, bool upgrade);

		/// <summary>
		/// Changes the lock level of an organization.
		/// </summary>
		MultiuserStatus RegradeOrg (string orgID, bool upgrade);

		/// <summary>
		/// Tests whether a resource is locked.
		/// </summary>
		bool Test (string resource, out bool exclusive);
	}

	/// <summary>
	/// Multiuser API provides extra locking.
	/// </summary>
	[Guid("C0257748-5152-4c84-B80D-801AAFDF9EDA")]
	public interface IMultiuserComInterop
	{
		/// <summary>
		/// Locks a resource
		/// </summary>
		/// <param name="resource">Name of the resource</param>
		/// <param name="exclusive">Put an exclusive lock on a resource that disallows sharing</param>
		/// <returns>MultiuserStatus indicating the result of the call</returns>
		MultiuserStatus LockRsc (string resource, bool exclusive);

		/// <summary>
		/// Unlocks a resource lock
		/// </summary>
		/// <param name="resource">Name of the resource</param>
		/// <returns>MultiuserStatus indicating the result of the call</returns>
		MultiuserStatus UnlockRsc (string resource);

		/// <summary>
		/// Locks an application
		/// </summary>
		/// <param name="orgID">Organization ID</param>
		/// <param name="appID">Application ID</param>
		/// <param name="exclusive">Put an exclusive lock on a resource that disallows sharing</param>
		/// <returns>MultiuserStatus indicating the result of the call</returns>
		MultiuserStatus LockApp (string orgID, string appID, bool exclusive);

		/// <summary>
		/// Unlocks an application
		/// </summary>
		/// <param name="orgID">Organization ID</param>
		/// <param name="appID">Application ID</param>
		/// <returns>MultiuserStatus indicating the result of the call</returns>
		MultiuserStatus UnlockApp (string orgID, string appID);

		/// <summary>
		/// Locks all applications within an organization
		/// </summary>
		/// <param name="orgID">Organization ID</param>
		/// <param name="exclusive">Put an exclusive lock on a resource that disallows sharing</param>
		/// <returns>MultiuserStatus indicating the result of the call</returns>
		MultiuserStatus LockOrg (string orgID, bool exclusive);

		/// <summary>
		/// Unlocks all applications within an organization
		/// </summary>
		/// <param name="orgID">Organization ID</param>
		/// <returns>MultiuserStatus indicating the result of the call</returns>
		MultiuserStatus UnlockOrg (string orgID);

		/// <summary>
		/// Requests a lock upgrade for already-shared locks.
		/// </summary>
		/// <param name="orgID">Organization code</param>
		/// <param name="appID">Application ID</param>
		/// <param name="upgrade">Boolean, true if requesting a highter level lock.</param>
		/// <returns>Wait to get exclusive access to the application</returns>
		MultiuserStatus RegradeApp (string orgID, string appID, bool upgrade);

		/// <summary>
		/// Requests a lock upgrade for already-shared locks.
		/// </summary>
		/// <param name="orgID">Organization code</param>
		/// <param name="upgrade">Boolean, true if requesting a highter level lock.</param>
		/// <returns>Wait to get exclusive access to the organization</returns>
		MultiuserStatus RegradeOrg (string orgID, bool upgrade);

		/// <summary>
		/// Tests to see what if already locked exclusive.
		/// </summary>
		bool Test (string resource, out bool exclusive);
	}


	/// <summary>
	/// Organizations.
	/// </summary>
	[ComVisible(false)]
	public interface IOrganizations
	{
		/// <summary>
		/// Indicates how many organizations are in the class
		/// </summary>
		int Count {get;}
		/// <summary>
		/// Allow ForEach - IEnumerable
		/// </summary>
		IEnumerator GetEnumerator();
		/// <summary>
		/// Organization at index
		/// </summary>
		IOrganization IOrganizationByIndex(int index);
	}

	/// <summary>
	/// Organizations.
	/// </summary>
	[Guid("23D75315-D4AA-4b56-BB30-EF557A22B577")]
	public interface IOrganizationsComInterop
	{
		/// <summary>
		/// Indicates how many organizations are in the class
		/// </summary>
		int Count {get;}
		/// <summary>
		/// Organization at index
		/// </summary>
		Organization this[int i] {get;}
	}

	/// <summary>
	/// Interface to an Organization.
	/// </summary>
	[ComVisible(false)]
	public interface IOrganization
	{
		/// <summary>
		/// Org ID of an organization in 9 characters or less.
		/// </summary>
		string ID {get;}
		/// <summary>
		/// Organization name
		/// </summary>
		string Name {get;}
		/// <summary>
		/// ODBC source name for data link
		/// </summary>
		string SystemID {get;}
		/// <summary>
		/// Organization type
		/// </summary>
		OrganizationType Type {get;}
		/// <summary>
		/// Security enabling status
		/// </summary>
		bool SecurityEnabled {get;}
	}

	/// <summary>
	/// Interface to an Organization.
	/// </summary>
	public interface IOrganizationComInterop
	{
		/// <summary>
		/// Org ID of an organization in 9 characters or less.
		/// </summary>
		string ID {get;}
		/// <summary>
		/// Organization name
		/// </summary>
		string Name {get;}
		/// <summary>
		/// ODBC source name for data link
		/// </summary>
		string SystemID {get;}
		/// <summary>
		/// Organization type
		/// </summary>
		OrganizationType Type {get;}
		/// <summary>
		/// Security enabling status
		/// </summary>
		bool SecurityEnabled {get;}
	}


	/// <summary>
	/// Print setup.
	/// </summary>
	[ComVisible(false)]
	public interface IPrintSetup
	{
		/// <summary>
		/// Session that owns this setup.
		/// </summary>
		ISession IParent {get;}
		/// <summary>
		/// Printer device name.
		/// </summary>
		string DeviceName {get; set;}
		/// <summary>
		/// Driver name.
		/// </summary>
		string DriverName {get; set;}
		/// <summary>
		/// Output name.
		/// </summary>
		string OutputName {get; set;}
		/// <summary>
		/// Paper size.
		/// </summary>
		int PaperSize {get; set;}
		/// <summary>
		/// Orientation.
		/// </summary>
		int Orientation {get; set;}
		/// <summary>
		/// Paper source.
		/// </summary>
		int PaperSource {get; set;}
		/// <summary>
		/// Print destination.
		/// </summary>
		PrintDestination Destination {get; set;}
		/// <summary>
		/// Print directory.
		/// </summary>
		string PrintDirectory {get; set;}
		/// <summary>
		/// Duplex print format.
		/// </summary>
		bool Duplex {get; set;}

		/// <summary>
		/// Query printer setup.
		/// </summary>
		bool Query(int hwnd);
		/// <summary>
		/// Save printer setup.
		/// </summary>
		void Save();
	}

	/// <summary>
	/// Print setup.
	/// </summary>
	[Guid("68CAAC80-2405-471c-84CB-77FD568C0106")]
	public interface IPrintSetupComInterop
	{
		/// <summary>
		/// Printer device name.
		/// </summary>
		string DeviceName {get; set;}
		/// <summary>
		/// Driver name.
		/// </summary>
		string DriverName {get; set;}
		/// <summary>
		/// Output name.
		/// </summary>
		string OutputName {get; set;}
		/// <summary>
		/// Paper size.
		/// </summary>
		int PaperSize {get; set;}
		/// <summary>
		/// Orientation.
		/// </summary>
		int Orientation {get; set;}
		/// <summary>
		/// Paper source.
		/// </summary>
		int PaperSource {get; set;}
		/// <summary>
		/// Print destination.
		/// </summary>
		PrintDestination Destination {get; set;}
		/// <summary>
		/// Print directory.
		/// </summary>
		string PrintDirectory {get; set;}
		/// <summary>
		/// Duplex print format.
		/// </summary>
		bool Duplex {get; set;}

		/// <summary>
		/// Query printer setup.
		/// </summary>
		bool Query(int hwnd);
		/// <summary>
		/// Save printer setup.
		/// </summary>
		void Save();
	}

	/// <summary>
	/// Interface to process server setup.
	/// </summary>
	[ComVisible(false)]
	public interface IProcessServerSetup
	{
		/// <summary>
		/// True indicates that application needs to be run on another host.
		/// </summary>
		bool UseProcessServer {get; set;}
		/// <summary>
		/// True indicates that a report needs to be run immediately.
		/// </summary>
		bool RunImmediately {get; set;}
		/// <summary>
		/// True indicates that a report only runs once when scheduled.
		/// </summary>
		bool IsScheduledOnce {get; set;}
		/// <summary>
		/// True indicates that a report runs once daily when scheduled.
		/// </summary>
		bool IsScheduledDaily {get; set;}
		/// <summary>
		/// Name of host where report should run.
		/// </summary>
		string SelectedHostName {get; set;}
		/// <summary>
		/// Starting run date/time of report when scheduled.
		/// </summary>
		DateTime ScheduleDate {get; set;}
		/// <summary>
		/// True indicates that a process server is optional.
		/// </summary>
		bool IsProcessServerOptional {get;}
		/// <summary>
		/// True indicates that report can only be run immediately.
		/// </summary>
		bool IsViewImmediatelyOnly {get;}
		/// <summary>
		/// True indicates that report can only be run using schedule options.
		/// </summary>
		bool IsViewScheduleOnly {get;}
		/// <summary>
		/// Number of hosts available in the host list.
		/// </summary>
		int HostCount {get;}
		/// <summary>
		/// True indicates that the host allows the report to be run using schedule options.
		/// </summary>
		bool HostMaySchedule {get;}
		/// <summary>
		/// True indicates that the host allows the report to be run now.
		/// </summary>
		bool HostMayDoImmediately {get;}
		/// <summary>
		/// User-supplied comment.
		/// </summary>
		string JobComment {get; set;}
		/// <summary>
		/// Name of computer on which application is running.
		/// </summary>
		string ClientComputerName {get;}
		/// <summary>
		/// True if a report type session.
		/// </summary>
		bool IsReportType {get;}
		/// <summary>
		/// True if a view type session.
		/// </summary>
		bool IsViewType {get;}
		/// <summary>
		/// True, if the process server setup is run in a remote session.
		/// </summary>
		bool IsRemoteSession {get;}
		/// <summary>
		/// List of available process servers to host application.
		/// </summary>
		void GetProcessServerHostList(out string[] hostNames, out string[] hostDescs, out int[] flags);
		/// <summary>
		/// Host description, network address and port number.
		/// </summary>
		void GetHostDetail(out string hostDesc, out string hostAddress, out int portNumber);
		/// <summary>
		/// Begin processing of view call.
		/// </summary>
		DateTime BeginCall(string viewCall);
		/// <summary>
		/// Finish processing of view call and return data.
		/// </summary>
		DateTime EndCall(string viewCall, out string data);
	}

	/// <summary>
	/// Interface to process server setup.
	/// </summary>
	[Guid("66DF0F74-492E-4d38-9DB7-9145E98253C7")]
	public interface IProcessServerSetupComInterop
	{
		/// <summary>
		/// True indicates that application needs to be run on another host.
		/// </summary>
		bool UseProcessServer {get; set;}
		/// <summary>
		/// True indicates that a report needs to be run immediately.
		/// </summary>
		bool RunImmediately {get; set;}
		/// <summary>
		/// True indicates that a report only runs once when scheduled.
		/// </summary>
		bool IsScheduledOnce {get; set;}
		/// <summary>
		/// True indicates that a report runs once daily when scheduled.
		/// </summary>
		bool IsScheduledDaily {get; set;}
		/// <summary>
		/// Name of host where report should run.
		/// </summary>
		string SelectedHostName {get; set;}
		/// <summary>
		/// Starting run date/time of report when scheduled.
		/// </summary>
		DateTime ScheduleDate {get; set;}

		/// <summary>
		/// True indicates that a process server for the application is available and not required.
		/// </summary>
		bool IsProcessServerOptional {get;}
		/// <summary>
		/// True indicates that host should only show that report can be run immediately.
		/// </summary>
		bool IsViewImmediatelyOnly {get;}
		/// <summary>
		/// True indicates that host should only show that report can be run using schedule options.
		/// </summary>
		bool IsViewScheduleOnly {get;}
		/// <summary>
		/// Number of hosts available in the host list.
		/// </summary>
		int HostCount {get;}
		/// <summary>
		/// True indicates that the host allows the report to be run using schedule options.
		/// </summary>
		bool HostMaySchedule {get;}
		/// <summary>
		/// True indicates that the host allows the report to be run now.
		/// </summary>
		bool HostMayDoImmediately {get;}
		/// <summary>
		/// User-supplied comment. Shows as "<c>Comment</c>" column in Schedule dialog.
		/// </summary>
		string JobComment {get; set;}
		/// <summary>
		/// Name of computer on which application is running.
		/// Used to schedule process server results back to same PC.
		/// </summary>
		string ClientComputerName {get;}
		/// <summary>
		/// True if a report type session.
		/// </summary>
		bool IsReportType {get;}
		/// <summary>
		/// True if a view type session.
		/// </summary>
		bool IsViewType {get;}
		/// <summary>
		/// True, if the process server setup is run in a remote session.
		/// </summary>
		bool IsRemoteSession {get;}
		/// <summary>
		/// List of available process servers to host application.
		/// </summary>
		void GetProcessServerHostList(out string[] hostNames, out string[] hostDescs, out int[] flags);
		/// <summary>
		/// Host description (for example, Spot Server) and network address and port number.
		/// </summary>
		void GetHostDetail(out string hostDesc, out string hostAddress, out int portNumber);

		/// <summary>
		/// Begin processing of view view call, go do work 'data' and return data.
		/// Legacy support
		/// </summary>
		DateTime BeginCall(string viewCall);
		/// <summary>
		/// Finish processing of view call, go do work 'viewCall' and return data.
		/// Legacy support
		/// </summary>
		DateTime EndCall(string viewCall, out string data);
	}


	/// <summary>
	/// Interface for report.
	/// </summary>
	[ComVisible(false)]
	public interface IReport : IDisposable
	{
		/// <summary>
		/// Get report name.
		/// </summary>
		string Name {get;}
		/// <summary>
		/// Gets and sets print destination.
		/// </summary>
		PrintDestination Destination {get; set;}
		/// <summary>
		/// Gets and sets number of print copies.
		/// </summary>
		int NumberOfCopies {get; set;}
		/// <summary>
		/// Gets and sets directory into which print jobs should be written.
		/// </summary>
		string PrintDirectory {get; set;}
		/// <summary>
		/// Gets and sets collation status.
		/// </summary>
		bool Collate {get; set;}
		/// <summary>
		/// Gets and sets print format.
		/// </summary>
		PrintFormat Format {get; set;}
		/// <summary>
		/// True indicates that report requires process server to be run.
		/// </summary>
		bool RequiresProcessServer {get;}
		/// <summary>
		/// Gets URL for reports in a web browser.
		/// </summary>
		string WebReportURL {get;}

		/// <summary>
		/// Sets a report parameter.
		/// </summary>
		bool SetParam (string paramName, string paramValue);
		/// <summary>
		/// Confirms the report settings, optionally showing a dialog.
		/// </summary>
		bool Confirm (bool showDialog, int hwnd);
		/// <summary>
		/// Prints the report.
		/// </summary>
		bool Print ();
		/// <summary>
		/// Gets the Crystal Reports document of the report.
		/// </summary>
		CrystalDecisions.CrystalReports.Engine.ReportDocument GetReportDocument ();
		/// <summary>
		/// Reinitializes the report.
		/// </summary>
		void ReInit ();
		/// <summary>
		/// Returns process server setup of the report.
		/// </summary>
		IProcessServerSetup GetIProcessServerSetup ();
		/// <summary>
		/// Sets the processing host.
		/// </summary>
		int CompleteProcessServerSettings ();
		/// <summary>
		/// Applies print setup to the report.
		/// </summary>
		void IPrinterSetup (IPrintSetup setup);
		/// <summary>
		/// Connects a program to the RALTAZA Messenger.
		/// </summary>
		void MsgrConnect (bool bShowDialog, out bool pVal);
		/// <summary>
		/// Disconnects a program from the RALTAZA Messenger.
		/// </summary>
		void MsgrDisconnect ();
	}

	/// <summary>
	/// Interface for report.
	/// </summary>
	[Guid("01E0E034-3582-4644-A629-B9A6AD306F07")]
	public interface IReportComInterop : IDisposable
	{
		/// <summary>
		/// Get report name.
		/// </summary>
		string Name {get;}
		/// <summary>
		/// Gets and sets print destination (see <c>PrintDestination</c>).
		/// </summary>
		PrintDestination Destination {get; set;}
		/// <summary>
		/// Gets and sets number of print copies.
		/// </summary>
		int NumberOfCopies {get; set;}
		/// <summary>
		/// Gets and sets directory into which print jobs should be written.
		/// </summary>
		string PrintDirectory {get; set;}
		/// <summary>
		/// Gets and sets collation status.
		/// </summary>
		bool Collate {get; set;}
		/// <summary>
		/// Gets and sets print restart state format.
		/// </summary>
		PrintFormat Format {get; set;}
		/// <summary>
		/// True indicates that report requires process server to be run.
		/// To set value, use <c>IReport.GetProcessServerSetup</c>.
		/// </summary>
		bool RequiresProcessServer {get;}
		/// <summary>
		/// Gets URL default and receives value from ODBC System DSN entry named HelpURL.  If the ODBC
		/// key value does not exist, will return an empty string.  URL should not end in a slash!.
		/// URL to reports in a web browser is type of URL that:
		/// http://server/ReportOE/oerpost.dll?EXE=%s&amp;IMG=Language&amp;SN=%s&amp;CO=%s&amp;DT=%s&amp;PR=%s
		/// </summary>
		string WebReportURL {get;}

		/// <summary>
		/// Sets a report parameter.
		/// </summary>
		bool SetParam (string paramName, string paramValue);
		/// <summary>
		/// Confirms the report settings, optionally showing a dialog.
		/// </summary>
		bool Confirm (bool showDialog, int hwnd);
		/// <summary>
		/// Prints the report.
		/// </summary>
		bool Print ();
		/// <summary>
		/// Sets the value of a report parameter to its default value without having to completely recreate the IReport object in RALTAZA.
		/// </summary>
		void ReInit();
		/// <summary>
		/// Returns IProcessServerSetup object that allows retrieval of process server information.
		/// </summary>
		ProcessServerSetup GetProcessServerSetup();

		/// <summary>
		/// Sets the processing host. Called right after GetReportProcessServerSetup.
		/// </summary>
		int CompleteProcessServerSettings ();
		/// <summary>
		/// Applies print setup to the report.
		/// </summary>
		void PrinterSetup (PrintSetup setup);
		/// <summary>
		/// Releases the report.
		/// </summary>
		new void Dispose ();
		/// <summary>
		/// Connects a program to the RALTAZA Messenger.
		/// </summary>
		void MsgrConnect (bool bShowDialog,out bool pVal);
		/// <summary>
		/// Disconnects a program from the RALTAZA Messenger.
		/// </summary>
		void MsgrDisconnect ();
	}

	/// <summary>
	/// Defines interface for session.
	/// </summary>
	[ComVisible(false)]
	public interface ISession : IDisposable
	{
		/// <summary>
		/// True if session is opened.
		/// </summary>
		bool IsOpened { get;}
		/// <summary>
		/// Gets user ID in session.  Blank if session is not opened.
		/// </summary>
		string UserID { get;}
		/// <summary>
		/// Gets Org ID in session.  Blank if session is not opened.
		/// </summary>
		string CompanyID { get;}
		/// <summary>
		/// Gets Company name in session.  Blank if session is not opened.
		/// </summary>
		string CompanyName { get;}
		/// <summary>
		/// Gets User's language preference  Blank if session is not opened.
		/// </summary>
		string UserLanguage { get;}
		/// <summary>
		/// Gets session date.
		/// </summary>
		DateTime SessionDate { get;}
		/// <summary>
		/// Gets application ID for which this Session has been opened.
		/// </summary>
		string AppID { get;}
		/// <summary>
		/// Gets application version for which this Session has been initialized.
		/// </summary>
		string AppVersion { get;}

		/// <summary>
		/// Gets programName of this RALTAZA reports are running under.
		/// </summary>
		string ProgramName { get;}
		/// <summary>
		/// Gets product series for which this Session has been opened.
		/// </summary>
		ProductSeries Product { get;}
		/// <summary>
		/// Gets Customer Care status.
		/// </summary>
		bool StatusCSActivated { get;}
		/// <summary>
		/// Gets currency availability status.
		/// </summary>
		bool StatusHomeCurrencyExists { get;}
		/// <summary>
		/// Gets whether reminders exist.
		/// </summary>
		bool StatusRemindersExist { get;}
		/// <summary>
		/// True if restart is active.
		/// </summary>
		bool StatusRestartRecsExist { get;}
		/// <summary>
		/// Indicates whether user has administration set to true.
		/// </summary>
		bool StatusUserIsAdmin { get;}
		/// <summary>
		/// Indicates True if session date is within a valid fiscal period.
		/// </summary>
		bool StatusSessionDateInFiscal { get;}
		/// <summary>
		/// Indicates True if session year is active.
		/// </summary>
		bool StatusSessionYearActive { get;}
		/// <summary>
		/// Indicates True if session period is open.
		/// </summary>
		bool StatusSessionPeriodOpen { get;}
		/// <summary>
		/// Indicates True if session period is locked.
		/// </summary>
		bool StatusWarnLockedSessionPeriod { get;}

		/// <summary>
		/// Indicates this Session is initiated through remote procedure call.
		/// by COM+ or via RemSvr for example.
		/// </summary>
		bool IsRemote { get;}
		/// <summary>
		/// Indicates this Session is initialized on the server machine.  Returns false if not
		/// initialized yet (use IsOpen to see if opened).
		/// </summary>
		bool IsServerMachine {get;}
		/// <summary>
		/// Indicates that this Session is being used with a client that has custom UI, such
		/// as a desktop client or non-advantage Workbench client.  Set this to true so
		/// the session will not try to launch ui paths and other window dependant functions.
		/// </summary>
		bool ManagedClient {get; set;}

		/// <summary>
		/// Gets errors that have been collected.
		/// </summary>
		IErrors IErrors { get;}
		/// <summary>
		/// Gets reference to IOrganzations object.
		/// </summary>
		IOrganizations IOrganizations { get;}
		/// <summary>
		/// Gets IMultiuser interface pointer to call to lock applications.
		/// </summary>
		IMultiuser IMultiuser { get;}

		/// <summary>
		/// Gets codebase URL under which the RALTAZA software is running.  Used to display
		/// STYLE elements that are embedded in RALTAZA format resource strings.
		/// </summary>
		string Codebase {get;}
		/// <summary>
		/// If set, requires the version of the application requested during Init; otherwise
		/// accepts any application version.
		/// </summary>
		bool EnforceAppVersion {get; set;}
		/// <summary>
		/// Gets URL of product documentation.
		/// </summary>
		string HelpURL {get;}
		/// <summary>
		/// Gets URL of system help.
		/// </summary>
		string SystemHelpURL {get;}
		/// <summary>
		/// Gets or sets location of help.
		/// </summary>
		string HelpPath {get; set;}
		/// <summary>
		/// Gets major version number.
		/// </summary>
		int RALTAZAVersionMajor { get;}
		/// <summary>
		/// Gets minor version number.
		/// </summary>
		int RALTAZAVersionMinor { get;}
		/// <summary>
		/// Gets build version number.
		/// </summary>
		int RALTAZAVersionBuild { get;}
		/// <summary>
		/// Gets revision version number.
		/// </summary>
		int RALTAZAVersionRevision { get;}

		/// <summary>
		/// True if RALTAZA Messenger is installed.
		/// </summary>
		bool MsgrInstalled {get;}
		/// <summary>
		/// True if company uses combined currency rates.
		/// </summary>
		bool CompanyIsCombined { get;}

		/// <summary>
		/// Used to initialize a session.
		/// </summary>
		bool Init (string objectHandle, string appID, string programName, string appVersion);
		/// <summary>
		/// Used to initialize a session.  This interface is used when the USER is not logged on.
		/// The key passed to this function identifies the encrypted objectData language passed to the
		/// open. This is applicable only when a non-windows framework has determined the users language (admin lpgin).
		/// <para>Can be used by remote clients from Internet Explorer.  Not supported unless follow by a Logon or Open.</para>
		/// </summary>
		bool InitEx (string directory, string objectHandle, string appID, string programName, string appVersion);
		/// <summary>
		/// Replaces initializeEX with extra arguments for behavior modification of session initialization.
		/// Behavior can be modified for managed clients using the value of 1 (MANAGEDCLIENT).  Using this
		/// value will set IsMangedClient property to true and will prevent windows UI calls from being made
		/// remotely from the server. Behavior can be modified for system status heartbeat databases.
		/// Behavior can be modified for managed clients using the value of 4 (SYSHEARTBEAT). Using this value
		/// will cause the session not call any AFC apis or webcom calls.  This heartbeat fable replaces the
		/// system.  Can be used by remote clients from Internet Explorer.  Not supported unless follow by a Logon or Open.
		/// </summary>
		bool InitEx2 (string directory, string objectHandle, string appID, string programName, string appVersion, int behavior);

		/// <summary>
		/// Sets session object up for remote connect.  COM+ usage only!  Do not
		/// call remote functions in this type of session.  Called just before IPersistPropertyBag::Load
		/// especially when creating objects IN COM+.
		/// </summary>
		void RemoteConnect (string hostname, string username, string domain, string password);

		/// <summary>
		/// Attempts to log on to an ODBC DSN with the user ID, password, and ODBC DSN (RALTAZA Organization code).
		/// </summary>
		void Open (string userID, string password, string companyID, DateTime sessionDate, int flags);
		/// <summary>
		/// Opens a session with a Windows login.
		/// </summary>
		void OpenWin (string domain, string winUserID, string password, string companyID, DateTime sessionDate, int flags);

		/// <summary>
		/// Open an IDBLink interface, different configurations for data connections.
		/// </summary>
		IDBLink OpenIDBLink (DBLinkType type, DBLinkFlags flags);
		/// <summary>
		/// Sets the value of a code that can be 'peek'ed from web applications using MS-IIS url's,
		/// as code path execution does not continue after ASP has returned output.
		/// </summary>
		void SetLegacyReturnCode (short returnCode);
		/// <summary>
		/// Gets the value of a code that can be 'peek'ed from web applications using MS-IIS url's,
		/// as code path execution does not continue after ASP has returned output.
		/// </summary>
		void GetLegacyReturnCode (out short returnCode);

		/// <summary>
		/// Get rate type description
		/// </summary>
		bool GetCurrencyRateTypeDescription (string rateType, out string rateTypeDescription);

		/// <summary>
		/// Gets a string from .RALTAZA/rsc/<code><language>/<appid>.rsc</code> file with the matching resource ID,
		/// no string substitution is done.  Strings returned in this function may contain format strings
		/// conforming to RALTAZA printf format for message prompts, menus etc. (see IAMessage::Arg for more details),
		/// and "db.*" fields which can be extracted though the "Fields" macro for RALTAZA reports only with
		/// RALTAZA Macro reporting begins. ( see doc for info on the RALTAZA Macro Magic for RTF rich text format 1.5
		/// reports ).  Currently supporting GERMAN, CANADA_FRENCH, FRENCH, US, and a default US_ENGLISH.
		/// </summary>
		string RscGetString (string appID, int rscID);

		/// <summary>
		/// Create a new profile.  If the name already exists, it will be replaced.
		/// </summary>
		void CreateProfile (string profileID, string profileDesc);
		/// <summary>
		/// Returns ids and descriptions of all available profiles for the current session/user.
		/// </summary>
		void GetProfiles (out string[] profileIDs, out string[] profileDescs);
		/// <summary>
		/// Returns an array of control names that are hidden in the UI.  If a UI key is provided, only
		/// controls applicable to that UI key will be returned.
		/// </summary>
		string[] GetProfileCustomizations (string profileID, string uiKey);
		/// <summary>
		/// Sets the array of control names to hide in the UI.  If the uiKey is not provided, then all
		/// controls should be hidden (provided that they are hideable - you cannot hide report/menu items).
		/// </summary>
		void SaveProfileCustomizations (string[] profileIDs, string uiKey, string[] hiddenControls);
		/// <summary>
		/// Given an RALTAZA UI path in <c> appid;uiId;menuId </c> or <c> appid;uiId </c> format, this will
		/// return an array of all ACTIVE profiles for which the UI path has hidden controls.  The returned
		/// array of hidden control names may be null, which means that none of the controls for this path should be hidden.
		/// </summary>
		string[] GetUserCustomizations (string uiKey);

		/// <summary>
		/// Creates an object handle.
		/// </summary>
		void CreateObjectHandle (string objectID, string objectKey, out string objectHandle, out string clsid, out string codebase);
		/// <summary>
		/// Creates an object handle with extra data.
		/// </summary>
		void CreateObjectHandle3 (string objectID, string objectKey, string sExtra, out string objectHandle, out string clsid, out string codebase);
		/// <summary>
		/// Gets the object key.
		/// </summary>
		string GetObjectKey ();
		/// <summary>
		/// Gets the CLSID and codebase of an object.
		/// </summary>
		bool GetObjectCLSID (string objectID, int reserved, out string clsid, out string codebase);
		/// <summary>
		/// Gets the installed reports of an application.
		/// </summary>
		string[] GetInstalledReports (string appID);
		/// <summary>
		/// Gets a key from an application INI file.
		/// </summary>
		bool GetIniFileKey (string appID, string primaryKey, string secondaryKey, out string keyData);
		/// <summary>
		/// Changes a user password.
		/// </summary>
		bool SetPW (string userID, string oldPw, string newPw);
		/// <summary>
		/// Gets password expiry information.
		/// </summary>
		void DoesPWExpireToday (string userID, string pw, out bool expiresToday, out bool expiresInTwoWeeks, out int daysLeft);
		/// <summary>
		/// Gets the minimum password length.
		/// </summary>
		int GetMinimumPasswordLength ();
		/// <summary>
		/// Clones the session for an organization.
		/// </summary>
		ISession IClone (string orgID);
		/// <summary>
		/// Gets the license status of an application.
		/// </summary>
		LicenseStatus LicenseStatus (string appID, string appVersion);
		/// <summary>
		/// Gets a property.
		/// </summary>
		object PropertyGet (string objectID, string menuID, string keyword, string appID, string appVersion, PropertyType type, out int status);
		/// <summary>
		/// Gets a property.
		/// </summary>
		object PropertyGet (string objectID, string menuID, string keyword, PropertyType type, out int status);
		/// <summary>
		/// Puts a property.
		/// </summary>
		void PropertyPut (string objectID, string menuID, string keyword, string appID, string appVersion, object propertyValue, out int status);
		/// <summary>
		/// Puts a property.
		/// </summary>
		void PropertyPut (string objectID, string menuID, string keyword, object propertyValue, out int status);
		/// <summary>
		/// Clears a property.
		/// </summary>
		void PropertyClear (string objectID, string menuID, string keyword, string appID, string appVersion, out int status);
		/// <summary>
		/// Clears a property.
		/// </summary>
		void PropertyClear (string objectID, string menuID, string keyword, out int status);
		/// <summary>
		/// Gets the dependencies of a program.
		/// </summary>
		void GetDependencies (string appID, string pgmName, string appVersion, string language, short codebaseType, out string[] clsids, out string[] codebases);
		/// <summary>
		/// Pauses macro recording.
		/// </summary>
		void MacroPause ();
		/// <summary>
		/// Resumes macro recording.
		/// </summary>
		void MacroResume ();
		/// <summary>
		/// Records an object in a macro.
		/// </summary>
		void MacroRecordObject (int hwnd, string objectName);
		/// <summary>
		/// Selects a report.
		/// </summary>
		IReport IReportSelect (string reportName, string programID, string menuID);
		/// <summary>
		/// Gets a progress meter.
		/// </summary>
		IMeter GetIMeter ();
		/// <summary>
		/// Gets print setup.
		/// </summary>
		IPrintSetup GetIPrintSetup (string programID, string menuID);
		/// <summary>
		/// Uploads file data.
		/// </summary>
		void InternalUpload (int key, string filename, int root, string subDir, byte[] data, bool more);
		/// <summary>
		/// Downloads file data.
		/// </summary>
		void InternalDownload (int key, int root, string subPath, out string filename, out byte[] data, out bool moreFile, out bool moreData);
		/// <summary>
		/// Changes a user password and returns an error code.
		/// </summary>
		int SetPWWithErrorCode (string userID, string oldPw, string newPw, out bool bChanged);
		/// <summary>
		/// Converts status data to a string.
		/// </summary>
		void GetStatusString (int lDataSize, int lNum, byte[] data, out string dataOut);
		/// <summary>
		/// Converts a string to status data.
		/// </summary>
		void SetStatusString (int lDataSize, int lNum, string dataIn, out byte[] dataOut);
		/// <summary>
		/// Gets flag data.
		/// </summary>
		void GetFlagData (int lDataSize, int lNum, byte[] dataIn, out byte[] dataOut);
		/// <summary>
		/// Sets flag data.
		/// </summary>
		void SetFlagData (int lDataSize, int lNum, byte[] dataIn, out byte[] dataOut);
		/// <summary>
		/// Gets the last modification date of a file.
		/// </summary>
		DateTime GetDateFileLastModified (string strFileName);
		/// <summary>
		/// Appends a command to the session macro.
		/// </summary>
		void SessionMacroAppend (string cmdInString);
		/// <summary>
		/// Gets the user ID for a Windows user.
		/// </summary>
		void GetRaltazaUserID (string domain, string winUserID, out string raltazaUserID);
		/// <summary>
		/// Gets macro data.
		/// </summary>
		int GetMacroData ();
		/// <summary>
		/// Gets the version.
		/// </summary>
		void GetASVersion (out string version);
		/// <summary>
		/// Activates Customer Care.
		/// </summary>
		void ActivateASCS ();
		/// <summary>
		/// Creates a user token.
		/// </summary>
		void CreateUserToken (int timeout, out string pUserToken);
		/// <summary>
		/// Deletes a user token.
		/// </summary>
		void DeleteUserToken (string userToken);
		/// <summary>
		/// Opens a session with a user token.
		/// </summary>
		void OpenWithToken (string userToken, DateTime sessionDate, int flags);
		/// <summary>
		/// Gets an internal database link of the session.
		/// </summary>
		IDBLink GetSessionIntIDBLink (DBLinkType type, DBLinkFlags flags);
		/// <summary>
		/// Logs an advisor event.
		/// </summary>
		void LogAdvisorEvent (AdvisorEvent eEvent, object[] infoTypes, object[] values);
		/// <summary>
		/// Gets the color code of a company.
		/// </summary>
		void GetCompanyColorCode (string orgID, out int colorCode);
		/// <summary>
		/// Gets the modernization level of an application.
		/// </summary>
		void GetAppModernizationLevel (string appID, out int level);
		/// <summary>
		/// Gets the companies available to a user.
		/// </summary>
		void GetUserListOfCompanies (string userID, string password, out int securedOrgsCount, out Organization[] orgs);
		/// <summary>
		/// Gets the companies of the authenticated user.
		/// </summary>
		void UserAuthenticatedListOfCompanies (out int UserAuthenticatedLoC);
		/// <summary>
		/// Gets engagement information.
		/// </summary>
		void getEngagementInfo (out string outData);
	}
}
