using System;
using System.Windows.Forms;
using System.Collections.Generic;
using SIL.FieldWorks.Common.Controls;

namespace SCLToPWSConvert
{
/// <summary>
/// IEC61850 SCL文件解析和生成接口
/// </summary>
public abstract class IEC61850SCLInterface
{
    /// <summary>
    /// SCL文件路径
    /// </summary>
    public string m_filePath = null;

    public TriStateTreeView m_treeView = null;

    /// <summary>
    /// 读取SCL文件
    /// </summary>
    /// <param name="sclPath">文件路径</param>
    public abstract void readSCLData(string sclPath);

    /// <summary>
    /// 生成Header树形结构
    /// </summary>
    /// <returns>添加结果</returns>
    public abstract TreeNode headerTreeView();

    /// <summary>
    /// 生成Communication树形结构
    /// </summary>
    /// <returns>添加结果</returns>
    public abstract TreeNode communicationTreeView();

    /// <summary>
    /// 生成IED树形结构
    /// </summary>
    /// <returns>添加结果</returns>
    public abstract List<TreeNode> iedTreeView();

    /// <summary>
    /// 生成SCL文件
    /// </summary>
    public abstract void writeSCL(DataPointList datapoint);

    /// <summary>
    /// 设置输出模式
    /// </summary>
    /// <param name="name">IED名</param>
    /// <returns>设置Export属性</returns>
    public abstract string setSingleIEDExport(string name);

    /// <summary>
    /// 序列化
    /// </summary>
    /// <param name="sclData">数据</param>
    /// <param name="file">文件</param>
    public abstract void Serialize(object sclData, string file);

    /// <summary>
    /// 序列化
    /// </summary>
    /// <param name="file">文件</param>
    public abstract void Serialize(string file);

    /// <summary>
    /// 反序列化
    /// </summary>
    /// <param name="file">文件</param>
    public abstract void Deserialize(string file);

    /// <summary>
    /// DAType节点ID查找对应EnumType
    /// </summary>
    /// <param name="id">子节点ID</param>
    /// <returns>EnumType结果</returns>
    public abstract object[] DATypeToEnumVal(string id);

    /// <summary>
    /// LNodeType所引用的DOTYpe
    /// </summary>
    /// <param name="type">LNodeType节点</param>
    /// <returns>DOType结果</returns>
    public abstract object LNodeType_DOTypeTotDOType(string type);

    /// <summary>
    /// 属性变更处理逻辑
    /// </summary>
    public abstract void PropertyValueChanged(PropertyValueChangedEventArgs e, TreeNode selectTN);

    /// <summary>
    /// 生成修订号
    /// </summary>
    public abstract string UpdateRevision();

    /// <summary>
    /// 生成版本号
    /// </summary>
    public abstract string UpdateVersion();

    public abstract object getSCL();
    public abstract void setSCL(object obj);

    /// <summary>
    /// Tag holds a copy made by a serialize/deserialize round trip, so edits to the node never
    /// change obj. A null obj gives a null Tag.
    /// </summary>
    protected TreeNode AddTreeNode(string strName, TreeNode node, object obj)
    {
        TreeNode tn = new TreeNode(strName);

        object val = null;

        if (obj != null)
        {
            val = CommonDef.DeserializeFromStream(CommonDef.SerializeToStream(obj));
        }

        tn.Tag = val;
        // Name equals the display text so the node can be found by key in its parent's Nodes.
        tn.Name = strName;
        node.Nodes.Add(tn);
        return tn;
    }

    protected TreeNode AddRefTreeNode(string strName, TreeNode node, object obj)
    {
        TreeNode tn = new TreeNode(strName);

        // Tag holds obj itself, so property edits on this node write straight into the source
        // object.
        tn.Tag = obj;
        tn.Name = strName;
        node.Nodes.Add(tn);
        return tn;
    }


    /// <summary>
    /// Returns false only when the state is Unchecked; every other state counts as checked.
    /// m_treeView must be set before calling.
    /// </summary>
    protected Boolean IsChecked(TreeNode node)
    {
        
        if (m_treeView.GetChecked(node) == TriStateTreeView.CheckState.Unchecked)
            return false;

        return true;
    }

    protected Boolean IsCheckValidate(TriStateTreeView treeView, TreeNode tNode)
    {
        // Checks through m_treeView; the treeView argument is not used.
        if (!IsChecked(tNode))
            return false;

        return true;
    }

    protected string[] fullPathSplite(TreeNode node)
    {
        // FullPath joins names with the tree's PathSeparator (backslash by default), so a name
        // containing a backslash yields extra parts. FullPath throws if the node is not in a tree.
        return node.FullPath.Split('\\');
    }
}
}
