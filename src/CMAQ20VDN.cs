/*
 * CMAQ20AI subclass whose constructor sets type "VDN" and eight channels.
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20VDN :CMAQ20AI
    {
        public CMAQ20VDN()
        {
            Type = "VDN";
            mNumberOfChannels = 8;
        }
    }
}
