/*
 * Sets up a node whose children are named "<systemNumber>-VO-<index>" with defaultOutputUnit "V",
 * and renames them when the system number changes, touching only names still in that form. Four
 * notification handlers each send a fixed command code, 1 to 4, through ExecuteCommand and turn
 * the one-byte result into status: OK clears both error statuses and adds an information message,
 * while codes 1 and 2 add the matching error. A fifth handler asks the user for a file and parses
 * it with FileReader.
 */
using System;
using System.Collections.Generic;
using IPETRONIK.IPEmotion.Acquisition.MalApi;
using BrareVel.Configuration;


namespace BrareVel
{
    public class CMAQ20VO : IMalNodeExtension
    {
        public void InitAfterUserCreate()
        {
            IMalNode pr = MalNode.ParentExtension.MalNode;
            object systemnumber = pr.GetParameter("systemNumber");
            ushort number = 0;

            // Any systemNumber not boxed as ushort leaves the prefix at 0, giving names like
            // "0-VO-0".
            Type objectType = systemnumber.GetType();
            if (objectType.Equals(number.GetType()))
            {
                number = (ushort)systemnumber;
            }
            List<IMalNodeExtension> malChildNodes = MalNode.ChildExtensionList;
            for (int i = 0; i < malChildNodes.Count; i++)
            {
                malChildNodes[i].MalNode.Name = number.ToString() + "-VO-" + i.ToString();
                malChildNodes[i].MalNode.SetParameter("defaultOutputUnit", "V");
            }
        }

        public void InitAfterLoad()
        {
        }

        public void CleanupBeforeUserDelete()
        {
        }

        private IMalNode malNode = null;
        /// <summary>
        /// Assign before any other member is called; every method reaches the node through it.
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

        /// <summary>
        /// Command code 1; the other handlers repeat this exact status logic with codes 2, 3 and 4
        /// and their own messages.
        /// </summary>
        public void fktVOSaveDefaultsNotification(object newValue)
        {
           
            // The buffer starts at 0, which equals STATUS_OK, so if ExecuteCommand leaves it
            // unwritten the handler reports success.
            byte[] result =new byte[1];
            MalNode.ExecuteCommand(1,0,result);
            // A result other than 0, 1 or 2 matches none of the three tests and leaves the node's
            // status unchanged.
            if (result[0] == BrareVelConstants.STATUS_OK)
            {
                // Both error statuses are cleared before the success message so an earlier failure
                // of either kind no longer shows.
                MalNode.RemoveStatus(BrareVelConstants.STATUS_RW_ERROR);
                MalNode.RemoveStatus(BrareVelConstants.STATUS_CONN_ERROR);
                MalNode.AddStatusInformation(ConfigurationMessages.MsgVOSaveDefaultOutputOK);
            }
            // An error result adds only its own error; the other error status and any earlier
            // information message are not removed here.
            if (result[0] == BrareVelConstants.STATUS_RW_ERROR)
                MalNode.AddStatusError(BrareVelConstants.STATUS_RW_ERROR, ConfigurationMessages.MsgVOSaveDefaultOutputFailed);
            if (result[0] == BrareVelConstants.STATUS_CONN_ERROR)
                MalNode.AddStatusError(BrareVelConstants.STATUS_CONN_ERROR, ConfigurationMessages.MsgConnectionFailed);
        }

        /// <summary>
        /// Code 2, reporting the save-ranges messages.
        /// </summary>
        public void fktVOSaveRangesNotification(object newValue)
        {

            byte[] result = new byte[1];
            MalNode.ExecuteCommand(2, 0, result);
            if (result[0] == BrareVelConstants.STATUS_OK)
            {
                MalNode.RemoveStatus(BrareVelConstants.STATUS_RW_ERROR);
                MalNode.RemoveStatus(BrareVelConstants.STATUS_CONN_ERROR);
                MalNode.AddStatusInformation(ConfigurationMessages.MsgVOSaveRangesOK);
            }
            if (result[0] == BrareVelConstants.STATUS_RW_ERROR)
                MalNode.AddStatusError(BrareVelConstants.STATUS_RW_ERROR, ConfigurationMessages.MsgVOSaveRangesFailed);
            if (result[0] == BrareVelConstants.STATUS_CONN_ERROR)
                MalNode.AddStatusError(BrareVelConstants.STATUS_CONN_ERROR, ConfigurationMessages.MsgConnectionFailed);
        }

