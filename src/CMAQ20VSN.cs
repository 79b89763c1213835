/*
 * CMAQ20AI subclass whose constructor sets type "VSN" and sixteen channels.
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20VSN :CMAQ20AI
    {
        public CMAQ20VSN()
        {
            Type = "VSN";
            mNumberOfChannels = 16;
        }
    }
}
