using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace BrareVel
{
    /// <summary>
    /// Implementation of a node extension class.
    /// It is used to handle MalNode specific operations.
    /// </summary>
    public class CDigitalInput : IMalNodeExtension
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
        /// Set by the host to the node this extension serves; this class reads nothing from it.
        /// </summary>
        public IMalNode MalNode
        {
            set { malNode = value; }
            get { return (malNode); }
        }

        #endregion

    }
}
