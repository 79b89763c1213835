/*
 * Thin extension types that add no behavior of their own. The four alarm classes share
 * CDigitalOutput's behavior through CMAQ20AnalogAlarm and differ only by type, which is what
 * CAnalogInput's four setters accept; the two channel classes take all their behavior from
 * CAnalogOutput.
 */
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20AnalogAlarm : CDigitalOutput
    {
        public CMAQ20AnalogAlarm()
        {
        }
    }

    public class CMAQ20AlarmHigh : CMAQ20AnalogAlarm
    {
        public CMAQ20AlarmHigh() : base()
        {
        }
    }

    public class CMAQ20AlarmLow : CMAQ20AnalogAlarm
    {
        public CMAQ20AlarmLow() : base()
        {
        }
    }

    public class CMAQ20AlarmHighHigh : CMAQ20AnalogAlarm
    {
        public CMAQ20AlarmHighHigh() : base()
        {
        }
    }

    public class CMAQ20AlarmLowLow : CMAQ20AnalogAlarm
    {
        public CMAQ20AlarmLowLow() : base()
        {
        }
    }

    public class CMAQ20_IO_Channel : CAnalogOutput
    {
        public CMAQ20_IO_Channel() : base()
        {
        }
    }

    public class CMAQ20_VO_Channel : CAnalogOutput
    {
        public CMAQ20_VO_Channel()
            : base()
        {
        }
    }
}
