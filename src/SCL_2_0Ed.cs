/*
 * Reads an IEC 61850 SCL document into the IEC61850_SCL_2_0 object model with XmlSerializer, shows
 * it as Windows Forms tree nodes, and turns the parts of that tree that IsChecked accepts into
 * semicolon-separated rows in a DataPointList. The tree builders fix a child order (Services
 * before access points, data-set and report groups before data objects) that the writers rely on
 * when they walk model and tree side by side by index. writeSCL writes station rows before IED
 * rows, which read the first one. Each exported IED also gets a reduced SCL file. Property-grid
 * edits are merged back into the instance data of the shared scl field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace SCLToPWSConvert
{
    /// <summary>
    /// Keeps one SCL model in scl; the tree builders, writers and lookups read it, so it has to be
    /// set through readSCLData, setSCL or Deserialize before they run.
    /// </summary>
    class SCL_2_0Ed : IEC61850SCLInterface
    {
        // The field separator of the rows written for the workbook.
        private const char Separate = ';';
        /// <summary>
        /// Shared by the methods below; the IED node Tags set in iedTreeView and the DOI arrays
        /// changed by SetInstanceValue are objects reached from this model.
        /// </summary>
        public IEC61850_SCL_2_0.SCL scl;
        public SCL_2_0Ed()
        {
            
        }

        /// <summary>
        /// Hands the model out as object so callers that only know the base type can hold it;
        /// setSCL takes it back.
        /// </summary>
        public override object getSCL()
        {
            return this.scl;
        }

        /// <summary>
        /// The cast throws InvalidCastException for an object of another type; null is accepted and
        /// clears the model.
        /// </summary>
        public override void setSCL(object obj)
        {
            this.scl = (IEC61850_SCL_2_0.SCL)obj;
        }

        public void init()
        {
        }
    
        /// <summary>
        /// Replaces scl with the file's content. Any failure, whether in opening or in
        /// deserializing, is only logged with the exception message, and scl keeps its previous
        /// value, which is null before the first successful load.
        /// </summary>
        public override void readSCLData(string sclPath)
        {
            try
            {
                FileInfo fi = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
                string path = fi.DirectoryName;
                // FileShare.Read lets other readers open the file while it is deserialized, and
                // the using block closes it even when Deserialize throws.
                using (FileStream fs = new FileStream(sclPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(IEC61850_SCL_2_0.SCL));
                    scl = (IEC61850_SCL_2_0.SCL)ser.Deserialize(fs);
                }
            }
            catch (Exception ex)
            {
                string s = ex.Message;
                Logger.Logger.instance().log(0, "ReadSCLSettingData", s);
            }
        }
        
        /// <summary>
        /// The node carries the Header object as its Tag; scl must already be loaded or this access
        /// throws NullReferenceException.
        /// </summary>
        public override TreeNode headerTreeView()
        {
            return new TreeNode(string.Format("{0}", "Header")) { Tag = scl.Header };
        }
 
        /// <summary>
        /// Builds Communication, subnetwork, ConnectedAP, Address and P nodes. The children of each
        /// subnetwork node follow ConnectedAP array order, the order writeSubNetwork assumes when
        /// it reads currSubNode.Nodes[APPIndex].
        /// </summary>
        public override TreeNode communicationTreeView()
        {
            TreeNode commNode = new TreeNode("Communication");

            // Without a Communication section or without subnetworks the bare root node is
            // returned, so callers get a node in both cases.
            if ((scl.Communication == null) || (scl.Communication.SubNetwork == null))
                return commNode;

            foreach (var subNetwork in scl.Communication.SubNetwork)
            {
                TreeNode subNetworkNode = AddRefTreeNode(string.Format("{0}", subNetwork.name), commNode, subNetwork);

                // A subnetwork without ConnectedAP keeps its node with no children, and the
                // subnetworks after it are still added.
                if (subNetwork.ConnectedAP == null)
                    continue;

                // Each ConnectedAP gets a node labeled ConnectedAP; its position under the
                // subnetwork node equals its array index.
                foreach (var connectAP in subNetwork.ConnectedAP)
                {

                    TreeNode connectedAPNode = AddRefTreeNode(string.Format("{0}", "ConnectedAP"), subNetworkNode, connectAP);


                    // AddRefTreeNode is called for Address with a null Tag argument ahead of the
                    // null check on connectAP.Address, so the Address step runs for every
                    // connected AP, even one without addresses.
                    TreeNode addressNode = AddRefTreeNode(string.Format("{0}", "Address"), connectedAPNode, null);
                    if (connectAP.Address == null) continue;
                    foreach (var p in connectAP.Address)
                    {
                        // Each P element becomes a node labeled by its type, in document order.
                        AddRefTreeNode(string.Format("{0}", p.type), addressNode, p);
                    }
                }
            }
            return commNode;
        }

        /// <summary>
        /// Returns one root per IED in document order, or an empty list when the model has no IEDs.
        /// Under each IED the Services node is added first and access points follow, which is why
        /// writeIED starts its access-point index at 1.
        /// </summary>
        public override List<TreeNode> iedTreeView()
        {
            List<TreeNode> iedNodeList = new List<TreeNode>();
            if (scl.IED == null) return iedNodeList;
            foreach (var ied in scl.IED)
            {
                // The IED node's Text is the IED name; AddDataSetToTree and DataSetMemory climb
                // five levels from a Data Sets group to read it as the host part of member
                // references.
                TreeNode iedNode = new TreeNode(ied.name);
                iedNode.Tag = ied;

                IEC61850_SCL_2_0.tServices iedServices = ied.Services;
                // AddRefTreeNode is called for Services whether or not ied.Services is null, which
                // keeps access points at child positions 1 and up.
                TreeNode serviceNode = AddRefTreeNode(string.Format("{0}", "Services"), iedNode, iedServices);
                if(iedServices!=null)
                {
                    AddRefTreeNode(string.Format("{0}", "DynAssociation"), serviceNode, iedServices.DynAssociation);
                    AddRefTreeNode(string.Format("{0}", "GOOSE"), serviceNode, iedServices.GOOSE);
                    TreeNode settingGroupsNode = AddRefTreeNode(string.Format("{0}", "SettingGroups"), serviceNode, iedServices.SettingGroups);

                    // SGEdit and ConfSG nodes are only added when SettingGroups exists; the
                    // SettingGroups node itself is requested in both cases.
                    if(iedServices.SettingGroups!=null)
                    {
                        AddRefTreeNode(string.Format("{0}", "SGEdit"), settingGroupsNode, iedServices.SettingGroups.SGEdit);
                        AddRefTreeNode(string.Format("{0}", "ConfSG"), settingGroupsNode, iedServices.SettingGroups.ConfSG);
                    }
                    AddRefTreeNode(string.Format("{0}", "GetDirectory"), serviceNode, iedServices.GetDirectory);
                    AddRefTreeNode(string.Format("{0}", "GetDataObjectDefinition"), serviceNode, iedServices.GetDataObjectDefinition);
                    AddRefTreeNode(string.Format("{0}", "DataObjectDirectory"), serviceNode, iedServices.DataObjectDirectory);
                    AddRefTreeNode(string.Format("{0}", "GetDataSetValue"), serviceNode, iedServices.GetDataSetValue);
                    AddRefTreeNode(string.Format("{0}", "SetDataSetValue"), serviceNode, iedServices.SetDataSetValue);
                    AddRefTreeNode(string.Format("{0}", "DataSetDirectory"), serviceNode, iedServices.DataSetDirectory);
                    AddRefTreeNode(string.Format("{0}", "ConfDataSet"), serviceNode, iedServices.ConfDataSet);
                    AddRefTreeNode(string.Format("{0}", "DynDataSet"), serviceNode, iedServices.DynDataSet);
                    AddRefTreeNode(string.Format("{0}", "ReadWrite"), serviceNode, iedServices.ReadWrite);
                    AddRefTreeNode(string.Format("{0}", "ConfReportControl"), serviceNode, iedServices.ConfReportControl);
                    AddRefTreeNode(string.Format("{0}", "GetCBValues"), serviceNode, iedServices.GetCBValues);
                    AddRefTreeNode(string.Format("{0}", "ReportSettings"), serviceNode, iedServices.ReportSettings);
                    AddRefTreeNode(string.Format("{0}", "GSESettings"), serviceNode, iedServices.GSESettings);
                    AddRefTreeNode(string.Format("{0}", "ConfLNs"), serviceNode, iedServices.ConfLNs);
                }
                // Access points follow Services in array order; writeIED reads them back by the
                // same index starting at 1.
                foreach (var accessPoint in ied.AccessPoint)
                {
                    TreeNode accessPointNode = AddRefTreeNode(string.Format("{0}", accessPoint.name), iedNode, accessPoint);

                    if (accessPoint.Items != null)
                    {
                        // The typed foreach casts each access-point item to tServer, so this loop
                        // expects only server items there.
                        foreach (IEC61850_SCL_2_0.tServer item in accessPoint.Items)
                        {
                            TreeNode serverNode = AddRefTreeNode(string.Format("{0}", "Server"), accessPointNode, item);
                            if (item.LDevice == null) continue;
                            foreach (var ldevice in item.LDevice)
                            {
                                // The logical-device label joins IED name and inst with no
                                // separator, e.g. name IED1 and inst LD0 give IED1LD0.
                                TreeNode ldeviceNode = AddRefTreeNode(string.Format("{0}{1}", ied.name, ldevice.inst), serverNode, ldevice);

                                // LN0 is the first child of the logical-device node and is labeled
                                // by lnClass alone; SCLIED_DevcieInstance reads it at Nodes[0] and
                                // the LNs from Nodes[1].
                                TreeNode ln0Node = AddRefTreeNode(string.Format("{0}", ldevice.LN0.lnClass), ldeviceNode, ldevice.LN0);
                                AddNodeToLNodeTreeLN0(ldevice.LN0, ln0Node);
                                if (ldevice.LN != null)
                                {
                                    foreach (var ln in ldevice.LN)
                                    {
                                        // LN labels join prefix, lnClass and inst, e.g. Q0, XCBR
                                        // and 1 give Q0XCBR1, the same composition InstanceTotDOI
                                        // and SetInstanceValue match against.
                                        TreeNode lnNode = AddRefTreeNode(string.Format("{0}{1}{2}", ln.prefix, ln.lnClass, ln.inst), ldeviceNode, ln);
                                        AddNodeToLNodeTreeLN(ln, lnNode);
                                    }
                                }

                            }
                        }
                    }
                }
                iedNodeList.Add(iedNode);
            }
            return iedNodeList;
        }

        /// <summary>
        /// Fills an LN0 node with three group nodes at fixed positions 0 (Data Sets), 1 (Report
        /// Control) and 2 (Settings Control), then one node per data object from position 3, each
        /// expanded from its DOType and then given instance values from the LN0's DOIs. The fixed
        /// positions hold only when inTreeNodem starts without children and each AddTreeNode call
        /// adds one child; AddNodeToLNodeTreeLN0Instance reads the same layout with offset 3.
        /// </summary>
        private void AddNodeToLNodeTreeLN0(IEC61850_SCL_2_0.LN0 ln, TreeNode inTreeNodem)
        {
            inTreeNodem.Nodes.Add(new System.Windows.Forms.TreeNode(string.Format("{0}", "Data Sets")));
            if (ln.DataSet != null)
            {
                AddDataSetToTree(ln.DataSet, inTreeNodem.Nodes[0]);
            }
            inTreeNodem.Nodes.Add(new System.Windows.Forms.TreeNode(string.Format("{0}", "Report Control")));
            if (ln.ReportControl != null)
            {
                AddReportControlToTree(ln.ReportControl, inTreeNodem.Nodes[1]);
            }
            inTreeNodem.Nodes.Add(new System.Windows.Forms.TreeNode(string.Format("{0}", "Settings Control")));
             if (ln.SettingControl != null)
            {
                AddSettingControlToTree(ln.SettingControl, inTreeNodem.Nodes[2]);
            }
             // The LNodeType whose id equals lnType supplies the data-object list; its DO array is
             // cast to tDO[] at each use below.
             object[] dos = LDevice_LnTypeToTDO(ln.lnType);
            int offset = 3;
            // itemIndex is the tree position and itemIndex - offset the array index: with offset 3
            // the first DO sits at Nodes[3] and the third DO at Nodes[5].
            for (int itemIndex = offset; itemIndex < ((IEC61850_SCL_2_0.tDO[])dos).Length + offset; itemIndex++)
            {
                AddTreeNode(string.Format("{0}", ((IEC61850_SCL_2_0.tDO[])dos)[itemIndex - offset].name), inTreeNodem, ((IEC61850_SCL_2_0.tDO[])dos)[itemIndex - offset]);
                // The DOType's children are built before the DOI values are applied, because
                // setNodeTreeToValue finds the attribute nodes by key among those children.
                AddDOTypeNodeToTree(((IEC61850_SCL_2_0.tDO[])dos)[itemIndex - offset].type, inTreeNodem.Nodes[itemIndex]);

                // Instance values are applied only when the LN0 has DOIs; otherwise the nodes keep
                // the defaults taken from the type.
                if (ln.DOI != null)
                {
                    setNodeTreeToValue(ln.DOI, inTreeNodem.Nodes[itemIndex]);
                }
                        
            }
        }

        /// <summary>
        /// mx, st에 해당하는 값을 표시
        /// </summary>
        /// <param name="dois"></param>
        /// <param name="inTreeNodem"></param>
        private void setNodeTreeToValue(IEC61850_SCL_2_0.tDOI[] dois, TreeNode inTreeNodem)
        {
            // Every DOI whose name equals the data-object node's Text is applied, so when the same
            // name appears twice the later DOI's values are written last.
            foreach (IEC61850_SCL_2_0.tDOI doi in dois)
            {
                if (doi.name != inTreeNodem.Text)
                    continue;

                if (doi.Items != null)
                {
                    setDOIToPropertyGrid(doi, inTreeNodem);
                }
            }
        }
        /// <summary>
        /// PropertyGrid에 값을 설정
        /// </summary>
        /// <param name="doi"></param>
        /// <param name="logicalNode"></param>
        private void setDOIToPropertyGrid(IEC61850_SCL_2_0.tDOI doi, TreeNode logicalNode)
        {
            // Instance items are told apart by their exact runtime type name; an item that is not
            // a tDAI is cast to tSDI and its items are applied one level deeper.
            foreach (var item in doi.Items)
            {
                if (item.GetType().ToString() == "IEC61850_SCL_2_0.tDAI")
                {
                    IEC61850_SCL_2_0.tDAI tdai = (IEC61850_SCL_2_0.tDAI)item;
                    // The string indexer of TreeNodeCollection returns null when no child has that
                    // key, so DAI values whose name has no node are dropped; only the first Val
                    // entry is used.
                    TreeNode dataNode = logicalNode.Nodes[tdai.name];
                    if (dataNode != null&&tdai.Val!=null)
                    {
                        ((IEC61850_SCL_2_0.tDA)dataNode.Tag).userValue  = tdai.Val[0].Value;
                    }
                }
                else
                {
                    IEC61850_SCL_2_0.tSDI sdi = (IEC61850_SCL_2_0.tSDI)item;
                    TreeNode dataNode = logicalNode.Nodes[sdi.name];
                    if (dataNode != null)
                    {
                        SetDOIToToPropertyGridAttribute(dataNode, sdi.Items);
                    }

                }
            }
        }

        /// <summary>
        /// Applies a nested SDI's items under the node found for that SDI: a DAI writes its first
        /// Val into the tag's userValue, and a nested SDI recurses with the child node found for
        /// its name, so nesting is followed to any depth.
        /// </summary>
        private void SetDOIToToPropertyGridAttribute(TreeNode logicalNode, object[] objs)
        {
            foreach (var item in objs)
            {
                if (item.GetType().ToString() == "IEC61850_SCL_2_0.tDOI")
                {
                    IEC61850_SCL_2_0.tDAI tdai = (IEC61850_SCL_2_0.tDAI)item;
                    TreeNode dataNode = logicalNode.Nodes[tdai.name];
                    if (dataNode != null)
                    {
                        ((IEC61850_SCL_2_0.tDA)dataNode.Tag).userValue = tdai.Val[0].Value;
                    }
                }
                else if (item.GetType().ToString() == "IEC61850_SCL_2_0.tDAI")
                {
                    IEC61850_SCL_2_0.tDAI tdai = (IEC61850_SCL_2_0.tDAI)item;
                    TreeNode dataNode = logicalNode.Nodes[tdai.name];
                    if (dataNode != null)
                    {
                        // Struct members carry tBDA tags while plain attributes carry tDA tags, so
                        // the cast target follows the tag's own type name.
                        if (dataNode.Tag.GetType().ToString() == "IEC61850_SCL_2_0.tBDA")
                        {
                            if (tdai.Val != null)
                            {
                                ((IEC61850_SCL_2_0.tBDA)dataNode.Tag).userValue = tdai.Val[0].Value;
                            }
                        }
                        else
                        {
                            if (tdai.Val != null)
                            {
                                ((IEC61850_SCL_2_0.tDA)dataNode.Tag).userValue = tdai.Val[0].Value;
                            }
                        }
                    }
                }
                else
                {
                    IEC61850_SCL_2_0.tSDI sdi = (IEC61850_SCL_2_0.tSDI)item;
                    TreeNode dataNode = logicalNode.Nodes[sdi.name];
                    if (dataNode != null)
                    {
                        SetDOIToToPropertyGridAttribute(dataNode, sdi.Items);
                    }

                }
            }
        }

          /// <summary>
          /// Adds one child per item of the DOType with id key: DAs get their default value and any
          /// struct members, SDOs recurse into their own DOType. Each item's exceptions are
          /// discarded, so one item that throws does not stop the rest.
          /// </summary>
          protected void AddDOTypeNodeToTree(string key, TreeNode inTreeNodem)
        {
            object[] obj = LNodeType_DOTypeToTDA(key);
            // item_index follows the item's position in obj; it equals the position of the child
            // just added only while inTreeNodem started empty and each item added exactly one
            // child.
            int item_index = 0;
            foreach (IEC61850_SCL_2_0.tBaseElement node in obj)
            {
                // The comparison is on the exact type name, so a subclass of one of these types
                // matches no branch but still advances item_index.
                if (node.GetType().ToString() == "IEC61850_SCL_2_0.tDA")
                {
                    try
                    {
                        IEC61850_SCL_2_0.tDA tda = (IEC61850_SCL_2_0.tDA)node;

                        if (tda != null)
                        {
                            TreeNode tn = AddTreeNode(string.Format("{0}", tda.name), inTreeNodem, tda);
                                                        
                            if (tn.Tag is IEC61850_SCL_2_0.tDA)
                            {
                                // A DA's Val gives the node's starting userValue; DOI values
                                // applied later by setNodeTreeToValue replace it.
                                if(tda.Val!=null)
                                    ((IEC61850_SCL_2_0.tDA)tn.Tag).userValue = tda.Val[0].Value.ToString();
                            }
                            // Struct members are attached under the DA node at item_index; for a
                            // type id that is not a DAType, such as an enum id, AddDATypeToBDA
                            // returns without adding anything.
                            AddDATypeToBDA(inTreeNodem, item_index, tda.type);
                        }
                    }
                    catch(System.Exception ex)
                    {
                        string s = ex.Message;
                    }
                }
                else if (node.GetType().ToString() == "IEC61850_SCL_2_0.tDO")
                {
                    try
                    {
                        IEC61850_SCL_2_0.tDO tdo = (IEC61850_SCL_2_0.tDO)node;
                        if (tdo != null)
                        {
                            AddTreeNode(string.Format("{0}", tdo.name), inTreeNodem, tdo);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        string s = ex.Message;
                    }
                }
                else if (node.GetType().ToString() == "IEC61850_SCL_2_0.tSDO")
                {
                    try
                    {
                        IEC61850_SCL_2_0.tSDO sdo = (IEC61850_SCL_2_0.tSDO)node;
                        if (sdo != null)
                        {
                            AddTreeNode(string.Format("{0}", sdo.name), inTreeNodem, sdo);
                            // The SDO node is found by item_index and filled from the SDO's own
                            // DOType, so nested SDOs are expanded to any depth.
                            AddDOTypeNodeToTree(sdo.type, inTreeNodem.Nodes[item_index]);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        string s = ex.Message;
                    }
                }
                // Advanced for every item, including ones whose branch threw, which keeps it in
                // step with obj.
                item_index++;
            }
        }

        /// <summary>
        /// Same layout as the LN0 version but with only two group nodes, Data Sets at 0 and Report
        /// Control at 1, so data objects start at position 2 and AddNodeToLNodeTreeLNInstance reads
        /// them with offset 2.
        /// </summary>
        private void AddNodeToLNodeTreeLN(IEC61850_SCL_2_0.tLN ln, TreeNode inTreeNodem)
        {
            inTreeNodem.Nodes.Add(new System.Windows.Forms.TreeNode(string.Format("{0}", "Data Sets")));
            if (ln.DataSet != null)
            {
                AddDataSetToTree(ln.DataSet, inTreeNodem.Nodes[0]);
            }
            inTreeNodem.Nodes.Add(new System.Windows.Forms.TreeNode(string.Format("{0}", "Report Control")));
            if (ln.ReportControl != null)
            {
                AddReportControlToTree(ln.ReportControl, inTreeNodem.Nodes[1]);
            }
            object[] dos = LDevice_LnTypeToTDO(ln.lnType);
            int offset = 2;
            for (int itemIndex = offset; itemIndex < ((IEC61850_SCL_2_0.tDO[])dos).Length + offset; itemIndex++)
            {
                AddTreeNode(string.Format("{0}", ((IEC61850_SCL_2_0.tDO[])dos)[itemIndex - offset].name), inTreeNodem, ((IEC61850_SCL_2_0.tDO[])dos)[itemIndex - offset]);
                AddDOTypeNodeToTree(((IEC61850_SCL_2_0.tDO[])dos)[itemIndex - offset].type, inTreeNodem.Nodes[itemIndex]);
                if (ln.DOI != null)
                {
                    setNodeTreeToValue(ln.DOI, inTreeNodem.Nodes[itemIndex]);
                }
            }
        }

        /// <summary>
        /// Adds one node per data set, then one child per member under it, labeled with a reference
        /// built from the IED name and the member's fields.
        /// </summary>
        private void AddDataSetToTree(IEC61850_SCL_2_0.tDataSet[] dataSets, TreeNode inTree)
        {
            int dataSetIndex = 0;
            foreach (IEC61850_SCL_2_0.tDataSet d in dataSets)
            {
                AddRefTreeNode(string.Format("{0}", d.name), inTree, d);
                // Each data set node is appended in turn, so its position equals dataSetIndex only while
                // the group node starts empty.
                TreeNode element = inTree.Nodes[dataSetIndex];

                // Members that are neither tFCCB nor tFCDA add no node.
                foreach (var item in d.Items)
                {
                    string typeFullName = item.GetType().ToString();
                    if (typeFullName == "IEC61850_SCL_2_0.tFCCB")
                    {
                        IEC61850_SCL_2_0.tFCCB fccb = (IEC61850_SCL_2_0.tFCCB)item;
                        // Five parents up from the Data Sets group are the LN, logical device,
                        // server, access point and IED nodes, so host is the IED name. With host
                        // IED1, ldInst LD0, empty prefix, lnClass XCBR, lnInst 1 and cbName rcb
                        // the label is IED1LD0/XCBR1.rcb.
                        string host = inTree.Parent.Parent.Parent.Parent.Parent.Text;

                        AddRefTreeNode(string.Format("{0}{1}/{2}{3}{4}.{5}", host, fccb.ldInst, fccb.prefix,
                            fccb.lnClass, fccb.lnInst, fccb.cbName),
                            element, fccb);
                    }
                    else if (typeFullName == "IEC61850_SCL_2_0.tFCDA")
                    {
                        IEC61850_SCL_2_0.tFCDA fcda = (IEC61850_SCL_2_0.tFCDA)item;
                        string host = inTree.Parent.Parent.Parent.Parent.Parent.Text;

                        // Same label shape with doName after the dot, e.g. IED1LD0/XCBR1.Pos.
                        AddRefTreeNode(string.Format("{0}{1}/{2}{3}{4}.{5}", host, fcda.ldInst, fcda.prefix,
                            fcda.lnClass, fcda.lnInst, fcda.doName),
                            element, fcda);
                    }
                }

                dataSetIndex++;
            }
        }

        /// <summary>
        /// One node per report control, with an RptEnabled child only when that element is present.
        /// </summary>
        private void AddReportControlToTree(IEC61850_SCL_2_0.tReportControl[] rControls, TreeNode inTree)
        {
            foreach (IEC61850_SCL_2_0.tReportControl rpControl in rControls)
            {
                TreeNode rpNode = AddRefTreeNode(string.Format("{0}", rpControl.name), inTree, rpControl);

                if (rpControl.RptEnabled != null)
                {
                    AddRefTreeNode(string.Format("{0}", "RptEnabled"), rpNode, rpControl.RptEnabled);
                }
            }
        }

        /// <summary>
        /// The whole SettingControl becomes one SGCB node with no children.
        /// </summary>
        private void AddSettingControlToTree(IEC61850_SCL_2_0.tSettingControl sControl, TreeNode inTree)
        {
            AddRefTreeNode(string.Format("{0}", "SGCB"), inTree, sControl);
        }

        /// <summary>
        /// Adds the BDAs of DAType da_itemType under the child at position index of inTreeNodem. A
        /// null id or one that names no DAType adds nothing.
        /// </summary>
        private void AddDATypeToBDA(TreeNode inTreeNodem, int index, string da_itemType)
        {
            if (da_itemType == null)
            {
                return;
            }
            object[] obj = LNodeType_DATypeToBDA(da_itemType);
            if (obj == null) 
            {
                return;
            }
            TreeNode current = inTreeNodem.Nodes[index];
            int bda_itemno = 0;
            foreach (IEC61850_SCL_2_0.tBDA node in obj)
            {
                TreeNode tn = AddTreeNode(string.Format("{0}", node.name), current, node);
                if (node.Val != null)
                {
                    if ((tn.Tag is IEC61850_SCL_2_0.tBDA))
                    {
                        ((IEC61850_SCL_2_0.tBDA)tn.Tag).userValue = node.Val[0].Value.ToString();
                    }
                }
                // Only a BDA whose bType is exactly Struct is expanded further.
                if (node.bType.CompareTo("Struct") == 0)
                {
                    // Recursion passes current and this BDA's position, so nested members land
                    // under the struct member's own node and structs nest to any depth.
                    AddDATypeToBDA(current, bda_itemno, node.type);
                }
                bda_itemno++;
            }
        }

        /// <summary>
        /// Linear search by id returning the first matching DAType's BDA array, or null;
        /// InsertEnumType and AddDATypeToBDA also use the null to tell enum or unknown ids apart
        /// from DAType ids.
        /// </summary>
        public object[] LNodeType_DATypeToBDA(string type)
        {
            foreach (IEC61850_SCL_2_0.tDAType dat in scl.DataTypeTemplates.DAType)
            {
                if (dat.id == type)
                    return dat.BDA;
            }

            return null;
        }

        #region "ICD Writer"

        /// <summary>
        /// treeView를 기반으로 IED를 작성
        /// </summary>
        public void writeIED(DataPointList datapoint)
        {
            // Writes IED, RTU, device-profile, data-set, report and data-point rows for each IED
            // whose tree node IsChecked accepts. The model arrays and the tree children are walked
            // with parallel indexes, and every skip still advances the index, so later elements
            // stay matched with their nodes.
            if (scl == null)
                return;
            if (scl.IED == null) return;

            // IED roots are read from tree position 2 on; writeSubNetwork reads the Communication
            // root at position 1.
            int ied_index = 2;

            foreach (IEC61850_SCL_2_0.tIED ied in scl.IED)
            {
                TreeNode currtpnNodeIED = m_treeView.Nodes[ied_index];
                if (!this.IsChecked(currtpnNodeIED))
                {
                    ied_index++;
                    continue;
                }

                // IED_Write calls setSingleIEDExport, so the IED's own ICD file is written here
                // before its device rows.
                this.IED_Write(datapoint.node_IEDList, ied);
                this.IED_DeviceRTU(datapoint.node_RTUList, datapoint.node_StationList, ied);
               
                if (ied.AccessPoint != null)
                {
                    // Starts at 1 because child 0 of every IED node is the Services node built by
                    // iedTreeView.
                    int access_index = 1;
                    foreach (IEC61850_SCL_2_0.tAccessPoint accessPoint in ied.AccessPoint)
                    {
                        TreeNode currtpnNodeAccessPoint = currtpnNodeIED.Nodes[access_index];
                        if (!this.IsChecked(currtpnNodeAccessPoint))
                        {
                            access_index++;
                            continue;
                        }
                        if (accessPoint.Items != null)
                        {
                            int server_index = 0;
                            foreach (IEC61850_SCL_2_0.tServer item in accessPoint.Items)
                            {
                                TreeNode currtpnNodeServer = currtpnNodeAccessPoint.Nodes[server_index];
                                if (!this.IsChecked(currtpnNodeServer))
                                {
                                    server_index++;
                                    continue;
                                }
                                if (item.LDevice != null)
                                {
                                    int logic_index = 0;
                                    foreach (IEC61850_SCL_2_0.tLDevice logicalDevice in item.LDevice)
                                    {
                                        TreeNode currtpnNodeLDevice = currtpnNodeServer.Nodes[logic_index];
                                        if (!this.IsChecked(currtpnNodeLDevice))
                                        {
                                            logic_index++;
                                            continue;
                                        }
                                        string iedName = string.Format("{0}", ied.name);
                                        // The station name is the first field of the first station
                                        // row, so writeSubStation must already have run;
                                        // IED_DeviceRTU and this line both read
                                        // node_StationList[0], which throws
                                        // ArgumentOutOfRangeException on an empty list.
                                        string stationName = datapoint.node_StationList[0].Split(Separate)[0];

                                        // One device-profile row per exported logical device,
                                        // keyed by IED name plus inst.
                                        this.SCLHeader_DeviceProfile(ied, logicalDevice.inst, ref datapoint.node_DeviceProfileList);
                                        this.SCLIED_DevcieInstance(datapoint, currtpnNodeLDevice, logicalDevice, iedName, stationName);
                                        logic_index++;
                                    }
                                }
                                server_index++;
                            }
                        }
                        access_index++;
                    }
                }
                ied_index++;
            }
            
        }
        /// <summary>
        /// The LN0 node at Nodes[0] is handed on without a check here, leaving its check to
        /// AddNodeToLNodeTreeLN0Instance, while LN nodes from Nodes[1] are skipped when unchecked.
        /// Data is cleared before each LN. Returns true in every case.
        /// </summary>
        private bool SCLIED_DevcieInstance(DataPointList datapoint, TreeNode inTreeNode, IEC61850_SCL_2_0.tLDevice ldevice, string deviceName, string stationName)
        {
            string Data = null;
            this.AddNodeToLNodeTreeLN0Instance(ldevice.LN0, inTreeNode.Nodes[0], ref Data, deviceName, stationName, datapoint);

            if (ldevice.LN != null)
            {
                int index = 1;
                foreach (IEC61850_SCL_2_0.tLN inLN in ldevice.LN)
                {
                    Data = null;
                    if (!this.IsChecked(inTreeNode.Nodes[index]))
                    {
                        index++;
                        continue;
                    }
                    this.AddNodeToLNodeTreeLNInstance(inLN, inTreeNode.Nodes[index], ref Data, deviceName, stationName, datapoint);
                    index++;
                }
              
            }
            return true;
        }

        /// <summary>
        /// Writes the data-set and report rows of one LN, then for each checked data object passes
        /// its DOType, path text and matching DOI items to the instance dispatcher together with
        /// the status and analog lists.
        /// </summary>
        private void AddNodeToLNodeTreeLNInstance(IEC61850_SCL_2_0.tLN ln, TreeNode inTreeNodem, ref string strData, string strDeviceName, string strStationName,
            DataPointList datapoint)
        {
            if (!this.IsChecked(inTreeNodem))
            {
                return;
            }
            if (ln.DataSet != null)
            {
                // Data Sets is child 0 and Report Control child 1 of every LN node, as laid out by
                // AddNodeToLNodeTreeLN.
                this.DataSetMemory(ln.DataSet, inTreeNodem.Nodes[0], ref datapoint.node_DataSetList);
            }
            if (ln.ReportControl != null)
            {
                this.ReportControlMemory(ln.ReportControl, inTreeNodem.Nodes[1], ref datapoint.node_ReportControlList);
            }
            int offset = 2;
            object[] dos = LDevice_LnTypeToTDO(ln.lnType);
            // Data object i of the LNodeType is tree child i + 2.
            for (int item_index = 0; item_index < ((IEC61850_SCL_2_0.tDO[])dos).Length; item_index++)
            {
                // Reset for each data object so text built for one does not carry over to the
                // next.
                strData = null;
                string[] name_spitTemp = fullPathSplite(inTreeNodem.Nodes[item_index + offset]);

                if (this.IsChecked(inTreeNodem.Nodes[item_index + offset]))
                {
                    // With path parts a, b and c at positions 3, 4 and 5 and device IED1, these
                    // lines give a b.c; then a b.c;a b.c; after the doubling, then a b.c;a
                    // b.c;IED1.
                    strData = string.Format("{0} {1}.{2}", name_spitTemp[3], name_spitTemp[4], name_spitTemp[5]);
                    strData += ";";
                    strData += strData;
                    strData += strDeviceName;
                    // The DOI is matched on part 4 or part 5 of the path; null when none matches.
                    object[] obj = this.getDainst(ln, name_spitTemp);
                    LNodeType_DOTypeToEventInstance(((IEC61850_SCL_2_0.tDO[])dos)[item_index].type, inTreeNodem.Nodes[item_index + offset], ref strData, strDeviceName, strStationName, ref datapoint.node_StatusList, ref datapoint.node_AnalogList, base.m_treeView, obj);
                }
            }
        }

        /// <summary>
        /// Returns the Items of the first DOI whose name equals strTemp[4] or strTemp[5], or null
        /// when the LN has no DOIs or none matches.
        /// </summary>
        private object[] getDainst(IEC61850_SCL_2_0.tLN ln, string[] strTemp)
        {
            object[] res = null;

            if (ln.DOI != null)
            {
                foreach (var DOI in ln.DOI)
                {
                    if (DOI.name == strTemp[4]
                        || DOI.name == strTemp[5])
                    {
                        if (DOI.name != null)
                        {
                            res = DOI.Items;
                            break;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Like the LN version, with offset 3 for the three group nodes, but it builds text for
        /// every data object without checking its node, passes the whole DOI array instead of one
        /// DOI's items, and also writes template profile rows. Both called methods return at once
        /// for an unchecked data-object node.
        /// </summary>
        private void AddNodeToLNodeTreeLN0Instance(
            IEC61850_SCL_2_0.LN0 ln,
            TreeNode inTreeNodem,
            ref string strData,
            string strDeviceName, string strStationName,
            DataPointList datapoint)
         {
             if (!this.IsChecked(inTreeNodem))
             {
                 return;
             }
             if (ln.DataSet != null)
             {
                 this.DataSetMemory(ln.DataSet, inTreeNodem.Nodes[0], ref datapoint.node_DataSetList);
             }
             if (ln.ReportControl != null)
             {
                 this.ReportControlMemory(ln.ReportControl, inTreeNodem.Nodes[1], ref datapoint.node_ReportControlList);
             }

             int offset = 3;
             object[] dos = LDevice_LnTypeToTDO(ln.lnType);
             for (int item_index = 0; item_index < dos.Length; item_index++)
             {
                 strData = null;
                 string[] name_spitTemp = fullPathSplite(inTreeNodem.Nodes[item_index + offset]);
                
                 // Same text as in the LN version: for parts a, b, c and device IED1 it becomes a
                 // b.c;a b.c;IED1.
                 strData = string.Format("{0} {1}.{2}", name_spitTemp[3], name_spitTemp[4], name_spitTemp[5]);
                 strData += ";";
                 strData += strData;
                 strData += strDeviceName;

                 this.LNodeType_DOTypeToEventInstance(((IEC61850_SCL_2_0.tDO[])dos)[item_index].type,
                   inTreeNodem.Nodes[item_index + offset],
                   ref strData, strDeviceName, strStationName,
                   ref datapoint.node_StatusList, ref datapoint.node_AnalogList,
                   base.m_treeView,
                   ln.DOI);

                
                 // strData is passed by ref to both calls, so whatever the instance call leaves in
                 // it is what the template call starts from.
                 this.LNodeType_DOTypeToEventTamplate(((IEC61850_SCL_2_0.tDO[])dos)[item_index].type,
                   inTreeNodem.Nodes[item_index + offset],
                   ref strData, strDeviceName,
                   ref datapoint.node_StatusProfileList, ref datapoint.node_AnalogProfileList,
                   base.m_treeView,
                   ln.DOI);
                
             }
        }

        /// <summary>
        /// Finds the DOType with id type and hands its cdc, items and the row lists to
        /// SCLInstanceDispatcher. There is no break, so each DOType with that id is dispatched, and
        /// an unknown id dispatches nothing.
        /// </summary>
        public void LNodeType_DOTypeToEventInstance(string type, TreeNode tn,
                    ref string strData, string strDeviceName, string strStationName,
                    ref List<string> statusList, ref List<string> analogList,
                    SIL.FieldWorks.Common.Controls.TriStateTreeView TreeConrol,
                    object[] tDOs)
        {
            if (!this.IsChecked(tn))
                return;
            string currentFc = "1";

            foreach (var doType in scl.DataTypeTemplates.DOType)
            {
                if (doType.id == type)
                {
                    SCLInstanceDispatcher.Instance.ExecuteEventInstance(doType.cdc, doType.Items, tn, ref strData, strDeviceName, strStationName, currentFc, ref statusList, ref analogList, TreeConrol, tDOs);
                }
            }

        }

        /// <summary>
        /// Same lookup as LNodeType_DOTypeToEventInstance, feeding the status and analog profile
        /// lists through SCLTemplateDispatcher instead.
        /// </summary>
        public void LNodeType_DOTypeToEventTamplate(string type, TreeNode tn,
                    ref string strData, string strDeviceName, 
                    ref List<string> statusProfileList, ref List<string> analogProfileList,
                    SIL.FieldWorks.Common.Controls.TriStateTreeView TreeConrol,
                    object[] tDOs)
        {
            if (!this.IsChecked(tn))
                return;
            foreach (var doType in scl.DataTypeTemplates.DOType)
            {
                if (doType.id == type)
                {
                    SCLTemplateDispatcher.Instance.ExecuteEventTemplate(doType.cdc, doType.Items, tn, ref strData, strDeviceName, ref statusProfileList, ref analogProfileList, TreeConrol, tDOs); 
                }
            }
        }
        /// <summary>
        /// Adds one row per report control. The fields are path part 0, the report ID, the control
        /// block reference, four trigger flags and the integrity period, the data-set reference,
        /// confRev, eight OptFields flags, bufTime and a trailing empty field.
        /// </summary>
        private void ReportControlMemory(IEC61850_SCL_2_0.tReportControl[] rControls, TreeNode inTree, ref List<string> reportList)
        {
            if (!this.IsChecked(inTree))
                return;
            foreach (IEC61850_SCL_2_0.tReportControl rpControl in rControls)
            {
                string temp = null;
                // The path of the Report Control group node is the same for every control in this
                // loop.
                string[] name_split = fullPathSplite(inTree);
                temp += name_split[0];
                temp += Separate;
                temp += string.Format("{0}/{1}", name_split[3], rpControl.rptID);
                temp += Separate;
                // With path parts p3 and p4 and control rcb, a buffered control gives p3/p4$BR$rcb
                // and an unbuffered one p3/p4$RP$rcb.
                if (rpControl.buffered)
                {
                    temp += string.Format("{0}/{1}$BR${2}", name_split[3], name_split[4], rpControl.name);
                }
                else
                {
                    temp += string.Format("{0}/{1}$RP${2}", name_split[3], name_split[4], rpControl.name);
                }
                temp += Separate;
                // Booleans appended to a string become True or False.
                if (rpControl.TrgOps != null)
                {
                    temp += rpControl.TrgOps.dchg;
                    temp += Separate;
                    temp += rpControl.TrgOps.qchg;
                    temp += Separate;
                    temp += rpControl.TrgOps.dupd;
                    temp += Separate;
                    temp += rpControl.TrgOps.period;
                    temp += Separate;
                    temp += rpControl.intgPd;
                    temp += Separate;
                }
                else
                {
                    // Without TrgOps the row keeps its column count: four False flags and an
                    // integrity period of 0.
                    temp += false;
                    temp += Separate;
                    temp += false;
                    temp += Separate;
                    temp += false;
                    temp += Separate;
                    temp += false;
                    temp += Separate;
                    temp += 0;
                    temp += Separate;
                }
                // A control without datSet leaves this field empty, with only the separator after
                // it.
                if (rpControl.datSet != null)
                {
                    temp += string.Format("{0}/{1}${2}", name_split[3], name_split[4], rpControl.datSet);
                }
                temp += Separate;
                temp += rpControl.confRev;
                temp += Separate;
                temp += rpControl.OptFields.seqNum;
                temp += Separate;
                temp += rpControl.OptFields.timeStamp;
                temp += Separate;
                temp += rpControl.OptFields.reasonCode;
                temp += Separate;
                temp += rpControl.OptFields.dataSet;
                temp += Separate;
                temp += rpControl.OptFields.bufOvfl;
                temp += Separate;
                temp += rpControl.OptFields.entryID;
                temp += Separate;
                temp += rpControl.OptFields.dataRef;
                temp += Separate;
                temp += rpControl.OptFields.configRef;
                temp += Separate;
                temp += rpControl.bufTime;
                temp += Separate;
                // 사용하지 않음
                temp += Separate;

                reportList.Add(temp);
            }
       }
        /// <summary>
        /// Adds one row per data set: its reference, path part 0, the comma-joined member
        /// references, two 0 fields and the padding from CommonDef.DummyTap.
        /// </summary>
        private void DataSetMemory(IEC61850_SCL_2_0.tDataSet[] dataSets, TreeNode inTree, ref List<string> datasetList)
        {
            if (!this.IsChecked(inTree))
                return;
            foreach (IEC61850_SCL_2_0.tDataSet d in dataSets)
            {
                string[] name_split = fullPathSplite(inTree);
                List<string> memberList = new List<string>();
                foreach (object item in d.Items)
                {
                    string typeFullName = item.GetType().ToString();
                    if (typeFullName == "IEC61850_SCL_2_0.tFCCB")
                    {
                        IEC61850_SCL_2_0.tFCCB fccb = (IEC61850_SCL_2_0.tFCCB)item;
                        // Each dot-separated part of cbName is appended after a $ below.
                        string[] namespits = fccb.cbName.Split(new Char[] { '.' });

                        string host = inTree.Parent.Parent.Parent.Parent.Parent.Text;
                        // For host IED1, ldInst LD0, empty prefix, lnClass XCBR, lnInst 1 and fc
                        // ST this starts IED1LD0/XCBR1$ST; name parts and attribute parts are then
                        // added, each after a $.
                        string temp = string.Format(@"{0}{1}/{2}{3}{4}${5}", host, fccb.ldInst, fccb.prefix,
                         fccb.lnClass, fccb.lnInst, fccb.fc);

                        foreach (string s in namespits)
                        {
                            temp += "$";
                            temp += s;
                        }

                        // Empty parts are skipped, so a daName of a..b adds $a$b.
                        if (!string.IsNullOrEmpty(fccb.daName))
                        {
                            string[] daSpits = fccb.daName.Split('.');
                            foreach (string daStr in daSpits)
                            {
                                if (string.IsNullOrEmpty(daStr))
                                    continue;
                                temp += "$";
                                temp += daStr;
                            }
                        }
                  
                        memberList.Add(temp);
                    }
                    else if (typeFullName == "IEC61850_SCL_2_0.tFCDA")
                    {
                        IEC61850_SCL_2_0.tFCDA fcda = (IEC61850_SCL_2_0.tFCDA)item;
                        // For doName Pos and daName stVal, with the start above, the member
                        // becomes IED1LD0/XCBR1$ST$Pos$stVal.
                        string[] namespits = fcda.doName.Split(new Char[] { '.' });                  

                        string host = inTree.Parent.Parent.Parent.Parent.Parent.Text;
                        string temp = string.Format(@"{0}{1}/{2}{3}{4}${5}", host, fcda.ldInst, fcda.prefix,
                            fcda.lnClass, fcda.lnInst, fcda.fc);

                        foreach (string s in namespits)
                        {
                            temp += "$";
                            temp += s;
                        }

                        if (!string.IsNullOrEmpty(fcda.daName))
                        {
                            string[] daSpits = fcda.daName.Split('.');
                            foreach (string daStr in daSpits)
                            {
                                if (string.IsNullOrEmpty(daStr))
                                    continue;
                                temp += "$";
                                temp += daStr;
                            }
                        }
                        memberList.Add(temp);
                    }


                }

                string strDatasetTemp = null;
                // The row starts with p3/p4$name, built from path parts 3 and 4 and the data-set
                // name.
                strDatasetTemp += string.Format(@"{0}/{1}${2}", name_split[3], name_split[4], d.name);
                strDatasetTemp += Separate;
                strDatasetTemp += name_split[0];
                strDatasetTemp += Separate;
                foreach (string c in memberList) { strDatasetTemp += c; strDatasetTemp += ","; }
                // Removes the comma after the last member; with no members it removes the
                // separator after path part 0 instead.
                strDatasetTemp = strDatasetTemp.Substring(0, strDatasetTemp.Length - 1);
                strDatasetTemp += Separate;
                strDatasetTemp += "0";
                strDatasetTemp += Separate;
                strDatasetTemp += "0";
                strDatasetTemp += Separate;
                CommonDef.DummyTap(6, ref strDatasetTemp);
                datasetList.Add(strDatasetTemp);
            }
        }       

        /// <summary>
        /// Device profile 입력
        /// </summary>
        /// <param name="ied"></param>
        /// <param name="device_inst"></param>
        /// <param name="deviceProfile"></param>
        /// <returns></returns>
        public bool SCLHeader_DeviceProfile(IEC61850_SCL_2_0.tIED ied, string device_inst, ref List<string> deviceProfile)
        {
            // Adds the row IED name plus inst; manufacturer; configVersion; and returns true in
            // every case.
            string temp = null;
            temp += string.Format("{0}{1}", ied.name, device_inst);
            temp += Separate;
            temp += ied.manufacturer;
            temp += Separate;
            temp += ied.configVersion;
            temp += Separate;
            deviceProfile.Add(temp);


            return true;
        }

        /// <summary>
        /// Row: IED name; manufacturer; path of the ICD file that setSingleIEDExport writes for
        /// this IED.
        /// </summary>
        private void IED_Write(List<string> node_IEDList, IEC61850_SCL_2_0.tIED ied)
        {
            
            string temp = null;
            temp += ied.name;
            temp += Separate;
            temp += ied.manufacturer;
            temp += Separate;
            temp += setSingleIEDExport(ied.name);
            temp += Separate;
            node_IEDList.Add(temp);
        }

        /// <summary>
        /// Writes an SCL file holding only the named IED, the subnetwork and connected AP that
        /// reference it, a fixed header, and the LNodeType, DOType, DAType and EnumType entries
        /// reachable from its logical nodes. Returns the file path, or an empty string when the
        /// model has no IEDs.
        /// </summary>
        public override string setSingleIEDExport(string name)
        {
            IEC61850_SCL_2_0.SCL tempscl = new IEC61850_SCL_2_0.SCL();

            //Communication
            if (this.scl.Communication != null)
            {
                // tempscl.Communication is rebuilt on each pass until a subnetwork holds the
                // matching AP. It keeps that subnetwork, or the last one with a null ConnectedAP
                // if none matched.
                foreach (IEC61850_SCL_2_0.tSubNetwork subN in this.scl.Communication.SubNetwork)
                {
                    tempscl.Communication = new IEC61850_SCL_2_0.tCommunication();
                    tempscl.Communication.SubNetwork = new IEC61850_SCL_2_0.tSubNetwork[1];
                    tempscl.Communication.SubNetwork[0] = new IEC61850_SCL_2_0.tSubNetwork();

                    tempscl.Communication.SubNetwork[0].name = subN.name;
                    tempscl.Communication.SubNetwork[0].type = subN.type;

                    // A subnetwork without connected APs matches nothing.
                    foreach (IEC61850_SCL_2_0.tConnectedAP connectAP in subN.ConnectedAP ?? new IEC61850_SCL_2_0.tConnectedAP[0])
                    {
                        // When several APs in one subnetwork name the IED, the last one is kept.
                        if (name == connectAP.iedName)
                        {
                            tempscl.Communication.SubNetwork[0].ConnectedAP = new IEC61850_SCL_2_0.tConnectedAP[1];
                            tempscl.Communication.SubNetwork[0].ConnectedAP[0] = new IEC61850_SCL_2_0.tConnectedAP();
                            tempscl.Communication.SubNetwork[0].ConnectedAP[0] = connectAP;
                        }
                    }
                    // Stops at the first subnetwork holding a match.
                    if (tempscl.Communication.SubNetwork[0].ConnectedAP != null)
                        break;
                }
            }
            //IED

            List<IEC61850_SCL_2_0.tIED> iedList = new List<IEC61850_SCL_2_0.tIED>();
            // Each dictionary is keyed by type id, so a type used by many logical nodes is written
            // once.
            Dictionary<string, IEC61850_SCL_2_0.tLNodeType> lnodeDict = new Dictionary<string, IEC61850_SCL_2_0.tLNodeType>();
            Dictionary<string, IEC61850_SCL_2_0.tDOType> doTypeDict = new Dictionary<string, IEC61850_SCL_2_0.tDOType>();
            Dictionary<string, IEC61850_SCL_2_0.tBaseElement> lDAorSDOTypeDict = new Dictionary<string, IEC61850_SCL_2_0.tBaseElement>();
            Dictionary<string, IEC61850_SCL_2_0.tEnumType> enumType = new Dictionary<string, IEC61850_SCL_2_0.tEnumType>();
            Dictionary<string, IEC61850_SCL_2_0.tDAType> datype = new Dictionary<string, IEC61850_SCL_2_0.tDAType>();

            if (this.scl.IED == null) return "";
            foreach (IEC61850_SCL_2_0.tIED tempIED in this.scl.IED)
            {
                // Every IED with this name contributes templates, while only the first becomes the
                // file's IED.
                if (name == tempIED.name)
                {
                    iedList.Add(tempIED);
                    if (tempIED.AccessPoint != null)
                    {
                        foreach (IEC61850_SCL_2_0.tAccessPoint accessPoint in tempIED.AccessPoint)
                        {
                            if (accessPoint.Items != null)
                            {
                                foreach (IEC61850_SCL_2_0.tServer serv in accessPoint.Items)
                                {
                                    if (serv.LDevice != null)
                                    {
                                        foreach (IEC61850_SCL_2_0.tLDevice lDevice in serv.LDevice)
                                        {
                                            // Both the LN0 type and each LN type are followed down
                                            // to DO, DA and enum types.
                                            InsertLNodeType(lDevice.LN0.lnType, lnodeDict, doTypeDict, lDAorSDOTypeDict, enumType, datype);
                                            if (lDevice.LN != null)
                                            {
                                                foreach (IEC61850_SCL_2_0.tLN lNode in lDevice.LN)
                                                {
                                                    InsertLNodeType(lNode.lnType, lnodeDict, doTypeDict, lDAorSDOTypeDict, enumType, datype);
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
            // The new header is built from fixed values and the IEDName name structure; nothing
            // else of the source header is carried over.
            tempscl.Header = new IEC61850_SCL_2_0.tHeader();
            tempscl.Header.id = "Anygate";
            tempscl.Header.toolID = "PowerSceneSCLToPWS";
            tempscl.Header.nameStructure = IEC61850_SCL_2_0.tHeaderNameStructure.IEDName;

            tempscl.IED = new IEC61850_SCL_2_0.tIED[1];
            tempscl.IED[0] = new IEC61850_SCL_2_0.tIED();
            // name must match an IED in the model, because iedList[0] is read with no check.
            tempscl.IED[0] = iedList[0];

            tempscl.DataTypeTemplates = new IEC61850_SCL_2_0.tDataTypeTemplates();
            // Dictionary values are copied into fresh arrays; the element created by new is
            // replaced at once by the stored type.
            tempscl.DataTypeTemplates.LNodeType = new IEC61850_SCL_2_0.tLNodeType[lnodeDict.Count];
            int dictIndex = 0;
            foreach (KeyValuePair<string, IEC61850_SCL_2_0.tLNodeType> pair in lnodeDict)
            {
                tempscl.DataTypeTemplates.LNodeType[dictIndex] = new IEC61850_SCL_2_0.tLNodeType();
                tempscl.DataTypeTemplates.LNodeType[dictIndex] = pair.Value;
                dictIndex++;
            }

            tempscl.DataTypeTemplates.DOType = new IEC61850_SCL_2_0.tDOType[doTypeDict.Count];
            dictIndex = 0;
            foreach (KeyValuePair<string, IEC61850_SCL_2_0.tDOType> pair in doTypeDict)
            {
                tempscl.DataTypeTemplates.DOType[dictIndex] = new IEC61850_SCL_2_0.tDOType();
                tempscl.DataTypeTemplates.DOType[dictIndex] = pair.Value;
                dictIndex++;
            }

            tempscl.DataTypeTemplates.DAType = new IEC61850_SCL_2_0.tDAType[datype.Count];
            dictIndex = 0;
            foreach (KeyValuePair<string, IEC61850_SCL_2_0.tDAType> pair in datype)
            {
                tempscl.DataTypeTemplates.DAType[dictIndex] = new IEC61850_SCL_2_0.tDAType();
                tempscl.DataTypeTemplates.DAType[dictIndex] = pair.Value;
                dictIndex++;
            }

            tempscl.DataTypeTemplates.EnumType = new IEC61850_SCL_2_0.tEnumType[enumType.Count];
            dictIndex = 0;
            foreach (KeyValuePair<string, IEC61850_SCL_2_0.tEnumType> pair in enumType)
            {
                tempscl.DataTypeTemplates.EnumType[dictIndex] = new IEC61850_SCL_2_0.tEnumType();
                tempscl.DataTypeTemplates.EnumType[dictIndex] = pair.Value;
                dictIndex++;
            }
            // StreamWriter overwrites any existing file at that path.
            string fileName = ICDPathName(name, m_filePath);
            Serialize(tempscl, fileName);
            return fileName;
        }

        /// <summary>
        /// Builds the output path in a folder next to the executable named after the SCL file. With
        /// the executable in folder X and an SCL path ending in Station.SCD, the folder becomes X
        /// plus station, lowercased as a whole, and the result is that folder, a separator, the IED
        /// name and .icd.
        /// </summary>
        string ICDPathName(string name, string sclPath)
        {
            string fileDir = Application.ExecutablePath;
            // Keeps the trailing separator so the SCL file name can be appended directly.
            int index = fileDir.LastIndexOf(Path.DirectorySeparatorChar);
            fileDir = fileDir.Substring(0,index+1);

            int sclIndex = sclPath.LastIndexOf(Path.DirectorySeparatorChar) + 1;

            fileDir += sclPath.Substring(sclIndex,sclPath.Length-sclIndex);

            
            
            // Each Replace works on the lowercased string and removes every occurrence of the
            // extension, including any inside the executable's folder path.
            fileDir  = fileDir.ToLower().Replace(".scd", "");
            fileDir = fileDir.ToLower().Replace(".sed", "");
            fileDir = fileDir.ToLower().Replace(".ssd", "");
            fileDir = fileDir.ToLower().Replace(".xml", ""); 
            fileDir = fileDir.ToLower().Replace(".icd", "");
            fileDir = fileDir.ToLower().Replace(".cid", "");

            // Creates the folder on first use; an existing folder is reused.
            DirectoryInfo di = new DirectoryInfo(fileDir);
            if (!di.Exists)
                di.Create();

            // Placeholders are used out of order: folder, separator, IED name, extension.
            fileDir = string.Format("{0}{3}{1}{2}", fileDir, name,".icd", Path.DirectorySeparatorChar);

            return fileDir;
        }

        /// <summary>
        /// Writes the given model as XML; sclData must be an IEC61850_SCL_2_0.SCL or the cast
        /// throws.
        /// </summary>
        public override void Serialize(object sclData,string file)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(IEC61850_SCL_2_0.SCL));
            using (TextWriter writer = new StreamWriter(file))
            {
                serializer.Serialize(writer, (IEC61850_SCL_2_0.SCL)sclData);
            }
        }

        /// <summary>
        /// Writes the current model, overwriting any existing file.
        /// </summary>
        public override void Serialize(string file)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(IEC61850_SCL_2_0.SCL));
            using (TextWriter writer = new StreamWriter(file))
            {
                serializer.Serialize(writer, this.scl);
            }
        }

        /// <summary>
        /// Unlike readSCLData, exceptions from opening or parsing reach the caller, and scl is then
        /// left unchanged.
        /// </summary>
        public override void Deserialize(string file)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(IEC61850_SCL_2_0.SCL));
            using (FileStream fs = File.OpenRead(file))
            {
                this.scl = (IEC61850_SCL_2_0.SCL)serializer.Deserialize(fs);
            }
        }
  
        /// <summary>
        /// Enum.txt 작성
        /// </summary>
        /// <param name="enums"></param>
        public void writeEnums(List<string> enums)
        {
            // Adds one row per EnumType except those whose id contains SIUnit or multiplier:
            // $id_Status, the value count, then the values, each followed by a separator.
            if (this.scl == null) return;
            if (scl.DataTypeTemplates == null) return;
            if (scl.DataTypeTemplates.EnumType == null) return;

            foreach (IEC61850_SCL_2_0.tEnumType eType in this.scl.DataTypeTemplates.EnumType)
            {
                if (eType.id.Contains("SIUnit") || eType.id.Contains("multiplier")) continue;
                string temp = null;
                temp = string.Format("${0}{1}", eType.id, "_Status");
                temp += Separate;
                if (eType.EnumVal != null)
                {
                    // Only the first entry's ord decides the count. Ords 0, 1, 2 give count 3;
                    // ords 1, 2, 3 give count 4, with a slot for the absent 0.
                    if (eType.EnumVal[0].ord == "0") // enumVal에 ord설정이 되어 있는 경우 개수만큼 출력
                    {
                        temp += eType.EnumVal.Length;
                    }
                    else
                    {
                        temp += string.Format("{0}", eType.EnumVal.Length + 1);
                    }
                }
                else
                {
                    temp += 0;
                }
                temp += Separate;
                // The empty field is inserted only when the first entry has ord 1: with values on,
                // off, bad at ords 1 to 3 and id X the row is $X_Status;4;;on;off;bad;.
                bool bFirst = false;
                if (eType.EnumVal != null)
                {
                    foreach (IEC61850_SCL_2_0.tEnumVal eVal in eType.EnumVal)
                    {
                        if (eVal.ord == "1" && !bFirst)
                        {
                            temp += Separate;
                        }
                        temp += eVal.Value;
                        temp += Separate;
                        bFirst = true;
                    }
                }
                enums.Add(temp);
            }
            
        }

        /// <summary>
        /// Station rows come first because writeIED reads the first one for every exported IED and
        /// logical device.
        /// </summary>
        public override void writeSCL(DataPointList datapoint)
        {
            this.writeSubStation(datapoint.node_StationList);
            this.writeSubNetwork(datapoint.node_CommList,datapoint.node_CommGroupList);
            this.writeIED(datapoint);
            this.writeEnums(datapoint.node_EnumsList);
        }

        /// <summary>
        /// Adds name;1;;; per substation, or one row named Substation when the model has no
        /// Substation section; nothing is added when no model is loaded.
        /// </summary>
        private void writeSubStation(List<string> station)
        {
            if (scl == null) return;
            if (scl.Substation == null)
            {
                // PWS 노드 생성
                string temp = null;
                temp += "Substation";
                temp += Separate;
                temp += 1;
                temp += Separate;
                temp += Separate;
                temp += Separate;
                station.Add(temp);

                return;
            }
            foreach (IEC61850_SCL_2_0.tSubstation subS in scl.Substation)
            {
                string temp = null;
                temp += subS.name;
                temp += Separate;
                temp += 1;
                temp += Separate;
                temp += Separate;
                temp += Separate;
                station.Add(temp);
            }
        }

        /// <summary>
        /// Adds the default communication group row, its label chosen through
        /// CommonDef.currentCultureLanguage.
        /// </summary>
        private void setDefalutCommGroup(List<string> node_CommGroupList)
        {
            string temp = null;
            temp += CommonDef.currentCultureLanguage("기본 그룹", "Default Group");
            temp += Separate;
            node_CommGroupList.Add(temp);
        }

        /// <summary>
        /// Builds a communication row with the same columns as writeSubNetwork's rows, using fixed
        /// values where address entries would go; a null commGroupName falls back to the default
        /// group label.
        /// </summary>
        private void setDefalutCommLink(string iedName, string commGroupName, List<string> node_CommList)
        {
            string temp = null;
            temp += iedName;
            temp += Separate;
            temp += 4;
            temp += Separate;
            temp += 1;
            temp += Separate;
            temp += "127.0.0.1";
            temp += Separate;
            temp += 102;
            temp += Separate;
            CommonDef.DummyTap(19, ref temp);
            if (commGroupName == null)
            {
                temp += CommonDef.currentCultureLanguage("기본 그룹", "Default Group");
            }
            else
            {
                temp += commGroupName;
            }
            temp += Separate;
            CommonDef.DummyTap(10, ref temp);
            temp += 4;
            temp += Separate;
            temp += "'";
            temp += "1,1,999,1";
            temp += Separate;
            temp += "'";
            temp += 10;
            temp += ",";
            temp += "'";
            temp += 10;
            temp += ",";
            temp += 12;
            temp += Separate;
            temp += "'";
            temp += "00000001";
            temp += Separate;
            temp += "'";
            temp += "0001";
            temp += Separate;
            temp += "'";
            temp += "0001";
            temp += Separate;
        
            CommonDef.DummyTap(4, ref temp);                      
            temp += '1';
            temp += Separate;
            temp += '1';
            CommonDef.DummyTap(1, ref temp);

            node_CommList.Add(temp);
        }

        private void writeSubNetwork(List<string> node_CommList, List<string> node_CommGroupList)
        {
            if (scl == null) return;
            // Without a Communication section every IED gets a default link in the default group.
            if (scl.Communication == null)
            {
                if (scl.IED == null) return;
                // 통신 기본값 처리
                this.setDefalutCommGroup(node_CommGroupList);

                foreach (var ied in scl.IED)
                {
                    this.setDefalutCommLink(ied.name, null, node_CommList);
                }
                return;
            }
            // Starts with every IED name; names reached through a checked AP are removed, and the
            // rest get default links at the end.
            List<string> totalIedList = new List<string>();
            foreach (var ied in scl.IED)
            {
                totalIedList.Add(ied.name);
            }

            int subNetworkIndex = 1;
            TreeNode subNetworkNode =m_treeView.Nodes[subNetworkIndex];
            // When the Communication root is unchecked nothing is written, not even default links
            // for the IEDs.
            if (!this.IsChecked(subNetworkNode))
            {
                subNetworkIndex++;
                return ;
            }

            IEC61850_SCL_2_0.tSubNetwork[] subNetworks = scl.Communication.SubNetwork;
            // comm is cleared for each access point, so a key that an access point lacks takes its
            // default.
            Dictionary<string, string> comm = new Dictionary<string, string>();
            string currCommGroup = null;

            int subN=0;
            foreach (IEC61850_SCL_2_0.tSubNetwork subNetwork in subNetworks)
            {
                // Subnetwork i is child i of the Communication root, matching the order of
                // communicationTreeView.
                TreeNode currSubNode = subNetworkNode.Nodes[subN];
                if (!this.IsChecked(currSubNode))
                {
                    subN++;
                    continue;
                }
                try
                {
                    string temp = null;
                    temp += subNetwork.name;
                    temp += Separate;
                    // A group row is added for each checked subnetwork, before its APs are
                    // written.
                    node_CommGroupList.Add(temp);

                    currCommGroup = subNetwork.name;
                    // 한라인에 IED하나이여서 한명만 한다.
                    int APPIndex = 0;
                    foreach (IEC61850_SCL_2_0.tConnectedAP AP in subNetwork.ConnectedAP)
                    {
                        TreeNode currAPNode = currSubNode.Nodes[APPIndex];
                        if (!this.IsChecked(currAPNode))
                        {
                            APPIndex++;
                            continue;
                        }
                        if (totalIedList.Contains(AP.iedName))
                        {
                            totalIedList.Remove(AP.iedName);
                        }
                        string AP_ip = null;
                        AP_ip += AP.iedName;
                        AP_ip += Separate;
                        AP_ip += 4;
                        AP_ip += Separate;
                        AP_ip += 1;
                        AP_ip += Separate;
                        comm.Clear();
                        foreach (IEC61850_SCL_2_0.tP p in AP.Address ?? new IEC61850_SCL_2_0.tP[0])
                        {
                            // A repeated P type overwrites the earlier value.
                            comm[p.type.ToString()] = p.Value;
                        }
                        // Three outcomes per key: absent gives the default, present and non-empty
                        // gives the value, present but empty leaves the field empty. The same
                        // pattern repeats for the OSI keys below.
                        if (comm.ContainsKey("IP"))
                        {
                            if (!string.IsNullOrEmpty(comm["IP"]))
                            {
                                AP_ip += comm["IP"];
                            }
                        }
                        else
                        {
                            AP_ip += "127.0.0.1";
                        }
                        AP_ip += Separate;
                        AP_ip += 102;
                        AP_ip += Separate;
                        CommonDef.DummyTap(19, ref AP_ip);                      
                        AP_ip += subNetwork.name;
                        AP_ip += Separate;
                        CommonDef.DummyTap(10, ref AP_ip);        
                        AP_ip += 4;
                        AP_ip += Separate;
                        if (comm.ContainsKey("OSI-AP-Title"))
                        {
                            if (!string.IsNullOrEmpty(comm["OSI-AP-Title"]))
                            {
                                AP_ip += "'";
                                AP_ip += comm["OSI-AP-Title"];
                            }
                        }
                        else
                        {
                            AP_ip += "'";
                            AP_ip += "1,1,999,1";
                        }
                        AP_ip += Separate;
                        if (comm.ContainsKey("OSI-AP-Invoke"))
                        {
                            if (!string.IsNullOrEmpty(comm["OSI-AP-Invoke"]))
                            {
                                AP_ip += "'";
                                AP_ip += comm["OSI-AP-Invoke"];
                            }
                        }
                        else
                        {
                            AP_ip += "'";
                            AP_ip += "10";
                        }
                        AP_ip += ",";
                        if (comm.ContainsKey("OSI-AE-Invoke"))
                        {
                            if (!string.IsNullOrEmpty(comm["OSI-AE-Invoke"]))
                            {
                                AP_ip += "'";
                                AP_ip += comm["OSI-AE-Invoke"];
                            }
                        }
                        else
                        {
                            AP_ip += "'";
                            AP_ip += "10";
                        }
                        AP_ip += ",";
                        // The qualifier and its default carry no leading quote, unlike the other
                        // OSI fields.
                        if (comm.ContainsKey("OSI-AE-Qualifier"))
                        {
                            if (!string.IsNullOrEmpty(comm["OSI-AE-Qualifier"]))
                            {
                                AP_ip += comm["OSI-AE-Qualifier"];
                            }
                        }
                        else
                        {
                            AP_ip += "12";
                        }
                        AP_ip += Separate;
                        if (comm.ContainsKey("OSI-PSEL"))
                        {
                            if (!string.IsNullOrEmpty(comm["OSI-PSEL"]))
                            {
                                AP_ip += "'";
                                AP_ip += comm["OSI-PSEL"];
                            }
                        }
                        else
                        {
                            AP_ip += "'";
                            AP_ip += "00000001";
                        }
                        AP_ip += Separate;
                        if (comm.ContainsKey("OSI-SSEL"))
                        {
                            if (!string.IsNullOrEmpty(comm["OSI-SSEL"]))
                            {
                                AP_ip += "'";
                                AP_ip += comm["OSI-SSEL"];
                            }
                        }
                        else
                        {
                            AP_ip += "'";
                            AP_ip += "0001";
                        }
                        AP_ip += Separate;
                        if (comm.ContainsKey("OSI-TSEL"))
                        {
                            if (!string.IsNullOrEmpty(comm["OSI-TSEL"]))
                            {
                                AP_ip += "'";
                                AP_ip += comm["OSI-TSEL"];
                            }
                        }
                        else
                        {
                            AP_ip += "'";
                            AP_ip += "0001";
                        }
                        AP_ip += Separate;
                       
                        CommonDef.DummyTap(4, ref AP_ip);
                                               
                        AP_ip += '1';
                        AP_ip += Separate;
                        AP_ip += '1';
                        CommonDef.DummyTap(1, ref AP_ip);

                        node_CommList.Add(AP_ip);

                        APPIndex++;
                    }
                }
                catch(System.Exception ex)
                {
                    string s = ex.Message;
                }
                subN++;
            }
            // Leftover IEDs join the last checked subnetwork's group, or the default label when
            // none was checked.
            foreach (string iedName in totalIedList)
            {
                this.setDefalutCommLink(iedName, currCommGroup, node_CommList);
            }
            
        }
        /// <summary>
        /// DeviceRTU설정
        /// </summary>
        private string[] IED_DeviceRTU(List<string> node_RTUList, List<string> node_StationList, IEC61850_SCL_2_0.tIED ied)
        {
            // Adds the RTU row: IED name, station name, IED name again, then fixed fields and
            // padding. Returns the fields of the first station row.
            string temp = null;
            temp = string.Format("{0}", ied.name);
            temp += Separate;
            // Split on the field separator; element 0 is the station name written by
            // writeSubStation.
            string[] station_strsplit = node_StationList[0].Split(Separate);
            temp += station_strsplit[0];
            temp += Separate;
            temp += ied.name;
            temp += Separate;
            CommonDef.DummyTap(4, ref temp);
            CommonDef.DummyTap(4, ref temp);
            temp += 6000;
            CommonDef.DummyTap(6, ref temp);
            temp += 5000;
            CommonDef.DummyTap(1, ref temp);
            temp += 1;
            temp += Separate;
            CommonDef.DummyTap(39, ref temp);


            node_RTUList.Add(temp);
            return station_strsplit;
        }        

        private void InsertLNodeType(string lntype, Dictionary<string, IEC61850_SCL_2_0.tLNodeType> LNodeTypeDict, Dictionary<string, IEC61850_SCL_2_0.tDOType> LDOTypeDict, Dictionary<string, IEC61850_SCL_2_0.tBaseElement> LDAorSDOTypeDict, Dictionary<string, IEC61850_SCL_2_0.tEnumType> EnumtypeDict, Dictionary<string, IEC61850_SCL_2_0.tDAType> DATypeDict)
        {
            // lntype must name an LNodeType in the model; otherwise the lookup gives null and the
            // DO loop throws NullReferenceException.
            IEC61850_SCL_2_0.tLNodeType lnodetype = (IEC61850_SCL_2_0.tLNodeType)LDevice_LnTypeToLNodeType(lntype);
            foreach (IEC61850_SCL_2_0.tDO tdo in lnodetype.DO)
            {
                if (tdo.type != null)
                {
                    this.InsertDOType(tdo.type, LDOTypeDict, LDAorSDOTypeDict, EnumtypeDict, DATypeDict);
                }
            }

            // Added after its DO types; ContainsKey avoids an ArgumentException when several
            // logical nodes share one type.
            if (!LNodeTypeDict.ContainsKey(lnodetype.id))
                LNodeTypeDict.Add(lnodetype.id, lnodetype);
        }

        /// <summary>
        /// Collects the DOType with id tdoType and, once per type, the DOTypes of its SDOs and the
        /// DA and enum types its DAs use.
        /// </summary>
        private void InsertDOType(string tdoType, Dictionary<string, IEC61850_SCL_2_0.tDOType> LDOTypeDict, Dictionary<string, IEC61850_SCL_2_0.tBaseElement> LDAorSDOTypeDict, Dictionary<string, IEC61850_SCL_2_0.tEnumType> EnumtypeDict, Dictionary<string, IEC61850_SCL_2_0.tDAType> DATypeDict)
        {
            IEC61850_SCL_2_0.tDOType doType = (IEC61850_SCL_2_0.tDOType)LNodeType_DOTypeTotDOType(tdoType);

            // A DOType already collected is skipped whole, which also ends recursion for SDO types
            // seen before.
            if (!LDOTypeDict.ContainsKey(doType.id))
            {
                foreach (IEC61850_SCL_2_0.tBaseElement element in doType.Items)
                {
                    string typefullname = element.GetType().ToString();
                    if (typefullname == "IEC61850_SCL_2_0.tSDO")
                    {
                        IEC61850_SCL_2_0.tSDO sdo = (IEC61850_SCL_2_0.tSDO)element;
                        if (sdo.type != null)
                        {

                            // The SDO's type id is recorded before the recursive call, so later
                            // SDOs of the same type are not followed again.
                            if (!LDAorSDOTypeDict.ContainsKey(sdo.type))
                            {
                                LDAorSDOTypeDict.Add(sdo.type, element);
                                this.InsertDOType(sdo.type, LDOTypeDict, LDAorSDOTypeDict, EnumtypeDict, DATypeDict);
                            }
                        }
                    }
                    else if (typefullname == "IEC61850_SCL_2_0.tDO")
                    {
                        IEC61850_SCL_2_0.tDO tdo = (IEC61850_SCL_2_0.tDO)element;
                        if (tdo.type != null)
                        {
                        }
                    }
                    else
                    {
                        IEC61850_SCL_2_0.tDA da = (IEC61850_SCL_2_0.tDA)element;
                        if (da.type != null)
                        {
                            // DA type ids share this dictionary across all DOTypes, so each is
                            // handed to InsertEnumType once per export.
                            if (!LDAorSDOTypeDict.ContainsKey(da.type))
                            {
                                LDAorSDOTypeDict.Add(da.type, element);
                                this.InsertEnumType(da.type, EnumtypeDict, DATypeDict);
                            }
                        }
                    }
                }
                // The DOType goes in after its children have been collected.
                LDOTypeDict.Add(doType.id, doType);
            }
        }

        /// <summary>
        /// Adds daType to EnumtypeDict when it is an enum id. Otherwise it looks daType up as a
        /// DAType, adds it once, and recurses into the types of its BDAs, so enums used inside
        /// struct types are collected too.
        /// </summary>
        private void InsertEnumType(string daType, Dictionary<string, IEC61850_SCL_2_0.tEnumType> EnumtypeDict, Dictionary<string, IEC61850_SCL_2_0.tDAType> DATypeDict)
        {
            IEC61850_SCL_2_0.tEnumType enumtype = this.DOType_DATypeToEnumType(daType);
            if (enumtype == null)
			{
				IEC61850_SCL_2_0.tDAType datype = (IEC61850_SCL_2_0.tDAType)this.LNodeType_DATypeTotDaType(daType);
				if (datype == null)
				{
					return;
				}
				// Stops when the DAType is already collected, which also ends recursion through
				// struct types seen before.
				if (DATypeDict.ContainsKey(datype.id))
				{
					return;
				}
				DATypeDict.Add(datype.id, datype);
				IEC61850_SCL_2_0.tBDA[] bdas = (IEC61850_SCL_2_0.tBDA[])this.LNodeType_DATypeToBDA(daType);
				if (bdas == null)
				{
					return;
				}
				// Each BDA type goes through the same check, enum first, then DAType.
				for (int i = 0; i < bdas.Length; i++)
				{
					IEC61850_SCL_2_0.tBDA tBDA = bdas[i];
					string type = tBDA.type;
					if (type != null)
					{
						this.InsertEnumType(type, EnumtypeDict, DATypeDict);
					}
				}
			}
			// For a DAType id enumtype is still null, so one of the two returns ends the call;
			// only an enum id not yet collected is added.
			if (EnumtypeDict.ContainsKey(daType))
			{
				return;
			}
			if (enumtype == null)
			{
				return;
			}
			EnumtypeDict.Add(daType, enumtype);
		}

        /// <summary>
        /// Linear search by id; a model without EnumType entries is treated as empty and gives
        /// null.
        /// </summary>
        public IEC61850_SCL_2_0.tEnumType DOType_DATypeToEnumType(string id)
        {
            foreach (IEC61850_SCL_2_0.tEnumType enumType in scl.DataTypeTemplates.EnumType ?? new IEC61850_SCL_2_0.tEnumType[0])
            {
                if (enumType.id == id)
                    return enumType;
            }

            return null;
        }

        /// <summary>
        /// Linear search returning the first DAType with this id, or null.
        /// </summary>
        public object LNodeType_DATypeTotDaType(string type)
        {
            foreach (IEC61850_SCL_2_0.tDAType da_type in scl.DataTypeTemplates.DAType)
            {
                if (da_type.id == type)
                    return da_type;
            }

            return null;
        }

        /// <summary>
        /// Linear search returning the first LNodeType with this id, or null.
        /// </summary>
        public object LDevice_LnTypeToLNodeType(string type)
        {
            foreach (IEC61850_SCL_2_0.tLNodeType lntype in scl.DataTypeTemplates.LNodeType)
            {
                if (lntype.id == type)
                    return lntype;
            }
            return null;
        }

        /// <summary>
        /// Returns the EnumVal entries of the first EnumType with this id, or null.
        /// </summary>
        public override object[] DATypeToEnumVal(string id)
        {
            foreach (IEC61850_SCL_2_0.tEnumType enumType in scl.DataTypeTemplates.EnumType)
            {
                if (enumType.id == id)
                {
                    return enumType.EnumVal;
                }
            }
            return null;
        }
        #endregion

        #region "DataAttributeEditor"

        /// <summary>
        /// Handles a property-grid change in three steps: collect the Tags from the selected node
        /// up to the root, turn them into a DOI/SDI/DAI chain ordered leaf first, and merge that
        /// chain into the DOIs of the logical node the selection belongs to.
        /// </summary>
        public override void PropertyValueChanged(PropertyValueChangedEventArgs e, TreeNode selectTN)
        {
            Dictionary<string, object> treeDict = new Dictionary<string, object>(); // type, object 해쉬(상위에서 하위순)
            TreeReverseToParent(treeDict, selectTN);  // 상위에서 하위로 데이터 역순으로 읽기
            
            List<object> objectList;
            TreeReverseToAlign(treeDict, out objectList);   // 정순으로 읽기
            SetInstanceValue(e, treeDict, objectList); // Instance 재설정
        }

        /// <summary>
        /// Walks from selectedTN to the root, storing each Tag under its runtime type name; a
        /// struct BDA gets the key suffix /Struct so it stays apart from a leaf BDA. Returns the
        /// starting node.
        /// </summary>
        private TreeNode TreeReverseToParent(Dictionary<string, object> treeDict, TreeNode selectedTN)
        {
            TreeNode parentNode = selectedTN;

            while (selectedTN != null)
            {
                string key = selectedTN.Tag.GetType().ToString();                

                if (selectedTN.Tag is IEC61850_SCL_2_0.tBDA)
                {
                    IEC61850_SCL_2_0.tBDA bda = (IEC61850_SCL_2_0.tBDA)selectedTN.Tag;
                    if(bda.bType=="Struct")
                        key = bda.GetType().ToString() + "/" + bda.bType.ToString();
                    else
                        key = bda.GetType().ToString();
                }
                // Dictionary.Add throws ArgumentException on a repeated key, so the path may hold
                // only one Tag per key, and every node on it needs a Tag.
                treeDict.Add(key, selectedTN.Tag);

                selectedTN = selectedTN.Parent;
            }
            return parentNode;
        }

        /// <summary>
        /// Turns the collected Tags into instance objects, expecting the enumeration to follow
        /// insertion order, leaf first. For a DO holding struct DA st with leaf BDA v, objectList
        /// becomes DAI v with its userValue, SDI st wrapping that DAI, then DOI for the DO. Keys of
        /// other types are ignored.
        /// </summary>
        private static void TreeReverseToAlign(Dictionary<string, object> treeDict, out List<object> objectList)
        {
            IEC61850_SCL_2_0.tDAI dai = null;
            IEC61850_SCL_2_0.tDOI doi = null;
            IEC61850_SCL_2_0.tSDI sdo = null;
            IEC61850_SCL_2_0.tSDI sdi = null;

            objectList = new List<object>();
            foreach (KeyValuePair<string, object> kv in treeDict)
            {
                switch (kv.Key)
                {
                    case "IEC61850_SCL_2_0.tDO":
                        // Only the name is set; SetInstanceValue attaches the children.
                        doi = new IEC61850_SCL_2_0.tDOI();
                        doi.name = ((IEC61850_SCL_2_0.tDO)kv.Value).name;
                        objectList.Add(doi);
                        break;
                    case "IEC61850_SCL_2_0.tSDO":
                        sdo = new IEC61850_SCL_2_0.tSDI();
                        sdo.name = ((IEC61850_SCL_2_0.tSDO)kv.Value).name;
                        objectList.Add(sdo);
                        break;
                    case "IEC61850_SCL_2_0.tBDA/Struct":
                        sdi = new IEC61850_SCL_2_0.tSDI();
                        sdi.name = ((IEC61850_SCL_2_0.tBDA)kv.Value).name;
                        sdi.Items = new IEC61850_SCL_2_0.tUnNaming[1];
                        // A struct BDA wraps the element added just before it, the member below it
                        // on the path.
                        sdi.Items[0] = (IEC61850_SCL_2_0.tDAI)objectList[objectList.Count-1];
                        objectList.Add(sdi);
                        break;
                    case "IEC61850_SCL_2_0.tBDA":
                        dai = new IEC61850_SCL_2_0.tDAI();
                        dai.name = ((IEC61850_SCL_2_0.tBDA)kv.Value).name;
                        dai.Val = new IEC61850_SCL_2_0.tVal[1];
                        dai.Val[0] = new IEC61850_SCL_2_0.tVal();
                        // The DAI's value is the userValue held by the tag.
                        dai.Val[0].Value = ((IEC61850_SCL_2_0.tBDA)kv.Value).userValue;
                        objectList.Add(dai);
                        break;
                    case "IEC61850_SCL_2_0.tDA":
                       
                        // A struct DA wraps the previous element whether it is an SDI or a DAI; a
                        // plain DA becomes a leaf DAI.
                        if (((IEC61850_SCL_2_0.tDA)kv.Value).bType == "Struct")
                        {
                            sdi = new IEC61850_SCL_2_0.tSDI();
                            sdi.name = ((IEC61850_SCL_2_0.tDA)kv.Value).name;
                            sdi.Items = new IEC61850_SCL_2_0.tUnNaming[1];
                            if (objectList[objectList.Count - 1] is IEC61850_SCL_2_0.tSDI)
                            {
                                sdi.Items[0] = (IEC61850_SCL_2_0.tSDI)objectList[objectList.Count - 1];
                            }
                            else
                            {
                                sdi.Items[0] = (IEC61850_SCL_2_0.tDAI)objectList[objectList.Count - 1];
                            }
                            
                            objectList.Add(sdi);
                        }
                        else
                        {
                            dai = new IEC61850_SCL_2_0.tDAI();
                            dai.name = ((IEC61850_SCL_2_0.tDA)kv.Value).name;
                            dai.Val = new IEC61850_SCL_2_0.tVal[1];
                            dai.Val[0] = new IEC61850_SCL_2_0.tVal();
                            dai.Val[0].Value = ((IEC61850_SCL_2_0.tDA)kv.Value).userValue;
                            objectList.Add(dai);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Finds the DOI array of the selected logical node and merges the chain from objectList
        /// into it top down, starting at the DOI and creating any level that is missing. Exceptions
        /// inside the try are shown in a message box.
        /// </summary>
        private void SetInstanceValue(PropertyValueChangedEventArgs e, Dictionary<string, object> treeDict, List<object> objectList)
        {
            // These lookups are outside the try, so a key missing from treeDict throws
            // KeyNotFoundException to the caller.
            IEC61850_SCL_2_0.tIED selectedIED = (IEC61850_SCL_2_0.tIED)treeDict["IEC61850_SCL_2_0.tIED"];
            IEC61850_SCL_2_0.tAccessPoint selectedaccessPoint = (IEC61850_SCL_2_0.tAccessPoint)treeDict["IEC61850_SCL_2_0.tAccessPoint"];
            IEC61850_SCL_2_0.tServer selectedServer = (IEC61850_SCL_2_0.tServer)treeDict["IEC61850_SCL_2_0.tServer"];
            IEC61850_SCL_2_0.tLDevice selectedLDevice = (IEC61850_SCL_2_0.tLDevice)treeDict["IEC61850_SCL_2_0.tLDevice"];
            IEC61850_SCL_2_0.tLN0 selectedLN0 = null;
            IEC61850_SCL_2_0.tLN selectedLN = null;
            if (treeDict.ContainsKey("IEC61850_SCL_2_0.LN0"))
                selectedLN0 = (IEC61850_SCL_2_0.tLN0)treeDict["IEC61850_SCL_2_0.LN0"];
            else
                selectedLN = (IEC61850_SCL_2_0.tLN)treeDict["IEC61850_SCL_2_0.tLN"];
            IEC61850_SCL_2_0.tDO selectedDO = (IEC61850_SCL_2_0.tDO)treeDict["IEC61850_SCL_2_0.tDO"];

            // The logical node is named by lnClass for LN0 or by prefix, lnClass and inst for an
            // LN, matching InstanceTotDOI.
            IEC61850_SCL_2_0.tDOI[] existedDOInstance = InstanceTotDOI(selectedIED.name, selectedaccessPoint.name, null,
                                                                            selectedLDevice.inst, selectedLN0 != null ? selectedLN0.lnClass : string.Format("{0}{1}{2}",
                                                                                                                            selectedLN.prefix, 
                                                                                                                            selectedLN.lnClass,
                                                                                                                            string.Format("{0}",selectedLN.inst)));

          
            // The DOI is the last element because TreeReverseToAlign works leaf first.
            int objecti = objectList.Count-1;
            IEC61850_SCL_2_0.tDOI selDOIObject = (IEC61850_SCL_2_0.tDOI)objectList[objecti];
            try
            {
                object existedObject = getExistObject(selDOIObject, existedDOInstance);     // 맨 상위 개체가 존재하는지 여부
                if (existedObject == null)
                {
                    // A DOI not yet present is appended to a new array, which has to be stored
                    // back on the logical node through setInsTotDOI.
                    existedDOInstance = CreateItemDOI(ref existedDOInstance, ref selDOIObject);
                    setInsTotDOI(selectedIED.name, selectedaccessPoint.name, null,
                        selectedLDevice.inst, selectedLN0 != null ? selectedLN0.lnClass : string.Format("{0}{1}{2}",
                                                                                        selectedLN.prefix,
                                                                                        selectedLN.lnClass,
                                                                                        string.Format("{0}", selectedLN.inst)), existedDOInstance);

                    // The appended DOI is the last array element, so the merge continues from it.
                    existedObject = existedDOInstance[existedDOInstance.Length-1];
                }
                if (existedObject is IEC61850_SCL_2_0.tDOI)
                {
                    // Moves one level down the chain.
                    object selDAIObject = objectList[--objecti];
                    if (selDAIObject is IEC61850_SCL_2_0.tDAI)
                    {
                        object existedDAObject = getExistObject(selDAIObject, ((IEC61850_SCL_2_0.tDOI)existedObject).Items);     // 맨 상위 개체가 존재하는지 여부
                        if (existedDAObject == null)
                        {                            
                            // A new DAI keeps the value taken from the tag's userValue; an
                            // existing one receives the changed property value below.
                            CreateItemDAI((IEC61850_SCL_2_0.tDAI)selDAIObject, ref existedObject);
                        }
                        else
                        {
                            // An existing DAI without a value gets a one-element Val array before
                            // the change is written.
                            if (((IEC61850_SCL_2_0.tDAI)existedDAObject).Val == null)
                            {
                                ((IEC61850_SCL_2_0.tDAI)existedDAObject).Val = new IEC61850_SCL_2_0.tVal[1];
                                ((IEC61850_SCL_2_0.tDAI)existedDAObject).Val[0] = new IEC61850_SCL_2_0.tVal();
                            }
                            ((IEC61850_SCL_2_0.tDAI)existedDAObject).Val[0].Value = e.ChangedItem.Value.ToString();
                        }
                    }
                    else
                    {
                        object existedSDOObject = getExistObject(selDAIObject, ((IEC61850_SCL_2_0.tDOI)existedObject).Items);     // 맨 상위 개체가 존재하는지 여부
                        if (existedSDOObject == null)
                        {                            
                            // A missing SDI is appended, then found again so its own children can
                            // be merged by setNodeValue.
                            createObject((IEC61850_SCL_2_0.tDOI)existedObject, (IEC61850_SCL_2_0.tSDI)selDAIObject);
                            existedSDOObject = getExistObject(selDAIObject, ((IEC61850_SCL_2_0.tDOI)existedObject).Items);
                            setNodeValue(e, existedSDOObject, objectList, objecti);
                        }
                        else
                        {
                            setNodeValue(e, existedSDOObject, objectList, objecti);
                        }
                    }
                }
            }
            catch(System.Exception ex)
            {
                MessageBox.Show(ex.Message, ex.GetType().Name);
            }
        }

        /// <summary>
        /// Returns an array one longer with selDOIObject last and also stores it in tDOInstance; a
        /// null array yields a single-element one. The logical node still holds the old array until
        /// setInsTotDOI runs.
        /// </summary>
        private IEC61850_SCL_2_0.tDOI[] CreateItemDOI(ref IEC61850_SCL_2_0.tDOI[] tDOInstance, ref IEC61850_SCL_2_0.tDOI selDOIObject)
        {
            IEC61850_SCL_2_0.tDOI[] tempInstance = tDOInstance;
            if (tempInstance == null)
            {
                tDOInstance = new IEC61850_SCL_2_0.tDOI[1];
            }
            else
            {
                tDOInstance = new IEC61850_SCL_2_0.tDOI[tempInstance.Length + 1];
                for (int i = 0; i < tempInstance.Length; i++)
                {
                    tDOInstance[i] = tempInstance[i];
                }
            }
            tDOInstance[tDOInstance.Length - 1] = selDOIObject;
            return tDOInstance;
        }

        /// <summary>
        /// Merges one level of the chain under the SDI obj, where objList[reflectionCount - 1] is
        /// the next element. A DAI is updated or appended; an SDI is found or appended and then
        /// recursed into with the count lowered again. Returns true in every case.
        /// </summary>
        private bool setNodeValue(PropertyValueChangedEventArgs e, object obj, List<object> objList, int reflectionCount)
        {
            object selDAIObject = objList[--reflectionCount]; 
            if (selDAIObject is IEC61850_SCL_2_0.tDAI)
            {
                object existedDAObject = getExistObject(selDAIObject, ((IEC61850_SCL_2_0.tSDI)obj).Items);     // 맨 상위 개체가 존재하는지 여부
                if (existedDAObject == null)
                {
                    CreateItemDAI((IEC61850_SCL_2_0.tDAI)selDAIObject, ref obj);
                }
                else
                {
                    if (((IEC61850_SCL_2_0.tDAI)existedDAObject).Val == null)
                    {
                        ((IEC61850_SCL_2_0.tDAI)existedDAObject).Val = new IEC61850_SCL_2_0.tVal[1];
                        ((IEC61850_SCL_2_0.tDAI)existedDAObject).Val[0] = new IEC61850_SCL_2_0.tVal();
                    }
                    ((IEC61850_SCL_2_0.tDAI)existedDAObject).Val[0].Value = e.ChangedItem.Value.ToString();
                }
            }
            else
            {
                object existedSDOObject = getExistObject(selDAIObject, ((IEC61850_SCL_2_0.tSDI)obj).Items);     // 맨 상위 개체가 존재하는지 여부
                if (existedSDOObject == null)
                {                    
                    createObject((IEC61850_SCL_2_0.tSDI)obj, (IEC61850_SCL_2_0.tSDI)selDAIObject);
                    existedSDOObject = getExistObject(selDAIObject, ((IEC61850_SCL_2_0.tSDI)obj).Items);
                    setNodeValue(e, existedSDOObject, objList, reflectionCount);
                    return true;
                }
                else
                {
                    setNodeValue(e, existedSDOObject, objList, reflectionCount);
                    return true;
                }                
            }
            return true;
        }
        /// <summary>
        /// Appends tempObject to Items by copying into an array one longer. A null Items counts as
        /// empty.
        /// </summary>
        private void createObject(object orgObject, object tempObject)
        {
            // Only tDOI and tSDI parents are handled; any other object is left unchanged.
            if (orgObject is IEC61850_SCL_2_0.tDOI)
            {
                IEC61850_SCL_2_0.tUnNaming[] tempItems = ((IEC61850_SCL_2_0.tDOI)orgObject).Items ?? new IEC61850_SCL_2_0.tUnNaming[0];
                ((IEC61850_SCL_2_0.tDOI)orgObject).Items = new IEC61850_SCL_2_0.tUnNaming[tempItems.Length + 1];
                for (int i = 0; i < tempItems.Length; i++)
                {
                    ((IEC61850_SCL_2_0.tDOI)orgObject).Items[i] = tempItems[i];
                }
                ((IEC61850_SCL_2_0.tDOI)orgObject).Items[((IEC61850_SCL_2_0.tDOI)orgObject).Items.Length - 1] = (IEC61850_SCL_2_0.tSDI)tempObject;
            }
            else if (orgObject is IEC61850_SCL_2_0.tSDI)
            {
                IEC61850_SCL_2_0.tUnNaming[] tempItems = ((IEC61850_SCL_2_0.tSDI)orgObject).Items ?? new IEC61850_SCL_2_0.tUnNaming[0];
                ((IEC61850_SCL_2_0.tSDI)orgObject).Items = new IEC61850_SCL_2_0.tUnNaming[tempItems.Length + 1];
                for (int i = 0; i < tempItems.Length; i++)
                {
                    ((IEC61850_SCL_2_0.tSDI)orgObject).Items[i] = tempItems[i];
                }
                ((IEC61850_SCL_2_0.tSDI)orgObject).Items[((IEC61850_SCL_2_0.tSDI)orgObject).Items.Length - 1] = (IEC61850_SCL_2_0.tSDI)tempObject;
            }
        }
        /// <summary>
        /// Appends the DAI to a DOI or SDI. A DOI with null Items gets a new single-element array,
        /// and an SDI's null Items counts as empty.
        /// </summary>
        private void CreateItemDAI(IEC61850_SCL_2_0.tDAI _dai, ref object obj)
        {
            if (obj is IEC61850_SCL_2_0.tDOI)
            {
                IEC61850_SCL_2_0.tDOI doi = (IEC61850_SCL_2_0.tDOI)obj;
                if (doi.Items != null)
                {
                    IEC61850_SCL_2_0.tUnNaming[] tDATemp = doi.Items;
                    doi.Items = new IEC61850_SCL_2_0.tUnNaming[doi.Items.Length + 1];
                    for (int itemIndex = 0; itemIndex < tDATemp.Length; itemIndex++)
                    {
                        doi.Items[itemIndex] = tDATemp[itemIndex];
                    }
                    doi.Items[doi.Items.Length - 1] = _dai;
                }
                else
                {
                    doi.Items = new IEC61850_SCL_2_0.tUnNaming[1];
                    doi.Items[doi.Items.Length - 1] = _dai;
                }

            }
            else
            {
                IEC61850_SCL_2_0.tSDI sdi = (IEC61850_SCL_2_0.tSDI)obj;
                
                IEC61850_SCL_2_0.tUnNaming[] tDATemp = sdi.Items ?? new IEC61850_SCL_2_0.tUnNaming[0];
                sdi.Items = new IEC61850_SCL_2_0.tUnNaming[tDATemp.Length + 1];
                for (int itemIndex = 0; itemIndex < tDATemp.Length; itemIndex++)
                {
                    sdi.Items[itemIndex] = tDATemp[itemIndex];
                }
                sdi.Items[sdi.Items.Length - 1] = _dai;
            }
        }

        /// <summary>
        /// Returns the first element of _instObject with the same kind (DOI, DAI or SDI) and the
        /// same name as _selObject, or null when there is none or the array is null.
        /// </summary>
        private object getExistObject(object _selObject, object[] _instObject)
        {
            object ret = null;
            if (_instObject == null)
                return ret;
            foreach(object n in _instObject)
            {
                if (n is IEC61850_SCL_2_0.tDOI && _selObject is IEC61850_SCL_2_0.tDOI)
                {
                    if (((IEC61850_SCL_2_0.tDOI)_selObject).name != ((IEC61850_SCL_2_0.tDOI)n).name) continue;
                    ret = n;
                    break;
                }
                else if (n is IEC61850_SCL_2_0.tDAI && _selObject is IEC61850_SCL_2_0.tDAI)
                {
                    if (((IEC61850_SCL_2_0.tDAI)_selObject).name != ((IEC61850_SCL_2_0.tDAI)n).name) continue;
                    ret = n;
                    break;
                }
                else if (n is IEC61850_SCL_2_0.tSDI && _selObject is IEC61850_SCL_2_0.tSDI)
                {
                    if (((IEC61850_SCL_2_0.tSDI)_selObject).name != ((IEC61850_SCL_2_0.tSDI)n).name) continue;
                    ret = n;
                    break;
                }
            }
            return ret;
        }

        // Week Instance, 해당 iedName, accessName, serverName, lDeviceName, lnClassName에 해당하는 tDOI 배열을 반환함.
        public IEC61850_SCL_2_0.tDOI[] InstanceTotDOI(string iedName, string accessName, string serverName, 
                                                                            string lDeviceName, string lnClassName)
        {
            // Returns the DOI array of the first matching logical node, or null. Within a logical
            // device LN0 is tried first by lnClass alone, then each LN by prefix, lnClass and
            // inst.
            foreach (IEC61850_SCL_2_0.tIED ied in this.scl.IED)
            {
                if (ied.name != iedName) continue;

                foreach (IEC61850_SCL_2_0.tAccessPoint ap in ied.AccessPoint)
                {
                    if (ap.name != accessName) continue;
                    foreach (IEC61850_SCL_2_0.tServer sv in ap.Items)
                    {
                        
                        foreach (IEC61850_SCL_2_0.tLDevice ld in sv.LDevice)
                        {
                            if (ld.inst != lDeviceName) continue;
                            IEC61850_SCL_2_0.LN0 ln0 = ld.LN0;
                            // An LN0 match returns before any LN of the same logical device is
                            // checked.
                            if (ln0.lnClass == lnClassName)
                            {
                                return ln0.DOI;
                            }
                            foreach (IEC61850_SCL_2_0.tLN lndoi in ld.LN)
                            {
                                if (string.Format("{0}{1}{2}",
                                    lndoi.prefix, lndoi.lnClass, string.Format("{0}", lndoi.inst)) != lnClassName)
                                    continue;
                                return lndoi.DOI;
                            }
                        }
                    }
                }
            }

            return null;
        }

        // Call By Reference 당시 object로 value copy 되어 refence copy가 되지 않아 set method 추가
        public void setInsTotDOI(string iedName, string accessName, string serverName,
                                                                            string lDeviceName, string lnClassName, IEC61850_SCL_2_0.tDOI[] _doi)
        {
            // Assigns _doi to every matching logical node in the model, with no early return, so
            // an LN0 and an LN with the same name both receive it.
            foreach (IEC61850_SCL_2_0.tIED ied in this.scl.IED)
            {
                if (ied.name != iedName) continue;

                foreach (IEC61850_SCL_2_0.tAccessPoint ap in ied.AccessPoint)
                {
                    if (ap.name != accessName) continue;
                    foreach (IEC61850_SCL_2_0.tServer sv in ap.Items)
                    {

                        foreach (IEC61850_SCL_2_0.tLDevice ld in sv.LDevice)
                        {
                            if (ld.inst != lDeviceName) continue;
                            IEC61850_SCL_2_0.LN0 ln0 = ld.LN0;
                            if (ln0.lnClass == lnClassName)
                            {
                                ln0.DOI = _doi;
                            }
                            foreach (IEC61850_SCL_2_0.tLN lndoi in ld.LN)
                            {
                                if (string.Format("{0}{1}{2}",
                                    lndoi.prefix, lndoi.lnClass, string.Format("{0}", lndoi.inst)) != lnClassName)
                                    continue;
                                lndoi.DOI =  _doi;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Adds one to the integer revision and returns the header's revision. Empty or null counts
        /// as 0, so the first call gives 1, and 4 gives 5. A value that does not parse leaves the
        /// revision unchanged and prints a console message.
        /// </summary>
        public override string UpdateRevision()
        {
            IEC61850_SCL_2_0.tHeader header = this.scl.Header;
            try
            {
                int curRevision = 0;
                if (!string.IsNullOrEmpty(header.revision))
                    curRevision = Int32.Parse(header.revision);

                curRevision += 1;
                header.revision = curRevision.ToString();
            }
            catch
            {
                System.Console.WriteLine("Configuration's revision is not an integer; revision not updated...");
            }

            return header.revision;
        }
        /// <summary>
        /// Adds one to the version and resets revision to 0. If version does not parse, both fields
        /// stay as they were and the unchanged version is returned.
        /// </summary>
        public override string UpdateVersion()
        {
            IEC61850_SCL_2_0.tHeader header = this.scl.Header;
            try
            {
                int curVersion = 0;
                if (!string.IsNullOrEmpty(header.version))
                    curVersion = Int32.Parse(header.version);

                curVersion += 1;
                header.version = curVersion.ToString();
                header.revision = "0";
            }
            catch
            {
                System.Console.WriteLine("Configuration's version is not an integer; version not updated...");
            }

            return header.version;
        }
        /// <summary>
        /// Returns the DO array of the first LNodeType with this id, or null.
        /// </summary>
        public object[] LDevice_LnTypeToTDO(string type)
        {
            foreach (IEC61850_SCL_2_0.tLNodeType Lntyp in scl.DataTypeTemplates.LNodeType)
            {
                if (Lntyp.id == type)
                    return Lntyp.DO;
            }

            return null;
        }
        /// <summary>
        /// Returns the mixed DA, SDO and DO items of the first DOType with this id, or null.
        /// </summary>
        public object[] LNodeType_DOTypeToTDA(string type)
        {
            foreach (IEC61850_SCL_2_0.tDOType do_type in scl.DataTypeTemplates.DOType)
            {
                if (do_type.id == type)
                    return do_type.Items;
            }

            return null;
        }

        /// <summary>
        /// Same search returning the DOType itself, or null.
        /// </summary>
        public override object LNodeType_DOTypeTotDOType(string type)
        {
            foreach (IEC61850_SCL_2_0.tDOType do_type in scl.DataTypeTemplates.DOType)
            {
                if (do_type.id == type)
                    return do_type;
            }

            return null;
        }
    }
}
