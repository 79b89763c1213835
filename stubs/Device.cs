// Stand-in for the MAQ20 device, which is not available here: it answers the commands the
// plug-in sends through a node's ExecuteCommand.
using System;
using System.Text;

namespace HostStandIn
{
    public class Device
    {
        /// <summary>
        /// Whether the device answers; connected by default.
        /// </summary>
        public bool Connected = true;

        /// <summary>
        /// The device's real-time clock.
        /// </summary>
        public DateTime Clock;

        /// <summary>
        /// Command 0 with parameter 1 sets the clock to the host computer's time and writes it as
        /// ASCII text into the reply. Commands 1 to 4 (save default outputs, save ranges, standard
        /// reset, default reset) answer 0 in reply[0], or 2, a connection error, when not connected.
        /// </summary>
        public void Execute(ushort command, ushort parameter, byte[] reply)
        {
            if (command == 0 && parameter == 1 && Connected)
            {
                Clock = DateTime.Now;
                byte[] text = Encoding.ASCII.GetBytes(Clock.ToString("yyyy-MM-dd HH:mm:ss"));
                Array.Copy(text, reply, Math.Min(text.Length, reply.Length));
            }
            else if (command >= 1 && command <= 4)
            {
                reply[0] = Connected ? (byte)0 : (byte)2;
            }
        }
    }
}
