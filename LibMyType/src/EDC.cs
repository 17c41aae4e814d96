/*
 * Encrypts and decrypts strings with a key derived from a fixed password, through Windows
 * CryptoAPI calls wrapped by Crypt32. Encrypt and Decrypt run the same sequence: acquire a
 * verify-only provider context, MD5-hash the password's UTF-16 bytes, derive an RC4 key from that
 * hash, transform the text's bytes in place, then release the key, hash and context. Ciphertext
 * travels as a string whose chars are the raw encrypted bytes taken two at a time, so passing
 * Encrypt's result to Decrypt gives back the original input. A failure before the transform
 * returns an empty string.
 */
using System;
using System.Security.Cryptography;
using System.Text;
namespace LibMyType {
    internal class EDC {
        /// <summary>
        /// Set to the input at the start of each Encrypt or Decrypt call and read from there
        /// afterwards, so calls on one instance share it.
        /// </summary>
        private string plaintext="";
        const string password = "<ENCRYPTION_PASSWORD>";
        const string MS_ENH_RSA_AES_PROV = "Microsoft Enhanced RSA and AES Cryptographic Provider";
        const byte PROV_RSA_FULL = 1;
        const byte PROV_RSA_AES = 24;
        const string KeyContainer = null;
        const UInt32 ALG_CLASS_HASH = (4 << 13);
        const UInt32 ALG_TYPE_ANY = (0);
        const UInt32 ALG_SID_SHA_256 = (12);
        const UInt32 ALG_SID_MD5 = (3);
        /// <summary>
        /// Evaluates to 0x8000 | 0 | 12 = 0x800C, and CALG_MD5 below works the same way to 0x8003.
        /// </summary>
        const UInt32 CALG_SHA_256 = (ALG_CLASS_HASH | ALG_TYPE_ANY | ALG_SID_SHA_256);
        const UInt32 CALG_MD5 = (ALG_CLASS_HASH | ALG_TYPE_ANY | ALG_SID_MD5);
        const Int32 ALG_TYPE_STREAM = (4 << 9);
        const Int32 ALG_SID_RC4 = (1);
        /// <summary>
        /// Evaluates to 0x6000 | 0x800 | 1 = 0x6801; it may use ALG_CLASS_DATA_ENCRYPT declared
        /// below it, because the order of const declarations does not matter in C#.
        /// </summary>
        const Int32 CALG_RC4 = (ALG_CLASS_DATA_ENCRYPT | ALG_TYPE_STREAM | ALG_SID_RC4);
        const Int32 ALG_CLASS_DATA_ENCRYPT = (3 << 13);
        const Int32 ALG_TYPE_BLOCK = (3 << 9);
        const Int32 ALG_SID_AES_256 = 16;
        /// <summary>
        /// Evaluates to 0x6000 | 0x600 | 16 = 0x6610; both methods pass CALG_RC4 to key derivation,
        /// not this value.
        /// </summary>
        const Int32 CALG_AES_256 = (ALG_CLASS_DATA_ENCRYPT | ALG_TYPE_BLOCK | ALG_SID_AES_256);
        const Int32 ENCRYPT_ALGORITHM = CALG_AES_256;
        public string Encrypt(string m_Str) {
            string sResult = "";
            plaintext = m_Str;
            IntPtr hProv = new IntPtr();
            //Acquire a cryptographic provider context handle.
            if (!Crypt32.CryptAcquireContext(ref hProv, KeyContainer, null, PROV_RSA_FULL, 0xF0000000)) {  // CRYPT_VERIFYCONTEXT 0xF0000000
                return sResult;
            }
            // Create Hash
            IntPtr hHash = new IntPtr();
            if (!Crypt32.CryptCreateHash(hProv, CALG_MD5, IntPtr.Zero, 0, ref hHash)) {
                Crypt32.CryptReleaseContext(hProv, 0);
                return sResult;
            }
            // Begin derive
            byte[] aTemp = Encoding.Unicode.GetBytes(password);
            // The byte count of the UTF-16 password is twice its char count; hashing these exact
            // bytes is what lets Encrypt and Decrypt arrive at the same key.
            UInt32 dataLen = (UInt32)Encoding.Unicode.GetByteCount(password);
            if (!Crypt32.CryptHashData(hHash, aTemp, dataLen, 0)) { Crypt32.CryptDestroyHash(hHash); Crypt32.CryptReleaseContext(hProv, 0); return sResult; }
            IntPtr hKey = new IntPtr();
            // On failure the hash and context are released before returning; the key handle is
            // destroyed only on the path that reaches the end.
            if (!Crypt32.CryptDeriveKey(hProv, CALG_RC4, hHash, 0, ref hKey)) { Crypt32.CryptDestroyHash(hHash); Crypt32.CryptReleaseContext(hProv, 0); return sResult; }
            byte[] pbData = new byte[Encoding.Unicode.GetByteCount(plaintext)];
            pbData = Encoding.Unicode.GetBytes(plaintext);
            // RC4 is a stream cipher, so the ciphertext is as long as the plaintext and the buffer
            // length can equal the data length; the final flag is 1 because the whole text is one
            // chunk.
            UInt32 pdwDataLen = (UInt32)pbData.Length;
            UInt32 dwBufLen = pdwDataLen;
            bool fEncrypt = Crypt32.CryptEncrypt(hKey, IntPtr.Zero, 1, 0, pbData, ref pdwDataLen, dwBufLen);
            // The encrypted bytes are reinterpreted as UTF-16 chars without decoding, so "AB"
            // gives 4 bytes and 2 chars; the byte count is always even because it came from
            // UTF-16.
            char[] ct = new char[pbData.Length / 2];
            Buffer.BlockCopy(pbData, 0, ct, 0, pbData.Length);
            sResult = new String(ct);
            // Handles are released in reverse order of creation: key, hash, then context.
            if (hKey != IntPtr.Zero) { Crypt32.CryptDestroyKey(hKey); }
            if (hHash != IntPtr.Zero) { Crypt32.CryptDestroyHash(hHash); }
            Crypt32.CryptReleaseContext(hProv, 0);
            return sResult;
        }
        public string Decrypt(string m_Str) {
            string sResult = "";
            plaintext = m_Str;
            IntPtr hProv = new IntPtr();
            //Acquire a cryptographic provider context handle.
            if (!Crypt32.CryptAcquireContext(ref hProv, KeyContainer, null, PROV_RSA_FULL, 0xF0000000)) {
                return sResult;
            }
            // Create Hash
            IntPtr hHash = new IntPtr();
            if (!Crypt32.CryptCreateHash(hProv, CALG_MD5, IntPtr.Zero, 0, ref hHash)) {
                Crypt32.CryptReleaseContext(hProv, 0);
                return sResult;
            }
            // Begin derive
            byte[] aTemp = Encoding.Unicode.GetBytes(password);
            UInt32 dataLen = (UInt32)Encoding.Unicode.GetByteCount(password);
            if (!Crypt32.CryptHashData(hHash, aTemp, dataLen, 0)) { Crypt32.CryptDestroyHash(hHash); Crypt32.CryptReleaseContext(hProv, 0); return sResult; }

            IntPtr hKey = new IntPtr();
            if (!Crypt32.CryptDeriveKey(hProv, CALG_RC4, hHash, 0, ref hKey)) { Crypt32.CryptDestroyHash(hHash); Crypt32.CryptReleaseContext(hProv, 0); return sResult; }
            // BlockCopy copies the chars' raw bytes; decoding through Encoding.Unicode instead
            // would replace unpaired surrogates that ciphertext chars can hold, which changes
            // bytes and breaks decryption.
            byte[] pbData = new byte[plaintext.Length * 2];
            System.Buffer.BlockCopy(plaintext.ToCharArray(), 0, pbData, 0, pbData.Length);
            UInt32 pdwDataLen = (UInt32)pbData.Length;
            // The same password and steps give the same key with a fresh RC4 keystream, so
            // decrypting the ciphertext bytes in place restores the original UTF-16 bytes.
            bool fDecrypt = Crypt32.CryptDecrypt(hKey, IntPtr.Zero, 1, 0, pbData, ref pdwDataLen);
            char[] ct = new char[pbData.Length / 2];
            Buffer.BlockCopy(pbData, 0, ct, 0, pbData.Length);
            sResult = new String(ct);
            if (hKey != IntPtr.Zero) { Crypt32.CryptDestroyKey(hKey); }
            if (hHash != IntPtr.Zero) { Crypt32.CryptDestroyHash(hHash); }
            Crypt32.CryptReleaseContext(hProv, 0);
            return sResult;
        }
    }
}
