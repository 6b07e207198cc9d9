using System;
using System.ComponentModel;
using System.Globalization;

namespace Infralution.Licensing
{
    /// <summary>
    /// Implements a License object over an encrypted license key
    /// </summary>
    class EncryptedLicense : License
    {
        #region Variables

        string _key;            // the license key
        int _serialNo;          // the license serial number
        string _productInfo;    // the product specific data

        #endregion

        // constructor
        public EncryptedLicense(string key, int serialNo, string productInfo)
        {
            _key = key;
            _serialNo = serialNo;
            _productInfo = productInfo;
        }

        /// <summary>
        /// The license key
        /// </summary>
        public override string LicenseKey
        {
            get
            {
                return _key;
            }
        }

        /// <summary>
        /// Product specific encrypted data
        /// </summary>
        public string ProductInfo
        {
            get
            {
                return _productInfo;
            }
        }

        /// <summary>
        /// The license Serial Number
        /// </summary>
        public int SerialNo
        {
            get
            {
                return _serialNo;
            }
        }

        public override void Dispose()
        {
        }

        #region Checksum generation

        /// <summary>
        /// Returns a checksum of up to 3 characters for the given input data
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static String Checksum(String input)
        {
            // a 'null' string always generates a checksum of 0
            int intCheckSum = 0;
            // Null input skips hashing, so the sum stays 0 and the result is "0".
            if (input != null)
            {
                intCheckSum = HashString(input);
            }

            // The remainder keeps the sign of the hash, so Abs maps it into 0..999; e.g. a hash of
            // -12345 gives -345, then "345".
            intCheckSum = Math.Abs(intCheckSum % 1000);

            // Invariant culture keeps the digits the same on every machine, so a checksum made on
            // one locale matches on another.
            return intCheckSum.ToString(CultureInfo.InvariantCulture);

        }

        //	The DJB hashing used by countless low-tech programs since the 70s.
        //	It is used instead of ELF because it's good enough and is case 
        //	sensitive
        private static int HashString(String szStr)
        {
            int i;
            // Starts at 5381 and computes hash*33 XOR char per character; the shifts overflow
            // silently in unchecked int arithmetic, so the result can be negative.
            int iHash = 5381;

            // Hashes every character as its own value, so the result is case sensitive and an
            // empty string returns 5381.
            for (i = 0; i < szStr.Length; i++)
                iHash = ((iHash << 5) + iHash) ^ szStr[i];
            return iHash;
        }

        #endregion
    }
}
