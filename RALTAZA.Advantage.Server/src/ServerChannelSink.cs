/*
 * Server channel sink that decrypts incoming remoting request streams and encrypts their responses
 * with a per-client symmetric key. A client's DES key and IV arrive RSA-encrypted in the a4wk and
 * a4wiv headers and are unwrapped with the server's RSA key. When the request carries an a4wid
 * header, the pair is cached under that id and reused for later requests with the same id. Each
 * request is decrypted, passed to the next sink, and its response stream is encrypted with the
 * same key; the a4we header can switch this off for a request.
 */
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace RALTAZA.Advantage.Server
{
	class ServerChannelSink : IServerChannelSink
	{
		/// <summary>
		/// RSA key in the XML form that SetupCrypto loads; it unwraps the key and IV sent by each
		/// client.
		/// </summary>
		static string _pk = "<RSA_PRIVATE_KEY_XML_PLACEHOLDER>";

		/// <summary>
		/// Holds one client's key and IV; the constructor and both getters copy the arrays, so
		/// callers never share the stored buffers.
		/// </summary>
		private class ClientKey
		{
			private byte[] _key;
			private byte[] _iv;

			public ClientKey(byte[] key, byte[] iv)
			{
				_key = new byte[key.Length];
				key.CopyTo(_key, 0);
				_iv = new byte[iv.Length];
				iv.CopyTo(_iv, 0);
			}

			public byte[] Key
			{
				get
				{
					byte[] ret = new byte[_key.Length];
					_key.CopyTo(ret, 0);
					return ret;
				}
			}
			public byte[] IV
			{
				get
				{
					byte[] ret = new byte[_iv.Length];
					_iv.CopyTo(ret, 0);
					return ret;
				}
			}
		}
		IServerChannelSink _nextSink;

		/// <summary>
		/// Maps an a4wid header value to that client's ClientKey; every read and write happens
		/// under lock(this).
		/// </summary>
		private Hashtable _clientKeys = new Hashtable();
		RSACryptoServiceProvider _rsa;
		Hashtable _prop = new Hashtable();

		public ServerChannelSink(IServerChannelSink nextSink)
		{
			_nextSink = nextSink;
			this.SetupCrypto();
		}

		/// <summary>
		/// The channel argument is not used; both constructors do the same setup.
		/// </summary>
		public ServerChannelSink(IChannelReceiver channel, IServerChannelSink nextSink)
		{
			_nextSink = nextSink;
			this.SetupCrypto();
		}

		private void SetupCrypto()
		{
			try
			{
				CspParameters cp = new CspParameters();
				// Uses the machine-level key store instead of the current user's.
				cp.Flags = CspProviderFlags.UseMachineKeyStore;
				_rsa = new RSACryptoServiceProvider(cp);
				_rsa.FromXmlString(_pk);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Reads the whole input in 2048-byte chunks through an encrypting CryptoStream.
		/// FlushFinalBlock writes the padded last block. The bytes are copied into a new stream
		/// before the CryptoStream is closed, because closing it also closes bufferStream; the
		/// returned stream starts at position 0.
		/// </summary>
		private MemoryStream Encrypt(Stream inStream, SymmetricAlgorithm encProvider)
		{
			MemoryStream bufferStream = new MemoryStream();
			CryptoStream outStream = new CryptoStream(bufferStream, encProvider.CreateEncryptor(), CryptoStreamMode.Write);
			byte[] buffer = new byte[2048];
			int count;
			while((count = inStream.Read(buffer, 0, buffer.Length)) > 0)
				outStream.Write(buffer, 0, count);

			outStream.Flush();
			outStream.FlushFinalBlock();

			MemoryStream ret = new MemoryStream(bufferStream.ToArray());
			outStream.Close();
			outStream.Clear();

			return ret;
		}
		/// <summary>
		/// Copies all of the ciphertext into memory first and rewinds it, then reads plaintext
		/// through a decrypting CryptoStream. The result is rewound to position 0 so the next sink
		/// reads it from the start.
		/// </summary>
		private MemoryStream Decrypt(Stream inStream, SymmetricAlgorithm encProvider)
		{
			MemoryStream bufferStream = new MemoryStream();
			byte[] buffer = new byte[2048];
			int count;
			while((count = inStream.Read(buffer, 0, buffer.Length)) > 0)
				bufferStream.Write(buffer, 0, count);

			bufferStream.Position = 0;
			CryptoStream outStream = new CryptoStream(bufferStream, encProvider.CreateDecryptor(), CryptoStreamMode.Read);
			MemoryStream ret = new MemoryStream();
			while((count = outStream.Read(buffer, 0, buffer.Length)) > 0)
				ret.Write(buffer, 0,count);

			outStream.Close();
			outStream.Clear();
			ret.Position = 0;

			return ret;
		}
		#region IServerChannelSink Members

		public ServerProcessing ProcessMessage(
			IServerChannelSinkStack sinkStack,
			IMessage requestMsg,
			ITransportHeaders requestHeaders,
			Stream requestStream,
			out IMessage responseMsg,
			out ITransportHeaders responseHeaders,
			out Stream responseStream)
		{
			// get the id out of the headers
			byte[] key;
			byte[] iv;
			// Without an a4wid header the keys are never cached, so every such request must carry
			// a4wk and a4wiv.
			string id = (string)requestHeaders["a4wid"];
			bool exist = false;
			if(id != null)
				lock(this)
					exist = _clientKeys.Contains(id);
			if(!exist)
			{
				try
				{
					// A missing or malformed header makes the Base64 conversion or the RSA
					// decryption throw, and the exception leaves ProcessMessage.
					string keyStr = (string)requestHeaders["a4wk"];
					string ivStr = (string)requestHeaders["a4wiv"];
					byte[] keyCypher = Convert.FromBase64String(keyStr);
					byte[] ivCypher = Convert.FromBase64String(ivStr);
					RSAPKCS1KeyExchangeDeformatter keyFormater = new RSAPKCS1KeyExchangeDeformatter(_rsa);
					byte[] dKey = keyFormater.DecryptKeyExchange(keyCypher);
					byte[] dIV = keyFormater.DecryptKeyExchange(ivCypher);
					key = new byte[dKey.Length];
					dKey.CopyTo(key, 0);
					iv = new byte[dIV.Length];
					dIV.CopyTo(iv, 0);
					Console.WriteLine("New client key");
					if(id != null)
						lock(this)
							_clientKeys.Add(id, new ClientKey(key, iv));
				}
				catch(Exception)
				{
					throw;
				}
			}
			else
				lock(this)
				{
					ClientKey ck = (ClientKey)_clientKeys[id];
					key = ck.Key;
					iv = ck.IV;
				}

			// Encryption defaults to on; only an a4we value that parses to 0 turns it off. For
			// example, "0" passes requestStream through as is, while "abc" fails to parse, is
			// ignored and leaves encryption on.
			int encrypt = 1;
			try
			{
				object oEncrypt =  requestHeaders["a4we"];
				if(oEncrypt != null)
					encrypt = Int32.Parse(oEncrypt.ToString());
			}
			catch(Exception)
			{
			}

			SymmetricAlgorithm provider = null;
			Stream iStream;
			if(encrypt != 0)
			{
				provider = SymmetricAlgorithm.Create("DES");
				provider.Key = key;
				provider.IV = iv;
				iStream = this.Decrypt(requestStream, provider);
			}
			else
				iStream = requestStream;

			// Pushes this sink with no state; it is popped again for Complete and OneWay, and
			// stored for Async.
			sinkStack.Push(this, null);
			// Passes a null message so that a later sink builds the message from iStream.
			ServerProcessing ret = _nextSink.ProcessMessage(
				sinkStack,
				null,
				requestHeaders,
				iStream,
				out responseMsg,
				out responseHeaders,
				out responseStream);

			// provider was created above whenever encrypt is nonzero; Clear releases its key
			// material once the response is encrypted.
			if(encrypt != 0 && responseStream != null)
			{
				responseStream = this.Encrypt(responseStream, provider);
				provider.Clear();
			}

			switch(ret)
			{
				case ServerProcessing.Complete:
					sinkStack.Pop(this);
					break;
				case ServerProcessing.OneWay:
					sinkStack.Pop(this);
					break;
				case ServerProcessing.Async:
					sinkStack.Store(this, null);
					break;
			}
			return ret;
		}
		public void AsyncProcessResponse(
			IServerResponseChannelSinkStack sinkStack,
			object state,
			IMessage msg,
			ITransportHeaders headers,
			Stream stream)
		{
			// Hands the asynchronous response up the stack without touching the stream.
			sinkStack.AsyncProcessResponse(msg, headers, stream);
		}

		public Stream GetResponseStream(
			IServerResponseChannelSinkStack sinkStack,
			object state,
			IMessage msg,
			ITransportHeaders headers)
		{
			// Returning null leaves the creation of the response stream to the caller.
			return null;
		}

		public IServerChannelSink NextChannelSink
		{
			get { return _nextSink; }
		}

		#endregion

		#region IChannelSinkBase Members

		public System.Collections.IDictionary Properties
		{
			get
			{
				return _prop;
			}
		}

		#endregion
	}
}
