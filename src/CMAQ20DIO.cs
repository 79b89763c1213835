using System;
using System.Collections.Generic;
using System.Linq;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    /**
        @brief This class can be bound to a MAQ20-DIO digital input/output Mal Node.
      */
    public class CMAQ20DIO : IMalNodeExtension
    {
        private IMalNode malNode = null;

        /**
        @brief This method is called after the MAlNode is created in GUI.

        GUI only gets the child nodes and attach IMalNodeExtension ex = value to the child nodes. So GUI is expected
        to provide name for all the child nodes with valid format.For simplicity of GUI, this method is written. IN all the mal nodeExtensions, there are overriden
        InitAfterUserCreate methods. So Gui is expected to call InitAfterUserCreate below method.
        */
        public void InitAfterUserCreate()
        {
            IMalNode busCoupler = MalNode.ParentExtension.MalNode;
            Object systemNumber = busCoupler.GetParameter("systemNumber");

            UInt16 number = 0;
             
            Type t = systemNumber.GetType();
            if (t.Equals(number.GetType()))
            {
                number = (UInt16)systemNumber;
            }

            List<IMalNodeExtension> lst = MalNode.ChildExtensionList;

            // Fewer than 10 children leaves all names as they are; timers after the ten lines are
            // not named here.
            if ( lst.Count < 10 ) return;

            for (int i = 0; i < 5; i++)
            {
                // Children 0 to 4 are inputs and 5 to 9 outputs, each numbered from 0, for example
                // child 7 becomes "<n>-DOUT-2".
                lst[i].MalNode.Name = number + "-DIN-" + i;
            }

            for (int i = 5; i < 10; i++)
            {
                lst[i].MalNode.Name = number + "-DOUT-" + (i-5);
            }
        }

        /**
        @brief This function is called after the MAQ20 has been loaded from a configuration file.
        */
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

            for (int i = 0; i < lst.Count; i++)
            {
                IMalNode chan = lst[i].MalNode;
                if (chan.TypeName.Equals("DigitalInput"))
                {
                    // The expected index is derived from the list position, so renaming only
                    // matches while inputs, outputs and timers stay in positions 0–4, 5–9 and 10
                    // onward.
                    if (chan.Name.Equals(iOldSystemNumber + "-DIN-" + i))
                    {
                        chan.Name = iNewSystemNumber + "-DIN-" + i;
                    }
                }
                else if (chan.TypeName.Equals("DigitalOutput"))
                {
                    if (chan.Name.Equals(iOldSystemNumber + "-DOUT-" + (i-5)))
                    {
                        chan.Name = iNewSystemNumber + "-DOUT-" + (i-5);
                    }
                }
                else if (chan.TypeName.Equals("MAQ20Timer"))
                {
                    // Timers are expected from list position 10 on, so the first timer is
                    // "<n>-Timer-0".
                    if (chan.Name.Equals(iOldSystemNumber + "-Timer-" + (i - 10)))
                    {
                        chan.Name = iNewSystemNumber + "-Timer-" + (i - 10);
					}
				}
			}
		}
    }
}