        /// <summary>
        /// Code 3, reporting the standard-reset messages.
        /// </summary>
        public void fktVOStandardResetNotification(object newValue)
        {

            byte[] result = new byte[1];
            MalNode.ExecuteCommand(3, 0, result);
            if (result[0] == BrareVelConstants.STATUS_OK)
            {
                MalNode.RemoveStatus(BrareVelConstants.STATUS_RW_ERROR);
                MalNode.RemoveStatus(BrareVelConstants.STATUS_CONN_ERROR);
                MalNode.AddStatusInformation(ConfigurationMessages.MsgStandardResetOK);
            }
            if (result[0] == BrareVelConstants.STATUS_RW_ERROR)
                MalNode.AddStatusError(BrareVelConstants.STATUS_RW_ERROR, ConfigurationMessages.MsgStandardResetFailed);
            if (result[0] == BrareVelConstants.STATUS_CONN_ERROR)
                MalNode.AddStatusError(BrareVelConstants.STATUS_CONN_ERROR, ConfigurationMessages.MsgConnectionFailed);
        }

        /// <summary>
        /// Code 4, reporting the default-reset messages.
        /// </summary>
        public void fktVODefaultResetNotification(object newValue)
        {

            byte[] result = new byte[1];
            MalNode.ExecuteCommand(4, 0, result);
            if (result[0] == BrareVelConstants.STATUS_OK)
            {
                MalNode.RemoveStatus(BrareVelConstants.STATUS_RW_ERROR);
                MalNode.RemoveStatus(BrareVelConstants.STATUS_CONN_ERROR);
                MalNode.AddStatusInformation(ConfigurationMessages.MsgDefaultResetOK);
            }
            if (result[0] == BrareVelConstants.STATUS_RW_ERROR)
                MalNode.AddStatusError(BrareVelConstants.STATUS_RW_ERROR, ConfigurationMessages.MsgDefaultResetFailed);
            if (result[0] == BrareVelConstants.STATUS_CONN_ERROR)
                MalNode.AddStatusError(BrareVelConstants.STATUS_CONN_ERROR, ConfigurationMessages.MsgConnectionFailed);
        }

        /// <summary>
        /// Open returns an empty string when the dialog is cancelled, so the file is read only
        /// after a pick; fields are split on commas with a period as decimal mark, and any parse or
        /// open exception from Read propagates out of this handler.
        /// </summary>
        public void fktVOImportBufferDataNotification(object newValue)
        {
            FileReader fr = new FileReader();
            string filePath = fr.Open();
            if (!filePath.Equals(""))
            {
                fr.Read(filePath,',','.');
            }

        }

        /// <summary>
        /// Rebuilds each old name from the child's list index, so a child renamed by hand or moved
        /// keeps its name; e.g. old 1, new 2 turns "1-VO-3" at index 3 into "2-VO-3".
        /// </summary>
        public void UpdateChannelNames(ushort iOldSystemNumber, ushort iNewSystemNumber)
        {
            List<IMalNodeExtension> malChildNodes = MalNode.ChildExtensionList;
            for (int i = 0; i < malChildNodes.Count; i++)
            {
                IMalNode child = malChildNodes[i].MalNode;
                if (child.Name.Equals(iOldSystemNumber.ToString() + "-VO-" + i.ToString()))
                {
                    child.Name = iNewSystemNumber.ToString() + "-VO-" + i.ToString();
                }
            }
        }
    }
}
