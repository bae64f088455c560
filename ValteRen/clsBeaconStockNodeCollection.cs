using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Linq;

namespace ValteRen
{
    /// <summary>
    /// Holds the fourteen stock category root nodes, a filter object for each category, and a
    /// path-to-node lookup built from the trees.
    /// </summary>
    public class clsBeaconStockNodeCollection
    {
        public enum LibraryTreeType
        {
            Source,
            Target,
            Preview
        }

        public static string PANEL_NODE = "Panel";
        public static string JUNCTION_BOX_NODE = "Junction Box";
        public static string MARSHALING_RACKS_NODE = "Marshaling Racks";
        public static string CABINETS_NODE = "Cabinets";
        public static string DEVICE_PANELS_NODE = "Device Panels";
        public static string DCS_PANELS_NODE = "DCS Panels";
        public static string PLC_PANELS_NODE = "PLC Panels";
        public static string APPARATUS_GROUP_CONFIG_NODE = "Config - Apparatus Group";
        public static string TERMINAL_STRIP_CONFIG_NODE = "Config - Terminal Strip";
        public static string CABLES_NODE = "Cables";
        public static string WIRING_EQUIPMENT_NODE = "Wiring Equipment";
        public static string IO_TERMINATION_NODE = "I/O Termination";
        public static string IO_CARD_NODE = "I/O Card";
        public static string PROPERTIES_NODE = "Properties";
        public static string CABLE_CONFIG_NODE = "Config - Cables";

        /// <summary>
        /// Kept for callers; nothing in this class reads or writes it.
        /// </summary>
        public ArrayList restrictedNodesList = new ArrayList();
        /// <summary>
        /// Maps a node's FullPath to the node; filled by addToPathToNodeBuffer and emptied by
        /// Clear.
        /// </summary>
        public Hashtable pathToNodeBuffer = new Hashtable();
        
        /// <summary>
        /// When set, a node whose Text matches this node's Text counts as chosen in isNodeChosen.
        /// </summary>
        public TreeNode nodeToExpand = null;

        /// <summary>
        /// When true, shouldInitializeNode returns true for any node not in the exclusion list,
        /// whatever its child counts.
        /// </summary>
        public bool overrideInitialization = false;

        public LibraryTreeType libraryTreeType;
        //This Hastable is the container of each filter value per node
        //The container is created due to the changes made to the filter logic
        //that before were tied closely with the Panel node, keeping the info on
        //Text boxes and the used logic on labels and textboxes
        //Hashtable keys will be the node names, and the value will be the filter object
        //Populating  the tables and restrict nodes will be on charge of other methods 
        //(disclaimer: filters will still be used when opening the Query Builder itself)
        private Hashtable filterValuesByNode = new Hashtable();

