/*
 * CMAQ20AI subclass whose constructor sets type "ISOMV1" and eight channels.
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20ISOMV1 : CMAQ20AI
    {
        public CMAQ20ISOMV1()
        {
            Type = "ISOMV1";
            mNumberOfChannels = 8;
        }
    }
}
