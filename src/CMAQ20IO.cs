/*
 * When first created, names each child "<systemNumber>-IO-<index>" from the parent's parameter and
 * sets its defaultOutputUnit to "A"; UpdateChannelNames later swaps the prefix only on children
 * still carrying that generated name.
 */
using System;
using System.Collections.Generic;
using IPETRONIK.IPEmotion.Acquisition.MalApi;


namespace BrareVel
{
    public class CMAQ20IO : IMalNodeExtension
    {
        public void InitAfterUserCreate()
        {
            IMalNode pr = MalNode.ParentExtension.MalNode;
            object systemnumber = pr.GetParameter("systemNumber");
            ushort number = 0;

            // The prefix stays 0 unless systemNumber is boxed as a ushort.
            Type objectType = systemnumber.GetType();
            if (objectType.Equals(number.GetType()))
            {
                number = (ushort)systemnumber;
            }
            List<IMalNodeExtension> malChildNodes = MalNode.ChildExtensionList;
            for (int i = 0; i < malChildNodes.Count; i++)
            {
                malChildNodes[i].MalNode.Name = number.ToString() + "-IO-" + i.ToString();
                malChildNodes[i].MalNode.SetParameter("defaultOutputUnit", "A");
            }
        }

        public void InitAfterLoad()
        {
        }

        public void CleanupBeforeUserDelete()
        {
        }

        public void UpdateChannelNames(ushort iOldSystemNumber, ushort iNewSystemNumber)
        {
            List<IMalNodeExtension> malChildNodes = MalNode.ChildExtensionList;
            for (int i = 0; i < malChildNodes.Count; i++)
            {
                IMalNode child = malChildNodes[i].MalNode;
                // The old name is rebuilt from the child's current index, e.g. old 2, new 5:
                // "2-IO-1" at index 1 becomes "5-IO-1", while a name like "Pump" is left alone.
                if (child.Name.Equals(iOldSystemNumber.ToString() + "-IO-" + i.ToString()))
                {
                    child.Name = iNewSystemNumber.ToString() + "-IO-" + i.ToString();
                }
            }
        }

        private IMalNode malNode = null;
        /// <summary>
        /// Must be assigned before any init or rename call, since each of them dereferences it.
        /// </summary>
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

    }
}
