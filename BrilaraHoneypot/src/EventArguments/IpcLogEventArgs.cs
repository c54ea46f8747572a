/*
 * Carries a log message and a flag marking it as an error.
 */
using System;

namespace Brilara.Honeypot.EventArguments;

public class IpcLogEventArgs(string message, bool isError) : EventArgs
{
    public string Message { get; } = message;

    public bool IsError { get; } = isError;
}
