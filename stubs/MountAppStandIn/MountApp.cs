// Stand-in for the mount's control app (the code's "SynScan App"), a host program that commands a
// telescope mount. It is not the app: it answers the commands the satellite tracker sends, over UDP
// and, for the bulk trail points, over TCP on the same port, keeps its own mount clock and the
// track's offsets, and prints each command it receives and what it did. No mount is driven.
//
//   mono MountAppStandIn.exe [port] [clock offset in seconds]
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MountAppStandIn
{
    /// <summary>
    /// Listens on one port with a UDP socket and a TCP listener, each served by its own background
    /// thread: UDP answers each datagram, and TCP answers each line of one accepted client at a
    /// time. Both paths go through Handle, which splits the comma-separated request and runs
    /// Execute under one lock, so both share the clock offset, the two summed offsets and the
    /// upload status. TrackTrailPoints sets the status to sending for 1000 ms plus one per point.
    /// The first GetTrackTrailPointsStatus after that sets it to idle-succeeded.
    /// StopTrackingTrailPoints sets it to cancelled. Bad numbers or argument counts reply with code
    /// 2, and unknown commands with code 1.
    /// </summary>
    public class MountApp : IDisposable
    {
        const int StatusIdleLastSucceeded = 0, StatusIdleLastCancelled = 1, StatusSendingToMount = 2;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        readonly UdpClient udp;
        readonly TcpListener tcp;
        readonly object state = new object();
        TimeSpan clockOffset;
        double offset1, offset2;
        int status = StatusIdleLastSucceeded;
        DateTime busyUntil;

        public MountApp(int port, TimeSpan clockOffset)
        {
            this.clockOffset = clockOffset;
            udp = new UdpClient(new IPEndPoint(IPAddress.Any, port));
            tcp = new TcpListener(IPAddress.Any, port);
            tcp.Start();
            new Thread(ServeUdp) { IsBackground = true }.Start();
            new Thread(ServeTcp) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0], Inv) : 11882;
            var offset = TimeSpan.FromSeconds(args.Length > 1 ? double.Parse(args[1], Inv) : 0);
            using (new MountApp(port, offset))
            {
                Console.WriteLine("Mount app stand-in on UDP and TCP port {0}, mount clock {1} s off the PC clock", port, offset.TotalSeconds);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        void ServeUdp()
        {
            try
            {
                while (true)
                {
                    IPEndPoint from = null;
                    var reply = Encoding.ASCII.GetBytes(Handle(Encoding.ASCII.GetString(udp.Receive(ref from))));
                    udp.Send(reply, reply.Length, from);
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void ServeTcp()
        {
            try
            {
                while (true)
                {
                    using (var client = tcp.AcceptTcpClient())
                    using (var stream = client.GetStream())
                    {
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            var reply = Encoding.ASCII.GetBytes(Handle(line));
                            stream.Write(reply, 0, reply.Length);
                        }
                    }
                }
            }
            catch (SocketException) { }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
        }

        /// <summary>
        /// Answers "code,command,arguments...": 0 done, 1 unknown command, 2 bad arguments.
        /// </summary>
        string Handle(string request)
        {
            var fields = request.Trim().Split(',');
            var cmd = fields[0];
            var args = fields.Skip(1).ToArray();
            string reply, done;
            lock (state)
            {
                try
                {
                    done = Execute(cmd, args, out reply);
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is ArgumentException)
                {
                    done = "bad arguments";
                    reply = "2," + cmd;
                }
            }
            Console.WriteLine("{0:HH:mm:ss.fff} {1}: {2}", DateTime.Now, cmd, done);
            return reply;
        }

        string Execute(string cmd, string[] args, out string reply)
        {
            reply = "0," + cmd;
            switch (cmd)
            {
                case "GetAppVersion":
                    Expect(args, 0);
                    reply += ",stand-in 1.0";
                    return "answered";
                case "GetMountClock":
                    Expect(args, 0);
                    var now = DateTime.UtcNow + clockOffset;
                    reply += "," + now.Ticks.ToString(Inv);
                    return "mount clock " + now.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv) + " UTC";
                case "SetMountClock":
                    Expect(args, 1);
                    clockOffset = new DateTime(long.Parse(args[0], Inv), DateTimeKind.Utc) - DateTime.UtcNow;
                    return "mount clock set, " + clockOffset.TotalSeconds.ToString("0.000", Inv) + " s off the PC clock";
                case "AddTrailPointsOffset":
                    Expect(args, 2);
                    offset1 += double.Parse(args[0], Inv);
                    offset2 += double.Parse(args[1], Inv);
                    reply += "," + offset1.ToString("R", Inv) + "," + offset2.ToString("R", Inv);
                    return "offsets now " + offset1.ToString(Inv) + ", " + offset2.ToString(Inv) + " degrees";
                case "TrailPointsTestRunCountDownSet":
                    Expect(args, 1);
                    var countDown = TimeSpan.FromTicks(long.Parse(args[0], Inv) * 10);
                    return "test run starts the track at " + (DateTime.Now + countDown).ToString("HH:mm:ss.fff", Inv);
                case "GetTrackTrailPointsStatus":
                    Expect(args, 0);
                    if (status == StatusSendingToMount && DateTime.UtcNow >= busyUntil)
                    {
                        status = StatusIdleLastSucceeded;
                        Console.WriteLine("Trail points handed to the mount");
                    }
                    reply += "," + status.ToString(Inv);
                    return "status " + status;
                case "StopTrackingTrailPoints":
                    Expect(args, 0);
                    status = StatusIdleLastCancelled;
                    return "upload dropped, status " + status;
                case "TrackTrailPoints":
                    if (args.Length < 4 || args.Length % 2 != 0)
                        throw new FormatException();
                    var first = new DateTime(long.Parse(args[0], Inv), DateTimeKind.Utc);
                    var interval = int.Parse(args[1], Inv);
                    var count = (args.Length - 2) / 2;
                    var points = args.Skip(2).Select(a => double.Parse(a, Inv)).ToArray();
                    // Handing the points to the mount takes longer the more there are.
                    status = StatusSendingToMount;
                    busyUntil = DateTime.UtcNow.AddMilliseconds(1000 + count);
                    return string.Format(Inv, "{0} points from {1:yyyy-MM-dd HH:mm:ss.fff} UTC every {2} ms, first at {3}, {4}; sending to the mount",
                        count, first, interval, points[0], points[1]);
                default:
                    reply = "1," + cmd;
                    return "unknown command";
            }
        }

        static void Expect(string[] args, int count)
        {
            if (args.Length != count)
                throw new FormatException();
        }

        public void Dispose()
        {
            udp.Close();
            tcp.Stop();
        }
    }
}
