using System;
using System.Text;
using IPETRONIK.IPEmotion.Acquisition.MalApi;
using System.Windows.Forms;

namespace BrareVel
{
	/**
	* @brief      This class represents a MAQ20 Bus Coupler
	*/
	public class CCMAQ20COM2: CMAQBusCoupler
	{
		public CCMAQ20COM2()
		{
			// Used as the suffix of the default coupler name, giving names such as "MAQ20-1-COM2".
			System = "COM2";
		}

		///////////////////////////////////////////////////////////////
		//
		//	Validation Functions
		//
		///////////////////////////////////////////////////////////////

		/**
		@brief	Auto-generated function for parameter defaultOutputValue
		@param  newValue the system-provided new value
		*/
		public string fktDefaultOutputValidation(Object newValue)
		{
			return String.Empty;
		}
        /**
        @brief	Auto-generated function for parameter connType notification
        @param  newValue the new value
        */
        public void connTypeNotification(Object newValue)
        {
            IMalNode node = MalNode;
            Object applParam = node.GetParameter("connType");
            Type t = applParam.GetType();
            sbyte testValue = 0;

            // Only an sbyte connType is copied, and only the values 0 and 1; any other type or
            // value leaves connTypeSelect unchanged.
            if (t.Equals(testValue.GetType()))
            {
                testValue = (sbyte)applParam;

                if(testValue > -1 && testValue < 2)
                    node.SetParameter("connTypeSelect", testValue);
            }
        }

        /**
        @brief	Auto-generated function for parameter logSamples notification
        @param  newValue the new value
        */
		public void logSamplesNotification(Object newValue)
		{
		}

        /**
        @brief	Auto-generated function for parameter logEnable notification
        @param  newValue the new value
        */
        public void logEnableNotification(Object newValue)
        {

            IMalNode node = MalNode;
            Object applParam = node.GetParameter("logFileName");
            Type t = applParam.GetType();
        }

        /**
        @brief	Auto-generated function for parameter connTypeUSB
        @param  newValue the new value
        */
        public string fktValiConnTypeUSB(Object newValue)
        {
            return String.Empty;
        }

        /**
        @brief	Auto-generated function for parameter connTypeUSB
        @param  newValue the new value
        */
        public void fktNotiConnTypeUSB(Object newValue)
        {

        }

        /**
        @brief	Auto-generated function for parameter connTypeRS232
        @param  newValue the new value
        */
        public string fktValiConnTypeRS232(Object newValue)
        {
            return String.Empty;
        }

        /**
        @brief	Auto-generated function for parameter connTypeRS232
        @param  newValue the new value
        */
        public void fktNotiConnTypeRS232(Object newValue)
        {

        }

        /**
        * @brief Sets the RTC clock value with time on the host computer
        * 
        */
        public void fktSetRTCNotification(Object newValue)
        {
            // The reply buffer is fixed at 100 bytes; its unused trailing zero bytes are dropped
            // below.
            byte[] pReply = new byte[100];

            MalNode.ExecuteCommand(0, 1, pReply);

            ASCIIEncoding asciiEncoding= new ASCIIEncoding();
            // Without the trailing zero bytes the string is empty when the device did not answer.
            string RTCWholeString = asciiEncoding.GetString(pReply).TrimEnd('\0');
            // The host time is captured right after the device is queried so both values shown to
            // the user are close together.
            DateTime myDate = global::System.DateTime.Now;

            if ( RTCWholeString.Equals("") )
            {
                // Status 1 marks a failed clock read; a later successful read clears it together
                // with status 2.
                MalNode.AddStatusError(Configuration.BrareVelConstants.STATUS_RW_ERROR, Configuration.ConfigurationMessages.MsgCom4RTCSyncFailure);
            }
            else
            {
                MalNode.RemoveStatus(Configuration.BrareVelConstants.STATUS_RW_ERROR);
                MalNode.RemoveStatus(Configuration.BrareVelConstants.STATUS_CONN_ERROR);
            }

            // rtcClock is written even when the read failed, so the displayed value always
            // reflects the last attempt.
            MalNode.SetParameter("rtcClock", RTCWholeString);
            // The host time is formatted with the current culture's default date and time pattern.
            MalNode.SetParameter("syncDateAndTime", myDate.ToString());
        }
	}
}
