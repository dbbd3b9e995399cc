/*
 * Nodes of an integer-keyed tree: each node keeps its key, a link to its parent, a children array
 * whose first PRO_iChildren slots are in use, and an optional subscriber object. The parameterless
 * constructor makes a keyless root, and the other makes a child tied to a given parent. dump
 * writes a whole subtree depth first, one line per node, while ToString summarises a single node
 * on one line.
 */
using System;
using System.Text;
using System.Collections;

namespace com.prideren.zenberix.om
{
	/// <summary>
	/// This is the tree node for OMSubscriptions.
	/// </summary>
	internal class EntNode
    {
        /// <summary>
        /// Key given to the root node, which dump leaves out of every printed key path.
        /// </summary>
        private const int NO_KEY = -1;

        protected internal EntNode PRO_oParent;
        protected internal EntNode[] PRO_oChildren;
        protected internal System.Object PRO_oSubscriber;
        protected internal int PRO_iChildren;
        protected internal int PRO_iKey;

        //----------
        internal EntNode()
        {
            PRO_iKey = NO_KEY;
            PRO_oParent = null;
            PRO_oChildren = null;
            PRO_oSubscriber = null;
            PRO_iChildren = 0;
        }

        //----------
        internal EntNode(int iKey, EntNode oParent)
        {
            PRO_iKey = iKey;
            PRO_oParent = oParent;
            PRO_oChildren = null;
            PRO_oSubscriber = null;
            PRO_iChildren = 0;
        }

        //==========
        //----------
        protected internal void dump(StringBuilder oBuf)
        {
            System.Collections.IList nodes = new System.Collections.ArrayList();

            // Locate ancestors
            EntNode oNode = PRO_oParent;
            // The root prints no key path and no child count, only its subscriber tag and a
            // newline.
            if (PRO_iKey != NO_KEY)
            {
                oBuf.Append("[");
                // Keys are collected from this node upward, then printed in reverse so the path
                // reads from the root down; a node keyed 7 under a node keyed 3 prints "[3 7] (n)
                // ".
                nodes.Add(PRO_iKey);
                while (oNode != null)
                {
                    if (oNode.PRO_iKey != NO_KEY)
                        nodes.Add(oNode.PRO_iKey);
                    oNode = oNode.PRO_oParent;
                }
                for (int i = nodes.Count - 1; i >= 0; i--)
                {
                    oBuf.Append(System.Convert.ToString(nodes[i]));
                    if (i > 0)
                        oBuf.Append(" ");
                }
                oBuf.Append("] ");
                oBuf.Append("(" + PRO_iChildren.ToString() + ") ");
            }

            // The subscriber appears only as its hash code, not its contents.
            if (PRO_oSubscriber != null)
                oBuf.Append("<" + PRO_oSubscriber.GetHashCode().ToString() + ">");

            oBuf.Append("\n");

            // Recurses over the first PRO_iChildren slots in array order, so that count must not
            // exceed the array length.
            for (int i = 0; i < PRO_iChildren; i++)
                PRO_oChildren[i].dump(oBuf);
        }

        //----------
        public override System.String ToString()
        {
            System.Text.StringBuilder oBuf = new System.Text.StringBuilder();
            int iParent, iSubscriber;

            // The parent becomes its hash code, or 0 when there is none, and the subscriber
            // becomes 1 if set and 0 if not.
            if (PRO_oParent == null)
                iParent = 0;
            else
                iParent = PRO_oParent.GetHashCode();
            if (PRO_oSubscriber == null)
                iSubscriber = 0;
            else
                iSubscriber = 1;
            oBuf.Append("[" + GetHashCode().ToString() + " -> " + iParent.ToString() + ", <" + PRO_iKey.ToString() + ">, " + PRO_iChildren.ToString() + ", " + iSubscriber.ToString() + "]");

            return oBuf.ToString();
        }
    }
}
