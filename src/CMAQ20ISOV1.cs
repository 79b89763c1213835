/*
 * CMAQ20AI subclass whose constructor sets type "ISOV1" and eight channels.
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20ISOV1 : CMAQ20AI
    {
        public CMAQ20ISOV1()
        {
            Type = "ISOV1";
            mNumberOfChannels = 8;
        }
    }
}
