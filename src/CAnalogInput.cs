/*
 * Extension for an analog input channel node that keeps its alarm child nodes and its name in step
 * with its parameters. Four alarm extensions are handed in through the setters and kept in fields.
 * The alarm enable and alarm limit notifications both go into EnableDisableAlarmEdits, which hides
 * every alarm node and then shows the subset that the limit code selects. The alarm type
 * notification switches the data direction of the same alarm nodes, and the input select
 * validation renames the node when its statistics function changes. Every public notification and
 * validation returns an empty string.
 */
using System;
using System.Collections.Generic;
using IPETRONIK.IPEmotion.Acquisition.MalApi;
using IPETRONIK.Shared.Types;

namespace BrareVel
{
    /// <summary>
    /// Implementation of a node extension class.
    /// It is used to handle MalNode specific operations.
    /// </summary>
    public class CAnalogInput : IMalNodeExtension
    {
        #region IMalNodeExtension Members

        /// <summary>
        /// This method is called after the corresponding MalNode was created in the tree by the user.
        /// This can be used to initialize the MalNode after it was created, e.g. to automatically assign
        /// parameters.
        /// </summary>
        public void InitAfterUserCreate()
        {
        }

        /// <summary>
        /// This method is called during configuration load after the DOM tree and all MalNodes were loaded.
        /// It can thus be used to initialize MalNodes which need to know their children during the init sequence.
        /// </summary>
        public void InitAfterLoad()
        {
        }

		/// <summary>
		/// This method is called before the corresponding MalNode is deleted in the tree by the user.
		/// This can be used to remove from the MalNode any resource it has.
		/// </summary>
		public void CleanupBeforeUserDelete()
		{
		}

        /// <summary>
        /// This setter and the three below store the alarm extensions that EnableDisableAlarmEdits
        /// and fktAlarmTypeNotification act on; until a setter runs, its field stays null and those
        /// methods skip that alarm.
        /// </summary>
        public void SetAlarmHigh(CMAQ20AlarmHigh iAlarmHigh)
        {
            mAlarmHigh = iAlarmHigh;
        }

        public void SetAlarmLow(CMAQ20AlarmLow iAlarmLow)
        {
            mAlarmLow = iAlarmLow;
        }

        public void SetAlarmHighHigh(CMAQ20AlarmHighHigh iAlarmHighHigh)
        {
            mAlarmHighHigh = iAlarmHighHigh;
        }

        public void SetAlarmLowLow(CMAQ20AlarmLowLow iAlarmLowLow)
        {
            mAlarmLowLow = iAlarmLowLow;
        }

