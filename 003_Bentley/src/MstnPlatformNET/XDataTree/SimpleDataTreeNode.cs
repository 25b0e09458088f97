/*
 * Builds a named tree in which each node owns a child collection that remembers its owning node,
 * so a node can walk up to build its full path or down to resolve a backslash-separated path. A
 * node's parent link is set when the node is added through SimpleDataTreeNodeCollection.Add.
 * FindNodeByPath then matches one path segment per level, ignoring case, and FullPath joins names
 * from the root down.
 */
using System;
using System.Collections.Generic;
using Bentley.DgnPlatformNET;
using Bentley.Internal.MstnPlatformNET;

namespace Bentley.MstnPlatformNET.XDataTree
    {
    #region SimpleDataTreeNodeCollection

    [System.Reflection.DefaultMember("Item")]
    public class SimpleDataTreeNodeCollection : List<SimpleDataTreeNode>
        {
        /// <summary>
        /// The node that owns this collection; Add copies it into the ParentNode of each node it
        /// adds.
        /// </summary>
        private SimpleDataTreeNode m_ParentNode;

        public SimpleDataTreeNodeCollection(SimpleDataTreeNode parentNode)
            {
            m_ParentNode = parentNode;
            }

        /// <summary>
        /// Returns the node at the end of the path. Returns null for a null or empty path, for an
        /// empty collection, or when any segment has no match at its level. For "Menus\File\Open"
        /// it matches "Menus" here, then "File" among that node's children, then "Open" among
        /// those, and returns the last match.
        /// </summary>
        public SimpleDataTreeNode FindNodeByPath(string path)
            {
            if ((null != path) && (0 != path.Length))
                {
                char[] separator = {'\\'};
                // Splits into at most 20 parts, so anything after the nineteenth backslash stays
                // in the last part, backslashes included. Two backslashes in a row give an empty
                // part, which matches only a node whose name is empty.
                string[] pathParts = path.Split(separator, 20);
				
                SimpleDataTreeNodeCollection nextSearchLevel = this;

                if (0 == Count)
                    {
                    return null;
                    }

                SimpleDataTreeNode foundNode = null;
                for (int partID = 0; partID < pathParts.Length; partID++)
                    {
                    string currentNode = pathParts[partID];
                    foundNode = null;
                    foreach (SimpleDataTreeNode node in nextSearchLevel)
                        {
                        // This comparison ignores case and uses the current culture; when siblings
                        // share a name, the first one in list order wins.
                        int comparedResult = string.Compare(node.Name, currentNode, true);
                        if (0 == comparedResult)
                            {
                            foundNode = node;
                            break;
                            }
                        }
                    if (null == foundNode)
                        {
                        break;
                        }
                    nextSearchLevel = foundNode.Nodes;
                    }
                return (null != foundNode) ? (foundNode) : (null);
                }
            else
                {
                return null;
                }
            }

        /// <summary>
        /// This hides List.Add rather than overriding it, so nodes added through a
        /// List&lt;SimpleDataTreeNode&gt; reference, Insert or AddRange keep their previous
        /// ParentNode.
        /// </summary>
        public new void Add(SimpleDataTreeNode node)
            {
            node.ParentNode = m_ParentNode;
            base.Add (node);
            }

        public SimpleDataTreeNode ParentNode
            {
            get { return m_ParentNode; }
            }
        }

    #endregion

    #region SimpleDataTreeNode

    public class SimpleDataTreeNode
        {
        private string m_Name;
        private SimpleDataTreeNode m_ParentNode;
        private object m_Tag;
        private SimpleDataTreeNodeCollection m_Nodes;
            
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the SimpleDataTreeNode class.
        /// </summary>
        public SimpleDataTreeNode(string name)
            {
            m_Name = name;
            m_Tag = null;
            m_ParentNode = null;
            // Each node creates a child collection owned by itself, so children added through
            // Nodes get this node as their parent.
            m_Nodes = new SimpleDataTreeNodeCollection(this);
            }
        #endregion

        /// <summary>
        /// Walks parent links up to the root, putting each ancestor's name and the separator in
        /// front of the path so far. For root "A", child "B" and grandchild "C" with separator "\",
        /// C returns "A\B\C"; a node with no parent returns only its own name.
        /// </summary>
        public string FullPath(string separator)
            {
            string line = m_Name;
            SimpleDataTreeNode pathNode = m_ParentNode;

            if (null != pathNode)
                {
                do
                    {
                    string pathSegment = pathNode.m_Name;
                    line = string.Format("{0}{1}{2}", pathSegment, separator, line);
                    pathNode = pathNode.m_ParentNode;
                    }
                while (null != pathNode);
                }
            return line;
            }

        #region Public properties
        /// <summary>
        /// Name
        /// </summary>
        public String Name
            {
            get
                {
                return m_Name;
                }
            set
                {
                m_Name = value;
                }
            }

        public object Tag
            {
            get
                {
                return m_Tag;
                }
            set
                {
                m_Tag = value;
                }
            }

        public SimpleDataTreeNode ParentNode
            {
            get
                {
                return m_ParentNode;
                }
            set
                {
                m_ParentNode = value;
                }
            }

        public SimpleDataTreeNodeCollection Nodes
            {
            get
                {
                return m_Nodes;
                }
            }
        #endregion
        }

    #endregion
    }
