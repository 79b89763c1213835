/*
 * Base extension for a MAQ20 bus coupler node, shared by the subclasses that set System in their
 * constructors. When the user creates a coupler, InitAfterUserCreate picks the lowest system
 * number from 1 upward that no child of the parent node holds, stores it in systemNumber and names
 * the node "MAQ20-<number>-<System>". When systemNumber changes, systemNumberValidation renames
 * the coupler if its name still follows that pattern. It then walks the child cards and asks each
 * known card type to rewrite its channel names from the old number to the new one.
 */
using System;
using System.Collections.Generic;
using IPETRONIK.IPEmotion.Acquisition.MalApi;
using System.Windows.Forms;

namespace BrareVel
{
	/**
	* @brief      This class represents a MAQ20 Bus Coupler
	*/
	public class CMAQBusCoupler:IMalNodeExtension
	{
        /**
        * @brief       This is the constant implementation of the  InitAfterUserCreate
        * @returns     none
        */
        public virtual void InitAfterUserCreate()
        {

            // The siblings are the children of the parent node, so the search covers every child
            // hanging from the same parent.
            IMalNode node = MalNode.ParentExtension.MalNode;

            List<IMalNode> lst = node.ChildMalNodeList;
            // Numbering starts at 1, so this search never hands out 0.
            UInt16 number = 1;
            UInt16 siblingNumber = 0;
            bool found = false;

            // Inside the loop found means some sibling already uses number; after the loop it
            // means a free number was found. Example: if siblings hold 1 and 2, both are rejected
            // in turn and the loop ends with number 3.
            while ( !found && number < 65535 )
            {
                found = false;
                for ( int i = 0; i < lst.Count; i++ )
                {
                    object sysNum = lst[i].GetParameter("systemNumber");
                    // A sibling whose systemNumber is not a UInt16 is skipped and cannot block a
                    // number.
                    if ( sysNum.GetType().Equals( siblingNumber.GetType() ) )
                    {
                        siblingNumber = (UInt16)sysNum;
                        if ( siblingNumber == number )
                        {
                            found = true;
                            break;
                        }

                    }
                }
                // A taken number moves the search on to the next candidate, while an untaken one
                // ends the loop with found set to true.
                if ( found )
                {
                    number ++;
                    found = false;
                }
                else found = true;
             }
            
            // Only numbers 1 to 65534 are tried; if all are taken the loop stops with found false,
            // and the node keeps its current number and name.
            if(found)
            {
                MalNode.SetParameter("systemNumber", number);
            	// The name uses the same "MAQ20-<number>-<System>" form that
            	// systemNumberValidation looks for, so a later renumbering can recognise and
            	// update it.
            	MalNode.Name = "MAQ20-" + number + "-" + System;
            }
        }

        /**
        * @brief       This is the constant implementation of the  InitAfterLoad
        * @returns     none
        */
        public virtual void InitAfterLoad()
        {         
        }

        /**
        * @brief       This is the constant implementation of the  CleanupBeforeUserDelete
        * @returns     none
        */
        public virtual void CleanupBeforeUserDelete()
        {
        }

        /**
        * @brief       This is the property for MalNode
        * @returns     IMalNode
        */
       public IMalNode MalNode
        {
            get{ return malNode; }
            set{  malNode = value; }
        }

        /// <summary>
        /// Set by subclasses to the interface label, for example "COM2". It forms the last part of
        /// the coupler's name and is empty until it is set.
        /// </summary>
        public string System
        {
            get { return m_strSystem; }
            set { m_strSystem = value; }
        }

		////////////////////////////////////////////
		//
		//	Validation Functions
		//
		////////////////////////////////////////////
        public virtual string systemNumberValidation(object newValue)
        {
            // The number currently stored on the node serves as the old number when the names to
            // be replaced are rebuilt.
            object value = MalNode.GetParameter("systemNumber");

            UInt16 oldValue = 0;
            UInt16 newSystemNumber = 0;

            // If either the stored value or the new value is not a UInt16, nothing is renamed; the
            // method returns an empty string on every path.
            if ( value.GetType().Equals(oldValue.GetType()) )
            {
                oldValue = (UInt16)value;
            }
            else return String.Empty;

            if ( newValue.GetType().Equals(oldValue.GetType()) )
            {
                newSystemNumber = (UInt16)newValue;
            }
            else return String.Empty;

            string nameTest = "MAQ20-" + oldValue + "-" + System;

            // Only a name still in the generated form is changed, so a name the user typed is
            // kept. Example: with System "COM2", old 1 and new 3, "MAQ20-1-COM2" becomes
            // "MAQ20-3-COM2".
            if(nameTest.Equals(MalNode.Name))
            {
                string name = "MAQ20-" + newSystemNumber + "-" + System;
                MalNode.Name = name;
            }

            // Children are updated even when the coupler itself was not renamed, because each card
            // checks its own channel names one by one.
            UpdateChildNodeSystemNumbers(oldValue, newSystemNumber);
            return String.Empty;
        }

