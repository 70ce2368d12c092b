using System;

namespace ZenvoLix
{
    /// <summary>
    /// A transport that carries one command and its reply at a time.
    /// </summary>
    public interface IComm : IDisposable
    {
        int ReadTimeoutMs { get; set; }

        /// <summary>
        /// Drops whatever an earlier exchange left behind.
        /// </summary>
        void PrepareForConversation();

        /// <summary>
        /// One reply, or null when none arrives within ReadTimeoutMs.
        /// </summary>
        byte[] Read();

        bool Write(byte[] b);
    }

    /// <summary>
    /// Sends a command to every device that may listen and hands on each reply with its sender.
    /// </summary>
    public interface IDeviceFinder<T>
    {
        void Find(byte[] rawCommand, Action<T, byte[]> responseHandler);
    }
}
