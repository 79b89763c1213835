/*
 * CMAQ20AI subclass whose constructor sets type "IDN" and eight channels.
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20IDN :CMAQ20AI
    {
        public CMAQ20IDN()
        {
            Type = "IDN";
            mNumberOfChannels = 8;
        }
    }
}
