/*
 * Declares an exception type with no extra members; its constructors forward any message and inner
 * exception unchanged to Exception.
 */
namespace Brilara.Honeypot.Exceptions;

public class IpcProtocolException : Exception
{
    public IpcProtocolException()
    {
    }

    public IpcProtocolException(string? message) : base(message)
    {
    }

    public IpcProtocolException(string? message, Exception? innerException) : base(message, innerException)
    {
    }

}