        #region Nodes
        /// <summary>
        /// Each Node* property returns the node from cloneFilter when a filtered clone exists and
        /// disableFilterClone is not set, and its own node otherwise.
        /// </summary>
        public TreeNode NodePanel
        {
            get
            {
                if (cloneFilter != null && !disableFilterClone)
                {
                    return cloneFilter.NodePanel;
                }
                return nodePanel;
            }
            set { nodePanel = value; }
        }
        /// <summary>
        /// disableFilterClone lets callers read their own nodes while keeping the clone in place.
        /// </summary>
        public TreeNode NodeJunctionBox
        {
            get 
            {
                if (cloneFilter != null && !disableFilterClone)
                {
                    return cloneFilter.NodeJunctionBox;
                }
                return nodeJunctionBox;
            }
            set { nodeJunctionBox = value; }
        }
        public TreeNode NodeMarshalingRacks
        {
            get
            {
                if (cloneFilter != null && !disableFilterClone)
                {
                    return cloneFilter.NodeMarshalingRacks;
                }
                return nodeMarshalingRacks;
            }
            set { nodeMarshalingRacks = value; }
        }
        public TreeNode NodeCabinets
        {
            get
            {
                if (cloneFilter != null && !disableFilterClone)
                {
                    return cloneFilter.NodeCabinets;
                }
                return nodeCabinets;
            }
            set { nodeCabinets = value; }
        }
        public TreeNode NodeDevicePanels
        {
            get
            {
                if (cloneFilter != null && !disableFilterClone)
                {
                    return cloneFilter.NodeDevicePanels;
                }
                return nodeDevicePanels;
            }
            set { nodeDevicePanels = value; }
        }
        public TreeNode NodeDCSPanels
        {
            get
            {
                if (cloneFilter != null && !disableFilterClone)
                {
                    return cloneFilter.NodeDCSPanels;
                }
                return nodeDCSPanels;
            }
            set { nodeDCSPanels = value; }
        }
        public TreeNode NodePLCPanels
        {
            get
            {
                if (cloneFilter != null && !disableFilterClone)
                {
                    return cloneFilter.NodePLCPanels;
                }
                return nodePLCPanels;
            }
            set { nodePLCPanels = value; }
        }
        public TreeNode NodeApparatusGroup
        {
            get
            {
                if (cloneFilter != null && !disableFilterClone)
                {
                    return cloneFilter.NodeApparatusGroup;
                }
                return nodeApparatusGroup;
            }
            set { nodeApparatusGroup = value; }
        }
        public TreeNode NodeTerminalStrip
        {
            get
            {
                if (cloneFilter != null && !disableFilterClone)
                {
                    return cloneFilter.NodeTerminalStrip;
                }
                return nodeTerminalStrip;
            }
            set { nodeTerminalStrip = value; }
        }
        public TreeNode NodeCables
        {
            get
            {
                if (cloneFilter != null && !disableFilterClone)
                {
                    return cloneFilter.NodeCables;
                }
                return nodeCables;
            }
            set { nodeCables = value; }
        }
        public TreeNode NodeWiringEquipment
        {
            get
            {
                if (cloneFilter != null && !disableFilterClone)
                {
                    return cloneFilter.NodeWiringEquipment;
                }
                return nodeWiringEquipment;
            }
            set { nodeWiringEquipment = value; }
        }
        public TreeNode NodeIOTermination
        {
            get
            {
                if (cloneFilter != null && !disableFilterClone)
                {
                    return cloneFilter.NodeIOTermination;
                }
                return nodeIOTermination;
            }
            set { nodeIOTermination = value; }
        }
        public TreeNode NodeIOCard
        {
            get
            {
                if (cloneFilter != null && !disableFilterClone)
                {
                    return cloneFilter.NodeIOCard;
                }
                return nodeIOCard;
            }
            set { nodeIOCard = value; }
        }
        public TreeNode NodeCableConfigs
        {
            get
            {
                if (cloneFilter != null && !disableFilterClone)
                {
                    return cloneFilter.NodeCableConfigs;
                }
                return nodeCableConfigs;
            }
            set { nodeCableConfigs = value; }
        }

        /// <summary>
        /// The fields use the node name constants as their Text, and filterValuesByNode and
        /// nodesToExclude are keyed by that same Text, so renaming a node breaks both lookups.
        /// </summary>
        public TreeNode nodePanel = new TreeNode(PANEL_NODE);
        public TreeNode nodeJunctionBox = new TreeNode(JUNCTION_BOX_NODE);
        public TreeNode nodeMarshalingRacks = new TreeNode(MARSHALING_RACKS_NODE);
        public TreeNode nodeCabinets = new TreeNode(CABINETS_NODE);
        public TreeNode nodeDevicePanels = new TreeNode(DEVICE_PANELS_NODE);
        public TreeNode nodeDCSPanels = new TreeNode(DCS_PANELS_NODE);
        public TreeNode nodePLCPanels = new TreeNode(PLC_PANELS_NODE);
        public TreeNode nodeApparatusGroup = new TreeNode(APPARATUS_GROUP_CONFIG_NODE);
        public TreeNode nodeTerminalStrip = new TreeNode(TERMINAL_STRIP_CONFIG_NODE);
        public TreeNode nodeCables = new TreeNode(CABLES_NODE);
        public TreeNode nodeWiringEquipment = new TreeNode(WIRING_EQUIPMENT_NODE);
        public TreeNode nodeIOTermination = new TreeNode(IO_TERMINATION_NODE);
        public TreeNode nodeIOCard = new TreeNode(IO_CARD_NODE);
        public TreeNode nodeCableConfigs = new TreeNode(CABLE_CONFIG_NODE);
        #endregion Nodes

        /// <summary>
        /// These nodes are the parent of what we want to keep viable in the MTL
        /// </summary>
        private List<string> nodesToExclude = new List<string>();
        public bool disableFilterClone = false;

        /// <summary>
        /// Every instance, clones included, starts with one empty filter per category name.
        /// </summary>
        public clsBeaconStockNodeCollection(LibraryTreeType libraryTreeType) 
        {
            this.libraryTreeType = libraryTreeType;
            initializeFilterValeus();
        }

