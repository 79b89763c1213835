/*
 * Names the digital lines of a MAQ20-DIOH card and keeps those names in step with the bus
 * coupler's system number. InitAfterUserCreate reads systemNumber from the parent extension's node
 * and names children 0 to 3 as inputs and 4 to 7 as outputs. UpdateChannelNames later swaps the
 * number prefix on inputs, outputs and timers whose names still match the old pattern.
 */
using System;
using System.Collections.Generic;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20DIOH : IMalNodeExtension
    {
        private IMalNode malNode = null;
        public void InitAfterUserCreate()
        {
            IMalNode busCoupler = MalNode.ParentExtension.MalNode;
            Object systemNumber = busCoupler.GetParameter("systemNumber");

            UInt16 number = 0;
            // The system number stays 0 unless the parent's parameter is a UInt16; a value of any
            // other type is ignored rather than converted.
            Type t = systemNumber.GetType();
            if (t.Equals(number.GetType()))
            {
                number = (UInt16)systemNumber;
            }

            List<IMalNodeExtension> lst = MalNode.ChildExtensionList;
            // A child list of more than 12 entries is left with its names unchanged.
            if (lst.Count > 12) return;

            for (int i = 0; i < 4; i++)
            {
                lst[i].MalNode.Name = number + "-DIN-" + i;
            }

            for (int i = 4; i < 8; i++)
            {
                // Outputs are numbered from 0 again: with system number 2, child 6 becomes
                // "2-DOUT-2".
                lst[i].MalNode.Name = number + "-DOUT-" + (i - 4);
            }
        }
        public void InitAfterLoad()
        {
        }

        public void CleanupBeforeUserDelete()
        {
        }

        public IMalNode MalNode
        {
            get { return malNode; }
            set { malNode = value; }
        }

        public void UpdateChannelNames(UInt16 iOldSystemNumber, UInt16 iNewSystemNumber)
        {
            List<IMalNodeExtension> lst = MalNode.ChildExtensionList;

            UInt16 timerCount = 0;

            for (int i = 0; i < lst.Count; i++)
            {
                IMalNode chan = lst[i].MalNode;
                if (chan.TypeName.Equals("DigitalInput"))
                {
                    if (chan.Name.Equals(iOldSystemNumber + "-DIN-" + i))
                    {
                        chan.Name = iNewSystemNumber + "-DIN-" + i;
                    }
                }
                else if (chan.TypeName.Equals("DigitalOutput"))
                {
                    if (chan.Name.Equals(iOldSystemNumber + "-DOUT-" + (i - 4)))
                    {
                        chan.Name = iNewSystemNumber + "-DOUT-" + (i - 4);
                    }
                }
                else if (chan.TypeName.Equals("MAQ20Timer"))
                {
                    // Timers follow the eight lines, so under old number 1 child 9 must be named
                    // "1-Timer-1" to be renamed.
                    if (chan.Name.Equals(iOldSystemNumber + "-Timer-" + (i - 8)))
                    {
                        chan.Name = iNewSystemNumber + "-Timer-" + (i - 8);
                        CMAQA20Timer ext = chan.Extension as CMAQA20Timer;
                        // timerCount counts only the timers renamed so far and is passed to the
                        // timer extension as its position.
                        ext.UpdateChannelNames(timerCount, iOldSystemNumber, iNewSystemNumber);
                        timerCount++;
                    }
                }
            }
        }
    }
}
