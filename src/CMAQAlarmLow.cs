/*
 * Acts as a node extension whose create, load and delete hooks do nothing; it only keeps the node
 * assigned through MalNode.
 */
using IPETRONIK.IPEmotion.Acquisition.MalApi;
using System.Windows.Forms;
using IPETRONIK.Shared.Types;

namespace BrareVel
{
    public class CMAQAlarmLow : IMalNodeExtension
    {
        public void InitAfterUserCreate() { }
        public void InitAfterLoad() { }
        public void CleanupBeforeUserDelete() { }

        public IMalNode MalNode
        {
            get { return malNode; }
            set { malNode = value; }
        }

        /// <summary>
        /// Stays null until the MalNode setter runs, so reads before assignment return null.
        /// </summary>
        private IMalNode malNode = null;

    }
}
