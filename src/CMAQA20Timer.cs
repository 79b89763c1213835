/*
 * Manages one timer node's child channels and its two digital lines in the parent node's extension
 * list, reacting to parameter-change notifications. The function type ("type", a byte from 0 to 7)
 * decides which child channels are visible. The alarm configuration and the LH/LLHH output
 * selections decide whether each of the two lines is set to OUTPUT or INPUT. Parameters are read
 * through GetByteParameter and GetUInt16Parameter, which yield 0 when the stored value has a
 * different type. Every method reaches the host through MalNode, so that property must be assigned
 * before any notification or call arrives. Child names are built from the prefix
 * "<system>-Timer-<timer>-" and can later be moved to a new system number.
 */
using System;
using System.Collections.Generic;


using IPETRONIK.IPEmotion.Acquisition.MalApi;
using IPETRONIK.Shared.Types;

//! IPETRONIK.IPEmotion.Acquisition.MalApi.IMalNodeExtension interface implementation as example
namespace BrareVel
{
    //  All methods with prefix "private" are internal methods
    //  All Methods with NO prefix are interface methods
    //  All methods with prefix "public" are extended methods
    public class CMAQA20Timer : IMalNodeExtension
    {
        /// <summary>
        /// Reads the stored function type and checks the alarm parameter that belongs to it. For
        /// example, type 3 checks "wmAlarmConfig". Types 0, 5, 6, 7 and any value above 7 return
        /// false without reading an alarm parameter.
        /// </summary>
        public bool alarmEnabled()
        {
            byte sfType = GetSFType();
            switch (sfType)
            {
                case 0: // DISABLED
                case 5: // FREQUENCY GENERATOR
                case 6: // PULSE WIDTH MODULATION
                case 7: // On Periodic Gate
                    return false;
                case 1: // PULSE/FREQUENCY
                    return sfAlarmEnabled("pfAlarmConfig");
                case 2: // PULSE/FREQUENCY DEBOUNCE
                    return sfAlarmEnabled("pfdAlarmConfig");
                case 3: // WIDTH MEASUREMENT
                    return sfAlarmEnabled("wmAlarmConfig");
                case 4: // TBE MEASUREMENT
                    return sfAlarmEnabled("tbeAlarmConfig");
            }
            return false;
        }

        /// <summary>
        /// Any nonzero stored value counts as enabled. A parameter stored as something other than
        /// ushort reads as 0 through GetUInt16Parameter, so it reports disabled.
        /// </summary>
        public bool sfAlarmEnabled(string i_strParameterName)
        {
            ushort alarmConfig = GetUInt16Parameter(i_strParameterName);
            if (alarmConfig == 0)
            {
                return false; // DISABLED
            }
            return true;
        }

        /// <summary>
        /// A true result means the LH line stays on the register, and callers keep that line
        /// OUTPUT. Type 2 returns true whatever alarmOutputLH holds, which matches
        /// SetAlarmDigitalOutputs, where type 2 never unlocks the LH line.
        /// </summary>
        public bool alarmOutputLHtoRegister()
        {
            //  0 - COUNTER
            //  1 - FREQUENCY
            byte sfType = GetSFType();
            if (sfType == 2) // Pulse/Frequency Debounce
            {
                return true;
            }
            byte alarmOutputLH = GetAlarmOutputLH();
            if (alarmOutputLH == 0)
            {
                return true; // REGISTER 1
            }
            return false;
        }

        /// <summary>
        /// Unlike the LH check, there is no type exception here; only an alarmOutputLLHH value of 0
        /// returns true.
        /// </summary>
        public bool alarmOutputLLHHtoRegister()
        {
            //  0 - COUNTER
            //  1 - FREQUENCY
            byte alarmOutputLLHH = GetAlarmOutputLLHH();
            if (alarmOutputLLHH == 0)
            {
                return true;    // REGISTER 1
            }
            return false;
        }

        /// <summary>
        /// Unboxing needs the exact boxed type, so the type check runs first. A value boxed as int,
        /// for example 5, returns 0 instead of throwing InvalidCastException. A null parameter
        /// makes the GetType call throw.
        /// </summary>
        public ushort GetUInt16Parameter(string i_strParameterName)
        {
            Object parameterValue = MalNode.GetParameter(i_strParameterName);
            ushort valueToReturn = 0;
            Type valueType = parameterValue.GetType();
            if (valueType.Equals(valueToReturn.GetType()) == true)
            {
                valueToReturn = (ushort)parameterValue;
            }
            return valueToReturn;
        }

