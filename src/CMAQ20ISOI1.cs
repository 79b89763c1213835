/*
 * CMAQ20AI subclass whose constructor sets type "ISOI1" and eight channels.
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20ISOI1 :CMAQ20AI
    {
        public CMAQ20ISOI1()
        {
            Type = "ISOI1";
            mNumberOfChannels = 8;
        }
    }
}
