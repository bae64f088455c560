/*
 * Encrypts a string with Rijndael and turns the ciphertext into lowercase hex, and reverses that
 * path. Both directions choose a key and IV pair by number through codeKey and codeIv, and an
 * unknown number falls back to the first pair. encode runs the text through a StreamWriter into a
 * CryptoStream that writes into a MemoryStream, then hex-encodes the bytes with byteToBase16.
 * decode converts the hex back with base16ToByte, pushes the bytes through a decrypting
 * CryptoStream into a MemoryStream and reads the text back out. A string only decodes correctly
 * with the same key number it was encoded with.
 */
using System.Security.Cryptography;
using System.IO;
using System.Text;

namespace CoreData.Net2
{  
	public class Code
	{ 
		public const int KEY1 = 1;
		public const int KEY2 = 2;
		public const int KEY3 = 3;
		public const int KEY4 = 4;
		public const int KEY5 = 5;
		/// <summary>
		/// These are aliases, so passing CODE_ALPHAUPPER_V0 or V1 selects the same key and IV as
		/// KEY3 or KEY4.
		/// </summary>
		public const int CODE_ALPHAUPPER_V0 = KEY3;
		public const int CODE_ALPHAUPPER_V1 = KEY4;

		/**
		 * Contructor
		 */
		public Code()
		{
		}

		/**
		 * decode data
		 */
		public string decode(string     data, int        key)
		{
			// Stays "" if any step throws, so a caller gets an empty string back instead of an
			// exception.
			string dataDecode = "";

			try
			{
				MemoryStream         memoryStreamD      = new MemoryStream();
				// In Write mode the decryptor sends plaintext into memoryStreamD as ciphertext is
				// written into decStreamD.
				CryptoStream         decStreamD         = new CryptoStream(memoryStreamD,
					new RijndaelManaged().CreateDecryptor(codeKey(key),
					codeIv(key)),
					CryptoStreamMode.Write);
			
				//  Obtain the data to be decoded by reading the input to this call

				byte[]     input = base16ToByte(data);

				// write the decoded data to the out streme
			
				decStreamD.Write (input, 0, input.Length);
				// Flush does not release the final block; the decryptor holds it back until
				// FlushFinalBlock strips the padding.
				decStreamD.Flush();

				try
				{
					// If FlushFinalBlock throws, the empty catch lets reading go on with whatever
					// the decryptor has already written.
					decStreamD.FlushFinalBlock();
				}
				catch {}
				
				StreamReader       streamReaderD       = new StreamReader(memoryStreamD);
				// Writing left the position at the end; without resetting it, ReadToEnd would
				// return "".
				memoryStreamD.Position  = 0;
				dataDecode                 = streamReaderD.ReadToEnd();


				decStreamD.Close();
				memoryStreamD.Close();

			}
			catch{}
			return dataDecode;
			
		}


		private byte[] base16ToByte(string data)
		{
			// An odd length is truncated, so a trailing single character is ignored: "a3f" gives
			// one byte.
			byte[]    dataByte = new byte[data.Length/2];
				
			//  Go through the bytes 2 by 2 and convert nibbles to a byte
			for (int i = 0, n = dataByte.Length; i < n; ++i)
			{ 
				// Each pair is high nibble then low nibble, the order byteToBase16 writes them.
				dataByte[i] =nibblesToByte (data[i*2],data[i*2+1]);
                					
			}
			return dataByte;
		}

		private byte nibblesToByte (char   upper, char lower)
		{
			// For 'a','3' this is (10 << 4) + 3 = 163.
			byte    dataByte = (byte)((((nibbleToByte(upper))<<4) +
				(nibbleToByte(lower))));
				
			return   dataByte;
				
		}
		
		private byte nibbleToByte(char	nibble)
		{
			byte dataByte;
			// Expects the digits and lowercase letters that byteToBase16 emits; any character
			// above '9' is taken as an offset from 'a'.
			if (nibble <= '9')
			{ 
				dataByte = (byte)(nibble - '0');
			}
			else
			{ 
				dataByte = (byte)(nibble - 'a' +10);
			}
			return dataByte;

		}

