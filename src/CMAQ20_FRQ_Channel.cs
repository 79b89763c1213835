using System;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    /// <summary>
    /// Implementation of a node extension class.
    /// It is used to handle MalNode specific operations.
    /// </summary>
    public class CMAQ20_FRQ_Channel : IMalNodeExtension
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
        /// Contains the MalNode instance.
        /// </summary>
        private IMalNode malNode = null;
        /// <summary>
        /// Set by the host to the node this extension serves; modeNotification writes parameters to
        /// it.
        /// </summary>
        public IMalNode MalNode
        {
            set { malNode = value; }
            get { return (malNode); }
        }

        /// <summary>
        /// Pulses per revolution are disabled only for sensor mode 10 and enabled for every other
        /// mode.
        /// </summary>
        public void modeNotification(object newValue)
        {
            // The unchecked cast of -1 gives a value used only for its type in the check below.
            SensorMode aSensorMode = unchecked((SensorMode)(-1));
            Type aSensorModeType = newValue.GetType();
            // Values that are not SensorMode leave pulsesEnabled unchanged.
            if (aSensorModeType.Equals(aSensorMode.GetType()) == false)
                return;

            aSensorMode = (SensorMode)newValue;
            if (aSensorMode == (SensorMode)10)
                MalNode.SetParameter("pulsesEnabled", false);
            else
                MalNode.SetParameter("pulsesEnabled", true);
        }
        #endregion

    }
}
