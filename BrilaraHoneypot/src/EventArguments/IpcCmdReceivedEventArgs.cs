/*
 * Carries one received IPC command with the sender's client and user names, and collects the
 * handler's response and two output parameters.
 */
using System;
using Brilara.Honeypot.Classes;

namespace Brilara.Honeypot.EventArguments;

public class IpcCmdReceivedEventArgs(
    string clientName,
    string userName,
    string command) : EventArgs
{
    public string ClientName { get; } = clientName;

    public string UserName { get; } = userName;

    public string Command { get; } = command;

    /// <summary>
    /// Stays IpcProtocol.RspBadStatus unless a handler assigns a response.
    /// </summary>
    public string Response { get; set; } = IpcProtocol.RspBadStatus;

    /// <summary>
    /// Input parameters are set only by the five-argument constructor and are null otherwise.
    /// </summary>
    public string? Parameter1 { get; }

    public string? Parameter2 { get; }

    public IpcCmdReceivedEventArgs(string clientName, string userName, string command,
        string? parameter1, string? parameter2) : this(clientName, userName, command)
    {
        Parameter1 = parameter1;
        Parameter2 = parameter2;
    }

    public string? ParameterOut1 { get; set; }

    public string? ParameterOut2 { get; set; }
}
