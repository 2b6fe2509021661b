/*
 * Runs a console process that listens on a TCP remoting channel and publishes one shared
 * RemotingManager plus client-activated Session objects. The port comes from
 * RemotingManager.SessionPort and the bind address from the BindTo setting. A registry value
 * decides whether the binary formatter sits behind an extra server sink. The main thread then
 * sleeps for good, keeping the channel open.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using Microsoft.Win32;

namespace RALTAZA.Advantage.Server
{
	/// <summary>
	/// Hosts RemotingManager and the server Session over .NET Remoting TCP, so that
	/// Session.RemoteConnect runs its sessions in this process.
	/// </summary>
	class Program
	{
		const string REGKEY_CONFIGURATION = @"SOFTWARE\RALTAZA International, Inc.\RALTAZA\Configuration";
		const string REGVAL_REMOTINGCUSTOMCHANNEL = "RemotingCustomChannel";

		static void Main(string[] args)
		{
			IDictionary properties = new Hashtable();
			properties["port"] = RemotingManager.SessionPort;
			properties["bindTo"] = ConfigurationManager.AppSettings["BindTo"];

			BinaryServerFormatterSinkProvider formatter = new BinaryServerFormatterSinkProvider();
			// Full lets the binary formatter accept object references and any serializable type in
			// incoming calls; the default Low level rejects them.
			formatter.TypeFilterLevel = TypeFilterLevel.Full;
			IServerChannelSinkProvider provider = formatter;

			// The same registry value as the client's: the encrypting sink unless it is 0.
			RegistryKey configKey = Registry.LocalMachine.OpenSubKey(REGKEY_CONFIGURATION);
			// A missing key or value counts as 1, so the extra sink is used; a non-numeric stored
			// value makes int.Parse throw.
			if (configKey == null || int.Parse(configKey.GetValue(REGVAL_REMOTINGCUSTOMCHANNEL, 1).ToString()) != 0)
			{
				provider = new ServerChannelSinkProvider { Next = formatter };
			}

			ChannelServices.RegisterChannel(new TcpServerChannel(properties, provider), false);
			RemotingConfiguration.ApplicationName = "a4wnetsv";
			// Singleton means every client call reaches one instance, which never expires because
			// InitializeLifetimeService returns null.
			RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemotingManager), "RemotingManagerService/RemotingManager", WellKnownObjectMode.Singleton);
			RemotingConfiguration.RegisterActivatedServiceType(typeof(Session));

			Console.WriteLine("Listening on {0}:{1}", properties["bindTo"], properties["port"]);
			// Main never returns, so the process serves until it is killed.
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
