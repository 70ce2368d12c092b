using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using MITEVEX.SatelliteTracker.Properties;
using ZenvoLix;
using ZenvoLix.SSMConversation;

namespace MITEVEX.SatelliteTracker
{
    /// <summary>
    /// What the mount's app reports of the last upload of trail points.
    /// </summary>
    public enum TrackTrailPointsStatus
    {
        statusIdleLastSucceeded = 0,
        statusIdleLastCancelled = 1,
        /// <summary>
        /// The app is still handing the points to the mount and takes no other command of the run.
        /// </summary>
        statusSendingToMount = 2,
    }

    /// <summary>
    /// The mount's UTC time and the PC's UTC time at which it was read.
    /// </summary>
    public struct MountClockReading
    {
        public DateTime MountTime;
        public DateTime ReadTime;
    }

    /// <summary>
    /// The telescope mount, driven through its control app (SynScan App) on the network: short
    /// commands over UDP, the bulk trail points over TCP, both on the app's port. Callers
    /// serialize their calls with lock (mount).
    /// </summary>
    public class SwMount
    {
        public const int Port = 11882;

        static readonly Command AppCheckCommand = new Command("GetAppVersion");

        string host;
        UDPComm comm;
        Conversation conversation;
        int commTimeoutMs = 1000;
        uint commRetries;

        public bool Connected { get { return conversation != null; } }

        public int CommTimeoutMs
        {
            get { return commTimeoutMs; }
            set
            {
                commTimeoutMs = value;
                if (comm != null)
                    comm.ReadTimeoutMs = value;
            }
        }

        public uint CommRetries
        {
            get { return commRetries; }
            set
            {
                commRetries = value;
                if (conversation != null)
                    conversation.Retries = value;
            }
        }

        /// <summary>
        /// Connects to the app at host and checks that it answers.
        /// </summary>
        public void Connect(string host)
        {
            Disconnect();
            this.host = host;
            comm = new UDPComm(host, Port) { ReadTimeoutMs = commTimeoutMs };
            conversation = new Conversation(comm) { Retries = commRetries };
            try
            {
                Converse(AppCheckCommand, typeof(string));
            }
            catch
            {
                Disconnect();
                throw;
            }
        }

        /// <summary>
        /// Sends the app check to the search address and connects to the first app that answers;
        /// stays unconnected when none does.
        /// </summary>
        public void SearchConnect()
        {
            string found = null;
            var finder = new UDPDeviceFinder {
                ServerPort = Port,
                SearchAddress = Dns.GetHostAddresses(Settings.Default.SearchAddress)[0],
            };
            finder.Find(Conversation.Encode(AppCheckCommand), (address, reply) => { found = found ?? address; });
            if (found != null)
            {
                Connect(found);
            }
        }

        public void Disconnect()
        {
            if (comm != null)
            {
                comm.Dispose();
            }
            comm = null;
            conversation = null;
        }

        public MountClockReading GetSWMountClock()
        {
            var args = Converse(new Command("GetMountClock"), typeof(long));
            return new MountClockReading {
                MountTime = new DateTime(args[0].ToLong(), DateTimeKind.Utc),
                ReadTime = DateTime.UtcNow,
            };
        }

        public void SyncSWMountClock()
        {
            Converse(new Command("SetMountClock", DateTime.UtcNow.Ticks));
        }

        /// <summary>
        /// Adds degrees to the track's two axis offsets and returns the new absolute offsets.
        /// </summary>
        public Tuple<double, double> AddTrailPointsOffset(double offsetDiffDeg1, double offsetDiffDeg2)
        {
            var args = Converse(new Command("AddTrailPointsOffset", offsetDiffDeg1, offsetDiffDeg2), typeof(double), typeof(double));
            return Tuple.Create(args[0].ToDouble(), args[1].ToDouble());
        }

        /// <summary>
        /// In a test run, the app starts the uploaded track when this countdown ends.
        /// </summary>
        public void TrailPointsTestRunCountDownSet(int microseconds)
        {
            Converse(new Command("TrailPointsTestRunCountDownSet", microseconds));
        }

        public TrackTrailPointsStatus TrackTrailPointsStatus
        {
            get { return Converse(new Command("GetTrackTrailPointsStatus"), typeof(TrackTrailPointsStatus))[0].ToEnum<TrackTrailPointsStatus>(); }
        }

        public void StopTrackingTrailPoints()
        {
            Converse(new Command("StopTrackingTrailPoints"));
        }

        /// <summary>
        /// Sends the file's points from the first one at or after firstSendPointTime, with that
        /// point's time and the file's interval. A pass does not fit in a datagram, so the points
        /// go as one raw command over TCP, one line of text that the app answers once it has all.
        /// </summary>
        public void TrackTrailPoints(SatFile satFile, DateTime firstSendPointTime)
        {
            var interval = satFile.IntervalMillisec;
            var first = Math.Max(0, (int)Math.Ceiling((firstSendPointTime - satFile.UtcFirst).TotalMilliseconds / interval));
            var text = new StringBuilder("TrackTrailPoints,");
            text.Append(satFile.UtcFirst.AddMilliseconds((double)first * interval).Ticks).Append(',').Append(interval);
            for (var i = first; i < satFile.RDDegPoints.Count; i++)
            {
                text.Append(',').Append(satFile.RDDegPoints[i].RA.ToString("R", CultureInfo.InvariantCulture));
                text.Append(',').Append(satFile.RDDegPoints[i].Dec.ToString("R", CultureInfo.InvariantCulture));
            }
            text.Append('\n');

            using (var tcp = new TCPComm())
            {
                try
                {
                    tcp.Connect(host, Port);
                }
                catch (SocketException ex)
                {
                    throw new ConversationException(ex.Message);
                }
                tcp.ReadTimeoutMs = commTimeoutMs;
                // Not sent again: a second copy on the stream would be a second upload.
                new Conversation(tcp).Converse(new Command("TrackTrailPoints", new MemoryStream(Encoding.ASCII.GetBytes(text.ToString()))), new ConverseParams());
            }
        }

        Argument[] Converse(Command command, params Type[] argTypes)
        {
            return conversation.Converse(command, new ConverseParams(), argTypes);
        }
    }
}