        /// <summary>
        /// Same rule as GetUInt16Parameter, but for byte: any other boxed type gives 0, and a null
        /// parameter throws at GetType.
        /// </summary>
        public byte GetByteParameter(string i_strParameterName)
        {
            Object parameterValue = MalNode.GetParameter(i_strParameterName);
            byte valueToReturn = 0;
            Type valueType = parameterValue.GetType();
            if (valueType.Equals(valueToReturn.GetType()) == true)
            {
                valueToReturn = (byte)parameterValue;
            }
            return valueToReturn;
        }

        /// <summary>
        /// The codes 0 to 7 are handled in alarmEnabled and initTimerType; an unset or wrongly
        /// typed "type" reads as 0, the disabled case.
        /// </summary>
        public byte GetSFType()
        {
            return GetByteParameter("type");
        }

        public byte GetAlarmOutputLH()
        {
            return GetByteParameter("alarmOutputLH");
        }

        public byte GetAlarmOutputLLHH()
        {
            return GetByteParameter("alarmOutputLLHH");
        }

        /// <summary>
        /// The decision uses the incoming newValue rather than the stored alarmOutputLH, while
        /// alarmEnabled still reads the stored type and alarm configuration.
        /// </summary>
        public void alarmOutputLHNotification(Object newValue)
        {
            bool outputEnable = true;
            // outputEnable is false only when alarms are enabled and the new LH selection is not 0,
            // the register; every other case keeps the line OUTPUT.
            if (alarmEnabled() == true)
            {
                byte v = 0;

                // A non-byte value returns before UpdateDOUT_IO, leaving the line unchanged. When
                // alarms are disabled the method falls through with outputEnable true, so the line
                // stays OUTPUT.
                Type valueType = newValue.GetType();
                if (valueType.Equals(v.GetType()) == false)
                {
                    return;
                }

                v = (byte)newValue;
                if (v != 0)
                {
                    outputEnable = false;
                }
            }
            // The first argument false selects the LH line, the even slot 5 + 2 * position in
            // UpdateDOUT_IO.
            UpdateDOUT_IO(false, outputEnable); // LLHH == false
        }

        /// <summary>
        /// Mirrors alarmOutputLHNotification for the LLHH line. A non-byte value returns with no
        /// change. A nonzero selection while alarms are enabled sets the line to INPUT, and every
        /// other case sets it to OUTPUT.
        /// </summary>
        public void alarmOutputLlHHNotification(Object newValue)
        {
            bool outputEnable = true;
            if (alarmEnabled() == true)
            {
                byte v = 0;

                Type valueType = newValue.GetType();
                if (valueType.Equals(v.GetType()) == false)
                {
                    return;
                }

                v = (byte)newValue;
                if (v != 0)
                {
                    outputEnable = false;
                }
            }
            // The first argument true selects the LLHH line, the odd slot right after the LH line.
            UpdateDOUT_IO(true, outputEnable); // LLHH == true
        }

        /// <summary>
        /// The three lifecycle hooks do nothing in this class. Visibility, names and line
        /// directions change only through the notification handlers and the public methods.
        /// </summary>
        public void InitAfterUserCreate()
        {

        }

        public void InitAfterLoad()
        {
        }

        public void CleanupBeforeUserDelete()
        {
        }

        /// <summary>
        /// Backing property for malNode, which starts as null. Any method called before it is set
        /// throws NullReferenceException on its first access to MalNode.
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

        //-----------------------------------------------------------------------------
        public void fktTypeNotification(object newValue)
        {
            // Type-change notifications go through initTimerType, so a notification and a direct
            // call run the same visibility pass.
            initTimerType(newValue);
            return;
        }

