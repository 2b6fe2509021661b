// Stand-in for Windows sign-on, which no machine here has: the accepted users are the host's
// setting AcceptedUsers, as "DOMAIN\user=password" entries separated by ';'.
using System;
using System.Configuration;
using System.Linq;

namespace RALTAZA.Advantage.Server
{
	internal static class SignOn
	{
		public static bool IsValid(string username, string domain, string password)
		{
			string accepted = ConfigurationManager.AppSettings["AcceptedUsers"] ?? "";
			return accepted.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
				.Any(entry => string.Equals(entry.Substring(0, Math.Max(entry.IndexOf('='), 0)), domain + "\\" + username, StringComparison.OrdinalIgnoreCase)
					&& entry.Substring(entry.IndexOf('=') + 1) == password);
		}
	}
}