        /// <summary>
        /// Setting parameters for MTL nodesToExclude functionalities
        /// </summary>
        public void setForMTLMode()
        {
            // MTL mode leaves Panel, Junction Box and Config - Apparatus Group out of the
            // exclusion list; those are the only category roots it keeps.
            nodesToExclude.Clear();
            nodesToExclude.Add(MARSHALING_RACKS_NODE);
            nodesToExclude.Add(CABINETS_NODE);
            nodesToExclude.Add(DEVICE_PANELS_NODE);
            nodesToExclude.Add(DCS_PANELS_NODE);
            nodesToExclude.Add(PLC_PANELS_NODE);
            nodesToExclude.Add(TERMINAL_STRIP_CONFIG_NODE);
            nodesToExclude.Add(CABLES_NODE);
            nodesToExclude.Add(WIRING_EQUIPMENT_NODE);
            nodesToExclude.Add(IO_TERMINATION_NODE);
            nodesToExclude.Add(IO_CARD_NODE);
            nodesToExclude.Add(CABLE_CONFIG_NODE);
        }

        /// <summary>
        /// Creates an empty filter object (clsBeaconStockFilter) for each one of the 14 nodes,
        /// leading to them having an object with empty parameters
        /// </summary>
        private void initializeFilterValeus()
        {
            filterValuesByNode.Clear();
            // The keys come from getAllCategoryNames, so createFilteredClone can index by
            // category.Text without checking for a missing key.
            foreach (string categoryNodeName in getAllCategoryNames())
            {
                filterValuesByNode.Add(categoryNodeName, new clsBeaconStockFilter());
            }
        }

        /// <summary>
        /// Returns the filter logic for the node being sent as a parameter. 
        /// </summary>
        /// <param name="categoryNodeName">The name of the stock node whose filter object we want to get</param>
        /// <returns>The given node's filter logic</returns>
        public clsBeaconStockFilter getFilterValues(string categoryNodeName)
        {
            // An unknown name gives null, not an empty filter.
            if (filterValuesByNode.ContainsKey(categoryNodeName))
            {
                return (clsBeaconStockFilter)filterValuesByNode[categoryNodeName];
            }
            return null;
        }

        /// <summary>
        /// Replaces the filter logic of the given node, if the node is known.
        /// </summary>
        /// <param name="categoryNodeName">The name of the stock node whose filter object is replaced</param>
        /// <param name="filterValues">The new filter object</param>
        public void setFilterValues(string categoryNodeName, clsBeaconStockFilter filterValues)
        {
            // Names not created at construction are ignored, so no new key is ever added. A null
            // filterValues is stored as given and would throw in createFilteredClone.
            if (filterValuesByNode.ContainsKey(categoryNodeName))
            {
                filterValuesByNode.Remove(categoryNodeName);
                filterValuesByNode.Add(categoryNodeName, filterValues);
            }
        }

        /// <summary>
        /// The clone deep-copies the fourteen trees through TreeNode.Clone, but gets fresh empty
        /// filters, no exclusion list, an empty path buffer and no cloneFilter of its own.
        /// </summary>
        public clsBeaconStockNodeCollection Clone()
        {
            return new clsBeaconStockNodeCollection(this.libraryTreeType)
            {
                nodePanel = (TreeNode)nodePanel.Clone(),
                nodeJunctionBox = (TreeNode)nodeJunctionBox.Clone(),
                nodeMarshalingRacks = (TreeNode)nodeMarshalingRacks.Clone(),
                nodeCabinets = (TreeNode)nodeCabinets.Clone(),
                nodeDevicePanels = (TreeNode)nodeDevicePanels.Clone(),
                nodeDCSPanels = (TreeNode)nodeDCSPanels.Clone(),
                nodePLCPanels = (TreeNode)nodePLCPanels.Clone(),
                nodeApparatusGroup = (TreeNode)nodeApparatusGroup.Clone(),
                nodeTerminalStrip = (TreeNode)nodeTerminalStrip.Clone(),
                nodeCables = (TreeNode)nodeCables.Clone(),
                nodeWiringEquipment = (TreeNode)nodeWiringEquipment.Clone(),
                nodeIOTermination = (TreeNode)nodeIOTermination.Clone(),
                nodeIOCard = (TreeNode)nodeIOCard.Clone(),
                nodeCableConfigs = (TreeNode)nodeCableConfigs.Clone()
            };
        }

