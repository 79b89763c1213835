/*
 * CMAQ20AI subclass whose constructor sets type "TTC" and eight channels.
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20TTC :CMAQ20AI
    {
        public CMAQ20TTC()
        {
            Type = "TTC";
            mNumberOfChannels = 8;
        }
    }
}
