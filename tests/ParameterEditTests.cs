/*
 * Checks the notification functions the plug-in binds to parameters. Each test edits values
 * through Host.UserEdit, which stores the value as given before the notification runs. They cover
 * the coupler's connection type, input statistic names, alarm visibility and direction, DIOL timer
 * types and alarm lines, VO device commands, output units and the frequency channel's pulses.
 */
using System.Linq;
using HostStandIn;
using IPETRONIK.IPEmotion.Acquisition.MalApi;
using IPETRONIK.Shared.Types;
using Xunit;

namespace BrareVel.Tests
{
    public class ParameterEditTests : HostTestBase
    {
        [Fact]
        public void ConnTypeZeroOrOneIsCopiedToConnTypeSelectAndOtherValuesAreNot()
        {
            // connType 1 is copied to connTypeSelect. The later 5 is stored in connType but leaves
            // connTypeSelect at 1.
            host.UserEdit(coupler, "connType", (sbyte)1);
            Assert.Equal((sbyte)1, coupler.GetParameter("connTypeSelect"));

            host.UserEdit(coupler, "connType", (sbyte)5);
            Assert.Equal((sbyte)1, coupler.GetParameter("connTypeSelect"));
        }

        [Fact]
        public void InputStatisticsRenameADefaultNameAndKeepAUserName()
        {
            HostNode ktc = host.UserAdd(coupler, "MAQ20-KTC");
            HostNode input = ktc.Children[0];

            // Statistic 1 appends "-Average" and 2 appends "-Max" to the default name. The suffix
            // is replaced rather than stacked, so the second edit gives "1-KTC-0-Max".
            host.UserEdit(input, "enInputSelect", (sbyte)1);
            Assert.Equal("1-KTC-0-Average", input.Name);
            host.UserEdit(input, "enInputSelect", (sbyte)2);
            Assert.Equal("1-KTC-0-Max", input.Name);

            input.Name = "oven";
            // A name the user set is kept, while the edited value is still stored.
            host.UserEdit(input, "enInputSelect", (sbyte)3);
            Assert.Equal("oven", input.Name);
            Assert.Equal((sbyte)3, input.GetParameter("enInputSelect"));
        }

        [Fact]
        public void AlarmEnableAndLimitShowOnlyTheSelectedAlarmsOfThatInput()
        {
            HostNode ktc = host.UserAdd(coupler, "MAQ20-KTC");
            HostNode input = ktc.Children[2];
            // Input 2's four alarms sit at 10, 18, 26 and 34 in the KTC's child list.
            HostNode high = ktc.Children[8 + 2], low = ktc.Children[16 + 2];
            HostNode highHigh = ktc.Children[24 + 2], lowLow = ktc.Children[32 + 2];

            host.UserEdit(input, "bAlarmEnable", true);
            // Limit 300 is expected to show and activate High and Low only. In
            // LoadAndHardwareTests, limit 100 shows Low alone and 200 shows High alone.
            host.UserEdit(input, "enAlarmLimit", (ushort)300);

            Assert.True(high.Visible && high.Active && low.Visible && low.Active);
            Assert.False(highHigh.Visible || highHigh.Active || lowLow.Visible || lowLow.Active);
            Assert.False(ktc.Children[8 + 3].Visible);

            host.UserEdit(input, "bAlarmEnable", false);
            Assert.All(new[] { high, low, highHigh, lowLow }, a => Assert.False(a.Visible || a.Active));
        }

        [Fact]
        public void AlarmType2000MakesTheAlarmsBidirectionalAndOtherTypesRead()
        {
            HostNode ktc = host.UserAdd(coupler, "MAQ20-KTC");
            HostNode[] alarms = { ktc.Children[8 + 1], ktc.Children[16 + 1], ktc.Children[24 + 1], ktc.Children[32 + 1] };

            host.UserEdit(ktc.Children[1], "enAlarmType", (ushort)2000);
            Assert.All(alarms, a => Assert.Equal(DataDirection.Bidirectional, a.DataDirection));
            // Child 8 is input 0's High alarm, so only input 1's alarms are expected to change.
            Assert.Equal(DataDirection.Read, ktc.Children[8].DataDirection);

            host.UserEdit(ktc.Children[1], "enAlarmType", (ushort)1000);
            Assert.All(alarms, a => Assert.Equal(DataDirection.Read, a.DataDirection));
        }

