/*
 * CMAQ20Device subclass with type "DIV20" and twenty channels, whose creation hook renames them
 * with the label "DIN".
 */
using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20DIV20:CMAQ20Device
    {
        public CMAQ20DIV20()
        {
            Type = "DIV20";
            mNumberOfChannels = 20;
        }

        public override void InitAfterUserCreate()
        {
            RenameChannels(0, mNumberOfChannels, 0, "DIN");
        }

   }
}
