/*
 * CMAQ20AI subclass whose constructor sets type "RSTC" and eight channels.
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20RSTC :CMAQ20AI
    {
        public CMAQ20RSTC()
        {
            Type = "RSTC";
            mNumberOfChannels = 8;
        }
    }
}
