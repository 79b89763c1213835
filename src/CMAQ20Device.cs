using System;
using System.Collections.Generic;
using System.Linq;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    /** 
        @brief This class is meant to bre subclassed by every type of device that is in the MAQ20.
      */
    public class CMAQ20Device : IMalNodeExtension
    {
        protected IMalNode malNode = null;
        protected String mType = "";
        protected int mNumberOfChannels;

        public void CleanupBeforeUserDelete()
        {
        }

        public virtual void InitAfterUserCreate()
        {
        }
        /**
        @brief This function is called after the MAQ20 has been loaded from a configuration file.

        This is necessary because some tasks that fit in InitAfterUserCreate cannot be done until the entire MAQ20 is loaded.
        */
        public virtual void InitAfterLoad()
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
         @brief RenameChannels renames the channels of a device like Analog input, Bridge, RTD input.
         @param i_iStart Starting index of the subchannels whose name are to be renamed.
         @param i_iCount The number of subchannels whose name are to be renamed.
         @param i_iStartNumber The starting number of subchannels whose name are to be renamed.
         @param i_strExtension This is the forth parameter which is a part of the new name. This is optional parameter and default value is type (i.e BRDG1).
         The name the each if the channels will be in the format:systemNumber-extension-number, for e.g 0-BRDG1-1, 0-BRDG1-2 etc.
         @return true if the channels are renames else return false;
        */
        public virtual bool RenameChannels(int i_iStart, int i_iCount, int i_iStartNumber, String i_strExtension = "")
        {
            // An empty extension falls back to the device Type, so callers may omit it.
            String strExtension = i_strExtension;
            if (strExtension == "")
                strExtension = Type;

            IMalNode busCoupler = MalNode.ParentExtension.MalNode;
            Object systemNumber = busCoupler.GetParameter("systemNumber");
            UInt16 number = 0;
             
            Type t = systemNumber.GetType();
            // A system number of any type other than UInt16 leaves number at 0, so names then
            // start with "0-".
            if (t.Equals(number.GetType()))
            {
                number = (UInt16)systemNumber;
            }

            List<IMalNodeExtension> lst = MalNode.ChildExtensionList;

            // Renames nothing and returns false when the requested range runs past the child list;
            // no child is partly renamed.
            if (i_iStart + i_iCount > lst.Count) return false;
            Int32 channelNumber = i_iStartNumber;
            String partialName = "-" + strExtension + "-";
            for (int i = i_iStart; i < i_iStart + i_iCount; i++)
            {
                // Produces "<systemNumber>-<extension>-<n>", for example system 2, start number 0
                // and extension BRDG1 gives "2-BRDG1-0" to "2-BRDG1-3".
                lst[i].MalNode.Name = number + partialName + channelNumber;
                channelNumber++;
            }
            return true;
        }

        /**
         This property determines what the type of the CMAQ20Device is. 
         For example a Brdg1 card's type is "BRDG1"
        */
        public String Type
        {
            get { return mType; }
            set { mType = value; }
        }
    }
}
