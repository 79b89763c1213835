/*
 * CMAQ20AI subclass whose constructor sets type "KTC" and eight channels.
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20KTC :CMAQ20AI
    {
        public CMAQ20KTC()
        {
            Type = "KTC";
            mNumberOfChannels = 8;
        }
    }
}
