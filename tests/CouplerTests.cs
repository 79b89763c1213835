/*
 * Checks the coupler's reactions to parameter edits: renaming after a new system number, and
 * syncing the real-time clock with host.Device. Host.UserEdit runs the bound validation, stores
 * the value and then runs the notification. It returns an empty string when the value is accepted,
 * which the first test asserts.
 */
using System.Linq;
using HostStandIn;
using Xunit;

namespace BrareVel.Tests
{
    public class CouplerTests : HostTestBase
    {
        [Fact]
        public void SystemNumberRenamesTheCouplerAndTheDefaultNamesOfItsModulesChannels()
        {
            HostNode ktc = host.UserAdd(coupler, "MAQ20-KTC");
            HostNode diol = host.UserAdd(coupler, "MAQ20-DIOL");
            HostNode vo = host.UserAdd(coupler, "MAQ20-VO");
            HostNode dioh = host.UserAdd(coupler, "MAQ20-DIOH");
            HostNode rtd41 = host.UserAdd(coupler, "MAQ20-RTD41");
            // These names are set by hand; the rename must leave them alone while the default
            // names around them change.
            vo.Children[2].Name = "heater";
            diol.Children[10].Name = "pump timer";
            diol.Children[11].Children[1].Name = "fan duty";

            Assert.Equal("", host.UserEdit(coupler, "systemNumber", (ushort)2));

            Assert.Equal("MAQ20-2-COM4", coupler.Name);
            Assert.Equal(Numbered("2-KTC-", 8), Names(ktc.Children.Take(8)));
            Assert.Equal(Numbered("2-DIN-", 5).Concat(Numbered("2-DOUT-", 5)), Names(diol.Children.Take(10)));
            Assert.Equal("pump timer", diol.Children[10].Name);
            Assert.Equal("2-Timer-1", diol.Children[11].Name);
            Assert.Equal(new[] { "2-Timer-1-PWM Frequency", "fan duty", "2-Timer-1-Duty Cycle-1", "2-Timer-1-Frequency" },
                Names(diol.Children[11].Children.Take(4)));
            Assert.Equal(new[] { "2-VO-0", "2-VO-1", "heater", "2-VO-3" }, Names(vo.Children.Take(4)));
            // The DIOH has 4 DIN then 4 DOUT, so index 7 is DOUT-3.
            Assert.Equal("2-DOUT-3", dioh.Children[7].Name);
            Assert.Equal("2-RTD41-4", rtd41.Children[4].Name);

            // This value is an int rather than a ushort. It is still stored as given, but the
            // coupler and channel names are expected to keep number 2.
            Assert.Equal("", host.UserEdit(coupler, "systemNumber", 3));
            Assert.Equal(3, coupler.GetParameter("systemNumber"));
            Assert.Equal("MAQ20-2-COM4", coupler.Name);
            Assert.Equal("2-KTC-0", ktc.Children[0].Name);
        }

        [Fact]
        public void ClockSyncStoresTheDeviceClockOrReportsThatTheDeviceDidNotAnswer()
        {
            HostNode com2 = host.UserAdd(configuration, "MAQ20-COM2");
            foreach (HostNode node in new[] { coupler, com2 })
            {
                host.Device.Connected = true;
                host.UserEdit(node, "setRTC", true);
                Assert.Equal(host.Device.Clock.ToString("yyyy-MM-dd HH:mm:ss"), node.GetParameter("rtcClock"));
                Assert.NotEqual("", node.GetParameter("syncDateAndTime"));
                Assert.Empty(node.StatusErrors);

                // When disconnected, the device leaves the reply untouched for command 0, and each
                // coupler is expected to file status error 1 with the same fixed text.
                host.Device.Connected = false;
                host.UserEdit(node, "setRTC", true);
                Assert.Equal("The time of the Device COM4-RTC does not synchronize. It will cost about 10s.",
                    node.StatusErrors[1]);

                // A successful sync after a failure is expected to remove error 1 again.
                host.Device.Connected = true;
                host.UserEdit(node, "setRTC", true);
                Assert.Empty(node.StatusErrors);
            }
        }
    }
}
