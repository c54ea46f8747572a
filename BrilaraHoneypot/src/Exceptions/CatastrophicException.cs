/*
 * Declares an exception type with no added state; its constructors pass any message and inner
 * exception unchanged to Exception.
 */
namespace Brilara.Honeypot.Exceptions;

public class CatastrophicException : Exception
{
    public CatastrophicException()
    {
    }

    public CatastrophicException(string? message) : base(message)
    {
    }

    public CatastrophicException(string? message, Exception? innerException) : base(message, innerException)
    {
    }
}
