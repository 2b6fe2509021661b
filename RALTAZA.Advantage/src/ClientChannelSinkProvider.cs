using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.InteropServices;

namespace RALTAZA.Advantage
{
	/// <summary>
	/// Provider for the client sink chain. Each provider builds one ClientChannelSink that wraps
	/// whatever the rest of the chain produced.
	/// </summary>
	[ComVisible(false)]
	public class ClientChannelSinkProvider : IClientChannelSinkProvider
	{
		public ClientChannelSinkProvider()
		{
		}

		
		/// <summary>
		/// Remoting configuration creates providers through this signature. The properties and
		/// provider data are accepted but not used.
		/// </summary>
		public ClientChannelSinkProvider(IDictionary properties, ICollection providerData)
		{
		}


        //
        // Creates the sink chain for the outgoing message.
        //  
        public IClientChannelSink CreateSink(
            IChannelSender channel,
            string url,
            Object remoteChannelData)
        {
            // Stays null when this is the last provider, so the new sink ends the chain.
            IClientChannelSink nextSink = null;

            // Calls CreateSink on the next provider in the provider chain.
            if (_next != null)
            {
                nextSink = _next.CreateSink(
                    channel, url, remoteChannelData);

                // Return null if the next sink returns null.
                if (nextSink == null)
                {
                    // A null from further down means the chain cannot be built, so no sink is made
                    // here either.
                    return null;
                }
            }

            // Creates the current sink
            //  passing the next sink as a parameter.
            return new ClientChannelSink(nextSink);
        }


        public IClientChannelSinkProvider Next
        {
            get
            {
                return _next;
            }
            set
            {
                _next = value;
            }
        }

		private IClientChannelSinkProvider _next;
	}
}
