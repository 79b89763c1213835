/*
 * CMAQ20AI subclass whose constructor sets type "ISN" and sixteen channels.
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20ISN :CMAQ20AI
    {
        public CMAQ20ISN()
        {
            Type = "ISN";
            mNumberOfChannels = 16;
        }
    }
}
