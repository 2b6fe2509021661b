/*
 * Supplies the remoting configuration with ServerChannelSink instances. It builds the rest of the
 * provider chain first, so each new sink wraps the sink created by the next provider, or null when
 * no provider follows.
 */
using System.Collections;
using System.Runtime.Remoting.Channels;

namespace RALTAZA.Advantage.Server
{
	public class ServerChannelSinkProvider : IServerChannelSinkProvider
	{
		private IServerChannelSinkProvider _next;

		public ServerChannelSinkProvider() { }
		public ServerChannelSinkProvider(IDictionary properties, ICollection providerData) { }

		public void GetChannelData(IChannelDataStore channelData) { }

		public IServerChannelSink CreateSink(IChannelReceiver channel)
		{
			IServerChannelSink next = null;
			if (_next != null)
				next = _next.CreateSink(channel);

			return new ServerChannelSink(next);
		}

		public IServerChannelSinkProvider Next
		{
			set { _next = value; }
			get { return _next; }
		}
	}
}