        /// <summary>
        /// Once set, every Node* getter reads from this snapshot while disableFilterClone is false.
        /// </summary>
        public void setClone()
        {
            cloneFilter = this.Clone();
        }

        /// <summary>
        /// Replaces the root nodes with new empty ones and empties the path buffer, so buffered
        /// nodes from the old trees are not returned later. Filters and cloneFilter stay as they
        /// are.
        /// </summary>
        public void Clear()
        {
            pathToNodeBuffer.Clear();
            this.nodePanel = new TreeNode(PANEL_NODE);
            this.nodeJunctionBox = new TreeNode(JUNCTION_BOX_NODE);
            this.nodeMarshalingRacks = new TreeNode(MARSHALING_RACKS_NODE);
            this.nodeCabinets = new TreeNode(CABINETS_NODE);
            this.nodeDevicePanels = new TreeNode(DEVICE_PANELS_NODE);
            this.nodeDCSPanels = new TreeNode(DCS_PANELS_NODE);
            this.nodePLCPanels = new TreeNode(PLC_PANELS_NODE);
            this.nodeApparatusGroup = new TreeNode(APPARATUS_GROUP_CONFIG_NODE);
            this.nodeTerminalStrip = new TreeNode(TERMINAL_STRIP_CONFIG_NODE);
            this.nodeCables = new TreeNode(CABLES_NODE);
            this.nodeWiringEquipment = new TreeNode(WIRING_EQUIPMENT_NODE);
            this.nodeIOTermination = new TreeNode(IO_TERMINATION_NODE);
            this.nodeIOCard = new TreeNode(IO_CARD_NODE);
            this.nodeCableConfigs = new TreeNode(CABLE_CONFIG_NODE);
        }

        /// <summary>
        /// We expect to have as an output 14 entries with the name of each one of the stock BeaconStock
        /// nodes categories. As those exact names, as well as the amount of nodes will be used on other methods,
        /// such as showFilter method from the add form (Panel, Junction Box, Marshaling Racks, Cabinets, Device Panels,
        /// DCS Panels,PLC Panels,Config-Apparatus Group, Config-Terminal Strip, Cables, Wiring Equipment, I/O Termination,
        /// I/O Card, Config-Cables)
        /// </summary>
        /// <returns> returns an arraylist with the BeaconStock category names (nodes) whose filters will be populated </returns>
        public static ArrayList getAllCategoryNames()
        {
            // The order here must match the order in getAllCategoryNodes, since callers rely on
            // both the order and the count of fourteen.
            return new ArrayList
            {
                PANEL_NODE,
                JUNCTION_BOX_NODE,
                MARSHALING_RACKS_NODE,
                CABINETS_NODE,
                DEVICE_PANELS_NODE,
                DCS_PANELS_NODE,
                PLC_PANELS_NODE,
                APPARATUS_GROUP_CONFIG_NODE,
                TERMINAL_STRIP_CONFIG_NODE,
                CABLES_NODE,
                WIRING_EQUIPMENT_NODE,
                IO_TERMINATION_NODE,
                IO_CARD_NODE,
                CABLE_CONFIG_NODE
            };
        }

        /// <summary>
        /// Descendent to the method below, useBuffer set as False 
        /// </summary>
        /// <returns>return an arraylist with all of the custom BeaconStock nodes categories</returns>
        public ArrayList getAllCategoryNodes()
        {
            return getAllCategoryNodes(false);
        }

