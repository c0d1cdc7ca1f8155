/*
 * Returns the SHA-1 digest of a string's ASCII bytes as Base64: 28 characters for the 20-byte
 * hash, with non-ASCII characters encoded as '?' first.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace zalletro.Services
{
    class HashService : IHashService
    {
        public string HashSHA1(string stringToHash)
        {
            var sha1 = new SHA1CryptoServiceProvider();
            var sha1data = Encoding.ASCII.GetBytes(stringToHash);
            var hashedPwd = sha1.ComputeHash(sha1data);
            return Convert.ToBase64String(hashedPwd);
        }
    }



}
