// Stand-in for Crestron's SIMPL# library (Crestron.SimplSharp) on a control processor.
// It holds only what the Ordering System calls, and hands the work on to .NET.
using System;
using System.Text;
using System.Threading;

namespace Crestron.SimplSharp
{
    public static class CrestronConsole
    {
        /// <summary>
        /// Writes to this process's standard output, not to a processor console.
        /// </summary>
        public static void PrintLine(string format, params object[] args)
        {
            Console.WriteLine(args.Length == 0 ? format : string.Format(format, args));
        }
    }

    // The modules only create it; the stand-in runs every signal on the caller's thread.
    public class CCriticalSection
    {
    }

    public class CEvent
    {
        private readonly AutoResetEvent handle = new AutoResetEvent(false);

        public void Close() { handle.Dispose(); }
        public bool Reset() { return handle.Reset(); }
        public bool Set() { return handle.Set(); }

        // A time-out of 0 waits for ever.
        public bool Wait(int timeOutInMs) { return handle.WaitOne(timeOutInMs == 0 ? Timeout.Infinite : timeOutInMs); }
    }

    public class CMutex
    {
        private readonly Mutex mutex = new Mutex();

        public void Close() { mutex.Dispose(); }
        public void ReleaseMutex() { mutex.ReleaseMutex(); }
        public bool WaitForMutex() { return mutex.WaitOne(); }
    }

    public static class CrestronEnvironment
    {
        public static SystemInformation SystemInfo { get; } = new SystemInformation();
    }

    public class SystemInformation
    {
        // The stand-in processor's serial number: this machine's name.
        public string SerialNumber { get { return Environment.MachineName.ToUpperInvariant(); } }
    }

    public static class InitialParametersClass
    {
        public static bool ResolveHostName { get; set; }
    }
}

namespace Crestron.SimplSharp.CrestronIO
{
    public static class File
    {
        public static bool Exists(string path) { return System.IO.File.Exists(path); }
    }

    public class StreamReader : System.IO.StreamReader
    {
        public StreamReader(string path, Encoding encoding) : base(path, encoding) { }
    }
}

// Namespaces that the Menu Manager imports and uses nothing from.
namespace Crestron.SimplSharpPro { internal static class Namespace { } }
namespace Crestron.SimplSharpPro.CrestronThread { internal static class Namespace { } }
namespace Crestron.SimplSharpPro.Diagnostics { internal static class Namespace { } }
namespace Crestron.SimplSharpPro.DeviceSupport { internal static class Namespace { } }
namespace Crestron.SimplSharpProInternal { internal static class Namespace { } }
