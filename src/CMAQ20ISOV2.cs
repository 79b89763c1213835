/*
 * CMAQ20AI subclass whose constructor sets type "ISOV2" and eight channels.
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20ISOV2 : CMAQ20AI
    {
        public CMAQ20ISOV2()
        {
            Type = "ISOV2";
            mNumberOfChannels = 8;
        }
    }
}
