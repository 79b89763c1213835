/*
 * CMAQ20Device subclass with type "DODC20SK" and twenty channels, whose creation hook renames them
 * with the label "DOUT".
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;


namespace BrareVel
{
    public class CMAQ20DODC20SK :CMAQ20Device
    {
        public CMAQ20DODC20SK()
        {
            Type = "DODC20SK";
            mNumberOfChannels = 20;
        }

        public override void InitAfterUserCreate()
        {
            RenameChannels(0, mNumberOfChannels, 0, "DOUT");
        }
    }
}
