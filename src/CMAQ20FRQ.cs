/*
 * CMAQ20Device subclass with type "FREQ" and eight channels; on creation it calls the base rename
 * three times, with first arguments 0, 8 and 16 and labels "", "CNT" and "DOUT".
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20FRQ :CMAQ20Device
    {
        public CMAQ20FRQ()
        {
            Type = "FREQ";
            mNumberOfChannels = 8;
        }

        public override void InitAfterUserCreate()
        {
            RenameChannels(0, mNumberOfChannels, 0, "");
            RenameChannels(8, mNumberOfChannels, 0, "CNT");
            RenameChannels(16, 4, 0, "DOUT");
        }
    }
}
