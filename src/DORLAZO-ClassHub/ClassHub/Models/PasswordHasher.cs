using System;
using System.Security.Cryptography;

namespace ClassHub.Models
{
    public static class PasswordHasher
    {
        /*
        * This function is used to make the value stored in place of a password
        * It takes the password and returns a random salt and its PBKDF2 hash, in Base64
        */
        public static string hash(string password)
        {
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, 16, 10000, HashAlgorithmName.SHA256))
            {
                byte[] stored = new byte[48];
                Buffer.BlockCopy(pbkdf2.Salt, 0, stored, 0, 16);
                Buffer.BlockCopy(pbkdf2.GetBytes(32), 0, stored, 16, 32);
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
            byte[] stored = Convert.FromBase64String(storedHash);
            byte[] salt = new byte[16];
            Buffer.BlockCopy(stored, 0, salt, 0, 16);
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt, 10000, HashAlgorithmName.SHA256))
            {
                byte[] computed = pbkdf2.GetBytes(32);
                int difference = 0;
                for (int i = 0; i < 32; i++)
                {
                    difference |= computed[i] ^ stored[16 + i];
                }
                return difference == 0;
            }
        }
    }
}
