/*
 * CMAQ20AI subclass whose constructor sets type "RTD41" and five channels.
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20RTD41 : CMAQ20AI
    {

        public CMAQ20RTD41()
        {
            Type = "RTD41";
            mNumberOfChannels = 5;
        }
    }
}
