using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    /**
        @brief This class represents a MAQ20 BRDG1 bridge input card with four channels.
      */
    public class CMAQ20BRDG1 : CMAQ20Device
    {
        public CMAQ20BRDG1()
        {
            Type = "BRDG1";
            mNumberOfChannels = 4;
        }

        public override void InitAfterUserCreate()
        {
            // Channels are numbered from 0, matching the numbering the analog-input cards use.
            RenameChannels(0, mNumberOfChannels, 0, "BRDG1");
        }
    }
}
