/*
 * Returns the SHA-1 hash of the given string, as a string.
 */
namespace zalletro.Services
{
    public interface IHashService
    {
        string HashSHA1(string stringToHash);
    }
}
