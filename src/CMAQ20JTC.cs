/*
 * CMAQ20AI subclass whose constructor sets type "JTC" and eight channels.
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20JTC :CMAQ20AI
    {
        public CMAQ20JTC()
        {
            Type = "JTC";
            mNumberOfChannels = 8;
        }
    }
}
