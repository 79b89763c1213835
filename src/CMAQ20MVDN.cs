/*
 * CMAQ20AI subclass whose constructor sets type "MVDN" and eight channels.
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20MVDN :CMAQ20AI
    {
        public CMAQ20MVDN()
        {
            Type = "MVDN";
            mNumberOfChannels = 8;
        }
    }
}
