/*
 * Carries bytes to and from a device over one TCP connection, with Nagle's algorithm turned off so
 * small commands go out at once. PrepareForConversation discards bytes already waiting, a Write
 * sends a command, and Read or ReadForLength then collects the reply, subject to ReadTimeoutMs.
 * IOExceptions from the stream come back as false or null rather than being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;

namespace ZenvoLix
{
    public class TCPComm : IComm
    {
        private readonly TcpClient TC;

        public TCPComm()
        {
            TC = new TcpClient();
            TC.NoDelay = true;
        }

        public void Dispose()
        {
            TC.Close();
        }

        public void Connect(string host, int port)
        {
            TC.Connect(host, port);
        }
        public void Close()
        {
            TC.Close();
        }

        public bool IsConnected
        {
            get
            {
                return TC.Connected;
            }
        }

        public bool Write(MemoryStream ms)
        {
            if (!TC.Connected)
                return false;
            var ns = TC.GetStream();
            try
            {
                // Rewinds first, so the whole stream is sent even if the caller left its position
                // at the end after writing.
                ms.Seek(0, SeekOrigin.Begin);
                ms.CopyTo(ns);
                return true;
            }
            catch (System.IO.IOException)
            {
                return false;
            }
        }

        public byte[] ReadForLength(uint readLength)
        {
            var ns = TC.GetStream();
            var data = new byte[readLength];
            var readcount = 0;
            // Reads one byte at a time until readLength bytes arrive. End of stream, or an
            // IOException such as a receive timeout raises, stops the loop early, and the partial
            // data is dropped in favour of null.
            while (true)
            {
                try
                {
                    var readvalue = ns.ReadByte();
                    if (readvalue < 0)
                        break;
                    ++readcount;
                    data[readcount - 1] = unchecked((byte)readvalue);
                    if (readcount == readLength)
                        break;
                }
                catch (System.IO.IOException)
                {
                    break;
                }
            }
            if (readcount != readLength)
                return null;
            return data;
        }

        public int ReadTimeoutMs { get { return TC.ReceiveTimeout; }  set { TC.ReceiveTimeout = value; } }

        public bool Write(byte[] b)
        {
            if (!TC.Connected)
                return false;
            var ns = TC.GetStream();
            try
            {
                ns.Write(b, 0, b.Length);
                return true;
            }
            catch (System.IO.IOException)
            {
                return false;
            }
        } 

        public byte[] Read()
        {
            NetworkStream ns;
            try
            {
                ns = TC.GetStream();
            }
            catch (System.InvalidOperationException)
            {
                // GetStream throws InvalidOperationException when the client is not connected;
                // that case is reported as no data.
                return null;
            }

            using (var ms = new MemoryStream(32))
            {
                try
                {
                    while (true)
                    {
                        // The first byte is awaited under the receive timeout. After that the loop
                        // stops as soon as no more bytes are buffered, so the reply is whatever
                        // arrives in one burst.
                        if (ms.Length >= 1 && !ns.DataAvailable)
                            break;
                        var i = ns.ReadByte();
                        if (i < 0)
                            break;
                        ms.WriteByte(unchecked((byte)i));
                    }
                }
                catch (System.IO.IOException) { }

                return ms.Length == 0 ? null : ms.ToArray();
            }
        }

        public void PrepareForConversation()
        {
            var ns = TC.GetStream();
            // flush
            while (TC.Client.Available > 0)
                ns.ReadByte();
        }
    }
}
