using System;
using System.Security.Cryptography;

namespace ClassHub.Models
{
    /// <summary>
    /// A stored value is Base64 of 48 bytes: 16 of salt, then 32 of hash. Changing the sizes, the
    /// rounds or the algorithm makes existing values fail to verify.
    /// </summary>
    public static class PasswordHasher
    {
        //Sizes in bytes of the salt and of the hash, and the PBKDF2 rounds; a stored value is salt then hash
        const int SaltSize = 16;
        const int HashSize = 32;
        const int Iterations = 10000;

        /*
        * This function is used to make the value stored in place of a password
        * It takes the password and returns a random salt and its PBKDF2 hash, in Base64
        */
        public static string hash(string password)
        {
            // This constructor makes a fresh random salt, so the same password gives a different
            // stored value each time.
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, SaltSize, Iterations, HashAlgorithmName.SHA256))
            {
                byte[] stored = new byte[SaltSize + HashSize];
                Buffer.BlockCopy(pbkdf2.Salt, 0, stored, 0, SaltSize);
                Buffer.BlockCopy(pbkdf2.GetBytes(HashSize), 0, stored, SaltSize, HashSize);
                return Convert.ToBase64String(stored);
            }
        }

        /*
        * This function is used to check a password against a value made by hash
        * It takes the password and the stored value and returns bool. True = same password; false when no password is given
        */
        public static bool verify(string password, string storedHash)
        {
            if (password == null) return false;
            // Throws when storedHash is not Base64; it must decode to at least SaltSize + HashSize
            // bytes.
            byte[] stored = Convert.FromBase64String(storedHash);
            byte[] salt = new byte[SaltSize];
            Buffer.BlockCopy(stored, 0, salt, 0, SaltSize);
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt, Iterations, HashAlgorithmName.SHA256))
            {
                byte[] computed = pbkdf2.GetBytes(HashSize);
                // Differences are ORed over all 32 bytes instead of stopping at the first
                // mismatch, so the time taken does not depend on where the bytes differ.
                int difference = 0;
                for (int i = 0; i < HashSize; i++)
                {
                    difference |= computed[i] ^ stored[SaltSize + i];
                }
                return difference == 0;
            }
        }
    }
}
