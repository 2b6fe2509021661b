/*
 * Encrypts each outgoing .NET Remoting request with a process-wide DES key and decrypts the reply
 * before passing it back up the client sink chain. The first instance built creates the key, the
 * IV and a GUID client id, wraps the key and IV with an RSA public key read from an embedded
 * resource, and keeps everything in static fields that later instances reuse. Each sync or async
 * call writes the id and the wrapped key and IV into the transport headers. It then either
 * encrypts the body or marks it as clear text, depending on the static UseEncryption switch, which
 * is read once when the call starts. The async path pushes that choice onto the sink stack so the
 * response is decrypted only if the request was encrypted.
 */
using System;
using System.IO;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Security.Cryptography;
using System.Resources;
using System.Reflection;
using System.Runtime.InteropServices;

namespace RALTAZA.Advantage
{
	[ComVisible(false)]
	internal class ClientChannelSink : IClientChannelSink
	{
		/// <summary>
		/// Shared DES instance; the Key and IV it generates are the secret used for every request
		/// and reply in the process.
		/// </summary>
		private static SymmetricAlgorithm _encProvider = null;
		/// <summary>
		/// Base64 of the RSA-wrapped DES key, sent in the "a4wk" header of every request.
		/// </summary>
		private static string _encKey = null;
		/// <summary>
		/// Base64 of the RSA-wrapped DES IV, sent in the "a4wiv" header of every request.
		/// </summary>
		private static string _encIV = null;
		/// <summary>
		/// Client id, set once; a non-null value also tells SetupCrypto that the statics are
		/// already filled.
		/// </summary>
		private static string _id = null;

		/// <summary>
		/// The setter locks on the type and the getter does not. Each call copies the value once,
		/// so a change made during a call cannot make it encrypt the request but skip decrypting
		/// the reply.
		/// </summary>
		internal static bool UseEncryption
		{
			get
			{
				return _encrypt;
			}

			set
			{
                lock (typeof(ClientChannelSink))
                {
                    _encrypt = value;
                }
			}
		}

		/// <summary>
		/// Encryption is on unless a caller turns it off.
		/// </summary>
		private static bool _encrypt = true;

		private Hashtable _prop = new Hashtable();
		
		public ClientChannelSink(IClientChannelSink nextSink)
		{
			_trace = new SpyLog("RALTAZA ClientChannelSink");
			_nextSink = nextSink;
			
			SetupCrypto();
		}

		public ClientChannelSink( IChannelSender channel, string url, Object remoteChannelData, IClientChannelSink nextSink
			)
		{
			_trace = new SpyLog("RALTAZA ClientChannelSink");
			_nextSink = nextSink;
			SetupCrypto();
		}

		private void SetupCrypto()
		{
			// Only the first instance does the setup; later instances share the same key, IV and
			// id.
			if (_id != null) return;

			_id = System.Guid.NewGuid().ToString();
			_encProvider = SymmetricAlgorithm.Create("DES");

			Assembly asm;
			asm = Assembly.GetExecutingAssembly();
			ResourceManager rm;
			// The "public" entry of this embedded resource holds the RSA public key as XML, loaded
			// by FromXmlString below.
			rm = new ResourceManager("RALTAZA.Advantage.resource", asm);
			string publicKey = rm.GetString("public");
			
			CspParameters cspParams = new CspParameters();
			// Uses the machine key store, so no per-user key container is needed.
			cspParams.Flags = CspProviderFlags.UseMachineKeyStore;
			_rsa = new RSACryptoServiceProvider(cspParams);
			_rsa.FromXmlString(publicKey);

			RSAPKCS1KeyExchangeFormatter kef;
			kef = new RSAPKCS1KeyExchangeFormatter(_rsa);
			// Key and IV are each wrapped with PKCS#1 key exchange, so only the holder of the
			// matching private key can recover them.
			byte[] encKey = kef.CreateKeyExchange(_encProvider.Key);
			byte[] encIV = kef.CreateKeyExchange(_encProvider.IV);
			_encKey = Convert.ToBase64String(encKey);
			_encIV = Convert.ToBase64String(encIV);
		}

		private MemoryStream Encrypt(Stream inStream, SymmetricAlgorithm encProvider)
		{
			_trace.Write("Encrypt start");
			MemoryStream outMem = new MemoryStream();
			
			// Copies the input in 2048-byte chunks through the encryptor. DES works on 8-byte
			// blocks and, with the default PKCS7 padding, 13 input bytes come out as 16.
			CryptoStream encStream = new CryptoStream(outMem, encProvider.CreateEncryptor(), CryptoStreamMode.Write);
			byte[] buf = new byte[2048];
			int n;
			while ((n = inStream.Read(buf, 0, buf.Length)) > 0)
			{
				encStream.Write(buf, 0, n);
			}
			encStream.Flush();
			encStream.FlushFinalBlock();
			// Copies the ciphertext into a new stream before Close, because closing the
			// CryptoStream also closes outMem; the copy starts at position 0.
			MemoryStream rdr = new MemoryStream(outMem.ToArray());
			encStream.Close();
			encStream.Clear();

			_trace.Write("Encrypt end");
			return rdr;
		}