        /// <summary>
        /// Hides every child channel and then shows only the OPG channels: the trigger only when
        /// the new value is 0, and the pulses channel always. A non-byte value returns before any
        /// channel is touched.
        /// </summary>
        public void fktOPGTriggerNotification(object newValue)
        {
            byte v = 0;

            Type valueType = newValue.GetType();
            if (valueType.Equals(v.GetType()) == false)
            {
                return;
            }

            v = (byte)newValue;

            List<IMalChannel> channelList = MalNode.GetChannelList();
            for (int i = 0; i < channelList.Count; i++)
            {
                // Every channel is hidden first, so after this call only the two OPG channel types
                // can be visible, whatever the current function type is.
                channelList[i].Visible = false;

                if (channelList[i].TypeName.Equals("MAQ20TimerOPGTrigger") == true)
                {
                    if (v == 0)
                    {
                        channelList[i].Visible = true;
                    }
                    else
                    {
                        channelList[i].Visible = false;
                        // A nonzero trigger value also deactivates the trigger channel. The v == 0
                        // branch makes it visible again but does not set Active back to true.
                        channelList[i].Active = false;
                    }
                    continue;
                }
                if (channelList[i].TypeName.Equals("MAQ20TimerOPGPulses") == true)
                {
                    // The pulses channel is visible for every trigger value.
                    channelList[i].Visible = true;  //!< WORK AROUND (LOCKED)
                    continue;
                }
            }
        }
        /// <summary>
        /// Needs newValue boxed as ushort; any other type returns with no change. Only the first
        /// alarm channel in the list is handled, because the method returns after it. With no alarm
        /// channel, nothing changes.
        /// </summary>
        public void pfAlarmConfigNotification(Object newValue)
        {
            ushort v = 0;

            Type valueType = newValue.GetType();
            if (valueType.Equals(v.GetType()) == false)
            {
                return;
            }

            v = (ushort)newValue;

            List<IMalChannel> channelList = MalNode.GetChannelList();
            for (int i = 0; i < channelList.Count; i++)
            {
                if (channelList[i].TypeName.Equals("MAQ20TimerAlarm") == true)
                {
                    // Values other than 0, 1000, 2000, 3000, 4000 and 5000 match no case and leave
                    // the alarm channel and both lines unchanged.
                    switch (v)
                    {
                        case 0:
                            channelList[i].Visible = false;   // ALARM_SETPOINT

                            // With the alarm configuration cleared, both lines go back to OUTPUT
                            // no matter what the output selections hold.
                            UpdateDOUT_IO(false, true); // LLHH == false
                            UpdateDOUT_IO(true, true);  // LLHH == true
                            break;

                        case 1000:
                        case 2000:
                        case 3000:
                        case 4000:
                        case 5000:
                            channelList[i].Visible = true;    // ALARM_SETPOINT_CONDITION

                            // Reads the stored type and alarmOutputLH. For example, with type 1
                            // and alarmOutputLH 2, the LH line becomes INPUT. With type 2, it
                            // stays OUTPUT for any selection.
                            if (alarmOutputLHtoRegister() == true)
                            {
                                UpdateDOUT_IO(false, true); // LLHH == false
                            }
                            else
                            {
                                UpdateDOUT_IO(false, false);// LLHH == false
                            }

                            // The LLHH line follows only the stored alarmOutputLLHH: 0 keeps it
                            // OUTPUT, and any other value sets it to INPUT.
                            if (alarmOutputLLHHtoRegister() == true)
                            {
                                UpdateDOUT_IO(true, true);  // LLHH == true
                            }
                            else
                            {
                                UpdateDOUT_IO(true, false); // LLHH == true
                            }
                            break;
                    }
                    // Ends the method after the first alarm channel, so any later alarm channels
                    // are not visited.
                    return;
                }
            }
        }
        public void fktOutput1EnableNotification(object newValue) { }

//--------------------------------------------------
        private void SetAlarmDigitalOutputs()   // LLHH == false
        {
            // Both flags start false, so each line ends up OUTPUT unless alarms are enabled and
            // its selection is nonzero. Example: type 1, pfAlarmConfig 2000, alarmOutputLH 1 and
            // alarmOutputLLHH 0 give LH INPUT and LLHH OUTPUT.
            bool unlockRegister0 = false;   // LLHH == false
            bool unlockRegister1 = false;   // LLHH == true

            if (alarmEnabled() == true)
            {
                byte sfType = GetSFType();
                byte alarmOutputLH = GetAlarmOutputLH();
                // For type 2 the LH line never unlocks, which matches alarmOutputLHtoRegister
                // returning true for that type.
                if ((sfType != 2) // Pulse/Frequency Debounce
                 && (alarmOutputLH != 0))
                {
                    unlockRegister0 = true;   // LLHH == false
                }

                byte alarmOutputLLHH = GetAlarmOutputLLHH();
                if (alarmOutputLLHH != 0)
                {
                    unlockRegister1 = true;   // LLHH == true
                }
            }

            // The flags are negated: an unlocked line becomes INPUT, and a locked one becomes
            // OUTPUT.
            UpdateDOUT_IO(false, !unlockRegister0); // LLHH == false
            UpdateDOUT_IO(true, !unlockRegister1);  // LLHH == true
        }