        /// <summary>
        /// This method returns an arrayList containing all the 14 category nodes, from the BeaconStock
        /// object created for the Treeview. This method is mostly used for getting the nodes that will
        /// compose the source and target nodes on the QueryBuilderAddForm, and later on will also be used
        /// for getting and setting the nodes of the node max filter, on another method
        /// </summary>
        /// <param name="useBuffer">Panel, Junction Box, Marshaling Racks, Cabinets, Device Panels, DCS Panels, PLC Panels, Config-Apparatus Group, Config-Terminal Strip, Cables, Wiring Equipment, I/O Termination, I/O Card, Config-Cables</param>
        /// <returns></returns>
        public ArrayList getAllCategoryNodes(bool useBuffer)
        {
            // true reads through the Node* getters and so may return cloneFilter's nodes; false
            // always returns this instance's own fields.
            ArrayList allCategoryNodes = new ArrayList();
            if (useBuffer)
            {
                allCategoryNodes.Add(NodePanel);
                allCategoryNodes.Add(NodeJunctionBox);
                allCategoryNodes.Add(NodeMarshalingRacks);
                allCategoryNodes.Add(NodeCabinets);
                allCategoryNodes.Add(NodeDevicePanels);
                allCategoryNodes.Add(NodeDCSPanels);
                allCategoryNodes.Add(NodePLCPanels);
                allCategoryNodes.Add(NodeApparatusGroup);
                allCategoryNodes.Add(NodeTerminalStrip);
                allCategoryNodes.Add(NodeCables);
                allCategoryNodes.Add(NodeWiringEquipment);
                allCategoryNodes.Add(NodeIOTermination);
                allCategoryNodes.Add(NodeIOCard);
                allCategoryNodes.Add(NodeCableConfigs);
            }
            else
            {
                allCategoryNodes.Add(this.nodePanel);
                allCategoryNodes.Add(this.nodeJunctionBox);
                allCategoryNodes.Add(this.nodeMarshalingRacks);
                allCategoryNodes.Add(this.nodeCabinets);
                allCategoryNodes.Add(this.nodeDevicePanels);
                allCategoryNodes.Add(this.nodeDCSPanels);
                allCategoryNodes.Add(this.nodePLCPanels);
                allCategoryNodes.Add(this.nodeApparatusGroup);
                allCategoryNodes.Add(this.nodeTerminalStrip);
                allCategoryNodes.Add(this.nodeCables);
                allCategoryNodes.Add(this.nodeWiringEquipment);
                allCategoryNodes.Add(this.nodeIOTermination);
                allCategoryNodes.Add(this.nodeIOCard);
                allCategoryNodes.Add(this.nodeCableConfigs);
            }
            return allCategoryNodes;
        }

        #region Node Initialization Methods