        /// <summary>
        /// Dispatches on each child's TypeName to the UpdateChannelNames of the matching card
        /// extension, which renames only the channels that still carry the old number. Children of
        /// any type not listed here keep their names.
        /// </summary>
        private void UpdateChildNodeSystemNumbers(UInt16 iOldSystemNumber, UInt16 iNewSystemNumber)
        {
            List<IMalNode> children = MalNode.ChildMalNodeList;

            for ( int i = 0; i < children.Count; i++ )
            {
                IMalNode Node = children[i];
                
                // Each branch casts the node's Extension with as to the class paired with that
                // TypeName, so a node of a listed type is expected to carry that extension.
                if ( Node.TypeName.Equals("MAQ20-DIO"))
                {
                    CMAQ20DIO ext = Node.Extension as CMAQ20DIO;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-DIOL"))
                {
                    CMAQ20DIOL ext = Node.Extension as CMAQ20DIOL;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-DIOH"))
                {
                    CMAQ20DIOH ext = Node.Extension as CMAQ20DIOH;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-IDN"))
                {
                    CMAQ20IDN ext = Node.Extension as CMAQ20IDN;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-IO"))
                {
                    CMAQ20IO ext = Node.Extension as CMAQ20IO;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-ISN"))
                {
                    CMAQ20ISN ext = Node.Extension as CMAQ20ISN;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-ISOI1"))
                {
                    CMAQ20ISOI1 ext = Node.Extension as CMAQ20ISOI1;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-ISOMV1"))
                {
                    CMAQ20ISOMV1 ext = Node.Extension as CMAQ20ISOMV1;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-ISOV1"))
                {
                    CMAQ20ISOV1 ext = Node.Extension as CMAQ20ISOV1;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-ISOV2"))
                {
                    CMAQ20ISOV2 ext = Node.Extension as CMAQ20ISOV2;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-ISOV3"))
                {
                    CMAQ20ISOV3 ext = Node.Extension as CMAQ20ISOV3;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-ISOV4"))
                {
                    CMAQ20ISOV4 ext = Node.Extension as CMAQ20ISOV4;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-ISOV5"))
                {
                    CMAQ20ISOV5 ext = Node.Extension as CMAQ20ISOV5;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-JTC"))
                {
                    CMAQ20JTC ext = Node.Extension as CMAQ20JTC;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-KTC"))
                {
                    CMAQ20KTC ext = Node.Extension as CMAQ20KTC;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-MVDN"))
                {
                    CMAQ20MVDN ext = Node.Extension as CMAQ20MVDN;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-RSTC"))
                {
                    CMAQ20RSTC ext = Node.Extension as CMAQ20RSTC;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-RTD31"))
                {
                    CMAQ20RTD31 ext = Node.Extension as CMAQ20RTD31;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-RTD41"))
                {
                    CMAQ20RTD41 ext = Node.Extension as CMAQ20RTD41;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-TTC"))
                {
                    CMAQ20TTC ext = Node.Extension as CMAQ20TTC;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-VDN"))
                {
                    CMAQ20VDN ext = Node.Extension as CMAQ20VDN;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-VSN"))
                {
                    CMAQ20VSN ext = Node.Extension as CMAQ20VSN;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
                else if ( Node.TypeName.Equals("MAQ20-VO"))
                {
                    CMAQ20VO ext = Node.Extension as CMAQ20VO;
                    ext.UpdateChannelNames(iOldSystemNumber, iNewSystemNumber);
                }
            }
        }

        /////////////////////////////////////////////////////////
        //
        //    Private Fields
        //
        /////////////////////////////////////////////////////////
        private string m_strSystem = "";
        /// <summary>
        /// Backing field for MalNode. It is null until the host assigns the node, and the methods
        /// here expect it to be set before they run.
        /// </summary>
        private IMalNode malNode = null;
	}
}