        #region PRIVATE

        //! public because this function is used for notifications too
        public void initTimerType(object newValue)
        {
            // Needs newValue boxed as byte; any other type returns before any channel visibility
            // or line direction changes.
            byte v = 0;

            Type valueType = newValue.GetType();
            if (valueType.Equals(v.GetType()) == false)
            {
                return;
            }

            v = (byte)newValue;

            List<IMalChannel> channelList = MalNode.GetChannelList();

            for (int i = 0; i < channelList.Count; i++)
            {
                // All channels are hidden first, so channels shown for the previous type do not
                // stay visible after a type change.
                channelList[i].Visible = false;
            }

//--------------------------------------------------
            SetAlarmDigitalOutputs();

            // SetAlarmDigitalOutputs has already run at this point, so the disabled type still
            // refreshes both lines. That call and alarmEnabled read the stored "type" parameter,
            // not v.
            if (v == 0) // DISABLED
            {
                return;
            }

            for (int i = 0; i < channelList.Count; i++)
            {
                // The switch is evaluated once per channel, and a value above 7 matches no case,
                // so no channel becomes visible.
                switch (v)
                {
                    case 1: // PULSE/FREQUENCY
                        if ((channelList[i].TypeName.Equals("MAQ20TimerCounterFrequency") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerCounterPulses") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerCounterRPM") == true))
                        {
                            channelList[i].Visible = true;
                        }
                        if (channelList[i].TypeName.Equals("MAQ20TimerAlarm") == true)
                        {
                            // In types 1 to 4, the alarm channel is shown only while the stored
                            // alarm configuration for the stored type is nonzero.
                            channelList[i].Visible = alarmEnabled();
                        }
                        break;
                    case 2: // PULSE/FREQUENCY DEBOUNCE
                        if ((channelList[i].TypeName.Equals("MAQ20TimerCounterFrequencyDebounce") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerCounterPulsesDebounce") == true))
                        {
                            channelList[i].Visible = true;
                        }
                        if (channelList[i].TypeName.Equals("MAQ20TimerAlarm") == true)
                        {
                            channelList[i].Visible = alarmEnabled();
                        }
                        break;
                    case 3: // WIDTH MEASUREMENT
                        if ((channelList[i].TypeName.Equals("MAQ20TimerWMAvgHighTime") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerWMAvgLowTime") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerWMDutyCycle") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerWMEvents") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerWMFrequency") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerWMHighTime") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerWMLowTime") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerWMMaxHighTime") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerWMMaxLowTime") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerWMMinHighTime") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerWMMinLowTime") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerWMPeriod") == true))
                        {
                            channelList[i].Visible = true;
                        }
                        if (channelList[i].TypeName.Equals("MAQ20TimerAlarm") == true)
                        {
                            channelList[i].Visible = alarmEnabled();
                        }
                        break;
                    case 4: // TBE MEASUREMENT
                        if ((channelList[i].TypeName.Equals("MAQ20TimerTBEAverage") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerTBECurrent") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerTBEEvents") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerTBEFrequency") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerTBEMax") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerTBEMin") == true))
                        {
                            channelList[i].Visible = true;
                        }
                        if (channelList[i].TypeName.Equals("MAQ20TimerAlarm") == true)
                        {
                            channelList[i].Visible = alarmEnabled();
                        }
                        break;
                    // Types 5, 6 and 7 never show the alarm channel, which matches alarmEnabled
                    // returning false for them.
                    case 5: // FREQUENCY GENERATOR
                        if (channelList[i].TypeName.Equals("MAQ20TimerFGFrequency") == true)
                        {
                            channelList[i].Visible = true;
                        }
                        break;
                    case 6: // PULSE WIDTH MODULATION
                        if ((channelList[i].TypeName.Equals("MAQ20TimerPWMFrequency") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerPWMDutyCycle") == true))
                        {
                            channelList[i].Visible = true;
                        }
                        break;
                    case 7: // On Periodic Gate
                        if ((channelList[i].TypeName.Equals("MAQ20TimerOPGPulses") == true)
                         || (channelList[i].TypeName.Equals("MAQ20TimerOPGTrigger") == true))
                        {
                            channelList[i].Visible = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Names each child node that has a known type as prefix plus a fixed suffix; nodes of
        /// other types keep their names. For example, system 2 and timer 3 give "2-Timer-3-RPM".
        /// Counter and debounce variants share the suffixes "Frequency" and "Pulses".
        /// </summary>
        public void InitChannelNames(ushort iTimerNumber, ushort iSystemNumber)
        {
            List<IMalNode> queryResults = MalNode.ChildMalNodeList;

            string cotName = iSystemNumber.ToString() + "-Timer-" + iTimerNumber.ToString() + "-";

            // Numbers the PWM duty cycle children in list order: the first becomes "2-Timer-3-Duty
            // Cycle-0" and the second "2-Timer-3-Duty Cycle-1". A ushort counter wraps only after
            // 65535 such children.
            ushort iDutyCycle = 0;

            for (int i = 0; i < queryResults.Count; i++)
            {
                IMalNode mn = queryResults[i];

                if ((mn.TypeName.Equals("MAQ20TimerCounterFrequency") == true) || (mn.TypeName.Equals("MAQ20TimerCounterFrequencyDebounce") == true))
                { mn.Name = cotName + "Frequency"; continue; }
                if ((mn.TypeName.Equals("MAQ20TimerCounterPulses") == true) || (mn.TypeName.Equals("MAQ20TimerCounterPulsesDebounce") == true))
                { mn.Name = cotName + "Pulses"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerCounterRPM") == true) { mn.Name = cotName + "RPM"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerWMAvgHighTime") == true) { mn.Name = cotName + "WM Average High Time"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerWMAvgLowTime") == true) { mn.Name = cotName + "WM Average Low Time"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerWMDutyCycle") == true) { mn.Name = cotName + "WM Duty Cycle"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerWMEvents") == true) { mn.Name = cotName + "WM Events"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerWMFrequency") == true) { mn.Name = cotName + "WM Frequency"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerWMHighTime") == true) { mn.Name = cotName + "WM High Time"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerWMLowTime") == true) { mn.Name = cotName + "WM Low Time"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerWMMaxHighTime") == true) { mn.Name = cotName + "WM Max High Time"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerWMMaxLowTime") == true) { mn.Name = cotName + "WM Max Low Time"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerWMMinHighTime") == true) { mn.Name = cotName + "WM Min High Time"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerWMMinLowTime") == true) { mn.Name = cotName + "WM Min Low Time"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerWMPeriod") == true) { mn.Name = cotName + "WM Period"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerTBEAverage") == true) { mn.Name = cotName + "TBE Average"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerTBECurrent") == true) { mn.Name = cotName + "TBE Current"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerTBEEvents") == true) { mn.Name = cotName + "TBE Events"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerTBEFrequency") == true) { mn.Name = cotName + "TBE Frequency"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerTBEMax") == true) { mn.Name = cotName + "TBE Max"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerTBEMin") == true) { mn.Name = cotName + "TBE Min"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerFGFrequency") == true) { mn.Name = cotName + "FG Frequency"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerPWMFrequency") == true) { mn.Name = cotName + "PWM Frequency"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerPWMDutyCycle") == true) { mn.Name = cotName + "Duty Cycle-" + iDutyCycle.ToString(); iDutyCycle++; continue; }
                if (mn.TypeName.Equals("MAQ20TimerOPGPulses") == true) { mn.Name = cotName + "OPG Pulses"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerOPGTrigger") == true) { mn.Name = cotName + "OPG Trigger"; continue; }
                if (mn.TypeName.Equals("MAQ20TimerAlarm") == true) { mn.Name = cotName + "Alarm"; continue; }
            }
        }

        /// <summary>
        /// Finds this extension's position among the parent's "MAQ20Timer" children by reference
        /// comparison and does nothing if it is not found. The target slot in the parent's child
        /// extension list is 5 + 2 * position, plus 1 for LLHH. For example, the third timer's LLHH
        /// line is slot 5 + 4 + 1 = 10.
        /// </summary>
        public void UpdateDOUT_IO(bool i_bLLHH, bool i_bOutputEnable)
        {
            List<IMalNode> mnMAQA20Timers = MalNode.ParentMalNode.GetChildListOfType("MAQ20Timer", false);
            int iMAQA20TimerIndex = -1; // If anything, then this is a bug indicator
            for (int i = 0; i < mnMAQA20Timers.Count; i++)
            {
                CMAQA20Timer ext = mnMAQA20Timers[i].Extension as CMAQA20Timer;
                if (ext == this)
                {
                    iMAQA20TimerIndex = i;
                    break;
                }
            }
            // An index past the end of the extension list makes the List indexer throw
            // ArgumentOutOfRangeException.
            if (iMAQA20TimerIndex != -1)
            {
                List<IMalNodeExtension> mnList = MalNode.ParentMalNode.ChildExtensionList;
                int iMAQA20TimerChannelIndex = /* MAQ20Channels Offset */ 5;
                iMAQA20TimerChannelIndex += 2 * iMAQA20TimerIndex; // 2 channels per MAQ20Timer
                if (i_bLLHH == true)
                {
                    iMAQA20TimerChannelIndex++;
                }

                // If the node in that slot is not an IMalChannel, the as cast yields null and the
                // DataDirection assignment below throws NullReferenceException.
                IMalChannel dataAcqDigOut = mnList[iMAQA20TimerChannelIndex].MalNode as IMalChannel;
                if (i_bOutputEnable == true)
                {
                    dataAcqDigOut.DataDirection = DataDirection.OUTPUT;
                }
                else
                {
                    dataAcqDigOut.DataDirection = DataDirection.INPUT;
                }
            }
        }

        /// <summary>
        /// Renames only nodes whose current name equals the generated name for the old system
        /// number; any other name stays as it is. For example, with timer 2, old 1 and new 4,
        /// "1-Timer-2-RPM" becomes "4-Timer-2-RPM" and "Engine RPM" is unchanged.
        /// </summary>
        public void UpdateChannelNames(ushort iTimerNumber, ushort iOldSystemNumber, ushort iNewSystemNumber)
        {
            List<IMalNode> queryResults = MalNode.ChildMalNodeList;

            string cotName = iOldSystemNumber.ToString() + "-Timer-" + iTimerNumber.ToString() + "-";
            string cotNewName = iNewSystemNumber.ToString() + "-Timer-" + iTimerNumber.ToString() + "-";

            // Counts duty cycle children the same way InitChannelNames numbers them, so the
            // suffixes line up only while the child order is unchanged.
            ushort iDutyCycle = 0;

            for (int i = 0; i < queryResults.Count; i++)
            {
                IMalNode mn = queryResults[i];

                if ((mn.TypeName.Equals("MAQ20TimerCounterFrequency") == true) || (mn.TypeName.Equals("MAQ20TimerCounterFrequencyDebounce") == true))
                {
                    if (mn.Name.Equals(cotName + "Frequency") == true)
                    { mn.Name = cotNewName + "Frequency"; }
                    continue; 
                }

                if ((mn.TypeName.Equals("MAQ20TimerCounterPulses") == true) || (mn.TypeName.Equals("MAQ20TimerCounterPulsesDebounce") == true))
                {
                    if (mn.Name.Equals(cotName + "Pulses") == true)
                    { mn.Name = cotNewName + "Pulses"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerCounterRPM") == true)
                {
                    if (mn.Name.Equals(cotName + "RPM") == true)
                    { mn.Name = cotNewName + "RPM"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerWMAvgHighTime") == true)
                {
                    if (mn.Name.Equals(cotName + "WM Average High Time") == true)
                    { mn.Name = cotNewName + "WM Average High Time"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerWMAvgLowTime") == true)
                {
                    if (mn.Name.Equals(cotName + "WM Average Low Time") == true)
                    { mn.Name = cotNewName + "WM Average Low Time"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerWMDutyCycle") == true)
                {
                    if (mn.Name.Equals(cotName + "WM Duty Cycle") == true)
                    { mn.Name = cotNewName + "WM Duty Cycle"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerWMEvents") == true)
                {
                    if (mn.Name.Equals(cotName + "WM Events") == true)
                    { mn.Name = cotNewName + "WM Events"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerWMFrequency") == true)
                {
                    if (mn.Name.Equals(cotName + "WM Frequency") == true)
                    { mn.Name = cotNewName + "WM Frequency"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerWMHighTime") == true)
                {
                    if (mn.Name.Equals(cotName + "WM High Time") == true)
                    { mn.Name = cotNewName + "WM High Time"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerWMLowTime") == true)
                {
                    if (mn.Name.Equals(cotName + "WM Low Time") == true)
                    { mn.Name = cotNewName + "WM Low Time"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerWMMaxHighTime") == true)
                {
                    if (mn.Name.Equals(cotName + "WM Max High Time") == true)
                    { mn.Name = cotNewName + "WM Max High Time"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerWMMaxLowTime") == true)
                {
                    if (mn.Name.Equals(cotName + "WM Max Low Time") == true)
                    { mn.Name = cotNewName + "WM Max Low Time"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerWMMinHighTime") == true)
                {
                    if (mn.Name.Equals(cotName + "WM Min High Time") == true)
                    { mn.Name = cotNewName + "WM Min High Time"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerWMMinLowTime") == true)
                {
                    if (mn.Name.Equals(cotName + "WM Min Low Time") == true)
                    { mn.Name = cotNewName + "WM Min Low Time"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerWMPeriod") == true)
                {
                    if (mn.Name.Equals(cotName + "WM Period") == true)
                    { mn.Name = cotNewName + "WM Period"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerTBEAverage") == true)
                {
                    if (mn.Name.Equals(cotName + "TBE Average") == true)
                    { mn.Name = cotNewName + "TBE Average"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerTBECurrent") == true)
                {
                    if (mn.Name.Equals(cotName + "TBE Current") == true)
                    { mn.Name = cotNewName + "TBE Current"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerTBEEvents") == true)
                {
                    if (mn.Name.Equals(cotName + "TBE Events") == true)
                    { mn.Name = cotNewName + "TBE Events"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerTBEFrequency") == true)
                {
                    if (mn.Name.Equals(cotName + "TBE Frequency") == true)
                    { mn.Name = cotNewName + "TBE Frequency"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerTBEMax") == true)
                {
                    if (mn.Name.Equals(cotName + "TBE Max") == true)
                    { mn.Name = cotNewName + "TBE Max"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerTBEMin") == true)
                {
                    if (mn.Name.Equals(cotName + "TBE Min") == true)
                    { mn.Name = cotNewName + "TBE Min"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerFGFrequency") == true)
                {
                    if (mn.Name.Equals(cotName + "FG Frequency") == true)
                    { mn.Name = cotNewName + "FG Frequency"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerPWMFrequency") == true)
                {
                    if (mn.Name.Equals(cotName + "PWM Frequency") == true)
                    { mn.Name = cotNewName + "PWM Frequency"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerPWMDutyCycle") == true)
                {
                    // Every duty cycle channel advances the counter, renamed or not.
                    if (mn.Name.Equals(cotName + "Duty Cycle-" + iDutyCycle.ToString()))
                    { 
                        mn.Name = cotNewName + "Duty Cycle-" + iDutyCycle.ToString(); 
                    }
                    iDutyCycle++; 
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerOPGPulses") == true)
                {
                    if (mn.Name.Equals(cotName + "OPG Pulses") == true)
                    { mn.Name = cotNewName + "OPG Pulses"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerOPGTrigger") == true)
                {
                    if (mn.Name.Equals(cotName + "OPG Trigger") == true)
                    { mn.Name = cotNewName + "OPG Trigger"; }
                    continue; 
                }

                if (mn.TypeName.Equals("MAQ20TimerAlarm") == true)
                {
                    if (mn.Name.Equals(cotName + "Alarm") == true)
                    { mn.Name = cotNewName + "Alarm"; }
                    continue;
                }
            }
        }

        #endregion

        //! MalNode
        private IMalNode malNode = null;
    }
}
