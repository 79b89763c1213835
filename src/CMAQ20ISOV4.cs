/*
 * CMAQ20AI subclass whose constructor sets type "ISOV4" and eight channels.
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20ISOV4 : CMAQ20AI
    {
        public CMAQ20ISOV4()
        {
            Type = "ISOV4";
            mNumberOfChannels = 8;
        }
    }
}
