using System;
using System.Collections.Generic;
using System.Linq;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    /** This is the superclass of any MAQ20 card that includes analog inputs*/

    public class CMAQ20AI : IMalNodeExtension
    {
        private IMalNode malNode = null;
        private String mType = "";
        protected int mNumberOfChannels;

        /// <summary>
        /// Expects the child list to begin with the mNumberOfChannels analog inputs, followed by
        /// alarm nodes; alarms are matched to inputs by counting each alarm kind in list order.
        /// </summary>
        public virtual void InitAllAlarmChannels()
        {
        // Get the system number from the parent Bus Coupler
            IMalNode busCoupler = MalNode.ParentExtension.MalNode;
            Object systemNumber = busCoupler.GetParameter("systemNumber");
            
            UInt16 number = 0;
             
            Type t = systemNumber.GetType();
            if (t.Equals(number.GetType()))
            {
                number = (UInt16)systemNumber;
            }

            List<IMalNodeExtension> lst = MalNode.ChildExtensionList;
            String partialName = "-" + Type + "-";
            
            byte lowChannel = 0;
            byte highChannel = 0;
            byte highHighChannel = 0;
            byte lowLowChannel = 0;

            bool isEnabled = false;
            UInt16 alarmType = 0;
            
            for (int i = 0; i < lst.Count; i++)
            {
                IMalNode alarm = lst[i].MalNode;

                if (alarm.TypeName.Equals("AlarmHigh"))
                {
                     // The nth AlarmHigh found belongs to input n; the counter is per kind, so
                     // high and low alarms for channel 0 both get index 0.
                     alarm.Name = number + partialName + highChannel + "-Alarm High";
                     alarm.SetParameter("parentChannelNumber", highChannel);

                    // Also, set analog input channel alarm enable == true.
                     if (highChannel < mNumberOfChannels)
                     {
                         // The cast throws if the child at this index is not a CAnalogInput, so
                         // inputs must precede alarms in the list.
                         CAnalogInput ainode = (CAnalogInput)lst[highChannel];
                         ainode.SetAlarmHigh((CMAQ20AlarmHigh)lst[i]);
                     }    
                     highChannel++;
                 }
                 else if (alarm.TypeName.Equals("AlarmLow"))
                {
                     alarm.Name = number + partialName + lowChannel + "-Alarm Low";
                     alarm.SetParameter("parentChannelNumber", lowChannel);
                    if (lowChannel < mNumberOfChannels)
                    {
                        CAnalogInput ainode = (CAnalogInput)lst[lowChannel];
                        ainode.SetAlarmLow((CMAQ20AlarmLow)lst[i]);
                    }
                    lowChannel++;
                }
                else if (alarm.TypeName.Equals("AlarmHighHigh"))
                {
                     alarm.Name = number + partialName + highHighChannel + "-Alarm HighHigh";
                     alarm.SetParameter("parentChannelNumber", highHighChannel);
                 
                    // Also, set analog input channel alarm enable == true.
                    if (highHighChannel < mNumberOfChannels)
                    {
                        CAnalogInput ainode = (CAnalogInput)lst[highHighChannel];
                        ainode.SetAlarmHighHigh((CMAQ20AlarmHighHigh)lst[i]);
                    }

                    highHighChannel++;
                }
                else if (alarm.TypeName.Equals("AlarmLowLow"))
                {
                     alarm.Name = number + partialName + lowLowChannel + "-Alarm LowLow";
                     alarm.SetParameter("parentChannelNumber", lowLowChannel);

                    // Also, set analog input channel alarm enable == true.
                    if (lowLowChannel < mNumberOfChannels)
                    {
                        CAnalogInput ainode = (CAnalogInput)lst[lowLowChannel];
                        ainode.SetAlarmLowLow((CMAQ20AlarmLowLow)lst[i]);
                    }
                    lowLowChannel++;

                }

            }// for every alarm
            // Replays the stored alarm type and enable flag on every input so its alarm children
            // match the loaded settings.
            for ( int i = 0; i < mNumberOfChannels; i++ )
            {
                // A failure on one channel is swallowed so the remaining channels are still
                // processed.
                try
                {
                    CAnalogInput ainode = (CAnalogInput)lst[i];
                    Object alarmTypeValue = ainode.MalNode.GetParameter("enAlarmType");
                    alarmType = 0;
                    if (alarmTypeValue != null)
                        alarmType = (UInt16)alarmTypeValue;
                    ainode.fktAlarmTypeNotification(alarmType);

                    Object enableVal = ainode.MalNode.GetParameter("bAlarmEnable");
                    isEnabled = false;
                    if (enableVal != null)
                        isEnabled = (bool)enableVal;
                    ainode.fktAlarmEnableNotification(isEnabled);
                    }
                catch ( Exception )
                {
                }
            }
        }
        /** @brief This method is called after the child nodes are loaded by GUI and GUI calls IMalNodeExtension. 

        GUI only loads the child nodes.It does not attach  
        IMalNodeExtension ex = value to the child nodes. So GUI is expected to provide name for all the child nodes with valid format.
        For simplicity of GUI, this method is written. In all the mal nodeExtensions, there are overriden
        InitAfterUserCreate methods. So Gui is expected to call InitAfterUserCreate below method.
        This method also takes care of increment the child nodes when this is called once.
        For example if there are 10 channels, child node of Brdg1 card name 
        would be 0-BRDG1-0 to 0-BRDG1-9.
        */
        public virtual void InitAfterUserCreate()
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
            String partialName = "-" + Type + "-";
            int partialNumber = 0;

            // Assumes at least mNumberOfChannels children exist; fewer throws an index exception.
            for (int i = 0; i < mNumberOfChannels; i++)
            {
                lst[i].MalNode.Name = number + partialName + partialNumber;
                partialNumber++;

            }

            // Now let's setup alarms.
            InitAllAlarmChannels();
        }

        /** This method provides child node with new name whenever system number is changed */
        protected void ExchangeNames( UInt16 iOldSystemNumber, UInt16 iNewSystemNumber, UInt16 iChannelNumber, IMalNode iNode, String iExtension )
        {
            String name = "-"+Type+"-";

            // Only a name still in the generated form for the old number is replaced, so
            // user-chosen names survive a system number change.
            if ( iNode.Name.Equals(iOldSystemNumber + name + iChannelNumber + iExtension ))
            {
                iNode.Name = iNewSystemNumber + name + iChannelNumber + iExtension;
            }
        }


        /**This method provides child nodes with new names.
        */
        public void UpdateChannelNames( UInt16 iOldSystemNumber, UInt16 iNewSystemNumber )
        {
            List<IMalNodeExtension> lst = MalNode.ChildExtensionList;

       // If the list does not hold all the channels, we need to return.
            if ( lst.Count < mNumberOfChannels ) {
                return;
            }

       // Iterate through all lst elements
            for ( UInt16 i = 0; i < mNumberOfChannels; i++ )
            {
                IMalNode chnl = lst[i].MalNode;
                ExchangeNames(iOldSystemNumber, iNewSystemNumber, i, chnl, "" );
            }
        }

      /** In this method, the alarm channels are set up with their parent channels */
        public virtual void InitAfterLoad()
        {
            InitAllAlarmChannels();
      }

        public virtual void CleanupBeforeUserDelete()
        {
        }

        /**
        This property determines what variable the CMal20Device has been bound to.
        */
        public IMalNode MalNode
        {
            get { return malNode; }
            set { malNode = value; }
        }
        /**
         This property determines what the type of the CMAQ20Device is. 
         For example a Brdg1 card's type is "BRDG1".This is to user to name the child nodes properly.
        */
        public String Type
        {
            get { return mType; }
            set { mType = value; }
        }


    }
}
