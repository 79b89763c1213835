/*
 * Checks what the plug-in does when the user adds a coupler or module: system numbering, default
 * names of couplers, channels, alarms and timers, and how hidden children are set up. Each test
 * starts from HostTestBase's configuration, which has one COM4 coupler holding system number 1. It
 * adds nodes with UserAdd, so that InitAfterUserCreate runs, and compares names with lists from
 * Numbered: Numbered("1-KTC-", 8) gives "1-KTC-0" to "1-KTC-7".
 */
using System.Linq;
using HostStandIn;
using IPETRONIK.Shared.Types;
using Xunit;

namespace BrareVel.Tests
{
    public class AddComponentTests : HostTestBase
    {
        [Fact]
        public void CouplersGetTheLowestFreeSystemNumberAndTheirDefaultName()
        {
            // The base coupler already holds system number 1, so this second coupler is expected
            // to take 2. Its name is expected as "MAQ20", the number, then the type's part after
            // "MAQ20-", giving "MAQ20-2-COM2".
            HostNode second = host.UserAdd(configuration, "MAQ20-COM2");

            Assert.Equal((ushort)1, coupler.GetParameter("systemNumber"));
            Assert.Equal("MAQ20-1-COM4", coupler.Name);
            Assert.Equal((ushort)2, second.GetParameter("systemNumber"));
            Assert.Equal("MAQ20-2-COM2", second.Name);
        }

        [Fact]
        public void AnalogInputModuleNamesItsInputsAndSetsUpHiddenAlarms()
        {
            HostNode ktc = host.UserAdd(coupler, "MAQ20-KTC");

            // A KTC has 40 children: 8 inputs, then four blocks of 8 alarms in the order High,
            // Low, HighHigh, LowLow. So input n's alarms sit at 8+n, 16+n, 24+n and 32+n.
            Assert.Equal(Numbered("1-KTC-", 8), Names(ktc.Children.Take(8)));
            Assert.Equal(Numbered("1-KTC-", 8, "-Alarm High"), Names(ktc.Children.Skip(8).Take(8)));
            Assert.Equal(Numbered("1-KTC-", 8, "-Alarm Low"), Names(ktc.Children.Skip(16).Take(8)));
            Assert.Equal(Numbered("1-KTC-", 8, "-Alarm HighHigh"), Names(ktc.Children.Skip(24).Take(8)));
            Assert.Equal(Numbered("1-KTC-", 8, "-Alarm LowLow"), Names(ktc.Children.Skip(32)));
            for (int i = 8; i < 40; i++)
            {
                // Each alarm points back to its input through parentChannelNumber = index % 8. For
                // example, child 19, the Low alarm of input 3, holds 3 as a byte.
                Assert.Equal((byte)(i % 8), ktc.Children[i].GetParameter("parentChannelNumber"));
                Assert.False(ktc.Children[i].Visible);
                Assert.False(ktc.Children[i].Active);
                Assert.Equal(DataDirection.Read, ktc.Children[i].DataDirection);
            }
        }

        [Fact]
        public void BridgeAndFrequencyModulesNameTheirChannels()
        {
            HostNode brdg1 = host.UserAdd(coupler, "MAQ20-BRDG1");
            HostNode frq = host.UserAdd(coupler, "MAQ20-FRQ");

            Assert.Equal(Numbered("1-BRDG1-", 4), Names(brdg1.Children));
            // The FRQ is expected to have 20 children in this order: 8 frequency, 8 counter and 4
            // digital output channels, each block numbered from 0.
            Assert.Equal(Numbered("1-FREQ-", 8).Concat(Numbered("1-CNT-", 8)).Concat(Numbered("1-DOUT-", 4)),
                Names(frq.Children));
        }

        [Fact]
        public void DigitalModulesNameTheirLinesAndTheDiolTimersAndSetTheTimerLinesToOutput()
        {
            HostNode diol = host.UserAdd(coupler, "MAQ20-DIOL");
            HostNode dioh = host.UserAdd(coupler, "MAQ20-DIOH");
            HostNode dio = host.UserAdd(coupler, "MAQ20-DIO");

            Assert.Equal(Numbered("1-DIN-", 5).Concat(Numbered("1-DOUT-", 5)).Concat(Numbered("1-Timer-", 2)),
                Names(diol.Children));
            Assert.Equal(Numbered("1-DIN-", 5).Concat(Numbered("1-DOUT-", 5)), Names(dio.Children.Take(10)));
            // Index 11 is the second timer, "1-Timer-1", which follows 5 DIN, 5 DOUT and
            // "1-Timer-0". Its first four children are PWM frequency, two duty cycles and
            // frequency, and its last is the alarm.
            HostNode timer = diol.Children[11];
            Assert.Equal("1-Timer-1-PWM Frequency", timer.Children[0].Name);
            Assert.Equal(new[] { "1-Timer-1-Duty Cycle-0", "1-Timer-1-Duty Cycle-1", "1-Timer-1-Frequency" },
                Names(timer.Children.Skip(1).Take(3)));
            Assert.Equal("1-Timer-1-Alarm", timer.Children.Last().Name);
            Assert.All(timer.Children, c => Assert.False(c.Visible));
            // Children 5 to 8 are DOUT-0 to DOUT-3, which are expected as outputs; DOUT-4 at index
            // 9 is not checked.
            Assert.All(diol.Children.Skip(5).Take(4), c => Assert.Equal(DataDirection.OUTPUT, c.DataDirection));

            Assert.Equal(Numbered("1-DIN-", 4).Concat(Numbered("1-DOUT-", 4)), Names(dioh.Children));
        }

        [Fact]
        public void OutputModulesNameTheirChannelsAndSetTheDefaultUnit()
        {
            HostNode io = host.UserAdd(coupler, "MAQ20-IO");
            HostNode vo = host.UserAdd(coupler, "MAQ20-VO");

            Assert.Equal(Numbered("1-IO-", 8), Names(io.Children));
            Assert.All(io.Children, c => Assert.Equal("A", c.GetParameter("defaultOutputUnit")));
            Assert.Equal(Numbered("1-VO-", 8), Names(vo.Children));
            Assert.All(vo.Children, c => Assert.Equal("V", c.GetParameter("defaultOutputUnit")));
        }
    }
}