        [Fact]
        public void TimerTypeShowsItsChannelsAndAlarmSettingsChooseTheLineDirection()
        {
            HostNode diol = host.UserAdd(coupler, "MAQ20-DIOL");
            // Children 10 and 11 are the two timers, and children 5 and 6 are DOUT-0 and DOUT-1.
            // This test follows timer 0 and DOUT-0, whose direction alarmOutputLH changes.
            HostNode timer = diol.Children[10];
            HostNode lineLH = diol.Children[5];

            host.UserEdit(timer, "type", (byte)1);
            Assert.Equal(new[] { "MAQ20TimerCounterFrequency", "MAQ20TimerCounterPulses", "MAQ20TimerCounterRPM" },
                timer.Children.Where(c => c.Visible).Select(c => c.TypeName));

            host.UserEdit(timer, "pfAlarmConfig", (ushort)1000);
            Assert.True(timer.Children.Last().Visible);
            Assert.Equal(DataDirection.OUTPUT, lineLH.DataDirection);

            // With the alarm configured as 1000, alarmOutputLH 1 turns DOUT-0 into an input while
            // DOUT-1 stays an output.
            host.UserEdit(timer, "alarmOutputLH", (byte)1);
            Assert.Equal(DataDirection.INPUT, lineLH.DataDirection);
            Assert.Equal(DataDirection.OUTPUT, diol.Children[6].DataDirection);

            // Alarm configuration 0 puts DOUT-0 back to output. While it stays 0, the output
            // settings below leave both lines as outputs.
            host.UserEdit(timer, "pfAlarmConfig", (ushort)0);
            Assert.Equal(DataDirection.OUTPUT, lineLH.DataDirection);
            host.UserEdit(timer, "alarmOutputLH", (byte)2);
            host.UserEdit(timer, "alarmOutputLLHH", (byte)1);
            Assert.Equal(DataDirection.OUTPUT, lineLH.DataDirection);
            Assert.Equal(DataDirection.OUTPUT, diol.Children[6].DataDirection);

            host.UserEdit(timer, "type", (byte)7);
            HostNode trigger = timer.Children.Single(c => c.TypeName == "MAQ20TimerOPGTrigger");
            Assert.True(trigger.Visible);
            host.UserEdit(timer, "opgTrigger", (byte)1);
            Assert.False(trigger.Visible || trigger.Active);
            Assert.True(timer.Children.Single(c => c.TypeName == "MAQ20TimerOPGPulses").Visible);
        }

        [Fact]
        public void VoCommandsReportTheDeviceAnswerAsStatus()
        {
            HostNode vo = host.UserAdd(coupler, "MAQ20-VO");

            host.UserEdit(vo, "saveDefaults", true);
            host.UserEdit(vo, "saveRanges", true);
            host.UserEdit(vo, "standardReset", true);
            host.UserEdit(vo, "defaultReset", true);
            Assert.Equal(new[] {
                "Default outputs saved on the device successfully!",
                "Ranges saved on the device successfully!",
                "VO Ranges are set to standard values successfully. Please configure the unit again to update the device.",
                "Default values of VO spans successfully created." }, vo.StatusInformation);
            Assert.Empty(vo.StatusErrors);

            // When disconnected, the device answers 2 instead of 0. Each command is then expected
            // to file status error 2 and add no information text, so the count stays at the four
            // from above.
            host.Device.Connected = false;
            foreach (string command in new[] { "saveDefaults", "saveRanges", "standardReset", "defaultReset" })
            {
                // Clearing first makes each pass check the error its own command filed; otherwise
                // error 2 would remain from the previous command.
                vo.StatusErrors.Clear();
                host.UserEdit(vo, command, true);
                Assert.Equal("Connection to MAQ20 unit can not be established.", vo.StatusErrors[2]);
            }
            Assert.Equal(4, vo.StatusInformation.Count);
        }

        [Fact]
        public void PhysicalRangeTextBecomesTheDefaultOutputUnit()
        {
            HostNode channel = host.UserAdd(coupler, "MAQ20-VO").Children[3];

            host.UserEdit(channel, "physicalRange", "mA");
            Assert.Equal("mA", channel.GetParameter("defaultOutputUnit"));
        }

        [Fact]
        public void FrequencyChannelMode10DisablesPulsesAndOtherModesEnableThem()
        {
            HostNode channel = host.UserAdd(coupler, "MAQ20-FRQ").Children[0];

            // SensorMode has no named members here, so raw numbers are cast; only 10 is expected
            // to turn pulses off.
            host.UserEdit(channel, "mode", (SensorMode)10);
            Assert.Equal(false, channel.GetParameter("pulsesEnabled"));
            host.UserEdit(channel, "mode", (SensorMode)3);
            Assert.Equal(true, channel.GetParameter("pulsesEnabled"));
        }
    }
}
