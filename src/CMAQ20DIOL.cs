/*
 * Names the child channels of this node after the parent node's systemNumber parameter, using
 * fixed slots: children 0 to 4 as DIN, 5 to 9 as DOUT and 10 onward as timers, each timer also
 * getting a running timer number and its type. UpdateChannelNames later replaces the system number
 * prefix, but only on children whose name still equals the generated one, so other names stay as
 * they are. Both methods read MalNode, so it must be assigned before either is called.
 */
using System;
using System.Collections.Generic;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    public class CMAQ20DIOL : IMalNodeExtension
    {

        private IMalNode malNode = null;
        public void InitAfterUserCreate()
        {
             IMalNode lParentMalNode = MalNode.ParentExtension.MalNode;
             // The prefix falls back to 0 unless the parameter is boxed exactly as ushort; a boxed
             // int 3, for instance, fails the type test and yields names like "0-DIN-0".
             object lSystemNumber = lParentMalNode.GetParameter("systemNumber");
             ushort lNumber = 0; 
             ushort lTimerNumber = 0; 
             Type lTypeOfSystemNumber = lSystemNumber.GetType();
             if(lTypeOfSystemNumber.Equals(lNumber.GetType()))
             {
               lNumber = (ushort) lSystemNumber;   
             }
             List<IMalNodeExtension> malChildNodes = MalNode.ChildExtensionList;
             
             // More than twelve children leaves every name unchanged; the fixed loops below also
             // expect at least ten children.
             if(malChildNodes.Count>12)
                 return;
             // With system number 3: child 2 becomes "3-DIN-2", child 7 "3-DOUT-2" and child 11
             // "3-Timer-1".
             for(int i=0; i<5; i++)
                 malChildNodes[i].MalNode.Name = lNumber.ToString() + "-DIN-" + i.ToString();  
             for (int i = 5; i < 10; i++)
                 malChildNodes[i].MalNode.Name = lNumber.ToString() + "-DOUT-" + (i-5).ToString();  
             for(int i=10;i<malChildNodes.Count;i++)
             {
                 malChildNodes[i].MalNode.Name = lNumber.ToString()+"-Timer-"+ (i-10).ToString();
                 // The timer is named first, then given its timer number and system number, then
                 // its type from its own "type" parameter.
                 CMAQA20Timer timer = malChildNodes[i].MalNode.Extension as CMAQA20Timer;
                 // Each timer gets its own running timer number, separate from its child index.
                 timer.InitChannelNames(lTimerNumber,lNumber);    // set number and types names
                 timer.initTimerType(timer.MalNode.GetParameter("type"));
                 lTimerNumber++; // every timer has new timer number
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
            get
            {
                return malNode;
            }
            set
            {
                malNode = value;
            }
        }

        /// <summary>
        /// Branches on each child's TypeName and rebuilds the expected old name from its list
        /// index, so outputs must sit at 5 to 9 and timers from 10 for the offsets to match; e.g.
        /// old 3, new 4, a DigitalOutput at index 6 named "3-DOUT-1" becomes "4-DOUT-1".
        /// </summary>
        public void UpdateChannelNames(ushort iOldSystemNumber, ushort iNewSystemNumber)
        {
            List<IMalNodeExtension> malChildNodes = MalNode.ChildExtensionList;
            ushort lNewTimerNumber = 0;
            for (int i = 0; i < malChildNodes.Count; i++)
            {
                IMalNode child = malChildNodes[i].MalNode;
                if (child.TypeName.Equals("DigitalInput"))
                {
                    if (child.Name.Equals(iOldSystemNumber.ToString() + "-DIN-" + i.ToString()))
                    {
                        child.Name = iNewSystemNumber.ToString() + "-DIN-" + i.ToString();
                    }
                }
                else
                    if (child.TypeName.Equals("DigitalOutput"))
                    {
                        if (child.Name.Equals(iOldSystemNumber.ToString() + "-DOUT-" + (i - 5).ToString()))
                        {
                            child.Name = iNewSystemNumber.ToString() + "-DOUT-" + (i - 5).ToString();
                        }
                    }
                    else
                        if (child.TypeName.Equals("MAQ20Timer"))
                        {
                            if (child.Name.Equals(iOldSystemNumber.ToString() + "-Timer-" + (i - 10).ToString()))
                            {
                                // Renamed timers also pass the running timer number and both
                                // system numbers on to their own channel renaming.
                                child.Name = iNewSystemNumber.ToString() + "-Timer-" + (i - 10).ToString();
                                CMAQA20Timer timer = child.Extension as CMAQA20Timer;
                                timer.UpdateChannelNames(lNewTimerNumber, iOldSystemNumber, iNewSystemNumber);
                            }
                            // Every timer advances the timer number, renamed or not.
                            lNewTimerNumber++;
                        }
            }
        }
    }
}
