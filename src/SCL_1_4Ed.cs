/*
 * Loads an IEC 61850 SCL document into the schema 1.4 classes with XmlSerializer and shows it as
 * Windows Forms tree nodes. It turns the checked parts of the tree into semicolon-separated rows
 * for DataPointList, writes one ICD file per IED, and merges property-grid edits back into DOI,
 * SDI and DAI instance data. The loaded object in scl is shared state, so readSCLData, Deserialize
 * or setSCL must fill it before any other call. The tree builders add children in a fixed layout,
 * and the write and edit paths later find model objects by those child positions and by each
 * node's Tag. The two sides must therefore change together. Template lookups search
 * DataTypeTemplates by id on every call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using Logger;

using SCLToPWSConvert.SCLManager;
using SCLToPWSConvert.SCLDataNamespace;

using IEC61850_SCL_1_4;
using System.ComponentModel;
using SIL.FieldWorks.Common.Controls;
using System.Security.Cryptography;




namespace SCLToPWSConvert
{
    /// <summary>
    /// Template lookups search scl directly on every call with no cache, so they always see the
    /// current model, including edits made through PropertyValueChanged.
    /// </summary>
    public class SCL_1_4Ed: IEC61850SCLInterface, IDataTypeTemplates
    {
        /// <summary>
        /// Root of the loaded document. It stays null until readSCLData, Deserialize or setSCL
        /// succeeds, and many methods dereference it without a check.
        /// </summary>
        public SCL scl;
        public SCL_1_4Ed()
        {
        }

        public void init() {
        }

        public override object getSCL() {
            return scl;
        }

        public override void setSCL(object obj) {
            // The cast throws InvalidCastException when obj is not an IEC61850_SCL_1_4.SCL, and
            // scl keeps its old value; a null obj sets scl to null.
            scl = (IEC61850_SCL_1_4.SCL)obj;
        }


        public override void readSCLData(string sclPath)
        {
            // Any failure, such as a missing file or invalid XML, is logged at level 0 under
            // ReadSCLSettingData and swallowed. scl then keeps whatever it held before, and the
            // caller gets no sign of the failure.
            try
            {
                FileInfo f1 = new FileInfo(Assembly.GetExecutingAssembly().Location);
                string dir = f1.DirectoryName;

                // FileShare.Read lets other readers open the file while it is parsed, and the
                // using block closes the stream even when deserialization throws.
                using (FileStream reader = new FileStream(sclPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(SCL));
                    scl = (SCL)serializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                Logger.Logger.instance().log(0, "ReadSCLSettingData", message);
            }
        }


        /// <summary>
        /// The header node has scl.Header as its Tag and gets no children; scl must already be
        /// loaded.
        /// </summary>
        public override TreeNode headerTreeView()
        {
            TreeNode headerItem;


            headerItem = new TreeNode(String.Format("{0}", "Header"));
            headerItem.Tag = scl.Header;

            return headerItem;
        }

        /// <summary>
        /// Builds Communication, then SubNetwork by name, then ConnectedAP, then Address, then one
        /// node per P parameter labelled by its type. The Address node is added with a null object
        /// even when the access point has no address. writeSubNetwork walks these nodes by
        /// position, so their order must follow the SubNetwork and ConnectedAP arrays.
        /// </summary>
        public override TreeNode communicationTreeView()
        {
            TreeNode communicationItem = new TreeNode("Communication");

            // A missing Communication section or SubNetwork array yields a childless Communication
            // node rather than an error.
            if (scl.Communication == null || scl.Communication.SubNetwork == null)
                return communicationItem;

            foreach (tSubNetwork subNetwork in scl.Communication.SubNetwork)
            {
                TreeNode connectedAPItem;
                TreeNode addressItem;
                TreeNode subNetworkItem = AddRefTreeNode(String.Format("{0}", subNetwork.name), communicationItem, subNetwork);

                if (subNetwork.ConnectedAP == null)
                    continue;

                foreach (tConnectedAP connectedAP in subNetwork.ConnectedAP)
                {
                    connectedAPItem = AddRefTreeNode(String.Format("{0}", "ConnectedAP"), subNetworkItem, connectedAP);

                    addressItem = AddRefTreeNode(String.Format("{0}", "Address"), connectedAPItem, null);

                    if (connectedAP.Address == null)
                        continue;

                    foreach (tP p in connectedAP.Address)
                        AddRefTreeNode(String.Format("{0}", p.type), addressItem, p);

                }
            }


            return communicationItem;
        }


        /// <summary>
        /// Returns one root node per IED, not yet attached to any tree. Under each IED the Services
        /// node is always the first child, followed by one child per access point. writeIED relies
        /// on this layout and starts its access-point index at 1.
        /// </summary>
        public override List<TreeNode> iedTreeView()
        {
            List<TreeNode> returnList = new List<TreeNode>();
            if (scl.IED == null)
                return returnList;

            foreach (tIED ied in scl.IED)
            {
                TreeNode accessItem;

                TreeNode iedItem;
                iedItem = new TreeNode(ied.name);
                iedItem.Tag = ied;

                tServices serviceItem = ied.Services;

                // The Services node is added even when Services is null, which keeps access points
                // at child index 1 and up.
                TreeNode serviceTreem = AddRefTreeNode(String.Format("{0}", "Services"), iedItem, serviceItem);
                if (serviceItem != null)
                {
                    // Each service child is added whether or not that service element exists; a
                    // missing one is passed as a null object.
                    AddRefTreeNode(String.Format("{0}", "DynAssociation"), serviceTreem, serviceItem.DynAssociation);
                    AddRefTreeNode(String.Format("{0}", "GOOSE"), serviceTreem, serviceItem.GOOSE);
                    TreeNode settingGroups = AddRefTreeNode(String.Format("{0}", "SettingGroups"), serviceTreem, serviceItem.SettingGroups);
                    if (serviceItem.SettingGroups != null)
                    {
                        AddRefTreeNode(String.Format("{0}", "SGEdit"), settingGroups, serviceItem.SettingGroups.SGEdit);
                        AddRefTreeNode(String.Format("{0}", "ConfSG"), settingGroups, serviceItem.SettingGroups.ConfSG);
                    }
                    AddRefTreeNode(String.Format("{0}", "GetDirectory"), serviceTreem, serviceItem.GetDirectory);
                    AddRefTreeNode(String.Format("{0}", "GetDataObjectDefinition"), serviceTreem, serviceItem.GetDataObjectDefinition);
                    AddRefTreeNode(String.Format("{0}", "DataObjectDirectory"), serviceTreem, serviceItem.DataObjectDirectory);
                    AddRefTreeNode(String.Format("{0}", "GetDataSetValue"), serviceTreem, serviceItem.GetDataSetValue);
                    AddRefTreeNode(String.Format("{0}", "SetDataSetValue"), serviceTreem, serviceItem.SetDataSetValue);
                    AddRefTreeNode(String.Format("{0}", "DataSetDirectory"), serviceTreem, serviceItem.DataSetDirectory);
                    AddRefTreeNode(String.Format("{0}", "ConfDataSet"), serviceTreem, serviceItem.ConfDataSet);
                    AddRefTreeNode(String.Format("{0}", "DynDataSet"), serviceTreem, serviceItem.DynDataSet);
                    AddRefTreeNode(String.Format("{0}", "ReadWrite"), serviceTreem, serviceItem.ReadWrite);
                    AddRefTreeNode(String.Format("{0}", "ConfReportControl"), serviceTreem, serviceItem.ConfReportControl);
                    AddRefTreeNode(String.Format("{0}", "GetCBValues"), serviceTreem, serviceItem.GetCBValues);
                    AddRefTreeNode(String.Format("{0}", "ReportSettings"), serviceTreem, serviceItem.ReportSettings);
                    AddRefTreeNode(String.Format("{0}", "GSESettings"), serviceTreem, serviceItem.GSESettings);
                    AddRefTreeNode(String.Format("{0}", "ConfLNs"), serviceTreem, serviceItem.ConfLNs);
                }

                foreach (tAccessPoint ap in ied.AccessPoint)
                {
                    accessItem = AddRefTreeNode(String.Format("{0}", ap.name), iedItem, ap);

                    if (ap.Items != null)
                    {
                        // Every entry in Items is cast to tServer, so any other element type there
                        // throws InvalidCastException.
                        foreach (tServer server in ap.Items)
                        {
                            TreeNode serverItem = AddRefTreeNode(String.Format("{0}", "Server"), accessItem, server);

                            if (server.LDevice != null)
                            {
                                foreach (tLDevice ldevice in server.LDevice)
                                {
                                    // The logical device label is the IED name followed directly
                                    // by inst. For example, IED1 and LD0 give IED1LD0.
                                    TreeNode ldItem = AddRefTreeNode(String.Format("{0}{1}", ied.name, ldevice.inst), serverItem, ldevice);

                                    // LN0 is always the first child of a device node, so logical
                                    // nodes start at child 1, the index SCLIED_DevcieInstance
                                    // begins with.
                                    TreeNode ln0Item = AddRefTreeNode(String.Format("{0}", ldevice.LN0.lnClass), ldItem, ldevice.LN0);
                                    AddNodeToLNodeTreeLN0(ldevice.LN0, ln0Item);

                                    if (ldevice.LN != null)
                                    {
                                        foreach (tLN ln in ldevice.LN)
                                        {
                                            // The LN label joins prefix, lnClass and inst; for
                                            // example, Q1, XCBR and 1 give Q1XCBR1.
                                            // InstanceTotDOI, setInsTotDOI and SetInstanceValue
                                            // rebuild this same string to find the LN again.
                                            TreeNode ln1Item = AddRefTreeNode(string.Format("{0}{1}{2}", ln.prefix, ln.lnClass, string.Format("{0}", ln.inst)), ldItem, ln);
                                            AddNodeToLNodeTreeLN(ln, ln1Item);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                returnList.Add(iedItem);
            }
            return returnList;
        }


        /// <summary>
        /// Gives an LN0 node three fixed children first: Data Sets at 0, Report Control at 1 and
        /// Settings Control at 2, each added even when empty. One child per DO of the LNodeType
        /// follows from index 3. AddNodeToLNodeTreeLN0Instance reads the DO nodes at the same
        /// offset of 3.
        /// </summary>
        private void AddNodeToLNodeTreeLN0(IEC61850_SCL_1_4.LN0 ln, TreeNode inTreeNodem)
        {
            inTreeNodem.Nodes.Add(new TreeNode(string.Format("{0}", "Data Sets")));
            if (ln.DataSet != null)
            {
                // The fixed indexes 0, 1 and 2 hold only if inTreeNodem had no children before
                // this call.
                AddDataSetToTree(ln.DataSet, inTreeNodem.Nodes[0]);
            }

            inTreeNodem.Nodes.Add(new TreeNode(string.Format("{0}", "Report Control")));
            if (ln.ReportControl != null)
            {
                AddReportControlToTree(ln.ReportControl, inTreeNodem.Nodes[1]);
            }

            inTreeNodem.Nodes.Add(new TreeNode(string.Format("{0}", "Settings Control")));
            if (ln.SettingControl != null)
            {
                AddSettingControlToTree(ln.SettingControl, inTreeNodem.Nodes[2]);
            }

            // DO nodes start after the three fixed children. For a type with four DOs, index runs
            // from 3 to 6 and reads dos[0] to dos[3].
            int beginIndex = 3;
            // The result is cast and its Length read directly, so every LN0 lnType must exist in
            // DataTypeTemplates.LNodeType.
            tDO[] dos = (tDO[])LDevice_LnTypeToTDO(ln.lnType);
            for (int index = beginIndex; index < dos.Length + beginIndex; index++)
            {
                AddTreeNode(String.Format("{0}", dos[index - beginIndex].name), inTreeNodem, dos[index - beginIndex]);
                // Nodes[index] is the DO node just added, which holds only while each AddTreeNode
                // appends exactly one child.
                AddDOTypeNodeToTree(dos[index - beginIndex].type, inTreeNodem.Nodes[index]);

                // DOI instance values override the template defaults that AddDOTypeNodeToTree
                // copied, so this runs after the DO subtree is built. The whole DOI array is
                // passed each time, and only the DOI whose name equals the node text is applied.
                if (ln.DOI != null)
                    setNodeTreeToValue(ln.DOI, inTreeNodem.Nodes[index]);
            }
        }

        /// <summary>
        /// Expands a DOType, found by id, into child nodes. A DA becomes a node whose Tag keeps its
        /// first Val as userValue, and AddDATypeToBDA expands its type. An SDO becomes a node
        /// expanded recursively as its own DOType, and a nested DO becomes a bare node. index
        /// counts the elements handled so far, so Nodes[index] addresses the node for the current
        /// element.
        /// </summary>
        protected void AddDOTypeNodeToTree(string key, TreeNode inTreeNodem)
        {
            tBaseElement[] tbaseElements = (tBaseElement[])LNodeType_DOTypeToTDA(key);
            int index = 0;
            foreach (tBaseElement tbaseitem in tbaseElements)
            {
                string typestring = tbaseitem.GetType().ToString();
                // The branch depends on the exact runtime type name, so an element of any other
                // type adds no node while index still advances.
                if (typestring == "IEC61850_SCL_1_4.tDA")
                {
                    // An exception on one element is swallowed, and the loop goes on with the next
                    // element.
                    try
                    {
                        tDA da = (tDA)tbaseitem;
                        if (da != null)
                        {
                            TreeNode tn = AddTreeNode(String.Format("{0}", da.name), inTreeNodem, da);
                            if (tn.Tag is tDA)
                            {
                                // When several Val entries exist, only Val[0] becomes the shown
                                // value.
                                if (da.Val != null)
                                    ((tDA)tn.Tag).userValue = da.Val[0].Value.ToString();
                            }

                            AddDATypeToBDA(inTreeNodem, index, da.type);
                        }
                    }
                    catch (Exception ex)
                    {
                        string message = ex.Message;
                    }
                }
                else if (typestring == "IEC61850_SCL_1_4.tDO")
                {
                    try
                    {
                        tDO tdo = (tDO)tbaseitem;
                        if (tdo != null)
                        {
                            AddTreeNode(String.Format("{0}", tdo.name), inTreeNodem, tdo);
                        }
                    }
                    catch (Exception ex)
                    {
                        string message = ex.Message;
                    }
                }
                else if (typestring == "IEC61850_SCL_1_4.tSDO")
                {
                    try
                    {
                        tSDO sdo = (tSDO)tbaseitem;
                        if (sdo != null)
                        {
                            AddTreeNode(String.Format("{0}", sdo.name), inTreeNodem, sdo);
                            // Nodes[index] is the SDO node just added. Its children come from the
                            // DOType named by sdo.type, so SDO nesting repeats to whatever depth
                            // the templates define.
                            AddDOTypeNodeToTree(sdo.type, inTreeNodem.Nodes[index]);
                        }
                    }
                    catch (Exception ex)
                    {
                        string message = ex.Message;
                    }
                }

                index++;
            }
        }



        /// <summary>
        /// Uses the LN0 layout without Settings Control: Data Sets at 0, Report Control at 1 and
        /// DOs from index 2. This matches beginIndex 2 in AddNodeToLNodeTreeLNInstance.
        /// </summary>
        private void AddNodeToLNodeTreeLN(tLN ln, TreeNode inTreeNodem)
        {
            inTreeNodem.Nodes.Add(new TreeNode(string.Format("{0}", "Data Sets")));
            if (ln.DataSet != null)
            {
                AddDataSetToTree(ln.DataSet, inTreeNodem.Nodes[0]);
            }

            inTreeNodem.Nodes.Add(new TreeNode(string.Format("{0}", "Report Control")));
            if (ln.ReportControl != null)
            {
                AddReportControlToTree(ln.ReportControl, inTreeNodem.Nodes[1]);
            }

            int beginIndex = 2;
            tDO[] dos = (tDO[])LDevice_LnTypeToTDO(ln.lnType);
            for (int index = beginIndex; index < dos.Length + beginIndex; index++)
            {
                AddTreeNode(String.Format("{0}", dos[index - beginIndex].name), inTreeNodem, dos[index - beginIndex]);
                AddDOTypeNodeToTree(dos[index - beginIndex].type, inTreeNodem.Nodes[index]);

                if (ln.DOI != null)
                    setNodeTreeToValue(ln.DOI, inTreeNodem.Nodes[index]);
            }
        }

        /// <summary>
        /// Adds one node per data set and, under it, one node per FCDA. inTree.Nodes[addIndex]
        /// picks the data set node just added, which assumes inTree started with no children.
        /// </summary>
        private void AddDataSetToTree(tDataSet[] dataSets, TreeNode inTree)
        {
            int addIndex = 0;
            foreach (tDataSet dataSet in dataSets)
            {
                AddRefTreeNode(String.Format("{0}", dataSet.name), inTree, dataSet);

                TreeNode parentTreeNode = inTree.Nodes[addIndex];
                foreach (tFCDA fcda in dataSet.FCDA)
                {
                    // Five Parent steps climb from the Data Sets node through the LN, LD, Server
                    // and access point nodes to the IED node, whose Text is the IED name. This
                    // holds only for the depth iedTreeView builds.
                    string parentName = inTree.Parent.Parent.Parent.Parent.Parent.Text;

                    // Label example: IED1, ldInst LD0, an empty prefix, MMXU, lnInst 1 and doName
                    // TotW give IED1LD0/MMXU1.TotW. daName is not part of the label.
                    AddRefTreeNode(String.Format("{0}{1}/{2}{3}{4}.{5}", parentName, fcda.ldInst, fcda.prefix, fcda.lnClass, fcda.lnInst, fcda.doName), parentTreeNode, fcda);
                }

                addIndex++;
            }
        }

        /// <summary>
        /// Adds one node per report control, with a single RptEnabled child when that element
        /// exists. The rest of the control is read from the model later in ReportControlMemory.
        /// </summary>
        private void AddReportControlToTree(tReportControl[] rControls, TreeNode inTree)
        {
            foreach (tReportControl rControl in rControls)
            {
                TreeNode treeRcontrol = AddRefTreeNode(String.Format("{0}", rControl.name), inTree, rControl);
                if (rControl.RptEnabled != null)
                {
                    AddRefTreeNode(String.Format("{0}", "RptEnabled"), treeRcontrol, rControl.RptEnabled);
                }
            }
        }

        /// <summary>
        /// The Settings Control node gets one SGCB child that holds the whole setting control.
        /// </summary>
        private void AddSettingControlToTree(tSettingControl sControl, TreeNode inTree)
        {
            AddRefTreeNode(String.Format("{0}", "SGCB"), inTree, sControl);
        }

        /// <summary>
        /// Searches LNodeType linearly by id; the first match wins and null means no match. Callers
        /// cast the result to tDO[] and read Length directly.
        /// </summary>
        public object[] LDevice_LnTypeToTDO(string type)
        {
            foreach (IEC61850_SCL_1_4.tLNodeType lType in scl.DataTypeTemplates.LNodeType)
            {
                if (lType.id != type)
                {
                    continue;
                }
                else
                {
                    return lType.DO;
                }
            }
            return null;
        }


        /// <summary>
        /// Returns the Items of the first DOType with a matching id, or null. Callers tell the tDA,
        /// tSDO and tDO elements apart by their runtime type.
        /// </summary>
        public object[] LNodeType_DOTypeToTDA(string type)
        {
            foreach (IEC61850_SCL_1_4.tDOType lType in scl.DataTypeTemplates.DOType)
            {
                if (lType.id != type)
                {
                    continue;
                }
                else
                {
                    return lType.Items;
                }
            }
            return null;
        }

        /// <summary>
        /// Expands the node at inTreeNodem.Nodes[index] by the BDAs of its DAType, adding each BDA
        /// as a child. A Struct BDA is expanded recursively, using indexTemp as its position among
        /// those children. A null type, or an id with no DAType, leaves the node as a leaf.
        /// </summary>
        private void AddDATypeToBDA(TreeNode inTreeNodem, int index, string da_itemType)
        {
            if (da_itemType == null)
                return;

            tBDA[] bDAs = (tBDA[])LNodeType_DATypeToBDA(da_itemType);

            if (bDAs == null)
                return;

            TreeNode trNodeTemp = inTreeNodem.Nodes[index];

            int indexTemp = 0;
            foreach (tBDA tbaTemp in bDAs)
            {
                TreeNode tnTemp = AddTreeNode(String.Format("{0}", tbaTemp.name), trNodeTemp, tbaTemp);
                if (tbaTemp.Val != null)
                {
                    if (tnTemp.Tag is tBDA)
                        ((tBDA)tnTemp.Tag).userValue = tbaTemp.Val[0].Value.ToString();
                }

                // A Struct BDA names another DAType in its type, and the recursion follows it to
                // any depth the templates define.
                if (tbaTemp.bType.CompareTo("Struct") == 0)
                {
                    AddDATypeToBDA(trNodeTemp, indexTemp, tbaTemp.type);
                }

                indexTemp++;
            }
        }


        /// <summary>
        /// Returns the BDA array of the first DAType with the given id, or null when none matches.
        /// </summary>
        public object[] LNodeType_DATypeToBDA(string type)
        {
            foreach (IEC61850_SCL_1_4.tDAType lType in scl.DataTypeTemplates.DAType)
            {
                if (lType.id != type)
                {
                    continue;
                }
                else
                {
                    return lType.BDA;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs the same search as LDevice_LnTypeToTDO but returns the whole tLNodeType, because
        /// InsertLNodeType needs its id as well as its DOs.
        /// </summary>
        public object LDevice_LnTypeToLNodeType(string type)
        {
            foreach (IEC61850_SCL_1_4.tLNodeType lType in scl.DataTypeTemplates.LNodeType)
            {
                if (lType.id != type)
                {
                    continue;
                }
                else
                {
                    return lType;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first tDOType with the given id, or null. InsertDOType casts the result and
        /// reads its id, so the id must exist.
        /// </summary>
        public override object LNodeType_DOTypeTotDOType(string type)
        {
            foreach (IEC61850_SCL_1_4.tDOType doType in scl.DataTypeTemplates.DOType)
            {
                if (doType.id != type)
                {
                    continue;
                }
                else
                {
                    return doType;
                }
            }
            return null;
        }

        #region SCL SAVE TO PWS

        /// <summary>
        /// Writes one row per EnumType, skipping ids that contain SIUnit or multiplier. A row is
        /// $id_Status, then a value count, then the values in order, each followed by a semicolon.
        /// When EnumVal[0].ord is not 0, the count is Length plus one, and a leading ord-1 value
        /// gets an empty field before it. For example, id Beh with ords 1, 2 and 3 and values A, B
        /// and C gives $Beh_Status;4;;A;B;C;.
        /// </summary>
        public void writeEnums(List<string> enums)
        {
            if (scl == null)
                return;

            if (scl.DataTypeTemplates == null)
                return;

            if (scl.DataTypeTemplates.EnumType == null)
                return;

            foreach (tEnumType enumType in scl.DataTypeTemplates.EnumType)
            {
                if (enumType.id.Contains("SIUnit") || enumType.id.Contains("multiplier"))
                    continue;

                string temp = null;

                // Name
                temp = string.Format("${0}{1}", enumType.id, "_Status");
                temp += ";";

                // Number
                if (enumType.EnumVal != null)
                {
                    if (enumType.EnumVal[0].ord == "0")
                        temp += string.Format("{0}", enumType.EnumVal.Length);
                    else
                        temp += string.Format("{0}", enumType.EnumVal.Length + 1);
                }
                else
                    temp += "0";
                temp += ";";

                bool isCheck = false;
                // isCheck becomes true after the first value, so only a leading value with ord 1
                // gets the extra empty field; later values are simply appended.
                foreach (tEnumVal enumVal in enumType.EnumVal)
                {
                    if (enumVal.ord == "1")
                    {
                        if (isCheck == false)
                            temp += ";";
                    }
                    temp += enumVal.Value;
                    temp += ";";
                    isCheck = true;
                }
                enums.Add(temp);
            }
        }


        /// <summary>
        /// The order matters: writeSubStation fills node_StationList before writeIED, whose RTU and
        /// device instance rows read node_StationList[0].
        /// </summary>
        public override void writeSCL(DataPointList datapoint)
        {
            writeSubStation(datapoint.node_StationList);
            writeSubNetwork(datapoint.node_CommList, datapoint.node_CommGroupList);
            writeIED(datapoint);
            writeEnums(datapoint.node_EnumsList);

        }

        /// <summary>
        /// Walks each IED alongside its tree node and writes rows only for nodes that are checked
        /// at every level. Each checked IED gets an IED row and an RTU row, and each checked
        /// logical device gets a profile row and instance rows. Positions follow iedTreeView: IED
        /// roots from index 2 of m_treeView, access points from child 1 after Services, and servers
        /// and devices from child 0.
        /// </summary>
        public void writeIED(DataPointList datapoint)
        {
            if (this.scl == null)
                return;

            if (scl.IED == null)
                return;

            // Root 0 is taken as the header node and root 1 as the communication node, so the
            // first IED is root 2.
            int treeViewIndex = 2;

            TreeNode iedNode = new TreeNode();
            foreach (tIED ied in scl.IED)
            {
                iedNode = m_treeView.Nodes[treeViewIndex];
                if (!IsChecked(iedNode))
                {
                    treeViewIndex++;
                    continue;
                }

                // IED_Write also exports this IED to its own ICD file through setSingleIEDExport.
                IED_Write(datapoint.node_IEDList, ied);
                IED_DeviceRTU(datapoint.node_RTUList, datapoint.node_StationList, ied);

                if (ied.AccessPoint != null)
                {
                    int accessIndex = 1;
                    foreach (tAccessPoint item in ied.AccessPoint)
                    {
                        TreeNode accessNode = iedNode.Nodes[accessIndex];
                        if (!IsChecked(accessNode))
                        {
                            accessIndex++;
                            continue;
                        }

                        if (item.Items != null)
                        {
                            int serverIndex = 0;
                            foreach (tServer server in item.Items)
                            {
                                TreeNode serverNode = accessNode.Nodes[serverIndex];
                                if (!IsChecked(serverNode))
                                {
                                    serverIndex++;
                                    continue;
                                }

                                if (server.LDevice != null)
                                {
                                    int deviceIndex = 0;
                                    foreach (tLDevice logicDevice in server.LDevice)
                                    {
                                        TreeNode deviceNode = serverNode.Nodes[deviceIndex];
                                        if (!IsChecked(deviceNode))
                                        {
                                            deviceIndex++;
                                            continue;
                                        }

                                        string deviceName = string.Format("{0}", ied.name);
                                        // The station is the first field of the first station row,
                                        // so writeSubStation must have added at least one row.
                                        string stationName = datapoint.node_StationList[0].Split(';')[0];

                                        // Each checked logical device adds one profile row keyed
                                        // by the IED name plus inst.
                                        SCLHeader_DeviceProfile(ied, logicDevice.inst, ref datapoint.node_DeviceProfileList);
                                        SCLIED_DevcieInstance(datapoint, deviceNode, logicDevice, deviceName, stationName);

                                        deviceIndex++;
                                    }
                                    serverIndex++;
                                }
                            }
                        }
                        accessIndex++;
                    }

                    treeViewIndex++;
                }
            }
        }


        /// <summary>
        /// inTreeNode is a logical device node, whose child 0 is LN0 and whose child n is
        /// ldevice.LN[n-1]. LN0 is always passed on and checks its own tick inside. Each LN is
        /// skipped here when its node is unchecked. The method always returns true.
        /// </summary>
        private bool SCLIED_DevcieInstance(DataPointList datapoint, TreeNode inTreeNode, IEC61850_SCL_1_4.tLDevice ldevice, string deviceName, string stationName)
        {
            #region && LN0 정보 & DataSetList & ReportControlList & Device Status 생성
            string tempData = null;

            tempData = null;
            AddNodeToLNodeTreeLN0Instance(ldevice.LN0, inTreeNode.Nodes[0], ref tempData, deviceName, stationName, datapoint);
            #endregion

            #region 논리 디바이스 DataSetList & ReportControlList & Device Status
            if (ldevice.LN == null)
                return true;

            int index = 1;
            foreach (tLN logicNode in ldevice.LN)
            {
                tempData = null;

                if (!IsChecked(inTreeNode.Nodes[index]))
                {
                    index++;
                    continue;
                }

                AddNodeToLNodeTreeLNInstance(logicNode, inTreeNode.Nodes[index], ref tempData, deviceName, stationName, datapoint);
                index++;
            }

            #endregion

            return true;
        }

        /// <summary>
        /// For a checked LN, writes its data sets and report controls. Then, for each checked DO
        /// node, it hands a base string and the matching DOI items to the instance dispatcher,
        /// which fills the status and analog lists. DO nodes sit from child 2 and line up one to
        /// one with the LNodeType's DO list.
        /// </summary>
        private void AddNodeToLNodeTreeLNInstance(tLN ln, TreeNode inTreeNodem, ref string strData, string strDeviceName, string strStationName, DataPointList datapoint)
        {
            if (!IsChecked(inTreeNodem))
                return;

            if (ln.DataSet != null)
            {
                DataSetMemory(ln.DataSet, inTreeNodem.Nodes[0], ref datapoint.node_DataSetList);
            }

            if (ln.ReportControl != null)
            {
                ReportControlMemory(ln.ReportControl, inTreeNodem.Nodes[1], ref datapoint.node_ReportControlList);
            }
            int beginIndex = 2;
            IEC61850_SCL_1_4.tDO[] dos = (IEC61850_SCL_1_4.tDO[])LDevice_LnTypeToTDO(ln.lnType);
            for (int index = 0; index < dos.Length; index++)
            {
                strData = null;

                // name is path segment 3, a space, segment 4, a dot and segment 5, and strData
                // becomes name;name;deviceName. For example, segments D, L and Pos with device
                // IED1 give D L.Pos;D L.Pos;IED1.
                string[] splitData = fullPathSplite(inTreeNodem.Nodes[index + beginIndex]);
                if (IsChecked(inTreeNodem.Nodes[index + beginIndex]))
                {

                    string name = string.Format("{0} {1}.{2}", splitData[3], splitData[4], splitData[5]);

                    strData = name + ";";
                    strData = strData + name + ";";
                    strData = strData + strDeviceName;

                    // This path passes only the Items of the matching DOI, whereas the LN0 path
                    // passes the whole DOI array, so the dispatcher receives different shapes from
                    // the two callers.
                    object[] doiTemp = getDainst(ln, splitData);

                    LNodeType_DOTypeToEventInstance(
                        dos[index].type,
                        inTreeNodem.Nodes[index + beginIndex],
                        ref strData,
                        strDeviceName,
                        strStationName,
                        ref datapoint.node_StatusList,
                        ref datapoint.node_AnalogList,
                        m_treeView,
                        doiTemp);
                }
            }
        }


        /// <summary>
        /// Returns the Items of the first DOI whose name equals path segment 4 or 5. It returns
        /// null when the LN has no DOI or none matches.
        /// </summary>
        private object[] getDainst(IEC61850_SCL_1_4.tLN ln, string[] strTemp)
        {
            object[] res = null;
            if (ln.DOI != null)
            {
                foreach (IEC61850_SCL_1_4.tDOI instDOI in ln.DOI)
                {
                    if (instDOI.name != strTemp[4] && instDOI.name != strTemp[5])
                        continue;
                    else
                    {
                        if (instDOI.name != null)
                        {
                            res = instDOI.Items;
                            break;
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Differs from the LN variant in three ways. DO nodes start at child 3 because of the
        /// Settings Control node. DO nodes are not tick-checked here, because the two dispatch
        /// methods check them. Each DO also produces template rows in the status and analog profile
        /// lists.
        /// </summary>
        private void AddNodeToLNodeTreeLN0Instance(IEC61850_SCL_1_4.LN0 ln, TreeNode inTreeNodem, ref string strData, string strDeviceName, string strStationName, DataPointList datapoint)
        {
            if (!IsChecked(inTreeNodem))
                return;

            if (ln.DataSet != null)
            {
                DataSetMemory(ln.DataSet, inTreeNodem.Nodes[0], ref datapoint.node_DataSetList);
            }

            if (ln.ReportControl != null)
            {
                ReportControlMemory(ln.ReportControl, inTreeNodem.Nodes[1], ref datapoint.node_ReportControlList);
            }

            int beginIndex = 3;
            IEC61850_SCL_1_4.tDO[] dos = (IEC61850_SCL_1_4.tDO[])LDevice_LnTypeToTDO(ln.lnType);
            // The loop runs over the LNodeType's DOs, so the tree must hold a DO node for each one
            // at index plus 3.
            for (int index = 0; index < dos.Length; index++)
            {
                strData = null;

                string[] splitData = fullPathSplite(inTreeNodem.Nodes[index + beginIndex]);

                string name = string.Format("{0} {1}.{2}", splitData[3], splitData[4], splitData[5]);
                strData = name + ";";
                strData = strData + name + ";";
                strData = strData + strDeviceName;

                LNodeType_DOTypeToEventInstance(
                    dos[index].type,
                    inTreeNodem.Nodes[index + beginIndex],
                    ref strData,
                    strDeviceName,
                    strStationName,
                    ref datapoint.node_StatusList,
                    ref datapoint.node_AnalogList,
                    m_treeView,
                    ln.DOI);

                // strData is passed by ref to both calls, so the template call sees whatever the
                // instance call left in it.
                LNodeType_DOTypeToEventTamplate(dos[index].type, inTreeNodem.Nodes[index + beginIndex], ref strData, strDeviceName, ref datapoint.node_StatusProfileList, ref datapoint.node_AnalogProfileList, m_treeView, ln.DOI);
            }
        }




        /// <summary>
        /// Dispatches every DOType whose id equals type to SCLInstanceDispatcher by its cdc,
        /// passing the DOType items and offset "1". The loop does not stop at the first match, so
        /// duplicate ids dispatch more than once. Nothing happens for an unchecked node or an
        /// unknown type.
        /// </summary>
        public void LNodeType_DOTypeToEventInstance(string type, TreeNode tn, ref string strData, string strDeviceName, string strStationName, ref List<string> statusList, ref List<string> analogList, SIL.FieldWorks.Common.Controls.TriStateTreeView TreeConrol, object[] tDOs)
        {
            if (!IsChecked(tn))
                return;

            string strOffset = "1";
            foreach (IEC61850_SCL_1_4.tDOType doType in scl.DataTypeTemplates.DOType)
            {
                if (doType.id != type)
                {
                    continue;
                }
                else
                {
                    SCLInstanceDispatcher.Instance.ExecuteEventInstance(doType.cdc, doType.Items, tn, ref strData, strDeviceName, strStationName, strOffset, ref statusList, ref analogList, TreeConrol, tDOs);
                }
            }
        }

        /// <summary>
        /// Template counterpart of LNodeType_DOTypeToEventInstance. It uses the same match rule but
        /// takes no station name or offset, and its rows go to the profile lists.
        /// </summary>
        public void LNodeType_DOTypeToEventTamplate(string type, TreeNode tn, ref string strData, string strDeviceName, ref List<string> statusProfileList, ref List<string> analogProfileList, SIL.FieldWorks.Common.Controls.TriStateTreeView TreeConrol, object[] tDOs)
        {
            if (!IsChecked(tn))
                return;

            foreach (IEC61850_SCL_1_4.tDOType doType in scl.DataTypeTemplates.DOType)
            {
                if (doType.id != type)
                {
                    continue;
                }
                else
                {
                    SCLTemplateDispatcher.Instance.ExecuteEventTemplate(doType.cdc, doType.Items, tn, ref strData, strDeviceName, ref statusProfileList, ref analogProfileList, TreeConrol, tDOs);
                }
            }
        }

        /// <summary>
        /// Writes one row per report control when the Report Control node is checked. The row holds
        /// segment 0, rptID, then segment 3/segment 4 with $BR$ and the name for buffered controls
        /// or $RP$ otherwise. Next come dchg, qchg, dupd, period and intgPd, written as False four
        /// times and 0 when TrgOps is absent. Then the data set reference or an empty field,
        /// confRev, the eight OptFields flags, bufTime and one empty field follow. Booleans are
        /// written as True or False.
        /// </summary>
        private void ReportControlMemory(tReportControl[] rControls, TreeNode inTree, ref List<string> reportList)
        {
            if (!IsChecked(inTree))
                return;

            foreach (tReportControl reportControl in rControls)
            {
                string tempData = null;
                string[] splitData = fullPathSplite(inTree);

                tempData += (splitData[0] + ";");
                tempData += string.Format("{0}", reportControl.rptID);
                tempData += ";";
                // For example, segments D and L with a buffered control named rcb1 give
                // D/L$BR$rcb1.
                if (reportControl.buffered == true)
                    tempData += string.Format("{0}/{1}$BR${2}", splitData[3], splitData[4], reportControl.name);
                else
                    tempData += string.Format("{0}/{1}$RP${2}", splitData[3], splitData[4], reportControl.name);
                tempData += ";";

                if (reportControl.TrgOps != null)
                {
                    tempData += reportControl.TrgOps.dchg.ToString();
                    tempData += ";";
                    tempData += reportControl.TrgOps.qchg.ToString();
                    tempData += ";";
                    tempData += reportControl.TrgOps.dupd.ToString();
                    tempData += ";";
                    tempData += reportControl.TrgOps.period.ToString();
                    tempData += ";";
                    tempData += string.Format("{0}", reportControl.intgPd);
                    tempData += ";";
                }
                else
                {
                    tempData += false.ToString();
                    tempData += ";";
                    tempData += false.ToString();
                    tempData += ";";
                    tempData += false.ToString();
                    tempData += ";";
                    tempData += false.ToString();
                    tempData += ";";
                    tempData += string.Format("{0}", 0);
                    tempData += ";";
                }

                // An absent datSet leaves this field empty but keeps its separator, so later
                // columns stay in place.
                if (reportControl.datSet != null)
                    tempData += string.Format("{0}/{1}${2}", splitData[3], splitData[4], reportControl.datSet);

                tempData += ";";
                tempData += string.Format("{0}", reportControl.confRev);
                tempData += ";";
                tempData += reportControl.OptFields.seqNum.ToString();
                tempData += ";";
                tempData += reportControl.OptFields.timeStamp.ToString();
                tempData += ";";
                tempData += reportControl.OptFields.reasonCode.ToString();
                tempData += ";";
                tempData += reportControl.OptFields.dataSet.ToString();
                tempData += ";";
                tempData += reportControl.OptFields.bufOvfl.ToString();
                tempData += ";";
                tempData += reportControl.OptFields.entryID.ToString();
                tempData += ";";
                tempData += reportControl.OptFields.dataRef.ToString();
                tempData += ";";
                tempData += reportControl.OptFields.configRef.ToString();
                tempData += ";";
                tempData += string.Format("{0}", reportControl.bufTime);
                tempData += ";";
                tempData += ";";
                reportList.Add(tempData);
            }
        }

        /// <summary>
        /// Writes one row per data set when the Data Sets node is checked. The row holds segment
        /// 3/segment 4, $ and the data set name, then segment 0, then the FCDA references joined by
        /// commas, then 0 and 0, followed by CommonDef.DummyTap(6). Each reference starts with the
        /// IED name, ldInst, a slash, prefix, lnClass and lnInst. It continues with $fc and each
        /// dot-separated part of doName and daName, each behind its own $.
        /// </summary>
        private void DataSetMemory(tDataSet[] dataSets, TreeNode inTree, ref List<string> datasetList)
        {
            if (!IsChecked(inTree))
                return;

            foreach (tDataSet dataSet in dataSets)
            {
                string[] splitData = fullPathSplite(inTree);

                List<string> parseList = new List<string>();
                List<string> addList = new List<string>();
                foreach (tFCDA fcda in dataSet.FCDA)
                {
                    string[] splitData2 = fcda.doName.Split('.');
                    string parentName = inTree.Parent.Parent.Parent.Parent.Parent.Text;
                    // For example, IED1, LD0, an empty prefix, MMXU, 1, fc MX, doName TotW and
                    // daName mag.f give IED1LD0/MMXU1$MX$TotW$mag$f. Empty daName parts are
                    // skipped, but an empty doName part still adds a lone $.
                    string newData = string.Format("{0}{1}/{2}{3}{4}${5}", parentName, fcda.ldInst, fcda.prefix, fcda.lnClass, fcda.lnInst, fcda.fc);
                    foreach (string item in splitData2)
                    {
                        newData += "$";
                        newData += item;
                    }

                    if (!string.IsNullOrEmpty(fcda.daName))
                    {
                        string[] daSplit = fcda.daName.Split('.');
                        foreach (string item in daSplit)
                        {
                            if (!string.IsNullOrEmpty(item))
                            {
                                newData += "$";
                                newData += item;
                            }
                        }
                    }

                    parseList.Add(newData);
                }

                string tempData = null;
                tempData += string.Format("{0}/{1}${2}", splitData[3], splitData[4], dataSet.name);
                tempData += ";";
                tempData += splitData[0];
                tempData += ";";
                foreach (string item in parseList)
                {
                    tempData += item;
                    tempData += ",";
                }
                // Substring drops the last character, which is the trailing comma when the data
                // set has at least one FCDA.
                tempData = tempData.Substring(0, tempData.Length - 1);
                tempData += ";";
                tempData += "0";
                tempData += ";";
                tempData += "0";
                tempData += ";";
                CommonDef.DummyTap(6, ref tempData);
                datasetList.Add(tempData);
            }
        }

        /// <summary>
        /// The row is IED name plus inst, then manufacturer, then configVersion. A null value gives
        /// an empty field because string concatenation treats null as empty. The method always
        /// returns true.
        /// </summary>
        public bool SCLHeader_DeviceProfile(tIED ied, string device_inst, ref List<string> deviceProfile)
        {
            string temp = null;

            temp += (string.Format("{0}{1}", ied.name, device_inst));
            temp += ";";
            temp += ied.manufacturer;
            temp += ";";
            temp += ied.configVersion;
            temp += ";";
            deviceProfile.Add(temp);
            return true;
        }

        /// <summary>
        /// The row is name, manufacturer, then the path of the ICD file written for this IED. The
        /// export runs as a side effect of building the row, so a file is written for every IED
        /// that writeIED visits.
        /// </summary>
        private void IED_Write(List<string> node_IEDList, tIED ied)
        {
            string temp = null;

            // Name
            temp += ied.name;
            temp += ";";
            temp += ied.manufacturer;
            temp += ";";
            temp += setSingleIEDExport(ied.name);
            temp += ";";

            node_IEDList.Add(temp);
        }

        /// <summary>
        /// Adds one row per substation as name;1;;;. It adds a single Substation;1;;; row when the
        /// document has no Substation element, and no row for an empty Substation array.
        /// </summary>
        private void writeSubStation(List<string> station)
        {
            if (scl == null)
                return;

            tSubstation[] tSubstations = scl.Substation;
            if (tSubstations != null)
            {
                foreach (tSubstation sub in tSubstations)
                {
                    string strTemp = null;
                    strTemp += sub.name;
                    strTemp += ";";

                    strTemp += "1";
                    strTemp += ";";

                    strTemp += ";";
                    strTemp += ";";

                    station.Add(strTemp);
                }
            }
            else
            {
                string strTemp = null;
                strTemp += "Substation";
                strTemp += ";";

                strTemp += "1";
                strTemp += ";";

                strTemp += ";";
                strTemp += ";";

                station.Add(strTemp);
            }
        }

        /// <summary>
        /// Adds the single group row used when the document has no Communication section; the label
        /// comes from CommonDef.currentCultureLanguage, given both language variants.
        /// </summary>
        private void setDefalutCommGroup(List<string> node_CommGroupList)
        {
            string temp = null;
            temp += CommonDef.currentCultureLanguage("기본 그룹", "Default Group");
            temp += ";";
            node_CommGroupList.Add(temp);
        }

        /// <summary>
        /// Builds a communication row with every address default: the loopback IP, port 102, AP
        /// title '1,1,999,1, invoke values '10 and '10, qualifier 12, and selectors '00000001,
        /// '0001 and '0001. The layout matches the rows writeSubNetwork builds from ConnectedAP
        /// addresses, so both kinds can share one list. A null commGroupName falls back to the
        /// default group label.
        /// </summary>
        private void setDefalutCommLink(string iedName, string commGroupName, List<string> node_CommList)
        {
            string temp = null;

            temp += iedName;
            temp += ";";

            temp += "4";
            temp += ";";

            temp += "1";
            temp += ";";

            temp += "127.0.0.1";
            temp += ";";

            temp += "102";
            temp += ";";
            CommonDef.DummyTap(19, ref temp);

            if (commGroupName == null)
                temp += CommonDef.currentCultureLanguage("기본 그룹", "Default Group");
            else
                temp += commGroupName;
            temp += ";";

            CommonDef.DummyTap(10, ref temp);


            temp += "4";
            temp += ";";

            temp += "'";
            temp += "1,1,999,1";
            temp += ";";

            temp += "'";
            temp += "10";

            // With the lines above, this gives '10,'10,12; which fills the same positions where
            // writeSubNetwork puts OSI-AP-Invoke, OSI-AE-Invoke and OSI-AE-Qualifier.
            temp += "," + "'" + "10" + "," + "12" + ";";

            temp += "'";
            temp += "00000001";
            temp += ";";

            temp += "'";
            temp += "0001";
            temp += ";";

            temp += "'";
            temp += "0001";
            temp += ";";
            CommonDef.DummyTap(4, ref temp);

            temp += "1";
            temp += ";";

            temp += "1";
            CommonDef.DummyTap(1, ref temp);

            node_CommList.Add(temp);
        }


        /// <summary>
        /// Without a Communication section, writes the default group and one default link per IED.
        /// Otherwise it writes a group row per checked subnetwork and a link row per checked
        /// ConnectedAP. It then writes a default link for each IED that no written ConnectedAP
        /// named. Positions follow communicationTreeView under root 1, and if that root is
        /// unchecked nothing is written, not even the default links.
        /// </summary>
        private void writeSubNetwork(List<string> node_CommList, List<string> node_CommGroupList)
        {
            if (scl == null)
                return;

            
            if (scl.Communication == null)
            {
                if (scl.IED == null)
                    return;

                setDefalutCommGroup(node_CommGroupList);

                foreach (tIED tempIed in scl.IED)
                {
                    setDefalutCommLink(tempIed.name, null, node_CommList);
                }
                return;
            }

            


            // 통신에서 선언안된 IED 탐색

            List<string> tempIedNamelist = new List<string>();
            // The list starts with every IED name, and ConnectedAPs remove names as they claim
            // them; whatever remains gets a default link at the end. A duplicate IED name appears
            // twice, and each Remove takes out one entry.
            foreach (tIED compareIed in scl.IED)
            {
                tempIedNamelist.Add(compareIed.name);
            }

            int treeViewIndex = 1;
            TreeNode subNetwork = m_treeView.Nodes[treeViewIndex];
            if (!IsChecked(subNetwork))
            {
                treeViewIndex++;
                return;
            }


            tSubNetwork[] subNetworks = scl.Communication.SubNetwork;

            Dictionary<string, string> tDicttemp = new Dictionary<string, string>();
            string subNetName = null;
            int subNetIndex = 0;
            foreach (tSubNetwork subNet in subNetworks)
            {
                // Subnetwork nodes are matched by position with scl.Communication.SubNetwork.
                TreeNode subnet = subNetwork.Nodes[subNetIndex];
                if (!IsChecked(subnet))
                {
                    subNetIndex++;
                    continue;
                }

                // An exception on one subnetwork is swallowed. Rows already added stay, and the
                // loop goes on with the next subnetwork and its tree node.
                try
                {
                    string tempData = null;

                    tempData += subNet.name;
                    tempData += ";";

                    node_CommGroupList.Add(tempData);
                    // subNetName ends as the name of the last checked subnetwork that reached this
                    // line, and leftover IEDs are grouped under it. If none did, it stays null and
                    // the default label is used.
                    subNetName = subNet.name;


                    int connectedAPIndex = 0;
                    
                    foreach (tConnectedAP api in subNet.ConnectedAP)
                    {
                        // ConnectedAP nodes line up with subNet.ConnectedAP by position.
                        TreeNode connectedAP = subnet.Nodes[connectedAPIndex];

                        if (!IsChecked(connectedAP))
                        {
                            connectedAPIndex ++;
                            continue;
                        }

                        if (tempIedNamelist.Contains(api.iedName))
                        {
                            tempIedNamelist.Remove(api.iedName);
                        }

                        string commTemp = null;

                        commTemp += api.iedName;
                        commTemp += ";";
                        commTemp += "4";
                        commTemp += ";";
                        commTemp += "1";
                        commTemp += ";";

                        // Address parameters are keyed by their type text. A later duplicate type
                        // overwrites an earlier one. Each access point starts from an empty set, and
                        // one without an address takes every default.
                        tDicttemp.Clear();
                        foreach (tP p in api.Address ?? new tP[0])
                            tDicttemp[p.type.ToString()] = p.Value;

                        // A present but empty IP value leaves the field empty instead of falling
                        // back to the default. The OSI fields below follow the same rule, and they
                        // write their ' prefix only together with a value.
                        if (tDicttemp.ContainsKey("IP"))
                        {
                            if (!string.IsNullOrEmpty(tDicttemp["IP"]))
                                commTemp += tDicttemp["IP"];
                        }
                        else
                            commTemp += ("127.0.0.1");

                        commTemp += ";";
                        commTemp += ("102");
                        commTemp += ";";
                        CommonDef.DummyTap(19, ref commTemp);
                        commTemp += subNet.name;
                        commTemp += ";";

                        CommonDef.DummyTap(10, ref commTemp);
                        commTemp += "4";
                        commTemp += ";";

                        if (tDicttemp.ContainsKey("OSI-AP-Title"))
                        {
                            if (!string.IsNullOrEmpty(tDicttemp["OSI-AP-Title"]))
                            {
                                commTemp += "'";
                                commTemp += tDicttemp["OSI-AP-Title"];
                            }
                        }
                        else
                        {
                            commTemp += "'";
                            commTemp += "1,1,999,1";
                        }
                        commTemp += ";";

                        if (tDicttemp.ContainsKey("OSI-AP-Invoke"))
                        {
                            if (!string.IsNullOrEmpty(tDicttemp["OSI-AP-Invoke"]))
                            {
                                commTemp += "'";
                                commTemp += tDicttemp["OSI-AP-Invoke"];
                            }
                        }
                        else
                        {
                            commTemp += "'";
                            commTemp += "10";
                        }
                        commTemp += ",";

                        if (tDicttemp.ContainsKey("OSI-AE-Invoke"))
                        {
                            if (!string.IsNullOrEmpty(tDicttemp["OSI-AE-Invoke"]))
                            {
                                commTemp += "'";
                                commTemp += tDicttemp["OSI-AE-Invoke"];
                            }
                        }
                        else
                        {
                            commTemp += "'";
                            commTemp += "10";

                        }
                        commTemp += ",";


                        // The qualifier has no leading quote, unlike the other OSI values, and its
                        // semicolon closes the combined invoke and qualifier field.
                        if (tDicttemp.ContainsKey("OSI-AE-Qualifier"))
                        {
                            if (!string.IsNullOrEmpty(tDicttemp["OSI-AE-Qualifier"]))
                            {
                                commTemp += tDicttemp["OSI-AE-Qualifier"];
                            }
                        }
                        else
                        {
                            commTemp += "12";
                        }
                        commTemp += ";";

                        // For example, an OSI-PSEL value of 00000001 is written as '00000001;
                        // followed by the next field.
                        if (tDicttemp.ContainsKey("OSI-PSEL"))
                        {
                            if (!string.IsNullOrEmpty(tDicttemp["OSI-PSEL"]))
                            {
                                commTemp += "'";
                                commTemp += tDicttemp["OSI-PSEL"];
                            }
                        }
                        else
                        {
                            commTemp += "'";
                            commTemp += "00000001";
                        }
                        commTemp += ";";


                        if (tDicttemp.ContainsKey("OSI-SSEL"))
                        {
                            if (!string.IsNullOrEmpty(tDicttemp["OSI-SSEL"]))
                            {
                                commTemp += "'";
                                commTemp += tDicttemp["OSI-SSEL"];
                            }
                        }
                        else
                        {
                            commTemp += "'";
                            commTemp += "0001";
                        }
                        commTemp += ";";

                        if (tDicttemp.ContainsKey("OSI-TSEL"))
                        {
                            if (!string.IsNullOrEmpty(tDicttemp["OSI-TSEL"]))
                            {
                                commTemp += "'";
                                commTemp += tDicttemp["OSI-TSEL"];
                            }
                        }
                        else
                        {
                            commTemp += "'";
                            commTemp += "0001";
                        }
                        commTemp += ";";
                        CommonDef.DummyTap(4, ref commTemp);


                        commTemp += "1";
                        commTemp += ";";

                        commTemp += "1";
                        CommonDef.DummyTap(1, ref commTemp);

                        node_CommList.Add(commTemp);
                        connectedAPIndex++;
                    }
                }
                catch (Exception ex)
                {
                    string message = ex.Message;
                }

                subNetIndex++;
            }
            // Each IED that no written ConnectedAP claimed gets a default link in the group of the
            // last checked subnetwork.
            foreach (string tempIed in tempIedNamelist)
            {
                setDefalutCommLink(tempIed, subNetName, node_CommList);
            }
        }


        /// <summary>
        /// The row starts with name, station and name, where the station is the first field of the
        /// first station row. Fixed GI and interval values and an IED profile flag of 1 follow. The
        /// method returns the split station row.
        /// </summary>
        private string[] IED_DeviceRTU(List<string> node_RTUList, List<string> node_StationList, tIED ied)
        {
            string temp = null;

            // Tagname
            temp = string.Format("{0}", ied.name);
            temp += ";";

            // Parent
            string[] stationTemp = node_StationList[0].Split(';');
            temp += stationTemp[0];
            temp += ";";
            // Node Name
            temp += ied.name;
            temp += ";";

            // Display Name
            CommonDef.DummyTap(4, ref temp);

            // Description
            CommonDef.DummyTap(4, ref temp);

            // GI Instance
            temp += "6000";
            CommonDef.DummyTap(6, ref temp);

            // Interval
            temp += "5000";
            CommonDef.DummyTap(1, ref temp);

            // Use IED Profile
            temp += "1";
            temp += ";";

            // Alarm, Event.....
            CommonDef.DummyTap(39, ref temp);

            node_RTUList.Add(temp);

            return stationTemp;
        }

        /// <summary>
        /// Builds a standalone SCL for one IED: its Communication part, the IED itself, and only
        /// the LNodeTypes, DOTypes, DATypes and EnumTypes reached from its LN0 and LN types. It
        /// writes the result as an .icd file and returns the path. The named IED must exist because
        /// tSave[0] is read without a check. It returns an empty string when the document has no
        /// IEDs.
        /// </summary>
        public override string setSingleIEDExport(string name)
        {
            SCL sclSave = new SCL();
            List<IEC61850_SCL_1_4.tIED> tSave = new List<IEC61850_SCL_1_4.tIED>();

            // Dictionaries keyed by id stop any template from being collected twice.
            // lDAorSDOTypeDict only guards the recursion and is not written out.
            Dictionary<string, IEC61850_SCL_1_4.tLNodeType> lTypeDict = new Dictionary<string, IEC61850_SCL_1_4.tLNodeType>();
            Dictionary<string, IEC61850_SCL_1_4.tDOType> lDOTypeDict = new Dictionary<string, IEC61850_SCL_1_4.tDOType>();
            Dictionary<string, IEC61850_SCL_1_4.tBaseElement> lDAorSDOTypeDict = new Dictionary<string, IEC61850_SCL_1_4.tBaseElement>();
            Dictionary<string, IEC61850_SCL_1_4.tEnumType> enumtypeDict = new Dictionary<string, IEC61850_SCL_1_4.tEnumType>();
            Dictionary<string, IEC61850_SCL_1_4.tDAType> daTypeDict = new Dictionary<string, IEC61850_SCL_1_4.tDAType>();

            if (scl.Communication != null)
            {
                // Communication is rebuilt for each subnetwork until one holds an access point
                // whose iedName matches. The file keeps that subnetwork with its last such access
                // point, or the last subnetwork when none matches.
                foreach (tSubNetwork subNet in scl.Communication.SubNetwork)
                {
                    sclSave.Communication = new tCommunication();
                    sclSave.Communication.SubNetwork = new tSubNetwork[1];
                    sclSave.Communication.SubNetwork[0] = new tSubNetwork();
                    sclSave.Communication.SubNetwork[0].name = subNet.name;
                    sclSave.Communication.SubNetwork[0].type = subNet.type;
                    foreach (tConnectedAP connectedAP in subNet.ConnectedAP ?? new tConnectedAP[0])
                    {
                        if (name == connectedAP.iedName)
                        {
                            sclSave.Communication.SubNetwork[0].ConnectedAP = new tConnectedAP[1];
                            sclSave.Communication.SubNetwork[0].ConnectedAP[0] = new tConnectedAP();
                            sclSave.Communication.SubNetwork[0].ConnectedAP[0] = connectedAP;
                        }
                    }
                    if (sclSave.Communication.SubNetwork[0].ConnectedAP != null)
                        break;
                }
            }

            if (scl.IED == null)
                return "";

            foreach (tIED ied in scl.IED)
            {
                if (name != ied.name)
                    continue;

                // If two IEDs share the name, both are collected and their types merged, but only
                // the first is written.
                tSave.Add(ied);

                    if (ied.AccessPoint != null)
                    {
                        foreach (tAccessPoint accessPoint in ied.AccessPoint)
                        {
                            if (accessPoint.Items != null)
                            {
                                foreach (tServer server in accessPoint.Items)
                                {
                                    if (server.LDevice != null)
                                    {
                                        foreach (tLDevice lDevice in server.LDevice)
                                        {
                                            InsertLNodeType(lDevice.LN0.lnType, lTypeDict, lDOTypeDict, lDAorSDOTypeDict, enumtypeDict, daTypeDict);
                                            if (lDevice.LN != null)
                                            {
                                                foreach (tLN lNode in lDevice.LN)
                                                {
                                                    InsertLNodeType(lNode.lnType, lTypeDict, lDOTypeDict, lDAorSDOTypeDict, enumtypeDict, daTypeDict);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
            }

            // The header is fixed, with constant id and toolID strings and the IEDName name
            // structure; the source header is not carried over.
            sclSave.Header = new tHeader();
            sclSave.Header.id = "Dravarix";
            sclSave.Header.toolID = "PowerSceneSCLToPWS";
            sclSave.Header.nameStructure = IEC61850_SCL_1_4.tHeaderNameStructure.IEDName;

            // sclSave holds references to the same IED and template objects as scl, not copies.
            sclSave.IED = new tIED[1];
            sclSave.IED[0] = new tIED();
            sclSave.IED[0] = tSave[0];
            sclSave.DataTypeTemplates = new tDataTypeTemplates();
            // Each array is sized to its dictionary and filled in the dictionary's enumeration
            // order.
            sclSave.DataTypeTemplates.LNodeType = new tLNodeType[lTypeDict.Count];
            //LNodeType(LTypeDict)
            int lnodeTypeIndex = 0;
            foreach (var item in lTypeDict)
            {
                sclSave.DataTypeTemplates.LNodeType[lnodeTypeIndex] = new tLNodeType();
                sclSave.DataTypeTemplates.LNodeType[lnodeTypeIndex] = item.Value;
                lnodeTypeIndex++;
            }
            //DOType(LDOTypeDict)
            sclSave.DataTypeTemplates.DOType = new tDOType[lDOTypeDict.Count];
            int doTypeIndex = 0;
            foreach (var item in lDOTypeDict)
            {
                sclSave.DataTypeTemplates.DOType[doTypeIndex] = new tDOType();
                sclSave.DataTypeTemplates.DOType[doTypeIndex] = item.Value;
                doTypeIndex++;
            }
            //DAType(daTypeDict)
            sclSave.DataTypeTemplates.DAType = new tDAType[daTypeDict.Count];
            int daTypeIndex = 0;
            foreach (var item in daTypeDict)
            {
                sclSave.DataTypeTemplates.DAType[daTypeIndex] = new tDAType();
                sclSave.DataTypeTemplates.DAType[daTypeIndex] = item.Value;
                daTypeIndex++;
            }

            //EnumType(enumtypeDict)
            sclSave.DataTypeTemplates.EnumType = new tEnumType[enumtypeDict.Count];
            int enumTypeIndex = 0;
            foreach (var item in enumtypeDict)
            {
                sclSave.DataTypeTemplates.EnumType[enumTypeIndex] = new tEnumType();
                sclSave.DataTypeTemplates.EnumType[enumTypeIndex] = item.Value;
                enumTypeIndex++;
            }
            
            // The file name comes from the IED name and m_filePath, and Serialize replaces any
            // existing file with that name.
            string file = ICDPathName(name, m_filePath);
            this.Serialize(sclSave, file);

            return file;
        }

        /// <summary>
        /// Builds the executable folder plus the source file name without its extension, creates
        /// that folder, and appends a separator, the IED name and .icd. The folder part is
        /// lowercased, and the listed extensions are removed wherever they occur in it. For
        /// example, source Plant.SCD and IED IED1 give a folder plant under the executable folder
        /// and the file IED1.icd in it.
        /// </summary>
        private string ICDPathName(string name, string sclPath)
        {
            string file = System.Windows.Forms.Application.ExecutablePath;
            int index = file.LastIndexOf(Path.DirectorySeparatorChar);
            file = file.Substring(0, index + 1);

            // A path with no separator makes LastIndexOf return -1, so startPath is 0 and the
            // whole string is used.
            int startPath = sclPath.LastIndexOf(Path.DirectorySeparatorChar) + 1;
            file += sclPath.Substring(startPath, sclPath.Length - startPath);

            file = file.ToLower().Replace(".scd", "");
            file = file.ToLower().Replace(".sed", "");
            file = file.ToLower().Replace(".ssd", "");
            file = file.ToLower().Replace(".xml", "");
            file = file.ToLower().Replace(".icd", "");
            file = file.ToLower().Replace(".cid", "");

            DirectoryInfo directory = new DirectoryInfo(file);
            if (!directory.Exists) directory.Create();

            file = string.Format("{0}{3}{1}{2}", file, name, ".icd", Path.DirectorySeparatorChar);

            return file;
        }

        
        /// <summary>
        /// StreamWriter replaces an existing file. The writer is disposed even if Serialize throws.
        /// </summary>
        public override void Serialize(Object sclData, string file)
        {
            XmlSerializer ser = new XmlSerializer(typeof(SCL));
            using (TextWriter w = new StreamWriter(file))
            {
                ser.Serialize(w, (SCL)sclData);
            }
        }

        /// <summary>
        /// Writes the loaded scl itself instead of a given object, replacing any existing file.
        /// </summary>
        public override void Serialize(string file)
        {
            XmlSerializer ser = new XmlSerializer(typeof(SCL));
            using (TextWriter w = new StreamWriter(file))
            {
                ser.Serialize(w, scl);
            }
        }

        
        /// <summary>
        /// Replaces scl with the file's contents. Unlike readSCLData, errors are not caught here,
        /// and scl keeps its old value when deserialization throws.
        /// </summary>
        public override void Deserialize(string file)
        {
            XmlSerializer ser = new XmlSerializer(typeof(SCL));

            using (var stream = File.OpenRead(file))
            {
                scl = (SCL)ser.Deserialize(stream);
            }
        }



        #endregion

        #region SCL Property Save

        /// <summary>
        /// Turns the path that TreeReverseToParent collected into instance objects, leaf first. A
        /// DO becomes an empty DOI, and a leaf DA or BDA becomes a DAI holding the tag's userValue.
        /// A struct DA or struct BDA becomes an SDI wrapping the object made just before it, and an
        /// SDO becomes an empty SDI; other tags are ignored. This relies on the dictionary
        /// returning entries in insertion order. For example, leaf BDA f under struct DA mag under
        /// DO TotW gives DAI f, then SDI mag holding f, then DOI TotW.
        /// </summary>
        private static void TreeReverseToAlign(Dictionary<string, object> treeDict, out List<object> objectList)
        {
            tDAI tdaiObject = null;
            tDOI tdoiObject = null;
            tSDI tsdiObject = null;
            tSDI tsdiObject2 = null;
            objectList = new List<object>();
            foreach (KeyValuePair<string, object> item in treeDict)
            {

                if (item.Key == "IEC61850_SCL_1_4.tDO")
                {
                    tdoiObject = new tDOI();
                    tdoiObject.name = ((tDO)item.Value).name;
                    objectList.Add(tdoiObject);
                }
                else if (item.Key == "IEC61850_SCL_1_4.tBDA/Struct")
                {
                    tsdiObject2 = new tSDI();
                    tsdiObject2.name = ((tBDA)item.Value).name;
                    tsdiObject2.Items = new tUnNaming[1];
                    // A struct BDA expects the entry just before it to be a DAI and casts it to
                    // one.
                    tsdiObject2.Items[0] = (tDAI)objectList[objectList.Count - 1];
                    objectList.Add(tsdiObject2);
                }
                else if (item.Key == "IEC61850_SCL_1_4.tBDA")
                {
                    tdaiObject = new tDAI();
                    tdaiObject.name = ((tBDA)item.Value).name;
                    tdaiObject.Val = new tVal[1];
                    tdaiObject.Val[0] = new tVal();
                    tdaiObject.Val[0].Value = ((tBDA)item.Value).userValue;
                    objectList.Add(tdaiObject);
                }
                else if (item.Key == "IEC61850_SCL_1_4.tDA")
                {
                    // A struct DA wraps whichever object was made just before it, whether an SDI
                    // or a DAI.
                    if (((tDA)item.Value).bType == "Struct")
                    {
                        tsdiObject2 = new tSDI();
                        tsdiObject2.name = ((tDA)item.Value).name;
                        tsdiObject2.Items = new tUnNaming[1];
                        if (objectList[objectList.Count - 1] is tSDI)
                        {
                            tsdiObject2.Items[0] = (tSDI)objectList[objectList.Count - 1];
                        }
                        else
                        {
                            tsdiObject2.Items[0] = (tDAI)objectList[objectList.Count - 1];
                        }
                        objectList.Add(tsdiObject2);
                    }
                    else
                    {
                        tdaiObject = new tDAI();
                        tdaiObject.name = ((tDA)item.Value).name;
                        tdaiObject.Val = new tVal[1];
                        tdaiObject.Val[0] = new tVal();
                        tdaiObject.Val[0].Value = ((tDA)item.Value).userValue;
                        objectList.Add(tdaiObject);
                    }
                }
                else if (item.Key == "IEC61850_SCL_1_4.tSDO")
                {
                    // An SDO becomes an SDI with no items. The objects below it are not linked in
                    // here, and SetInstanceValue reaches them level by level instead.
                    tsdiObject = new tSDI();
                    tsdiObject.name = ((tSDO)item.Value).name;
                    objectList.Add(tsdiObject);
                }
            }
        }

        /// <summary>
        /// Collects one LNodeType and, through InsertDOType, every DOType, DAType and EnumType it
        /// reaches. The DOs are walked even when the LNodeType was already collected, and
        /// InsertDOType's own id check stops repeat work. lnType must resolve to an LNodeType,
        /// since tType is used without a check.
        /// </summary>
        private void InsertLNodeType(
            string lntype,
            Dictionary<string, IEC61850_SCL_1_4.tLNodeType> LNodeTypeDict,
            Dictionary<string, IEC61850_SCL_1_4.tDOType> LDOTypeDict,
            Dictionary<string, IEC61850_SCL_1_4.tBaseElement> LDAorSDOTypeDict,
            Dictionary<string, IEC61850_SCL_1_4.tEnumType> EnumtypeDict,
            Dictionary<string, IEC61850_SCL_1_4.tDAType> DATypeDict
            )
        {

            tLNodeType tType = (tLNodeType)LDevice_LnTypeToLNodeType(lntype);

            foreach (tDO tdo in tType.DO)
            {
                if (tdo.type != null)
                {
                    InsertDOType(tdo.type, LDOTypeDict, LDAorSDOTypeDict, EnumtypeDict, DATypeDict);
                }
            }
            if (LNodeTypeDict.ContainsKey(tType.id))
                return;

            LNodeTypeDict.Add(tType.id, tType);
        }




            /// <summary>
            /// For a DOType not yet collected, records each SDO type and walks it as a DOType in
            /// turn. It records each DA type and hands it to InsertEnumType, skips nested DO
            /// elements, and adds the DOType last, after its children. Recording a type before
            /// recursing ends cycles and repeats. Because SDO and DA types share one dictionary, an
            /// id already seen as one kind is not walked as the other.
            /// </summary>
            private void InsertDOType(
            string tdoType,
            Dictionary<string, IEC61850_SCL_1_4.tDOType> LDOTypeDict,
            Dictionary<string, IEC61850_SCL_1_4.tBaseElement> LDAorSDOTypeDict,
            Dictionary<string, IEC61850_SCL_1_4.tEnumType> EnumtypeDict,
            Dictionary<string, IEC61850_SCL_1_4.tDAType> DATypeDict)
        {


                tDOType doType = (tDOType)LNodeType_DOTypeTotDOType(tdoType);

                if (!LDOTypeDict.ContainsKey(doType.id))
                {
                    foreach (tBaseElement item in doType.Items)
                    {
                        string typestring = item.GetType().ToString();
                        if (typestring == "IEC61850_SCL_1_4.tSDO")
                        {
                            tSDO sdo = (tSDO)item;
                            if (sdo.type != null)
                            {
                                if (!LDAorSDOTypeDict.ContainsKey(sdo.type))
                                {
                                    LDAorSDOTypeDict.Add(sdo.type, item);
                                    InsertDOType(sdo.type, LDOTypeDict, LDAorSDOTypeDict, EnumtypeDict, DATypeDict);
                                }
                            }
                        }
                        else if (typestring == "IEC61850_SCL_1_4.tDO")
                        {
                        }
                        else
                        {
                            // Anything that is neither a tSDO nor a tDO is cast to tDA.
                            tDA da = (tDA)item;
                            if (da.type != null)
                            {


                                if (!LDAorSDOTypeDict.ContainsKey(da.type))
                                {
                                    LDAorSDOTypeDict.Add(da.type, item);
                                    InsertEnumType(da.type, EnumtypeDict, DATypeDict);
                                }
                            }
                        }
                    }
                    LDOTypeDict.Add(doType.id, doType);
                }
            }



        /// <summary>
        /// Resolves a DA or BDA type id. An EnumType id is stored under that id. Otherwise a DAType
        /// with that id is stored, and each BDA type inside it is resolved the same way. The DAType
        /// is stored before its BDAs are walked, so the id check ends the recursion on repeated or
        /// self-referring types. Ids that match neither add nothing.
        /// </summary>
        private void InsertEnumType(string daType, Dictionary<string, IEC61850_SCL_1_4.tEnumType> EnumtypeDict, Dictionary<string, IEC61850_SCL_1_4.tDAType> DATypeDict)
        {

            tEnumType enumType = DOType_DATypeToEnumType(daType);

            if (enumType == null)
            {
                tDAType dataAttributeType = (tDAType)LNodeType_DATypeTotDaType(daType);

                if (dataAttributeType == null)
                    return;
                if (DATypeDict.ContainsKey(dataAttributeType.id))
                    return;

                DATypeDict.Add(dataAttributeType.id, dataAttributeType);


                tBDA[] bdas = (tBDA[])LNodeType_DATypeToBDA(daType);

                if (bdas == null)
                    return;

                foreach (tBDA bda in bdas)
                {
                    string btype = bda.type;
                    if (btype != null)
                    {
                        InsertEnumType(btype, EnumtypeDict, DATypeDict);
                    }
                    
                }
            }

            if (EnumtypeDict.ContainsKey(daType))
                return;

            if (enumType == null)
                return;

            EnumtypeDict.Add(daType, enumType);
             
        }

        public tEnumType DOType_DATypeToEnumType(string id)
        {
            // A null EnumType array counts as empty, so a document without enums resolves every id
            // to null.
            foreach (tEnumType enumType in scl.DataTypeTemplates.EnumType ?? new tEnumType[0])
            {
                if (enumType.id != id)
                {
                    continue;
                }
                else
                {
                    return enumType;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first DAType whose id matches, or null.
        /// </summary>
        public object LNodeType_DATypeTotDaType(string type)
        {
            foreach (tDAType daType in scl.DataTypeTemplates.DAType)
            {
                if (daType.id != type)
                {
                    continue;
                }
                else
                {
                    return daType;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the EnumVal array of the first EnumType with that id, or null when none matches.
        /// </summary>
        public override object[] DATypeToEnumVal(string id)
        {

            foreach (tEnumType enumType in scl.DataTypeTemplates.EnumType)
            {
                if (enumType.id != id)
                {
                    continue;
                }
                else
                {
                    return enumType.EnumVal;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes an edit into the instance section of the LN on the selected path, which must
        /// contain IED, access point, server, logical device, LN0 or LN, and DO tags. It takes the
        /// LN's current DOI array and finds or appends the DOI named by the last objectList entry.
        /// It then steps toward the leaf, finding or appending each SDI and DAI by name, and writes
        /// the changed value into an existing DAI. A newly appended DAI keeps the userValue from
        /// its tag. Any exception ends the update with a message box and keeps the changes made
        /// before it.
        /// </summary>
        private void SetInstanceValue(PropertyValueChangedEventArgs e, Dictionary<string, object> treeDict, List<object> objectList)
        {
            tIED ied = (tIED)treeDict["IEC61850_SCL_1_4.tIED"];
            tAccessPoint tAccess = (tAccessPoint)treeDict["IEC61850_SCL_1_4.tAccessPoint"];
            tServer tSer = (tServer)treeDict["IEC61850_SCL_1_4.tServer"];
            tLDevice lDevice = (tLDevice)treeDict["IEC61850_SCL_1_4.tLDevice"];
            tLN0 ln0 = null;
            tLN ln = null;
            if (treeDict.ContainsKey("IEC61850_SCL_1_4.LN0"))
                ln0 = (tLN0)treeDict["IEC61850_SCL_1_4.LN0"];
            else
                ln = (tLN)treeDict["IEC61850_SCL_1_4.tLN"];

            tDO tDO = (tDO)treeDict["IEC61850_SCL_1_4.tDO"];
            tDOI[] dois = null;

            // The LN is named the way the tree labels it: lnClass alone for LN0, and prefix,
            // lnClass and inst for other LNs.
            dois = 
                InstanceTotDOI(
                ied.name,
                tAccess.name,
                null,
                lDevice.inst,
                ln0 != null ? ln0.lnClass : string.Format("{0}{1}{2}", ln.prefix, ln.lnClass, string.Format("{0}", ln.inst))
                );
            // The last entry is the DOI because the path runs from leaf to root and DO is the
            // highest tag turned into an object.
            int index = objectList.Count - 1;
            tDOI tdoiObject = (tDOI)objectList[index];
            try
            {
                object extObject;
                if ((extObject = getExistObject(tdoiObject, dois)) == null)
                {
                    // CreateItemDOI returns a new, longer array, so it must be stored back on the
                    // LN with setInsTotDOI; otherwise the LN keeps its old array.
                    dois = CreateItemDOI(ref dois, ref tdoiObject);
                    setInsTotDOI(
                        ied.name,
                        tAccess.name,
                        null,
                        lDevice.inst,
                        ln0 != null ? ln0.lnClass : string.Format("{0}{1}{2}", ln.prefix, ln.lnClass, string.Format("{0}", ln.inst)), 
                        dois);
                    extObject = dois[dois.Length - 1];
                }

                if (extObject is tDOI)
                {
                    // The entry below the DOI is the next level toward the leaf. A selected DO
                    // node has none, and index -1 then throws into the catch.
                    object itemObject = objectList[--index];
                    if (itemObject is tDAI)
                    {
                        object tExt;
                        if ((tExt = getExistObject(itemObject, ((tDOI)extObject).Items)) == null)
                        {
                            CreateItemDAI((tDAI)itemObject, ref extObject);
                        }
                        else
                        {
                            tDAI tdaExt = tExt != null ? (tDAI)tExt : null;
                            if (tdaExt.Val == null)
                            {
                                tdaExt.Val = new tVal[1];
                                tdaExt.Val[0] = new tVal();
                            }
                            tdaExt.Val[0].Value = e.ChangedItem.Value.ToString();
                        }
                    }
                    else
                    {
                        object tExt;
                        if ((tExt = getExistObject(itemObject, ((tDOI)extObject).Items)) == null)
                        {
                            createObject((tDOI)extObject, (tSDI)itemObject);
                            setNodeValue(e, getExistObject(itemObject, ((tDOI)extObject).Items), objectList, index);
                        }
                        else
                        {
                            setNodeValue(e, tExt, objectList, index);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, ex.GetType().Name);
            }
        }

        /// <summary>
        /// Returns a copy of the DOI array that is one longer, with selDOIObject at the end, and
        /// also stores it in tDOInstance. A null array gives a one-element array, and the original
        /// array is left unchanged.
        /// </summary>
        private tDOI[] CreateItemDOI(ref tDOI[] tDOInstance, ref tDOI selDOIObject)
        {
            tDOI[] sDois = tDOInstance;
            tDOI tDOI = selDOIObject;

            if (sDois == null)
            {
                tDOInstance = new tDOI[1];
            }

            else
            {
                tDOInstance = new tDOI[sDois.Length + 1];
                for (int count = 0; count < sDois.Length; count++)
                {
                    tDOInstance[count] = sDois[count];
                }
            }
            tDOInstance[tDOInstance.Length - 1] = tDOI;
            return tDOInstance;
        }

        /// <summary>
        /// Appends tempObject as an SDI to the Items of a DOI or SDI. Arrays cannot grow in place,
        /// so the items are copied into a new array one longer. A null Items counts as empty.
        /// </summary>
        private void createObject(object orgObject, object tempObject)
        {
            if (orgObject is tDOI)
            {
                tUnNaming[] sDais = ((tDOI)orgObject).Items ?? new tUnNaming[0];

                ((tDOI)orgObject).Items = new tUnNaming[sDais.Length + 1];

                for (int count = 0; count < sDais.Length; count++)
                {
                    ((tDOI)orgObject).Items[count] = sDais[count];
                }
                ((tDOI)orgObject).Items[((tDOI)orgObject).Items.Length - 1] = (tSDI)tempObject;
            }
            else if (orgObject is tSDI)
            {
                tUnNaming[] sDais = ((tSDI)orgObject).Items ?? new tUnNaming[0];

                ((tSDI)orgObject).Items = new tUnNaming[sDais.Length + 1];
                for (int count = 0; count < sDais.Length; count++)
                {
                    ((tSDI)orgObject).Items[count] = sDais[count];
                }
                ((tSDI)orgObject).Items[((tSDI)orgObject).Items.Length - 1] = (tSDI)tempObject;
            }
        }


        /// <summary>
        /// Carries the walk from SetInstanceValue one level further. obj is the SDI found or added
        /// for objList[reflectionCount], and the entry before it is looked up in obj's Items. A DAI
        /// ends the walk by taking the changed value or being appended. An SDI is found or appended
        /// and the walk recurses. The method returns true in every case.
        /// </summary>
        private bool setNodeValue(PropertyValueChangedEventArgs e, object obj, List<object> objList, int reflectionCount)
        {
            object temObject;
            if ((temObject = objList[--reflectionCount]) is tDAI)
            {
                object tExt;
                if ((tExt = getExistObject(temObject, ((tSDI)obj).Items)) == null)
                {
                    CreateItemDAI((tDAI)temObject, ref obj);
                    return true;
                }
                tDAI tdaExt = (tDAI)tExt;
                if (tdaExt.Val == null)
                {
                    tdaExt.Val = new tVal[1];
                    tdaExt.Val[0] = new tVal();
                }
                tdaExt.Val[0].Value = e.ChangedItem.Value.ToString();
            }
            else
            {
                object tExt;
                if ((tExt = getExistObject(temObject, ((tSDI)obj).Items)) == null)
                {
                    createObject((tSDI)obj, (tSDI)temObject);
                    // After appending, the lookup runs again so the walk continues into the SDI
                    // now held in Items, which is the same object as objList[reflectionCount].
                    setNodeValue(e, getExistObject(objList[reflectionCount], ((tSDI)obj).Items), objList, reflectionCount);
                    return true;
                }

                setNodeValue(e, tExt, objList, reflectionCount);

                return true;
            }
            return true;
        }


        /// <summary>
        /// Appends a DAI to a DOI or an SDI, creating Items when it is null.
        /// </summary>
        private void CreateItemDAI(tDAI _dai, ref object obj)
        {
            if (obj is tDOI)
            {
                tDOI tOI = (tDOI)obj;


                if (tOI.Items != null)
                {
                    tUnNaming[] sItems = tOI.Items;
                    tOI.Items = new tUnNaming[tOI.Items.Length + 1];

                    for (int count = 0; count < sItems.Length; count++)
                    {
                        tOI.Items[count] = sItems[count];
                    }
                    tOI.Items[tOI.Items.Length - 1] = _dai;
                }
                else
                {
                    tOI.Items = new tUnNaming[1];
                    tOI.Items[tOI.Items.Length - 1] = _dai;
                }
            }
            else           // SDI
            {
                tSDI sdi = (tSDI)obj;

                tUnNaming[] sItems = sdi.Items ?? new tUnNaming[0];
                sdi.Items = new tUnNaming[sItems.Length + 1];
                for (int count = 0; count < sItems.Length; count++)
                {
                    sdi.Items[count] = sItems[count];
                }
                sdi.Items[sdi.Items.Length - 1] = _dai;
            }

        }

        /// <summary>
        /// Returns the first element of the same kind, DOI, DAI or SDI, whose name equals that of
        /// the given object, skipping elements of other kinds. Returns null when none matches or
        /// the array is null.
        /// </summary>
        private object getExistObject(object _selObject, object[] _instObject)
        {
            object result = null;
            if (_instObject == null)
                return result;

            foreach (object item in _instObject)
            {
                if (item is tDOI && _selObject is tDOI)
                {
                    if (((tDOI)_selObject).name != ((tDOI)item).name)
                    {
                        continue;
                    }
                    result = item;
                    break;
                }
                else if (item is tDAI && _selObject is tDAI)
                {
                    if (((tDAI)_selObject).name != ((tDAI)item).name)
                    {
                        continue;
                    }
                    result = item;
                    break;
                }
                else if (item is tSDI && _selObject is tSDI)
                {
                    if (((tSDI)_selObject).name != ((tSDI)item).name)
                    {
                        continue;
                    }
                    result = item;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Finds the DOI array of one LN by IED name, access point name, logical device inst and LN
        /// label, searching every server. LN0 is checked first by lnClass, then each LN by prefix,
        /// lnClass and inst. Returns the first match's DOI, which may itself be null, or null when
        /// nothing matches.
        /// </summary>
        public tDOI[] InstanceTotDOI(string iedName, string accessName, string serverName, string lDeviceName, string lnClassName)
        {
            foreach (IEC61850_SCL_1_4.tIED ied in scl.IED)
            {
                if (ied.name != iedName)
                    continue;
                else
                {
                    foreach (tAccessPoint accessPoint in ied.AccessPoint)
                    {
                        if (accessPoint.name != accessName)
                            continue;
                        else
                        {
                            foreach (tServer server in accessPoint.Items)
                            {
                                foreach (tLDevice ld in server.LDevice)
                                {
                                    if (ld.inst != lDeviceName)
                                        continue;
                                    else
                                    {
                                        if (ld.LN0.lnClass == lnClassName)
                                        {
                                            return ld.LN0.DOI;
                                        }
                                        else
                                        {
                                            foreach (tLN ln in ld.LN)
                                            {
                                                if (string.Format("{0}{1}{2}", ln.prefix, ln.lnClass, string.Format("{0}", ln.inst)) != lnClassName)
                                                {
                                                    continue;
                                                }
                                                else
                                                {
                                                    return ln.DOI;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Walks the same way as InstanceTotDOI but does not stop at the first match. It assigns
        /// the array to LN0 and to every LN whose label matches, in every matching device of every
        /// server, so all of them share the one array object.
        /// </summary>
        public void setInsTotDOI(string iedName, string accessName, string serverName, string lDeviceName, string lnClassName, tDOI[] _doi)
        {
            foreach (IEC61850_SCL_1_4.tIED ied in scl.IED)
            {
                if (ied.name != iedName)
                    continue;
                else
                {
                    foreach (tAccessPoint accessPoint in ied.AccessPoint)
                    {
                        if (accessPoint.name != accessName)
                            continue;
                        else
                        {
                            foreach (tServer server in accessPoint.Items)
                            {
                                foreach (tLDevice ld in server.LDevice)
                                {
                                    if (ld.inst != lDeviceName)
                                        continue;
                                    else
                                    {
                                        if (ld.LN0.lnClass == lnClassName)
                                        {
                                            ld.LN0.DOI = _doi;
                                        }

                                        if (ld.LN != null)
                                        {
                                            foreach (tLN ln in ld.LN)
                                            {
                                                if (string.Format("{0}{1}{2}", ln.prefix, ln.lnClass, string.Format("{0}", ln.inst)) != lnClassName)
                                                {
                                                    continue;
                                                }
                                                else
                                                {
                                                    ln.DOI = _doi;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records each node's Tag from the selected node up to its root, keyed by the Tag's
        /// runtime type name. A struct BDA gets the /Struct suffix so TreeReverseToAlign can tell
        /// it from a leaf BDA. Dictionary.Add throws when two nodes on the path give the same key,
        /// and every node on the path needs a non-null Tag. Returns the node it was given.
        /// </summary>
        private TreeNode TreeReverseToParent(Dictionary<string, object> treeDict, TreeNode selectedTN)
        {
            TreeNode originTN = selectedTN;

            while (selectedTN != null)
            {
                string key = selectedTN.Tag.GetType().ToString();

                if (selectedTN.Tag is tBDA)
                {
                    tBDA temp = (tBDA)(selectedTN.Tag);
                    if (temp.bType == "Struct")
                    {
                        key = temp.GetType().ToString() + "/" + temp.bType.ToString();
                    }
                    else
                    {
                        key = temp.GetType().ToString();
                    }
                }

                treeDict.Add(key, selectedTN.Tag);
                selectedTN = selectedTN.Parent;
            }
            return originTN;
        }

        /// <summary>
        /// Runs three steps in order: record the path, turn it into instance objects leaf first,
        /// then merge them into the LN's DOI data. New DAIs take their value from the tag's
        /// userValue, and existing ones from e.ChangedItem.
        /// </summary>
        public override void PropertyValueChanged(PropertyValueChangedEventArgs e, TreeNode selectTN)
        {
            Dictionary<string, object> treeDict = new Dictionary<string, object>();
            TreeReverseToParent(treeDict, selectTN);

            List<object> objectList;
            TreeReverseToAlign(treeDict, out objectList);

            SetInstanceValue(e, treeDict, objectList);
        }

        /// <summary>
        /// Applies each DOI whose name equals the DO node's Text to that node's children, storing
        /// values in the node tags as userValue.
        /// </summary>
        private void setNodeTreeToValue(IEC61850_SCL_1_4.tDOI[] dois, TreeNode inTreeNodem)
        {
            foreach (IEC61850_SCL_1_4.tDOI doi in dois)
            {
                if (doi.name != inTreeNodem.Text)
                    continue;
                else
                {
                    if (doi.Items != null)
                        setDOIToPropertyGrid(doi, inTreeNodem);
                }
            }
        }

        /// <summary>
        /// A DAI sets userValue on the child found by key dai.name. The TreeNodeCollection string
        /// indexer matches a node's Name and returns null when none matches, in which case the
        /// value is dropped. Anything other than a DAI is handled as an SDI, and its items are
        /// applied one level down.
        /// </summary>
        private void setDOIToPropertyGrid(IEC61850_SCL_1_4.tDOI doi, TreeNode logicalNode)
        {
            foreach (object obj in doi.Items)
            {
                if (obj.GetType().ToString() == "IEC61850_SCL_1_4.tDAI")
                {
                    tDAI dai = (tDAI)obj;
                    TreeNode daiNode = logicalNode.Nodes[dai.name];
                    if (daiNode != null)
                    {
                        // The child's Tag is cast to tDA, so a DAI directly under a DOI must match
                        // a DA node.
                        if (dai.Val != null)
                            ((tDA)daiNode.Tag).userValue = dai.Val[0].Value;
                    }
                }
                else
                {
                    tSDI sdi = (tSDI)obj;
                    TreeNode sdiNode = logicalNode.Nodes[sdi.name];
                    if (sdiNode != null)
                    {
                        if (sdi.Items != null)
                            SetDOIToToPropertyGridAttribute(sdiNode, sdi.Items);
                    }
                }
            }
        }

        /// <summary>
        /// Applies an SDI's items under its node. A DAI sets userValue on a tBDA or tDA tag, and an
        /// SDI recurses one level down; names with no matching node are skipped.
        /// </summary>
        private void SetDOIToToPropertyGridAttribute(TreeNode logicalNode, object[] objs)
        {
            foreach (object obj in objs)
            {
                string typeString = obj.GetType().ToString();
                if (typeString == "IEC61850_SCL_1_4.tDOI")
                {
                    tDAI dai = (tDAI)obj;
                    TreeNode daiNode = logicalNode.Nodes[dai.name];
                    if (daiNode != null)
                    {
                        ((tDA)daiNode.Tag).userValue = dai.Val[0].Value;
                    }
                }
                else if (typeString == "IEC61850_SCL_1_4.tDAI")
                {
                    tDAI dai = (tDAI)obj;
                    TreeNode daiNode = logicalNode.Nodes[dai.name];
                    if (daiNode != null)    
                    {
                        if (daiNode.Tag.GetType().ToString() == "IEC61850_SCL_1_4.tBDA")
                        {
                            if (dai.Val != null)
                                ((tBDA)daiNode.Tag).userValue = dai.Val[0].Value;
                        }
                        else
                        {
                            if (dai.Val != null)
                                ((tDA)daiNode.Tag).userValue = dai.Val[0].Value;       
                        }
                    }
                }
                else
                {
                    tSDI sdi = (tSDI)obj;
                    TreeNode sdiNode = logicalNode.Nodes[sdi.name];
                    if (sdiNode != null)
                    {
                        SetDOIToToPropertyGridAttribute(sdiNode, sdi.Items);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Increments header.revision as an integer, counting an empty value as 0, so "3" becomes
        /// "4" and an empty value becomes "1". A non-integer or overflowing value stays as it is,
        /// and a message goes to the console. Returns the revision after the attempt.
        /// </summary>
        public override string UpdateRevision()
        {
            tHeader header = this.scl.Header;
            try
            {
                int revision = 0;
                if (!string.IsNullOrEmpty(header.revision))
                {
                    revision = int.Parse(header.revision);
                }
                revision++;
                header.revision = revision.ToString();
            }
            catch
            {
                Console.WriteLine("Configuration's revision is not an integer; revision not updated...");
            }
            return header.revision;
        }

        /// <summary>
        /// Increments header.version in the same way and resets revision to "0". When the version
        /// is not an integer, both fields stay as they were.
        /// </summary>
        public override string UpdateVersion()
        {
            tHeader header = this.scl.Header;
            try
            {
                int version = 0;
                if (!string.IsNullOrEmpty(header.version))
                {
                    version = int.Parse(header.version);
                }
                version++;
                header.version = version.ToString();
                header.revision = "0";
            }
            catch
            {
                Console.WriteLine("Configuration's version is not an integer; version not updated...");
            }
            return header.version;
        }
    }
}