        /// <summary>
        /// If the given tree node is on the list of those that shouldn't be Initialized, 
        /// Checks to see if the tree node is on the list of nodes to exclude.
        /// </summary>
        /// <param name="node">The node to check.</param>
        /// <returns>True if the node should be excluded, false otherwise.</returns>
        public bool shouldExcludeNode(TreeNode node)
        {
            // Compares node Text only, so a child node with a category's name is excluded as well.
            if (nodesToExclude.Contains(node.Text))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks to see if the TreeNode should be initialized.
        /// </summary>
        /// <param name="node">The node to check.</param>
        /// <returns>True if the node should be initialized, false otherwise.</returns>
        public bool shouldInitializeNode(TreeNode node, TreeNode actualNode, bool onlyChosen)
        {

            // A node loads when the displayed node has fewer children than the source, when
            // override is on, or when it is chosen and not yet loaded; nodes on the exclusion list
            // never load, whatever else applies.
            if (((actualNode.Nodes.Count < node.Nodes.Count || overrideInitialization || 
                (onlyChosen && isNodeChosen(node) && !isNodeInitialized(actualNode)) ||
                (isNodeChosen(node) && !isNodeInitialized(node)))) && 
                !this.nodesToExclude.Contains(node.Text))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks to see if the TreeNode is chosen because the user clicked it or the node has been chosen
        /// in the actual library Treeview because the user selected it.
        /// </summary>
        /// <param name="node"></param>
        /// <returns>True if the node has been chosen, false otherwise.</returns>
        public bool isNodeChosen(TreeNode node)
        {
            // A match with nodeToExpand is by Text only, so any node with the same text counts as
            // chosen.
            if ((node.Checked == true) || node.IsSelected || (nodeToExpand!=null && node.Text.Equals(nodeToExpand.Text)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks to see if the Node has children nodes.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool isNodeInitialized(TreeNode node)
        {
            if (node.Nodes.Count> 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion Node Initialization Methods

        #region BeaconLibrary Trees Node Utility Methods

        /// <summary>
        /// Returns a TreeNode from the data inside the buffer Hashtable or null.
        /// </summary>
        /// <param name="path">The path to the node inside the TreeView.</param>
        /// <returns>The found TreeNode, null if not found.</returns>
        public TreeNode getNodeForPathFromBuffer(string path)
        {
            if (pathToNodeBuffer.ContainsKey(path))
            {
                return (TreeNode)pathToNodeBuffer[path];
            }
            return null;
        }

        /// <summary>
        /// Recursively searches for the exact node to be expanded from the path provided beginning at the Parent node.
        /// 
        /// Returns this node if it has been found to != null.
        /// </summary>
        /// <param name="node">The parent node to search with.</param>
        /// <param name="path">The path to search the TreeNode against.</param>
        /// <returns>TreeNode with path to be selected or expanded.</returns>
        public TreeNode getNodeFromPath(TreeNode node, string path)
        {
            TreeNode actualNode = null;
            // A path matches when it is this node's Text, or starts with it followed by one
            // separator character that the Substring skips. For example, "Panel\A\B" against
            // "Panel" leaves "A\B" to search in the children.
            if (path.Equals(node.Text))
            {
                return node;
            }
            else
            {
                // StartsWith alone lets "Panels\X" match a node named "Panel"; the next character
                // is then dropped without being checked to be a separator.
                if (path.StartsWith(node.Text))
                {
                    // If path is exactly one character longer than node.Text, the remainder is the
                    // empty string and no child will match.
                    path = path.Substring(node.Text.Length + 1, path.Length - node.Text.Length - 1);
                    foreach (TreeNode childNode in node.Nodes)
                    {
                        actualNode = getNodeFromPath(childNode, path);
                        if (actualNode != null)
                        {
                            return actualNode;
                        }
                    }
                }
                if (actualNode != null)
                {
                    return actualNode;
                }
                else { return null; }
            }
        }
        /// <summary>
        /// Initializes the Master Buffer Table's path to be TreeNode pairs.
        /// </summary>
        public void initializePathToNodeBuffer()
        {
            // Only six categories go into the buffer; the panel sub-categories, Junction Box and
            // the I/O nodes are looked up by other means.
            pathToNodeBuffer.Clear();

            addToPathToNodeBuffer(nodePanel);
            addToPathToNodeBuffer(nodeCables);
            addToPathToNodeBuffer(nodeWiringEquipment);
            addToPathToNodeBuffer(nodeCableConfigs);
            addToPathToNodeBuffer(nodeApparatusGroup);
            addToPathToNodeBuffer(nodeTerminalStrip);
        }

        /// <summary>
        /// Recursively add the given node and all of its children with its path to the path to node buffer.
        /// </summary>
        /// <param name="node"></param>
        public void addToPathToNodeBuffer(TreeNode node)
        {
            if (node == null)
            {
                return;
            }
            else
            {
                try
                {
                    // FullPath throws InvalidOperationException for a node that is not in a
                    // TreeView, so such a node and its subtree are skipped.
                    string s = node.FullPath;
                }
                catch (InvalidOperationException)
                {
                    return;
                }
                // A later node with the same FullPath replaces the earlier one, so the last node
                // with that path is kept.
                if (!pathToNodeBuffer.ContainsKey(node.FullPath))
                {
                    pathToNodeBuffer.Add(node.FullPath, node);
                }
                else
                {
                    pathToNodeBuffer.Remove(node.FullPath);
                    pathToNodeBuffer.Add(node.FullPath, node);
                }

                foreach (TreeNode childNode in node.Nodes)
                {
                    addToPathToNodeBuffer(childNode);
                }
            }
        }

        #endregion BeaconLibrary Trees Node Utility Methods

        /// <summary>
        /// Creates the properties tree node for the BeaconLibrary Tree.
        /// </summary>
        /// <returns>The properties treenode</returns>
        public TreeNode createPropertiesTreeNode()
        {
            // The Tag marks this node as having no backing table, so code that reads Tag.table can
            // tell it apart from data nodes.
            TreeNode propertiesNode = new TreeNode(PROPERTIES_NODE);

            clsNodeMetaDBInfo md = new clsNodeMetaDBInfo();

            md.table = "NO TABLE";

            propertiesNode.Tag = md;

            return propertiesNode;
        }

        public clsBeaconStockNodeCollection cloneFilter;

        /// <summary>
        /// This method goes through all of the items within the clone and whose the parents
        /// should be call to action, as we only will need the nodes that should be shown within
        /// the BQS on the tag NodeMax
        /// 
        /// </summary>
        public void freeParentCategoryNodesOfClone()
        {
            // Throws if createFilteredClone or setClone has not been called first, since
            // cloneFilter is null until then.
            this.cloneFilter.NodePanel.Nodes.Clear();
            this.cloneFilter.NodeWiringEquipment.Nodes.Clear();
        }

        private ArrayList getAllSelectedNodesPaths()
        {
            ArrayList nodes = new ArrayList();
            nodes.AddRange(getAllSelectedNodesPaths(nodePanel));
            nodes.AddRange(getAllSelectedNodesPaths(nodeApparatusGroup));
            nodes.AddRange(getAllSelectedNodesPaths(nodeTerminalStrip));
            nodes.AddRange(getAllSelectedNodesPaths(nodeCables));
            nodes.AddRange(getAllSelectedNodesPaths(nodeWiringEquipment));
            nodes.AddRange(getAllSelectedNodesPaths(nodeCableConfigs));

            return nodes;
        }

        /// <summary>
        /// Collects the FullPath of every checked node, depth first, parents before their children.
        /// </summary>
        private ArrayList getAllSelectedNodesPaths(TreeNode node)
        {
            ArrayList nodes = new ArrayList();

            if (node.Checked)
            {
                nodes.Add(node.FullPath);
            }

            foreach (TreeNode childNode in node.Nodes)
            {
                nodes.AddRange(getAllSelectedNodesPaths(childNode));
            }
            return nodes;
        }

        /// <summary>
        /// This new filter must go through every reachable node, up until the node at the max path length.
        /// The logic relies on the fact that we want to change the image to the incomplete node in case
        /// we have null in Node End/Node Max, furthermore all of the nodes that are not within the permitted
        /// scope of the NodeMax will be excluded from the Clone (used at the source) and the parents return to
        /// originals (as once we are at max we won't be changing any parents nodes anymore)
        /// </summary>
        public void createFilteredClone()
        {
            // Filtering runs on a fresh clone, so this instance's trees are never pruned; the
            // clone's filters are empty, so filterValuesByNode here is this instance's.
            cloneFilter = this.Clone();
            Hashtable nodesWithoutMatching;
            clsBeaconStockFilter filterValues;
            foreach (TreeNode category in cloneFilter.getAllCategoryNodes())
            {
                nodesWithoutMatching = new Hashtable();
                filterValues = (clsBeaconStockFilter)filterValuesByNode[category.Text];
                // A category with no filter is left whole.
                if (!filterValues.hasFilter())
                {
                    continue;
                }
                // The name filter drops direct children whose text matches none of the name
                // groups.
                if (filterValues.nameList.Count > 0)
                {
                    // Each loop copies the child list into a new ArrayList, so nodes can be
                    // removed later without changing the collection being iterated.
                    foreach (TreeNode node in new ArrayList(category.Nodes))
                    {
                        if (!verifyIfKeepDueToFilter(node.Text, filterValues.nameList) && node.Parent != null)
                        {
                            if (!nodesWithoutMatching.ContainsKey(node))
                            {
                                nodesWithoutMatching.Add(node, 1);
                            }
                        }
                    }
                }
                // The manufacturer check reads only the item's first Properties "Manufacturer: "
                // line. When that line fails, any grandchild item with a matching manufacturer
                // keeps the item.
                if (filterValues.manufacturerList.Count > 0)
                {
                    foreach (TreeNode node in new ArrayList(category.Nodes))
                    {
                        bool prevousIsLabel = false;
                        foreach (TreeNode node2 in new ArrayList(node.Nodes))
                        {
                            if (node2.Text.Equals(PROPERTIES_NODE))
                            {
                                foreach (TreeNode node3 in new ArrayList(node2.Nodes))
                                {
                                    if (node3.Text.StartsWith("Manufacturer: "))
                                    {
                                        if (!verifyIfKeepDueToFilter(node3.Text, filterValues.manufacturerList) && node.Parent != null)
                                        {
                                            bool lastResult = false;
                                            foreach (TreeNode node4 in new ArrayList(node.Nodes))
                                            {
                                                foreach (TreeNode node5 in new ArrayList(node4.Nodes))
                                                {
                                                    if (node5.Text.Equals(PROPERTIES_NODE))
                                                    {
                                                        foreach (TreeNode node6 in new ArrayList(node5.Nodes))
                                                        {
                                                            if (node6.Text.StartsWith("Manufacturer: "))
                                                            {
                                                                if (verifyIfKeepDueToFilter(node6.Text, filterValues.manufacturerList))
                                                                {
                                                                    lastResult = true;

                                                                }
                                                                break;
                                                            }

                                                        }
                                                    }
                                                    if (lastResult)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            if (!lastResult)
                                            {
                                                if (!nodesWithoutMatching.ContainsKey(node))
                                                {
                                                    // With "Or" a manufacturer miss does not remove the
                                                    // item; with any other operator it does.
                                                    if (!filterValues.firstOperator.Equals("Or"))
                                                    {
                                                        nodesWithoutMatching.Add(node, 1);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // With "Or" a manufacturer match undoes a removal
                                                // that the name filter marked.
                                                if (filterValues.firstOperator.Equals("Or"))
                                                {
                                                    if (nodesWithoutMatching.ContainsKey(node))
                                                    {
                                                        nodesWithoutMatching.Remove(node);
                                                    }
                                                }
                                            }
                                            prevousIsLabel = true;
                                            break;

                                        }
                                        else
                                        {
                                            if (filterValues.firstOperator.Equals("Or"))
                                            {
                                                if (nodesWithoutMatching.ContainsKey(node))
                                                {
                                                    nodesWithoutMatching.Remove(node);
                                                }
                                            }
                                        }

                                    }

                                }
                            }
                            if (prevousIsLabel)
                            {
                                break;
                            }
                        }
                    }
                }
                // Same pattern as the manufacturer check, using "Model: " lines and
                // secondOperator.
                if (filterValues.modelList.Count > 0)
                {
                    foreach (TreeNode node in new ArrayList(category.Nodes))
                    {
                        foreach (TreeNode node2 in new ArrayList(node.Nodes))
                        {
                            if (node2.Text.Equals(PROPERTIES_NODE))
                            {
                                foreach (TreeNode node3 in new ArrayList(node2.Nodes))
                                {
                                    if (node3.Text.StartsWith("Model: "))
                                    {
                                        if (!verifyIfKeepDueToFilter(node3.Text, filterValues.modelList) && node.Parent != null)
                                        {
                                            bool lastResult = false;
                                            foreach (TreeNode node4 in new ArrayList(node.Nodes))
                                            {
                                                foreach (TreeNode node5 in new ArrayList(node4.Nodes))
                                                {
                                                    if (node5.Text.Equals(PROPERTIES_NODE))
                                                    {
                                                        foreach (TreeNode node6 in new ArrayList(node5.Nodes))
                                                        {
                                                            if (node6.Text.StartsWith("Model: "))
                                                            {
                                                                if (verifyIfKeepDueToFilter(node6.Text, filterValues.modelList))
                                                                {
                                                                    lastResult = true;

                                                                }
                                                                break;
                                                            }

                                                        }
                                                    }
                                                    if (lastResult)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            if (!lastResult)
                                            {
                                                if (!nodesWithoutMatching.ContainsKey(node))
                                                {
                                                    if (!filterValues.secondOperator.Equals("Or"))
                                                    {
                                                        nodesWithoutMatching.Add(node, 1);
                                                    }
                                                }
                                            }
                                            else if (filterValues.secondOperator.Equals("Or"))
                                            {
                                                if (nodesWithoutMatching.ContainsKey(node))
                                                {
                                                    nodesWithoutMatching.Remove(node);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (filterValues.secondOperator.Equals("Or"))
                                            {
                                                if (nodesWithoutMatching.ContainsKey(node))
                                                {
                                                    nodesWithoutMatching.Remove(node);
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
                // Removal is deferred to this loop so the scans above never change the tree under
                // them; the parent gets image 7 to show that it lost children.
                foreach (TreeNode node in nodesWithoutMatching.Keys)
                {
                    node.Parent.ImageIndex = 7;
                    node.Parent.SelectedImageIndex = 7;
                    node.Parent.Nodes.Remove(node);
                }
            }
        }

        /// <summary>
        /// filterValues is a list of groups, each a list of substrings. A value passes when every
        /// substring of at least one group occurs in it, so groups are ORed and items within a
        /// group are ANDed. For example, [["AB","12"],["XY"]] keeps "AB-12" and "XY9". An empty
        /// list passes everything.
        /// </summary>
        private bool verifyIfKeepDueToFilter(string value, ArrayList filterValues)
        {
            bool keep = true;
            foreach (ArrayList filterSections in filterValues)
            {
                keep = true;
                foreach (string filterItem in filterSections)
                {
                    if (!value.Contains(filterItem))
                    {
                        keep = false;
                        break;
                    }
                }
                if (keep)
                {
                    break;
                }
            }
            return keep;
        }
    }
}