		private MemoryStream Decrypt(Stream inStream, SymmetricAlgorithm encProvider)
		{
			_trace.Write("Decrypt start");
			MemoryStream outMem = new MemoryStream();
			byte[] buf = new byte[2048];
			int n;
			while ((n = inStream.Read(buf, 0, buf.Length)) > 0)
			{
				outMem.Write(buf, 0, n);
			}
			// The whole ciphertext is buffered first and rewound so the decrypting stream reads it
			// from the start.
			outMem.Position = 0;

			CryptoStream encStream = new CryptoStream(outMem, encProvider.CreateDecryptor(), CryptoStreamMode.Read);

			MemoryStream decOut = new MemoryStream();
			try
			{
				// A padding or key mismatch surfaces here as an exception and is passed on
				// unchanged.
				while ((n = encStream.Read(buf, 0, buf.Length)) > 0)
				{
					decOut.Write(buf, 0, n);
				}
			}
			catch (Exception)
			{
				throw;
			}
			encStream.Close();
			encStream.Clear();
			// Rewinds so the caller reads the plaintext from the beginning.
			decOut.Position = 0;
			
			_trace.Write("Decrypt end");
			return decOut;
		}
		
		public void ProcessMessage(IMessage msg, ITransportHeaders requestHeaders, Stream requestStream,
			out ITransportHeaders responseHeaders, out Stream responseStream)
		{
			_trace.Write("ProcessMessage Start");
			// The id and wrapped key and IV are sent even when encryption is off.
			requestHeaders["a4wid"] = _id;
			requestHeaders["a4wk"] = _encKey;
			requestHeaders["a4wiv"] = _encIV;

			bool encrypt = _encrypt;
			// "a4we" set to 0 marks the body as clear text.
			if (!encrypt)
				requestHeaders["a4we"] = 0;

			Stream clearMsgStream;
			if (encrypt)
			{
				clearMsgStream = Encrypt(requestStream, _encProvider);
			}
			else
			{
				clearMsgStream = requestStream;
			}
			Stream encrRespStream;
			// The next sink receives ciphertext, and its reply is expected to be encrypted with
			// the same DES key and IV.
			_nextSink.ProcessMessage(msg, requestHeaders, clearMsgStream, out responseHeaders, out encrRespStream
				);
			if (encrypt)
			{
				responseStream = Decrypt(encrRespStream, _encProvider);
                // The original response stream is closed once its content has been decrypted into
                // memory.
                encrRespStream.Close();
			}
			else
			{
				responseStream = encrRespStream;
			}
			_trace.Write("ProcessMssage End");
		}

        //
        // Method to initate an asynch request
        // 
        public void AsyncProcessRequest(
            IClientChannelSinkStack sinkStack,
            IMessage msg,
            ITransportHeaders headers,
            Stream stream)
        {
            headers["a4wid"] = _id;
            headers["a4wk"] = _encKey;
            headers["a4wiv"] = _encIV;

            bool encrypt = _encrypt;
            if (!encrypt)
                headers["a4we"] = 0;
            else
                stream = Encrypt(stream, _encProvider);

            // The encrypt flag becomes the state object handed back to AsyncProcessResponse.
            sinkStack.Push(this, encrypt);
            _nextSink.AsyncProcessRequest(sinkStack, 
                msg, headers, stream);
        }

        //
        // Method to process the response asynchronously 
        // 
        public void AsyncProcessResponse(
            IClientResponseChannelSinkStack sinkStack,
            Object state,
            ITransportHeaders headers,
            Stream stream)
        {
            // The cast relies on the state being the bool pushed in AsyncProcessRequest.
            if ((bool)state)
                stream = Decrypt(stream, _encProvider);
            sinkStack.AsyncProcessResponse(headers, stream);
        }

        //
        // Return the stream.
        // 
        public Stream GetRequestStream(IMessage msg, 
            ITransportHeaders headers)
        {
            //
            // Return a null stream. 
            //
            Stream stream = null;

            // If a next sink is present, return the stream of 
            // the next sink in the sink chain.
            if (_nextSink != null)
            {
                // This sink adds no request stream of its own and returns null when there is no
                // next sink.
                stream = _nextSink.GetRequestStream(msg, headers);
            }

            return stream;
        }

        //
        // Property to get the next sink in the Sink chain.
        // 

        public IClientChannelSink NextChannelSink
        {
            get
            {
                return _nextSink;
            }
        }

        //
        // Returns a dictionary containing the sink's properties.
        // 
        public IDictionary Properties
        {
            get
            {
            
                return _prop;
            }
        }

		private IClientChannelSink _nextSink;
		private static RSACryptoServiceProvider _rsa;
		private SpyLog _trace;
	}
}
