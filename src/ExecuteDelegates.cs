/*
 * Declares the handler signatures the SCL dispatchers call. The event handlers get strData and the
 * status and analog lists by ref, so a handler may replace them, and each returns a bool to the
 * dispatcher.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SIL.FieldWorks.Common.Controls;

namespace SCLToPWSConvert
{
    // Handler types of BaseSCLDispatcher: SCLDispatcher calls ExeEvent, SCLInstanceDispatcher
    // ExeEventInstance, SCLTemplateDispatcher ExeEventTemplate, and all three ExeRequest.
    public delegate bool ExecuteEvent(object obj, TreeNode tn, ref string strData, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs);

    /// <summary>
    /// Device, station and area names are passed by value: a handler can read them but cannot
    /// change the caller's strings.
    /// </summary>
    public delegate bool ExecuteEventInstance(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs);

    public delegate bool ExecuteEventTemplate(TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs);

    public delegate object ExecuteRequest(object obj);
}
