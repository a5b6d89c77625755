/*
 * Groups Windows registry helpers for the update feature with a self-contained SHA-1
 * implementation. FUSUtil reads and writes string values in the first subkey found under a fixed
 * per-user registry path. It returns false when not on Windows or when no subkey exists. To use
 * FUSSHA1, call Input any number of times with message bytes, then call Result to get the five
 * 32-bit digest words; Reset makes the hasher reusable. Calling Input after Result marks the
 * hasher corrupted, and Result then returns false until Reset is called.
 */
using System;
using System.Text;
using System.Linq;
using System.Runtime.InteropServices;
using SmartSwitchApp.Core.Utils;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace SmartSwitchApp.Core.FUS
{
	internal class FUSUtil
	{
		/// <summary>
		/// Shell folder identifier for the per-user roaming application-data folder, passed as
		/// nFolder to SHGetFolderPath.
		/// </summary>
		public const int CSIDL_APPDATA = 0x001a;

		[DllImport("shell32", CharSet = CharSet.Auto)]
		public static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, int dwFlags, [Out] StringBuilder pszPath);

		/// <summary>
		/// The private constructor means the class is used only through its static members.
		/// </summary>
		private FUSUtil()
		{
		}

		~FUSUtil()
		{
		}

		public const string FUS_REG_SSPC_WINUI_PATH = @"Software\Quavilor\SmartSwitchPCApp";
		// FUS Agent 의 Registry 정보 접근
		public static bool GetFusRegistryStringValue(string strValueName, ref string strData)
		{
            if (!OperatingSystem.IsWindows())
            {
                return false;
            }

            // Values are read from the first returned subkey, not from the path itself.
            var pKeyList = RegistryHelper.EnumSubKeys(Registry.CurrentUser, FUS_REG_SSPC_WINUI_PATH);
            if (pKeyList != null && pKeyList.Count() > 0)
            {
                strData = (string)RegistryHelper.GetValue(pKeyList.ElementAt(0), strValueName);
                // A subkey that lacks this value still returns true with an empty strData, so
                // callers cannot tell a missing value from an empty one.
                if (strData == null)
                {
                    strData = "";    
                }
                return true;
            }
            return false;
		}

		public static bool SetFUSRegistryStringValue(string lpszValueName, string lpszData)
		{
			if (!OperatingSystem.IsWindows())
			{
				return false;
			}

			var registryKeys = RegistryHelper.EnumSubKeys(Registry.CurrentUser, FUS_REG_SSPC_WINUI_PATH);
			// No key is created here; if no subkey exists yet, the write is skipped and false is
			// returned.
			if (registryKeys == null || registryKeys.Count() == 0)
				return false;

			RegistryHelper.SetValue(registryKeys.ElementAt(0), lpszValueName, lpszData);

			return true;
		}
	}

	// FUS SHA1 Hash Generator
	internal class FUSSHA1
	{
		/// <summary>
		/// Message length in bits, held as a 64-bit count split into two 32-bit halves; Input adds
		/// 8 per byte.
		/// </summary>
		private uint Length_Low;      
		private uint Length_High;    
		/// <summary>
		/// Running hash state of five words, set to the SHA-1 initial values by Reset and updated
		/// after each 64-byte block.
		/// </summary>
		private uint[] H = new uint[5];    
		/// <summary>
		/// Number of bytes buffered in Message_Block, from 0 to 63 between calls.
		/// </summary>
		private int Message_Block_Index;// Index into message block array   
		private byte[] Message_Block = new byte[64];     // 512-bit message blocks   
		private bool Computed;      // Is the digest computed?   
		private bool Corrupted;     // Is the message digest corruped?  

		public FUSSHA1()
		{
			Reset();
		}

		~FUSSHA1()
		{
		}

		public void Reset()
		{
			Length_Low = 0;
			Length_High = 0;
			Message_Block_Index = 0;
			H[0] = 0x67452301;
			H[1] = 0xEFCDAB89;
			H[2] = 0x98BADCFE;
			H[3] = 0x10325476;
			H[4] = 0xC3D2E1F0;
			Computed = false;
			Corrupted = false;
		}

		/// <summary>
		/// The array must hold at least five elements. Padding runs only on the first call, so
		/// later calls return the same digest.
		/// </summary>
		public bool Result(uint[] message_digest_array)
		{
			int i;

			if (Corrupted) return false;

			if (!Computed)
			{
				PadMessage();
				Computed = true;
			}

			for (i = 0; i < 5; i++)
			{
				message_digest_array[i] = H[i];
			}
			return true;
		}

		private void PadMessage()
		{
			// Padding needs one 0x80 byte plus 8 length bytes, which do not fit once more than 55
			// bytes are buffered. In that case this block is filled with zeros and processed, and
			// the length goes into an extra block. For a 60-byte message, 0x80 lands at index 60
			// and zeros at 61 to 63; a new block then gets 56 zeros plus the length of 480 bits.
			if (Message_Block_Index > 55)
			{
				Message_Block[Message_Block_Index++] = 0x80;
				while (Message_Block_Index < 64)
				{
					Message_Block[Message_Block_Index++] = 0;
				}

				ProcessMessageBlock();

				while (Message_Block_Index < 56)
				{
					Message_Block[Message_Block_Index++] = 0;
				}
			}
			else
			{
				// For the 3-byte message "abc", 0x80 goes at index 3, zeros fill up to index 55,
				// and the 24-bit length ends as 0x18 in byte 63.
				Message_Block[Message_Block_Index++] = 0x80;
				while (Message_Block_Index < 56)
				{
					Message_Block[Message_Block_Index++] = 0;
				}
			}

			// The 64-bit length is written big-endian into the last 8 bytes of the block.
			Message_Block[56] = (byte)((Length_High >> 24) & 0xFF);
			Message_Block[57] = (byte)((Length_High >> 16) & 0xFF);
			Message_Block[58] = (byte)((Length_High >> 8) & 0xFF);
			Message_Block[59] = (byte)((Length_High) & 0xFF);
			Message_Block[60] = (byte)((Length_Low >> 24) & 0xFF);
			Message_Block[61] = (byte)((Length_Low >> 16) & 0xFF);
			Message_Block[62] = (byte)((Length_Low >> 8) & 0xFF);
			Message_Block[63] = (byte)((Length_Low) & 0xFF);

			ProcessMessageBlock();
		}

		private void ProcessMessageBlock()
		{
			uint[] K = new uint[] {          // Constants defined in SHA-1  
				0x5A827999,
				0x6ED9EBA1,
				0x8F1BBCDC,
				0xCA62C1D6
			};
			int t;                 // Loop counter  
			uint temp;             // Temporary word value  
			uint[] W = new uint[80];   // Word sequence  
			uint A, B, C, D, E;        // Word buffers 

			/* 
			 *  Initialize the first 16 words in the array W 
			 */
			for (t = 0; t < 16; t++)
			{
				// Bytes are read big-endian: byte t*4 becomes the top 8 bits of word t.
				W[t] = (uint)((Message_Block[t * 4]) << 24);
				W[t] |= (uint)((Message_Block[t * 4 + 1]) << 16);
				W[t] |= (uint)((Message_Block[t * 4 + 2]) << 8);
				W[t] |= (uint)(Message_Block[t * 4 + 3]);
			}

			// Expands the 16 words to 80; each new word is the XOR of four earlier words, rotated
			// left by 1.
			for (t = 16; t < 80; t++)
			{
				W[t] = CircularShift(1, W[t - 3] ^ W[t - 8] ^ W[t - 14] ^ W[t - 16]);
			}

			A = H[0];
			B = H[1];
			C = H[2];
			D = H[3];
			E = H[4];

			// The four 20-step rounds differ only in their mixing function and constant: choose
			// here, then parity, majority, and parity again.
			for (t = 0; t < 20; t++)
			{
				temp = ((CircularShift(5, A) + ((B & C) | ((~B) & D)) + E + W[t] + K[0]) & 0xFFFFFFFF);
				E = D;
				D = C;
				C = CircularShift(30, B);
				B = A;
				A = temp;
			}

			for (t = 20; t < 40; t++)
			{
				temp = (CircularShift(5, A) + (B ^ C ^ D) + E + W[t] + K[1]) & 0xFFFFFFFF;
				E = D;
				D = C;
				C = CircularShift(30, B);

				B = A;
				A = temp;
			}

			for (t = 40; t < 60; t++)
			{
				temp = (CircularShift(5, A) + ((B & C) | (B & D) | (C & D)) + E + W[t] + K[2]) & 0xFFFFFFFF;
				E = D;
				D = C;
				C = CircularShift(30, B);
				B = A;
				A = temp;
			}

			for (t = 60; t < 80; t++)
			{
				temp = (CircularShift(5, A) + (B ^ C ^ D) + E + W[t] + K[3]) & 0xFFFFFFFF;
				E = D;
				D = C;
				C = CircularShift(30, B);
				B = A;
				A = temp;
			}

			// The block's result is added into the running state, wrapping modulo 2^32.
			H[0] = (H[0] + A) & 0xFFFFFFFF;
			H[1] = (H[1] + B) & 0xFFFFFFFF;
			H[2] = (H[2] + C) & 0xFFFFFFFF;
			H[3] = (H[3] + D) & 0xFFFFFFFF;
			H[4] = (H[4] + E) & 0xFFFFFFFF;

			// Resetting the index here lets Input and PadMessage reuse the buffer for the next
			// block.
			Message_Block_Index = 0;
		}

		private uint CircularShift(int bits, uint word)
		{
			// Rotates left. Callers pass only 1, 5 and 30, so the right-shift count stays between
			// 2 and 31.
			return (uint)(((word << bits) & 0xFFFFFFFF) | ((word & 0xFFFFFFFF) >> (32 - (bits))));
		}

		public void Input(byte[] message_array, uint length)
		{
			int index = 0;

			// A zero length returns before the state checks, so it never changes the hasher.
			if (length == 0) return;

			// Adding data after Result, or after an earlier fault, leaves the hasher corrupted
			// until Reset.
			if (Computed || Corrupted)
			{
				Corrupted = true;
				return;
			}

			while (length-- > 0 && !Corrupted)
			{
				// Reads message_array from index 0, so length must not exceed the array's size.
				Message_Block[Message_Block_Index++] = (byte)(message_array[index] & 0xFF);

				Length_Low += 8;
				/* Force it to 32 bits */
				Length_Low &= 0xFFFFFFFF;
				// Length_Low wraps to 0 after 2^29 bytes and carries into Length_High. If
				// Length_High also wraps, the message has passed 2^64 bits, and Corrupted is set.
				if (Length_Low == 0)
				{
					Length_High++;
					/* Force it to 32 bits */
					Length_High &= 0xFFFFFFFF;
					if (Length_High == 0)
					{
						/* Message is too long */
						Corrupted = true;
					}
				}

				// A full buffer is hashed at once, and the index returns to 0 inside
				// ProcessMessageBlock.
				if (Message_Block_Index == 64)
				{
					ProcessMessageBlock();
				}

				index++;
			}
		}
	}
}
