/*
 * Holds shared compile-time constants for log buffering and flushing, buffer capacity, listener
 * timeout, restart delay and a newline marker.
 */
namespace Brilara.Honeypot.Engine.Classes
{
    internal class EngineConstants
    {
        public const int LogBufferSize = 65536;
        public const int LogFlushInSeconds = 10;
        public const int CapacityBuffer = 256;
        public const int TimeOutWaitListenersInSeconds = 5;
        public const int SleepBeforeRestart = 500;
        public const char NewLineFlag = '\n';
    }
}
