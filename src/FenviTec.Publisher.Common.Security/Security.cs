/*
 * Forwards a seed request of the given length to FenviTec.Common.UI.Security.Seed.GetSeed,
 * unchanged.
 */
namespace FenviTec.Publisher.Common.Security
{
    public static class Security
    {
        public static string GetSeed(int length)
        {
            return FenviTec.Common.UI.Security.Seed.GetSeed(length);
        }
    }
}
