/*
 * Checks the mount connection through the main form and through SwMount and UDPComm directly, all
 * on the loopback address: connecting by host or by search, the settings dialog, clock read and
 * set, read timeouts and the direction arrows. Tests that need an answering peer open a StandIn
 * before the form, so the form is disposed first. Field, Click and WithDialog fetch and drive
 * controls and fields by name.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MITEVEX.SatelliteTracker;
using MITEVEX.SatelliteTracker.Properties;
using Xunit;
using ZenvoLix;
using ZenvoLix.SSMConversation;
using static SatelliteTracker.Tests.Helpers;

namespace SatelliteTracker.Tests
{
    public class MountTests
    {
        public MountTests()
        {
            Settings.Default.ConnectSearchDevice = false;
            Settings.Default.ConnectHost = "127.0.0.1";
            Settings.Default.SearchAddress = "127.0.0.1";
            Settings.Default.CommTimeoutMs = 1000;
            Settings.Default.CommRetries = 1;
        }

        /// <summary>
        /// Callers create their StandIn first; without an answering peer the assert fails here.
        /// </summary>
        static FmMain ShowConnected()
        {
            var fm = ShowMain();
            Click(fm, "BtnMountConnect");
            Assert.True(Field<SwMount>(fm, "mount").Connected);
            return fm;
        }

        [Fact]
        public void SettingsDialogShowsTheValuesAndAppliesTheTimeoutAtOnce()
        {
            using (new StandIn())
            using (var fm = ShowConnected())
            {
                WithDialog<FmMountSettings>(() => Click(fm, "BtnMountProp"), dialog => {
                    Assert.Equal("127.0.0.1", Field<TextBox>(dialog, "TbHost").Text);
                    var timeout = Field<NumericUpDown>(dialog, "NudTimeout");
                    Assert.Equal(1000, timeout.Value);
                    timeout.Value = 700;
                });
                // No reconnect follows the dialog, so the 700 ms must reach the connected mount's
                // existing UDPComm.
                var mount = Field<SwMount>(fm, "mount");
                Assert.Equal(700, Field<UDPComm>(mount, "comm").ReadTimeoutMs);
            }
        }

        [Fact]
        public void ConnectAndDisconnectByHost()
        {
            using (new StandIn())
            using (var fm = ShowMain())
            {
                var connect = Field<Button>(fm, "BtnMountConnect");
                connect.PerformClick();
                Assert.Equal("Disconnect", connect.Text);
                Assert.True(Field<TableLayoutPanel>(fm, "PanelDir").Enabled);
                Assert.True(Field<Button>(fm, "BtnMountClockRead").Enabled);
                Assert.False(Field<ToolStripMenuItem>(fm, "MenuLanguage").Enabled);
                // Reading first puts a time in LbMountClock, so the '---' check below shows that
                // disconnecting clears it.
                Click(fm, "BtnMountClockRead");
                connect.PerformClick();
                Assert.Equal("Connect", connect.Text);
                Assert.Equal("---", Field<Label>(fm, "LbMountClock").Text);
                Assert.False(Field<TableLayoutPanel>(fm, "PanelDir").Enabled);
                Assert.True(Field<ToolStripMenuItem>(fm, "MenuLanguage").Enabled);
            }
        }

        [Fact]
        public void ConnectWithNoAppListeningFails()
        {
            var mount = new SwMount { CommTimeoutMs = 600, CommRetries = 1 };
            // Written in full because System also has a TimeoutException; the one expected here
            // comes from the conversation library.
            Assert.Throws<ZenvoLix.SSMConversation.TimeoutException>(() => mount.Connect("127.0.0.1"));
            Assert.False(mount.Connected);
            // SearchConnect takes its address from the settings; a name that cannot be resolved
            // must throw SocketException and leave the mount disconnected.
            Settings.Default.SearchAddress = "nohost.invalid";
            Assert.Throws<SocketException>(() => mount.SearchConnect());
            Assert.False(mount.Connected);
        }

        [Fact]
        public void ReadWaitsForTheTimeoutAndNoLonger()
        {
            using (var peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            using (var comm = new UDPComm("127.0.0.1", ((IPEndPoint)peer.Client.LocalEndPoint).Port))
            {
                // The peer never sends, so Read must give up on its own and return null within two
                // seconds.
                var silent = Task.Run(() => comm.Read());
                Assert.True(silent.Wait(2000));
                Assert.Null(silent.Result);
                // With 200 ms allowed, a reply sent 100 ms after the request still arrives, and
                // Read returns its byte.
                comm.ReadTimeoutMs = 200;
                var slowReply = Task.Run(() => {
                    IPEndPoint from = null;
                    peer.Receive(ref from);
                    Thread.Sleep(100);
                    peer.Send(new byte[] { 2 }, 1, from);
                });
                comm.Write(new byte[] { 1 });
                Assert.Equal(new byte[] { 2 }, comm.Read());
                slowReply.Wait();
            }
        }

        [Fact]
        public void SearchConnectsToTheAppThatAnswers()
        {
            Settings.Default.ConnectSearchDevice = true;
            using (var fm = ShowMain())
            {
                // No StandIn yet: the search fails inside the form and the button stays at
                // Connect.
                Click(fm, "BtnMountConnect");
                Assert.Equal("Connect", Field<Button>(fm, "BtnMountConnect").Text);
                using (new StandIn())
                {
                    Click(fm, "BtnMountConnect");
                    Assert.Equal("Disconnect", Field<Button>(fm, "BtnMountConnect").Text);
                }
            }
        }

        [Fact]
        public void ReadingTheClockShowsTheMountsTime()
        {
            // The StandIn's clock lags by 3600 s, so a read at PC time T reports T minus 3600, and
            // the difference lands between 3599 and 3601 s.
            using (new StandIn(clockOffsetSec: -3600))
            using (var fm = ShowConnected())
            {
                Click(fm, "BtnMountClockRead");
                var reading = Field<MountClockReading?>(fm, "lastMountClockReading").Value;
                Assert.InRange((reading.ReadTime - reading.MountTime).TotalSeconds, 3599, 3601);
                Assert.Equal(reading.MountTime.ToLocalTime().ToString().Substring(0, 10), Field<Label>(fm, "LbMountClock").Text.Substring(0, 10));
            }
        }

        [Fact]
        public void SettingTheClockMatchesItToThePc()
        {
            using (new StandIn(clockOffsetSec: -3600))
            using (var fm = ShowConnected())
            {
                Click(fm, "BtnMountClockSet");
                var reading = Field<MountClockReading?>(fm, "lastMountClockReading").Value;
                Assert.InRange((reading.ReadTime - reading.MountTime).TotalSeconds, -1, 1);
            }
        }

        [Fact]
        public void ArrowsAddTheStepToTheirAxis()
        {
            using (new StandIn())
            using (var fm = ShowConnected())
            {
                Field<NumericUpDown>(fm, "NudOffsetDiffD").Value = 1;
                Field<NumericUpDown>(fm, "NudOffsetDiffM").Value = 30;
                Field<NumericUpDown>(fm, "NudOffsetDiffS").Value = 36;
                var abs1 = Field<Label>(fm, "LbOffsetAbs1");
                var abs2 = Field<Label>(fm, "LbOffsetAbs2");
                Click(fm, "BtnD1p");
                WaitFor(() => abs1.Text == "001d30m36s" && abs2.Text == "000d00m00s");
                Click(fm, "BtnD2n");
                WaitFor(() => abs2.Text == "-001d30m36s");
                // A second plus doubles axis 1: 36+36 s is 1 m 12 s, 30+30+1 m is 1 d 01 m, and
                // 1+1+1 d gives 003d01m12s.
                Click(fm, "BtnD1p");
                WaitFor(() => abs1.Text == "003d01m12s");
                // One minus on axis 1 and one plus on axis 2 undo the last two moves.
                Click(fm, "BtnD1n");
                Click(fm, "BtnD2p");
                WaitFor(() => abs1.Text == "001d30m36s" && abs2.Text == "000d00m00s");
            }
        }
    }
}
