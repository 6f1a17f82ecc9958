// Stand-in for the maker's common library (FenviTec.Common), which cannot be had here: its random seeds.
using System.Security.Cryptography;
using System.Text;

namespace FenviTec.Common.UI.Security
{
    public static class Seed
    {
        private const string Characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

        /// <summary>
        /// Returns length random letters and digits, one per random byte. Bytes of 252 or more
        /// are redrawn, as 252 = 36 x 7 gives each character the same chance.
        /// </summary>
        public static string GetSeed(int length)
        {
            var result = new StringBuilder();
            using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
            {
                var randomByte = new byte[1];
                for (int i = 0; i < length; i++)
                {
                    do
                    {
                        generator.GetBytes(randomByte);
                    } while (randomByte[0] >= 252);
                    result.Append(Characters[randomByte[0] % Characters.Length]);
                }
            }
            return result.ToString();
        }
    }
}
