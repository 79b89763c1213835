using System.Collections.Generic;


using IPETRONIK.IPEmotion.Acquisition.MalApi;
using IPETRONIK.Shared.Types;

//! Sample structure to demonstrate the dataPOCReplay capabilities
namespace BrareVel
{
    /// <summary>
    /// Per-channel sample buffer with a mode character for replay.
    /// </summary>
    public struct ChannelData
    {
        public List<double> channelBuffer;
        public char mode;
    }
}