		private char nibbleToChar(int	nibble)
		{
			// The mask keeps the low 4 bits, so byteToBase16 can pass the whole byte for the low
			// nibble: 163 & 0x0f = 3.
			nibble = nibble & 0x0f;
			char   dataChar;
			if (nibble >9 )
			{ 
				// 11 gives 'a' + 1 = 'b'.
				dataChar = (char)('a' +(nibble - 10));
			}
			else
			{
				dataChar = (char)('0' + nibble);
			}
			return dataChar;
		}

		private string byteToBase16(byte[] data)
		{
			// Each byte becomes exactly two characters.
			StringBuilder      stringBuilder = new StringBuilder(data.Length*2);
			int				    value;
			for (int i = 0, n = data.Length; i < n; ++i)
			{
				value = data[i] ;
				// The high nibble comes first: 163 >> 4 = 10 gives 'a', then 3 gives '3', so the
				// output is "a3".
				stringBuilder.Append(nibbleToChar (value >> 4));
				stringBuilder.Append(nibbleToChar (value));
			}
					
			return stringBuilder.ToString();
		}


		// Encryoting data

		static byte[]  CODE_KEY1      = {0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
									     0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00};
		/// <summary>
		/// Every key and IV is 16 bytes, a 128-bit key and an IV that matches Rijndael's default
		/// 128-bit block.
		/// </summary>
		static byte[]  CODE_IV1       = {0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
			                             0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00};

		static byte[]  CODE_KEY2      = {0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
			                             0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00};

		static byte[]  CODE_KEY3      = {0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
			                             0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00};
		static byte[]  CODE_KEY4      = {0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
			                             0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00};
			


		static byte[]  CODE_IV2       = {0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
			                             0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00};
		static byte[]  CODE_IV3       = {0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
			                             0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00};
			
		static byte[]  CODE_IV4       = {0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
			                             0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00};


		
		static byte[]  CODE_KEY5      = {0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
			                             0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00};


		static byte[]  CODE_IV5       = {0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
			                             0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00};
			






	
		/******************************
		 *returns key based on passed in value.
		 ******************************/
		private byte[] codeKey(int       key)
		{
			// KEY1 and any number not matched below, such as 0, keep the first key.
			byte[] codekey = CODE_KEY1;
			switch (key)
			{
				case KEY2 : { codekey = CODE_KEY2; break;}
				case KEY3 : { codekey = CODE_KEY3; break;}
				case KEY4 : { codekey = CODE_KEY4; break;}
				case KEY5 : { codekey = CODE_KEY5; break;}
			}

			return codekey;
		}

		/******************************
		 * returns IV key based in key value
		 ******************************/
		private  byte[]  codeIv(int		 key)
		{
			// Uses the same number-to-slot mapping as codeKey, so key n always pairs with IV n.
			byte[] codeiv = CODE_IV1;

			switch (key)
			{
                case KEY2: { codeiv = CODE_IV2; break; }
                case KEY3: { codeiv = CODE_IV3; break; }
                case KEY4: { codeiv = CODE_IV4; break; }
                case KEY5: { codeiv = CODE_IV5; break; }

			}
			return codeiv;
		}

	


		/**
		 * encode data
		 */
		public string encode(string      data,   int		  key)
		{
			MemoryStream        memoryStream = new MemoryStream();
			
			CryptoStream        encryptoStream = new CryptoStream(memoryStream,
				new RijndaelManaged().CreateEncryptor(codeKey(key),
				codeIv(key)), CryptoStreamMode.Write);

			// The writer encodes the text to bytes before the encryptor sees it; decode's
			// StreamReader reads those bytes back as text.
			StreamWriter        streamW = new StreamWriter(encryptoStream);
			streamW.Write(data);
			// Pushes the buffered characters into the CryptoStream; without this, FlushFinalBlock
			// would pad and close out before the text arrived.
			streamW.Flush();
			encryptoStream.Flush();
			try
			{
				// Pads and writes the last block, so the ciphertext length is a multiple of 16:
				// five characters of text become 16 bytes and 32 hex characters.
				encryptoStream.FlushFinalBlock();
			}
			catch  {}

			byte[]               encByte   = new byte[memoryStream.Length];
			// The stream is read from the start, after the final block is in place.
			memoryStream.Position     = 0;
			memoryStream.Read(encByte,0, encByte.Length);


			encryptoStream.Close();
			memoryStream.Close();

			return byteToBase16(encByte);
		}

	}// Code
}// CoreData.Net2
