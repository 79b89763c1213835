/*
 * CMAQ20AI subclass whose constructor sets type "RTD31" and six channels.
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20RTD31 : CMAQ20AI
    {
        public CMAQ20RTD31()
        {
            Type = "RTD31";
            mNumberOfChannels = 6;
        }
    }
}
