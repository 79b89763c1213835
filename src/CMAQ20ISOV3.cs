/*
 * CMAQ20AI subclass whose constructor sets type "ISOV3" and eight channels.
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20ISOV3 : CMAQ20AI
    {
        public CMAQ20ISOV3()
        {
            Type = "ISOV3";
            mNumberOfChannels = 8;
        }
    }
}
