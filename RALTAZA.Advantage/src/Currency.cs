/*
 * Represents one currency definition and answers currency-block questions for a given date. A
 * currency is created by either a DBLink or a Session. The parent-type tag recorded by the chosen
 * constructor decides which parent's server object serves each block query. Every query rethrows
 * the server's exception as-is for managed clients and replaces it with its inner exception
 * otherwise.
 */
using System;
using System.Runtime.InteropServices;

namespace RALTAZA.Advantage
{
	// *** MIDL_INTERFACE("A05D4586-FC66-49cf-864D-F7F583CDD400") ***
	[Guid("A05D4586-FC66-49cf-864D-F7F583CDD400"), 
		ClassInterface(ClassInterfaceType.None)]
	public class Currency : RALTAZA.Advantage.ICurrencyComInterop, RALTAZA.Advantage.ICurrency
	{
		private DBLink _parentDBLink;
		private Session _parentSession;
		/// <summary>
		/// Fixed at construction. Only the parent field matching this tag is set; the other stays
		/// null.
		/// </summary>
		private CurrencyParentType _currencyParentType;
		private Server.Session.Currency _svrCurrency;
		
		/// <summary>
		/// Only PARENT_DBLINK is tested by name. Each switch sends every other value, including
		/// PARENT_SESSION, to the session branch through default.
		/// </summary>
		private enum CurrencyParentType
		{
			PARENT_DBLINK = 1,
			PARENT_SESSION = 2
		};

		internal Currency(DBLink parent, Server.Session.Currency svrCurrency)
		{
			_parentDBLink = parent;
			_currencyParentType = CurrencyParentType.PARENT_DBLINK;
			_svrCurrency = svrCurrency;
		}

		internal Currency(Session parent, Server.Session.Currency svrCurrency)
		{
			_parentSession = parent;
			_currencyParentType = CurrencyParentType.PARENT_SESSION;
			_svrCurrency = svrCurrency;
		}

		public string Code { get { return _svrCurrency.Code; } }
		public string Description { get { return _svrCurrency.Description; } }
		public string Symbol { get { return _svrCurrency.Symbol; } }
		public ushort Decimals { get { return _svrCurrency.Decimals; } }
		public CurrencySymbolDisplay SymbolDisplay { get { return _svrCurrency.SymbolDisplay; } }
		public char ThousandSeparator { get { return _svrCurrency.ThousandsSeparator; } }
		public char DecimalSeparator { get { return _svrCurrency.DecimalSeparator; } }
		public CurrencyNegativeDisplay NegativeDisplay { get { return _svrCurrency.NegativeDisplay; } }

		/// <summary>
		/// Asks the parent's server object whether this currency, identified by its Code, is a
		/// block master on date under the given match rule. On the link path, the managed-client
		/// flag is read through the link's parent session.
		/// </summary>
		public bool IsBlockMaster(System.DateTime date, CurrencyBlockDateMatch blockDateMatch)
		{
			switch (_currencyParentType)
			{
				case CurrencyParentType.PARENT_DBLINK:
					try
					{
						return _parentDBLink.SvrDBLink.CurIsBlockMaster(_svrCurrency.Code, date, blockDateMatch);
					}
					catch (DBLinkException exc)
					{
						if (_parentDBLink.Parent.ManagedClient)
							throw;
						else
							throw exc.InnerException;
					}
				default:
					try
					{
						return _parentSession.SvrSession.CurIsBlockMaster(_svrCurrency.Code, date, blockDateMatch);
					}
					catch (SessionException exc)
					{
						if (_parentSession.ManagedClient)
							throw;
						else
							throw exc.InnerException;
					}
			}
		}

		/// <summary>
		/// Same routing as IsBlockMaster. It passes this currency's Code first and currencyCode
		/// second to CurIsBlockConbination.
		/// </summary>
		public bool IsBlockCombinationWith(string currencyCode, System.DateTime date, CurrencyBlockDateMatch blockDateMatch)
		{
			switch (_currencyParentType)
			{
				case CurrencyParentType.PARENT_DBLINK:
					try
					{
						return _parentDBLink.SvrDBLink.CurIsBlockConbination(_svrCurrency.Code, currencyCode, date, blockDateMatch);
					}
					catch (DBLinkException exc)
					{
						if (_parentDBLink.Parent.ManagedClient)
							throw;
						else
							throw exc.InnerException;
					}
				default:
					try
					{
						return _parentSession.SvrSession.CurIsBlockConbination(_svrCurrency.Code, currencyCode, date, blockDateMatch);
					}
					catch (SessionException exc)
					{
						if (_parentSession.ManagedClient)
							throw;
						else
							throw exc.InnerException;
					}
			}
		}

		/// <summary>
		/// Interface form of IsBlockMember. When the result is false the rate is null, and the
		/// as-cast keeps it null.
		/// </summary>
		public bool IsIBlockMember(System.DateTime date, CurrencyBlockDateMatch blockDateMatch, out ICurrencyRate rate)
		{
			CurrencyRate outRate;
			bool ret = this.IsBlockMember(date, blockDateMatch, out outRate);
			rate = outRate as ICurrencyRate;
			return ret;
		}

		// *** HRESULT IsBlockMember([in] CurrencyBlockDateMatch blockDateMatch, [in] DATE date, [out, retval] ICurrencyRate **rate) ***
		public bool IsBlockMember(System.DateTime date, CurrencyBlockDateMatch blockDateMatch, out CurrencyRate rate)
		{
			// Each branch either assigns both ret and svrRate or leaves by throwing, which is what
			// lets them be read after the switch.
			Server.Session.CurrencyRate svrRate;
			bool ret;
			switch (_currencyParentType)
			{
				case CurrencyParentType.PARENT_DBLINK:
					try
					{
						ret = _parentDBLink.SvrDBLink.CurIsBlockMember(_svrCurrency.Code, date, blockDateMatch, out svrRate);
					}
					catch (DBLinkException exc)
					{
						if (_parentDBLink.Parent.ManagedClient)
							throw;
						else
							throw exc.InnerException;
					}
					break;
				default:
					try
					{
						ret = _parentSession.SvrSession.CurIsBlockMember(_svrCurrency.Code, date, blockDateMatch, out svrRate);
					}
					catch (SessionException exc)
					{
						if (_parentSession.ManagedClient)
							throw;
						else
							throw exc.InnerException;
					}
					break;
			}
			// A rate wrapper is built only when the currency is a member. On false, rate is null
			// whatever the server put in svrRate.
			if (ret)
				rate = new CurrencyRate(svrRate);
			else
				rate = null;
			return ret;
		}
	}
}
