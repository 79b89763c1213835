/*
 * Checks the plug-in after a configuration is loaded and around hardware detection and sync, on
 * nodes built with AddComponent so that no user create has set them up. Host.Load calls
 * InitAfterLoad on each node before its children, walking a copy of each child list, so a node can
 * be swapped during the walk. DetectHardware and SyncHardware each call the configuration
 * extension's Pre method, then its Post method.
 */
using System.Linq;
using HostStandIn;
using Xunit;

namespace BrareVel.Tests
{
    public class LoadAndHardwareTests : HostTestBase
    {
        [Fact]
        public void LoadReplacesAnOldDioByADiolInItsPlaceAndSetsUpAlarms()
        {
            // Built as a loaded configuration is: nodes added without the user's create.
            HostNode ktc = (HostNode)coupler.AddComponent("MAQ20-KTC");
            HostNode dio = (HostNode)coupler.AddComponent("MAQ20-DIO");
            coupler.AddComponent("MAQ20-VO");
            dio.Name = "Pump DIO";
            dio.SetParameter("serialNumber", "4711");
            dio.Children[0].Name = "1-DIN-0";
            dio.Children[0].SampleRate = 10;
            dio.Children[6].Name = "valve";
            dio.Children[6].Visible = false;
            // Index 11 is the DIO's second timer; its stored type and its child names must survive
            // the replacement.
            HostNode oldTimer = dio.Children[11];
            oldTimer.SetParameter("type", (byte)6);
            oldTimer.Children[0].Name = "pwm";
            oldTimer.Children[2].Name = "duty";

            host.Load(configuration);

            // The old DIO is expected to be replaced by a DIOL at the same index, 1. The DIOL
            // keeps the name, serial number and channel settings set above.
            Assert.Equal(new[] { "MAQ20-KTC", "MAQ20-DIOL", "MAQ20-VO" }, coupler.Children.Select(c => c.TypeName));
            HostNode diol = coupler.Children[1];
            Assert.Equal("Pump DIO", diol.Name);
            Assert.Equal("4711", diol.GetParameter("serialNumber"));
            Assert.Equal("1-DIN-0", diol.Children[0].Name);
            Assert.Equal(10, diol.Children[0].SampleRate);
            Assert.Equal("valve", diol.Children[6].Name);
            Assert.False(diol.Children[6].Visible);
            HostNode timer = diol.Children[11];
            Assert.Equal((byte)6, timer.GetParameter("type"));
            Assert.Equal("pwm", timer.Children[0].Name);
            Assert.Equal("duty", timer.Children[2].Name);

            // 32 + 3 is the LowLow alarm of input 3, which load is expected to name and hide even
            // though no user create ran.
            Assert.Equal("1-KTC-3-Alarm LowLow", ktc.Children[32 + 3].Name);
            Assert.False(ktc.Children[32 + 3].Visible);
        }

        [Fact]
        public void DetectionAndSyncSetUpTimersAndAlarmsFromTheirStoredSettings()
        {
            HostNode diol = (HostNode)coupler.AddComponent("MAQ20-DIOL");
            HostNode ktc = (HostNode)coupler.AddComponent("MAQ20-KTC");
            HostNode rtd41 = (HostNode)coupler.AddComponent("MAQ20-RTD41");
            HostNode timer = diol.Children[11];
            timer.SetParameter("type", (byte)5);
            ktc.Children[1].SetParameter("bAlarmEnable", true);
            ktc.Children[1].SetParameter("enAlarmLimit", (ushort)100);
            rtd41.Children[0].SetParameter("bAlarmEnable", true);
            rtd41.Children[0].SetParameter("enAlarmLimit", (ushort)100);

            host.DetectHardware(configuration);
            Assert.Equal(new[] { "MAQ20TimerFGFrequency" }, timer.Children.Where(c => c.Visible).Select(c => c.TypeName));
            // With the alarm enabled and limit 100, input 1's Low alarm (16 + 1) is shown and its
            // High alarm (8 + 1) hidden. The sync below, with limit 200, flips this.
            Assert.True(ktc.Children[16 + 1].Visible);
            Assert.False(ktc.Children[8 + 1].Visible);
            Assert.True(rtd41.Children[10].Visible);
            Assert.False(rtd41.Children[5].Visible);

            timer.SetParameter("type", (byte)0);
            ktc.Children[1].SetParameter("enAlarmLimit", (ushort)200);
            host.SyncHardware(configuration);
            Assert.DoesNotContain(timer.Children, c => c.Visible);
            Assert.True(ktc.Children[8 + 1].Visible);
            Assert.False(ktc.Children[16 + 1].Visible);
        }
    }
}
