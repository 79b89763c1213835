/*
 * Configuration-level extension that migrates old MAQ20-DIO modules on load and reinitializes
 * timers and alarms after hardware detection and synchronization. On InitAfterLoad, VersionChanges
 * replaces each MAQ20-DIO under a system with a new MAQ20-DIOL component. It copies the node
 * settings, maps the old digital, timer and PWM channels onto fixed channel slots of the new
 * module, moves it to the old node's position and removes the old node. PostDetectHardware and
 * PostSyncHardware call InitTimer and then InitAllAlarms, which asks each listed analog input
 * module type to initialize its alarm channels. The MalNode property must be assigned before any
 * of these hooks run.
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
    public class CMAQConfiguration : IMalConfigurationExtensionV2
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
            // Runs once the whole tree is loaded, because the migration walks the systems' child
            // nodes and adds and removes components among them.
            VersionChanges();
        }

        /// <summary>
        /// Each child of the configuration node is treated as a system. The outer while loop
        /// queries the system again for MAQ20-DIO nodes after each pass over its direct children,
        /// and it ends only when the query returns none.
        /// </summary>
        private void VersionChanges()
        {
            IMalNode aMalNode = MalNode;
            List<IMalNode> aMalSystemList = aMalNode.ChildMalNodeList;
            for (int i = 0; i < aMalSystemList.Count; i++)
            {
                List<IMalNode> aMAQ20DIONodelist = aMalSystemList[i].GetChildListOfType("MAQ20-DIO", true);
                while (aMAQ20DIONodelist.Count > 0)
                {
                    List<IMalNode> aIOChildren = aMalSystemList[i].ChildMalNodeList;
                    for (int ioChildNodeCounter = 0; ioChildNodeCounter < aIOChildren.Count; ioChildNodeCounter++)
                    {
                        if (aIOChildren[ioChildNodeCounter].TypeName.Equals("MAQ20-DIO") == false)
                            continue;

                        IMalNode aMAQ20OldDIONode = aIOChildren[ioChildNodeCounter];

                        // The code below indexes into this new node's child list, so it relies on
                        // AddComponent creating the channel children. The old name is carried over
                        // only if it differs from the default "MAQ20-DIO".
                        IMalNode aMAQ20DIOLNode = aMalSystemList[i].AddComponent("MAQ20-DIOL");
                        if (aMAQ20OldDIONode.Name.Equals("MAQ20-DIO") == false)
                            aMAQ20DIOLNode.Name = aMAQ20OldDIONode.Name;

                        aMAQ20DIOLNode.Active = aMAQ20OldDIONode.Active;
                        aMAQ20DIOLNode.Comment = aMAQ20OldDIONode.Comment;
                        aMAQ20DIOLNode.SetParameter("device", aMAQ20OldDIONode.GetParameter("device"));
                        aMAQ20DIOLNode.SetParameter("serialNumber", aMAQ20OldDIONode.GetParameter("serialNumber"));
                        aMAQ20DIOLNode.SetParameter("dateCode", aMAQ20OldDIONode.GetParameter("dateCode"));
                        aMAQ20DIOLNode.SetParameter("firmwareRev", aMAQ20OldDIONode.GetParameter("firmwareRev"));
                        aMAQ20DIOLNode.SetParameter("slot", aMAQ20OldDIONode.GetParameter("slot"));

                        // The new module's children are addressed by fixed slots: digital inputs
                        // from index 0, digital outputs from 5 and timers from 10. Each counter
                        // moves up by one for each old channel of its kind, in list order. For
                        // example, the second old DigitalOutput goes to slot 6 and the second old
                        // timer to slot 11.
                        int listIndexDig = 0;
                        int listIndexDigO = 5;
                        int listIndexTimer = 10;

                        List<IMalNode> aOldDIOChildren = aMAQ20OldDIONode.ChildMalNodeList;
                        for (int j = 0; j < aOldDIOChildren.Count; j++)
                        {
                            if (aOldDIOChildren[j].TypeName == "DigitalInput")
                            {
                                CopyDIOChannelParameter((IMalChannel)aOldDIOChildren[j],
                                    (IMalChannel)(aMAQ20DIOLNode.ChildMalNodeList[listIndexDig]));

                                listIndexDig++;
                            }
                            else if (aOldDIOChildren[j].TypeName == "DigitalOutput")
                            {
                                CopyDIOChannelParameter((IMalChannel)aOldDIOChildren[j],
                                    (IMalChannel)(aMAQ20DIOLNode.ChildMalNodeList[listIndexDigO]));

                                listIndexDigO++;
                            }
                            else if (aOldDIOChildren[j].TypeName == "MAQ20Timer")
                            {
                                List<IMalNode> aTimerChildren = aOldDIOChildren[j].ChildMalNodeList;

                                aMAQ20DIOLNode.ChildMalNodeList[listIndexTimer].SetParameter("type", 
                                    aOldDIOChildren[j].GetParameter("type"));
                                aMAQ20DIOLNode.ChildMalNodeList[listIndexTimer].SetParameter("pwmOutput1Enable", 
                                    aOldDIOChildren[j].GetParameter("pwmOutput1Enable"));

                                // Inside a timer, a PWM frequency channel is copied to the new
                                // timer's first child, and duty cycle channels fill its children
                                // from index 1 on, so two duty cycles land in slots 1 and 2.
                                int listIndexTimerPWM = 1;
                                for (int k = 0; k < aTimerChildren.Count; k++)
                                {
                                    if (aTimerChildren[k].TypeName == "MAQ20TimerPWMFrequency")
                                    {
                                        CopyDIOChannelParameter((IMalChannel)aTimerChildren[k],
                                            (IMalChannel)(aMAQ20DIOLNode.ChildMalNodeList[listIndexTimer].ChildMalNodeList[0]));
                                    }
                                    else if (aTimerChildren[k].TypeName == "MAQ20TimerPWMDutyCycle")
                                    {
                                        CopyDIOChannelParameter((IMalChannel)aTimerChildren[k],
                                            (IMalChannel)(aMAQ20DIOLNode.ChildMalNodeList[listIndexTimer].ChildMalNodeList[listIndexTimerPWM]));

                                        listIndexTimerPWM++;
                                    }
                                }

                                listIndexTimer++;
                            }
                        }
                        // The new node is moved to the old node's index among the system's
                        // children before the old node is removed, which keeps the module order.
                        aMalSystemList[i].MoveComponent(aMAQ20DIOLNode, ioChildNodeCounter);
                        aMalSystemList[i].RemoveComponent(aMAQ20OldDIONode);
                    }

                    aMAQ20DIONodelist = aMalSystemList[i].GetChildListOfType("MAQ20-DIO", true);
                }
            }
        }

        /// <summary>
        /// Copies range, scaling, display, unit, name, activity and visibility properties through
        /// IMalChannel; parameters set with SetParameter are not copied here.
        /// </summary>
        private void CopyDIOChannelParameter(IMalChannel iOldChannel, IMalChannel iNewChannel)
        {
            iNewChannel.BinaryMax = iOldChannel.BinaryMax;
            iNewChannel.BinaryMin = iOldChannel.BinaryMin;
            iNewChannel.SensorMax = iOldChannel.SensorMax;
            iNewChannel.SensorMin = iOldChannel.SensorMin;
            iNewChannel.SampleRate = iOldChannel.SampleRate;
            iNewChannel.DisplayMin = iOldChannel.DisplayMin;
            iNewChannel.DisplayMax = iOldChannel.DisplayMax;
            iNewChannel.DisplayIdentifier = iOldChannel.DisplayIdentifier;
            iNewChannel.PhysicalMin = iOldChannel.PhysicalMin;
            iNewChannel.PhysicalMax = iOldChannel.PhysicalMax;
            iNewChannel.PhysicalUnit = iOldChannel.PhysicalUnit;
            iNewChannel.NoValueValue = iOldChannel.NoValueValue;
            iNewChannel.SpecialTask = iOldChannel.SpecialTask;
            iNewChannel.Name = iOldChannel.Name;
            iNewChannel.Active = iOldChannel.Active;
            iNewChannel.Visible = iOldChannel.Visible;
            iNewChannel.DigitsAfterDecimalPoint = iOldChannel.DigitsAfterDecimalPoint;
        }

        /// <summary>
        /// This method is called before the corresponding MalNode is deleted in the tree by the user.
        /// This can be used to remove from the MalNode any resource it has.
        /// </summary>
        public void CleanupBeforeUserDelete()
        {
        }

        /// <summary>
        /// Contains the MalNode instance.
        /// </summary>
        private IMalNode malNode = null;
        /// <summary>
        /// The root node whose children VersionChanges treats as systems and whose subtree
        /// InitTimer and InitDeviceAlarms search.
        /// </summary>
        public IMalNode MalNode
        {
            set { malNode = value; }
            get { return (malNode); }
        }

        /// <summary>
        /// Iterates over all MAQ20 Timer and initializes each one with its configured timer type.
        /// </summary>
        private void InitTimer()
        {
            // Every MAQ20Timer node in the tree is expected to carry a CMAQA20Timer extension; its
            // stored "type" parameter is passed to initTimerType.
            List<IMalNode> aMAQ20Timer = MalNode.GetChildListOfType("MAQ20Timer", true);
            for (int timerCounter = 0; timerCounter < aMAQ20Timer.Count; timerCounter++)
            {
                CMAQA20Timer aA20TimerNodeExtension = aMAQ20Timer[timerCounter].Extension as CMAQA20Timer;
                aA20TimerNodeExtension.initTimerType(aA20TimerNodeExtension.MalNode.GetParameter("type"));
            }
        }

        /// <summary>
        /// For each node of the given type name, this takes its CMAQ20AI extension and calls
        /// InitAllAlarmChannels once per channel in that module's channel list. An exception ends
        /// the work for this type name only: it is caught here, and InitAllAlarms goes on to the
        /// next name.
        /// </summary>
        private void InitDeviceAlarms(String Name)
        {
            try
            {
                List<IMalNode> aMAQ20AIList = MalNode.GetChildListOfType(Name, true);
                for (int aDeviceCount = 0; aDeviceCount < aMAQ20AIList.Count; aDeviceCount++)
                {
                    CMAQ20AI aA20Extension = aMAQ20AIList[aDeviceCount].Extension as CMAQ20AI;
                    List<IMalChannel> aMAQ20ChannelList = aA20Extension.MalNode.GetChannelList();
                    for (int aChannelCount = 0; aChannelCount < aMAQ20ChannelList.Count; aChannelCount++)
                    {
                        aA20Extension.InitAllAlarmChannels();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only the module type names listed here get their alarms initialized, so adding a module
        /// type means adding its name to this list.
        /// </summary>
        private void InitAllAlarms()
        {
            // Go through each Input channels

            InitDeviceAlarms("MAQ20-IDN");
            InitDeviceAlarms("MAQ20-ISN");
            InitDeviceAlarms("MAQ20-ISOI1");
            InitDeviceAlarms("MAQ20-ISOMV1");
            InitDeviceAlarms("MAQ20-ISOV1");
            InitDeviceAlarms("MAQ20-ISOV2");
            InitDeviceAlarms("MAQ20-ISOV3");
            InitDeviceAlarms("MAQ20-ISOV4");
            InitDeviceAlarms("MAQ20-ISOV5");
            InitDeviceAlarms("MAQ20-JTC");
            InitDeviceAlarms("MAQ20-KTC");
            InitDeviceAlarms("MAQ20-MVDN");
            InitDeviceAlarms("MAQ20-RSTC");
            InitDeviceAlarms("MAQ20-RTD31");
            InitDeviceAlarms("MAQ20-RTD41");
            InitDeviceAlarms("MAQ20-TTC");
            InitDeviceAlarms("MAQ20-VDN");
            InitDeviceAlarms("MAQ20-VSN");

        }

        /// <summary>
        /// This method is called when the system detection sequence is started, e.g. when an 
        /// 'Update hardware' was executed by the user.
        /// </summary>
        public void PreDetectHardware()
        {
        }

        /// <summary>
        /// This method is called when the system detection sequence is completed.
        /// </summary>
        public void PostDetectHardware()
        {
            // Timers are initialized before alarms, the same order that PostSyncHardware uses.
            InitTimer();
            InitAllAlarms();
        }

        /// <summary>
        /// This hook and the remaining hardware, configuration-exit and acquisition hooks implement
        /// IMalConfigurationExtensionV2 but do nothing here.
        /// </summary>
        public void PreInitHardware()
        {
        }
        public void PostInitHardware()
        {
        }
        public void PreResetHardware()
        {
        }
        public void PostResetHardware()
        {
        }

        public void PreSyncHardware()
        {
        }

        public void PostSyncHardware()
        {
            InitTimer();
            InitAllAlarms();
        }
        public void PreExitConfiguration()
        {
        }
        public void PostExitConfiguration()
        {
        }
        public void PreStartAcquisition()
        {
        }
        public void PostStartAcquisition()
        {
        }
        public void PreStopAcquisition()
        {
        }
        public void PostStopAcquisition()
        {
        }

        #endregion
    }
}
