/*
 * CMAQ20AI subclass whose constructor sets type "ISOV5" and eight channels.
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20ISOV5 :CMAQ20AI
    {
        public CMAQ20ISOV5()
        {
            Type = "ISOV5";
            mNumberOfChannels = 8;
        }
    }
}