        /// <summary>
        /// Recomputes which alarm nodes are active and visible from an enable flag and a limit
        /// code, both passed as objects. The two notification methods below pass the value that
        /// just changed directly and read the other one from the node's parameters.
        /// </summary>
        protected void EnableDisableAlarmEdits(object iAlarmEnable, object iAlarmLimit)
        {
            // Every existing alarm node is first hidden and deactivated, so each case below only
            // has to turn on its own subset; a disabled alarm, or a code that matches no case,
            // leaves all of them off.
            if (mAlarmHigh != null)
            {
                mAlarmHigh.MalNode.Active = false;
                mAlarmHigh.MalNode.Visible = false;
            }
            if (mAlarmLow != null)
            {
                mAlarmLow.MalNode.Active = false;
                mAlarmLow.MalNode.Visible = false;
            }
            if (mAlarmHighHigh != null)
            {
                mAlarmHighHigh.MalNode.Active = false;
                mAlarmHighHigh.MalNode.Visible = false;
            }
            if (mAlarmLowLow != null)
            {
                mAlarmLowLow.MalNode.Active = false;
                mAlarmLowLow.MalNode.Visible = false;
            }

            // An enable value of any type other than bool counts as disabled, and a limit of any
            // type other than UInt16 counts as 0, which matches no case.
            bool aAlarmEnable = false;
            Type aAlarmEnabledType = iAlarmEnable.GetType();
            if (aAlarmEnabledType.Equals(aAlarmEnable.GetType()))
                aAlarmEnable = (bool)iAlarmEnable;
            Type aAlarmLimitType = iAlarmLimit.GetType();
            UInt16 aAlarmLimit = 0;
            if (aAlarmLimitType.Equals(aAlarmLimit.GetType()))
                aAlarmLimit = (UInt16)iAlarmLimit;
            if (aAlarmEnable == true)
            {
                // Limit codes: 100 shows Low, 200 High, 300 Low and High, 400 Low and LowLow, 500
                // High and HighHigh, 600 all four. For example, enable true with limit 400 leaves
                // High and HighHigh hidden.
                switch (aAlarmLimit)
                {
                    case 100:
                        // enLow
                        if (mAlarmLow != null)
                        {
                            mAlarmLow.MalNode.Active = true;
                            mAlarmLow.MalNode.Visible = true;
                        }
                        break;
                    case 200:
                        // enHigh
                        if (mAlarmHigh != null)
                        {
                            mAlarmHigh.MalNode.Active = true;
                            mAlarmHigh.MalNode.Visible = true;
                        }
                        break;
                    case 300:
                        // enLowHigh
                        if (mAlarmLow != null)
                        {
                            mAlarmLow.MalNode.Active = true;
                            mAlarmLow.MalNode.Visible = true;
                        }
                        if (mAlarmHigh != null)
                        {
                            mAlarmHigh.MalNode.Active = true;
                            mAlarmHigh.MalNode.Visible = true;
                        }
                        break;
                    case 400:
                        // enLowLow
                        if (mAlarmLow != null)
                        {
                            mAlarmLow.MalNode.Active = true;
                            mAlarmLow.MalNode.Visible = true;
                        }
                        if (mAlarmLowLow != null)
                        {
                            mAlarmLowLow.MalNode.Active = true;
                            mAlarmLowLow.MalNode.Visible = true;
                        }

                        break;
                    case 500:
                        // enHighHigh
                        if (mAlarmHigh != null)
                        {
                            mAlarmHigh.MalNode.Active = true;
                            mAlarmHigh.MalNode.Visible = true;
                        }
                        if (mAlarmHighHigh != null)
                        {
                            mAlarmHighHigh.MalNode.Active = true;
                            mAlarmHighHigh.MalNode.Visible = true;
                        }
                        break;
                    case 600:
                        // enLowHighHigh
                        if (mAlarmLow != null)
                        {
                            mAlarmLow.MalNode.Active = true;
                            mAlarmLow.MalNode.Visible = true;
                        }
                        if (mAlarmLowLow != null)
                        {
                            mAlarmLowLow.MalNode.Active = true;
                            mAlarmLowLow.MalNode.Visible = true;
                        }
                        if (mAlarmHigh != null)
                        {
                            mAlarmHigh.MalNode.Active = true;
                            mAlarmHigh.MalNode.Visible = true;
                        }
                        if (mAlarmHighHigh != null)
                        {
                            mAlarmHighHigh.MalNode.Active = true;
                            mAlarmHighHigh.MalNode.Visible = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Contains the MalNode instance.
        /// </summary>
        private IMalNode malNode = null;
        /// <summary>
        /// Every method here reads parameters, the parent and the system through this node, so it
        /// must be set before any notification runs.
        /// </summary>
        public IMalNode MalNode
        {
            set { malNode = value; }
            get { return (malNode); }
        }

        /// <summary>
        /// Keeps an automatically built channel name in step with the statistics function chosen in
        /// "enInputSelect". It rebuilds the name the node would have under the old function and
        /// renames only if the current name still equals it, so a name typed by the user is left
        /// alone. It returns an empty string on every path, including when an exception is caught.
        /// </summary>
        public String fktInputSelectValidation(object newValue)
        {
            SByte aOldScalingFunction = 0;
            SByte aNewScalingFunction = 0;
            UInt16 systemNumber = 0;
            int indexNumber = 0;
            String findName = "";
            String aFindName = "";
            bool aFoundChannel = false;

            // The stored and the new function are read as SByte, and a value of another type
            // counts as 0, the no-statistics case. Equal old and new values end the method without
            // touching the name.
            object aObjectScalingFunction = MalNode.GetParameter("enInputSelect");
            Type aTypeScalingFunction = aObjectScalingFunction.GetType();
            if (aTypeScalingFunction.Equals(aOldScalingFunction.GetType()))
            {
                aOldScalingFunction = (SByte)aObjectScalingFunction;
            }

            aTypeScalingFunction = newValue.GetType();
            if (aTypeScalingFunction.Equals(aNewScalingFunction.GetType()))
            {
                aNewScalingFunction = (SByte)newValue;
            }

            if (aOldScalingFunction.Equals(aNewScalingFunction) == true)
                return (string.Empty);

            // The system number is read as UInt16 from the owning system and forms the first part
            // of the name; a value of another type leaves it 0.
            IMalSystem aMalSystem = MalNode.MalSystem;
            object aObjectSystemNumber = aMalSystem.GetParameter("systemNumber");
            aTypeScalingFunction = aObjectSystemNumber.GetType();
            if (aTypeScalingFunction.Equals(systemNumber.GetType()))
            {
                systemNumber = (UInt16)aObjectSystemNumber;
            }

            IMalNode parentMalNode = MalNode.ParentMalNode;
            try
            {
                CMAQ20AI parentExtension = null;

                // Only a parent with a CMAQ20AI extension supplies the module type string used in
                // the name; any other parent ends the method with the name unchanged.
                if (parentMalNode.Extension is CMAQ20AI)
                    parentExtension = (CMAQ20AI)(parentMalNode.Extension);
                else
                    return (string.Empty);

                String aPhysicalType = parentExtension.Type;
                List<IMalNodeExtension> aSiblingsPlus = parentExtension.MalNode.ChildExtensionList;
                // The channel's index is its position among the parent's child extensions, found
                // by comparing MalNode references; the loop stops at the first match.
                for (int i = 0; i < aSiblingsPlus.Count; i++)
                {
                    if (aSiblingsPlus[i].MalNode.Equals(MalNode))
                    {
                        aFoundChannel = true;
                        indexNumber = i;
                        // Example: system number 3, parent Type "T", index 2 and old function 1
                        // give the expected name "3-T-2-Average", while findName keeps the bare
                        // "3-T-2" for the new suffix.
                        aFindName = systemNumber.ToString() + "-" + aPhysicalType + "-" + indexNumber.ToString();
                        findName = aFindName;
                        switch (aOldScalingFunction)
                        {
                            case 0:
                                break;
                            case 1:
                                // Average option
                                aFindName += "-Average";
                                break;
                            case 2:
                                // Maximum option
                                aFindName += "-Max";
                                break;
                            case 3:
                                // Minimum option
                                aFindName += "-Min";
                                break;
                            default:
                                break;
                        }

                        break;
                    }
                }
                if (aFoundChannel == true)
                {
                    // A current name that differs from the expected one, such as a user-chosen
                    // name, stops here so it is not overwritten.
                    if (aFindName.Equals(MalNode.Name) == false)
                        return (string.Empty);

                    // Continuing the example, new function 2 renames the node to "3-T-2-Max", and
                    // function 0 or an unknown value renames it to the bare "3-T-2".
                    switch (aNewScalingFunction)
                    {
                        case 0:
                            // No Statistics
                            break;
                        case 1:
                            // Average option
                            findName += "-Average";
                            break;
                        case 2:
                            // Maximum option
                            findName += "-Max";
                            break;
                        case 3:
                            // Minimum option
                            findName += "-Min";
                            break;
                        default:
                            break;
                    }

                    MalNode.Name = findName;
                }
            }
            catch 
            {
                // An exception from the parent, sibling or name access is swallowed and gives the
                // same empty string as the normal path.
                return (string.Empty);
            }

            return (string.Empty);
        }

        /// <summary>
        /// Pairs the new alarm limit with the stored "bAlarmEnable" value, so the visibility of the
        /// alarm nodes follows the new limit.
        /// </summary>
        public String fktAlarmLimitNotofication(object newValue)
        {
            EnableDisableAlarmEdits(MalNode.GetParameter("bAlarmEnable"), newValue);

            return (string.Empty);
        }

        /// <summary>
        /// Pairs the new enable flag with the stored "enAlarmLimit" code.
        /// </summary>
        public String fktAlarmEnableNotification(object newValue)
        {
            EnableDisableAlarmEdits(newValue, MalNode.GetParameter("enAlarmLimit"));

            return (string.Empty);
        }

        /// <summary>
        /// Only the UInt16 value 2000 makes the existing alarm nodes Bidirectional. Any other value
        /// makes them Read, including a non-UInt16 value, which keeps the default 1000. Each
        /// alarm's MalNode is cast to IMalChannel, so alarm nodes must be channels.
        /// </summary>
        public String fktAlarmTypeNotification(object newValue)
        {
            UInt16 alarmType = 1000;
            bool isAlarmRangeType = false;
            Type alarmTypeType = newValue.GetType();
            if (alarmTypeType.Equals(alarmType.GetType()))
            {
                alarmType = (UInt16)newValue;
            }

            if (alarmType == 2000) 
                isAlarmRangeType = true;

            if (mAlarmHigh != null)
            {
                IMalChannel iAlarmChannel = (IMalChannel)mAlarmHigh.MalNode;
                if (isAlarmRangeType == true)
                    iAlarmChannel.DataDirection = DataDirection.Bidirectional;
                else
                    iAlarmChannel.DataDirection = DataDirection.Read;
            }
            if (mAlarmLow != null)
            {
                IMalChannel iAlarmChannel = (IMalChannel)mAlarmLow.MalNode;
                if (isAlarmRangeType == true)
                    iAlarmChannel.DataDirection = DataDirection.Bidirectional;
                else
                    iAlarmChannel.DataDirection = DataDirection.Read;
            }
            if (mAlarmHighHigh != null)
            {
                IMalChannel iAlarmChannel = (IMalChannel)mAlarmHighHigh.MalNode;
                if (isAlarmRangeType == true)
                    iAlarmChannel.DataDirection = DataDirection.Bidirectional;
                else
                    iAlarmChannel.DataDirection = DataDirection.Read;
            }
            if (mAlarmLowLow != null)
            {
                IMalChannel iAlarmChannel = (IMalChannel)mAlarmLowLow.MalNode;
                if (isAlarmRangeType == true)
                    iAlarmChannel.DataDirection = DataDirection.Bidirectional;
                else
                    iAlarmChannel.DataDirection = DataDirection.Read;
            }

            return (string.Empty); 
        }

        /// <summary>
        /// All four fields may be null; each method here checks every field before using it.
        /// </summary>
        private CMAQ20AlarmHigh mAlarmHigh = null;
        private CMAQ20AlarmLow mAlarmLow = null;
        private CMAQ20AlarmHighHigh mAlarmHighHigh = null;
        private CMAQ20AlarmLowLow mAlarmLowLow = null;
        #endregion
    }
}
