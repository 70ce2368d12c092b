using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ZenvoLix
{
    static class UDPShared
    {
        /// <summary>
        /// 10060 is the Winsock WSAETIMEDOUT code carried in ErrorCode.
        /// </summary>
        public static bool IsTimeoutException(SocketException ex)
        {
            // https://msdn.microsoft.com/en-us/library/system.net.sockets.socketerror.aspx
            return ex.ErrorCode == 10060;// == SocketError.TimedOut;
        }

        /// <summary>
        /// 10054 is WSAECONNRESET; on Windows a UDP socket reports it after an ICMP
        /// port-unreachable from an earlier send. Mono on Linux reports the same as 10061,
        /// WSAECONNREFUSED.
        /// </summary>
        public static bool IsConnectionResetException(SocketException ex)
        {
            // https://msdn.microsoft.com/en-us/library/system.net.sockets.socketerror.aspx
            return ex.ErrorCode == 10054 || ex.ErrorCode == 10061;// == SocketError.ConnectionReset or ConnectionRefused;
        }
    }

    /// <summary>
    /// Datagram transport; each Read returns one packet, or null when none arrives in time.
    /// </summary>
    class UDPComm : IComm
    {
        private readonly string Host;
        private readonly int ServerPort;
        private UdpClient UC;

        public UDPComm(string host, int serverPort)
        {
            Host = host;
            ServerPort = serverPort;
            // UdpClient is connected to host and port, so Send needs no endpoint and Receive only
            // accepts packets from that peer.
            this.UC = new UdpClient(host, serverPort);
            this.ReadTimeoutMs = _ReadTimeoutMs;
        }

        public void Dispose()
        {
            if (UC != null)
            {
                this.UC.Close();
                UC = null;
            }
        }

        int _ReadTimeoutMs = 200;
        public int ReadTimeoutMs
        {
            get { return _ReadTimeoutMs; }
            set
            {
                _ReadTimeoutMs = value;
                UC.Client.ReceiveTimeout = value;
            }
        }

        /// <remarks>
        /// I have no idea what "Available" means - why would I have packets available
        /// from before?
        /// 
        /// The solution that sort-of works is to close and re-create the connection, deleting any 
        /// previously-received packets.
        /// </remarks>
        public void PrepareForConversation()
        {
            // The timeout must be saved before Dispose and reapplied afterwards, because the new
            // socket starts with no receive timeout.
            int savedTimeout = this.ReadTimeoutMs;
            this.Dispose();
            this.UC = new UdpClient(this.Host, this.ServerPort);
            this.ReadTimeoutMs = savedTimeout;
        }

        /// <summary>
        /// Read a packet.
        /// </summary>
        /// <returns>The packet, or null if there was no packet (most likely due to timeout).</returns>
        public byte[] Read()
        {
            byte[] recvBuf = null;
            try
            {
                IPEndPoint remoteIpEndPoint = null;
                // read on a dead connection - we get a socketexception timeout.
                // And if we don't set ReceiveTimeout, the call will block forever - therefore
                // we must have read-timeout-ms armed and non-zero.  
                recvBuf = this.UC.Receive(ref remoteIpEndPoint);
            }
            catch (SocketException ex)
            {
                // Timeouts and resets both mean no usable packet, so they map to a null return;
                // any other socket error propagates.
                if (UDPShared.IsTimeoutException(ex) || UDPShared.IsConnectionResetException(ex))
                {
                    // timed out, no packet
                }
                else
                {
                    throw;
                }
            }
            return recvBuf;
        }

        public bool Write(byte[] b)
        {
            UC.Send(b, b.Length);
            return true;
        }
    }

    /// <summary>
    /// Finds devices by sending a command to broadcast or to each scanned subnet address, then
    /// passing every reply with its sender's address to the handler.
    /// </summary>
    class UDPDeviceFinder : IDeviceFinder<string>
    {
        public UInt32 ReadTimeoutMs { get; set; } = 400;

        public UInt32 RetryCount { get; set; } = 2;

        public int ServerPort { get; set; }

        public bool Scan { get; set; }

        /// <summary>
        /// Where the command goes when Scan is off; the broadcast address unless a caller sets one.
        /// </summary>
        public IPAddress SearchAddress { get; set; } = IPAddress.Broadcast;

        public void Find(byte[] rawCommand, Action<string,byte[]> responseHandler)
        {
            using (var udpClient = new UdpClient())
            {
                // A 1 ms receive timeout works because SendToAll has already slept, so replies are
                // waiting in the buffer; the first empty read ends the collection.
                udpClient.Client.ReceiveTimeout = 1;// ms

                // Broadcast
                var responseCount = this.SendToAll(udpClient, rawCommand);
                // Zero means scan mode found no local addresses; broadcast mode returns -1 so that
                // it never stops here.
                if (responseCount == 0)
                    return; // gave up

                // At most 100 replies are handed on per call.
                Int32 numberOfResponsesToWaitFor = 100;
                for (Int32 ctr = 1;
                     ctr <= numberOfResponsesToWaitFor;
                     ++ctr)
                {
                    try
                    {
                        IPEndPoint remoteIpEndPoint = null;
                        var recvBuf = udpClient.Receive(ref remoteIpEndPoint);

                        responseHandler(remoteIpEndPoint.Address.ToString(), recvBuf);
                    }
                    catch (SocketException ex)
                    {
                        // https://msdn.microsoft.com/en-us/library/system.net.sockets.socketerror.aspx
                        if (UDPShared.IsTimeoutException(ex))
                            return;
                        // WSAECONNRESET, connection reset by peer
                        if (UDPShared.IsConnectionResetException(ex))
                            continue;
                        throw;
                    }
                }
            }
        }

        int SendToAll(UdpClient udpClient, byte[] rawCommand)
        {
            udpClient.EnableBroadcast = true;
            var BroadcastIpEndpoint = new IPEndPoint(SearchAddress, ServerPort);

            int count = 0;
            // Sends RetryCount + 1 times, sleeping ReadTimeoutMs after each round, so the default
            // settings wait about 3 x 400 ms before reading.
            for (uint tryCount = 1 + this.RetryCount; tryCount >= 1; --tryCount)
            {
                if (this.Scan)
                {
                    // Reset each round so the result counts only the addresses of the last round.
                    count = 0;
                    foreach (var ip in IPEnumerator.GetLocalIPs())
                    {
                        udpClient.Send(rawCommand, rawCommand.Length, new IPEndPoint(ip, ServerPort));
                        count++;
                    }
                }
                else
                {
                    udpClient.Send(rawCommand, rawCommand.Length, BroadcastIpEndpoint);
                    count = -1;
                }

                System.Threading.Thread.Sleep((int)this.ReadTimeoutMs);
            }
            return count;
        }
    }
}
