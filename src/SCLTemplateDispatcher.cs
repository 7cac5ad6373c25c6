/*
 * Maps short code strings to handler objects derived from BaseSCLDispatcher and forwards
 * event-template and request calls to the matching handler. One process-wide instance is built
 * lazily and fills its table once, in its constructor. Both dispatch methods look the code up and
 * call the handler while holding the same lock that guards creation, so handler calls from
 * different threads run one at a time. Codes with no handler are logged rather than thrown. For
 * event templates, an unknown code is first offered to the handler registered as CUSTOMMODEL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using SIL.FieldWorks.Common.Controls;

namespace SCLToPWSConvert
{
    public class SCLTemplateDispatcher
    {
        // Singleton
        private static volatile SCLTemplateDispatcher m_instance = null;
        public static SCLTemplateDispatcher Instance
        {
            get
            {
                // Double-checked creation: the unlocked test skips the lock once the instance
                // exists, and the second test inside the lock stops two racing threads from each
                // building one; the volatile field makes the finished instance visible to other
                // threads.
                if (m_instance == null)
                {
                    lock (m_syncRoot)
                    {
                        if (m_instance == null)
                            m_instance = new SCLTemplateDispatcher();
                    }
                }
                return m_instance;
            }
        }
        /// <summary>
        /// The same object serializes singleton creation and every dispatch call, so a slow handler
        /// blocks all other dispatches until it returns.
        /// </summary>
        private static object m_syncRoot = new Object();
        /// <summary>
        /// Keys are code strings and values are handler instances; several keys can share one
        /// instance, so state kept inside a handler is shared by all of its codes.
        /// </summary>
        private Hashtable m_dispatcherItems = new Hashtable();
        private SCLTemplateDispatcher()
        {
            InitDispather();
        }

        /// <summary>
        /// Hashtable.Add throws on a duplicate key, so registering a code twice here would make the
        /// constructor, and with it the Instance getter, fail.
        /// </summary>
        private void InitDispather()
        {
            //  Dispatcher added about smart template logic.
            SCLTemplateClassCDCDispatcher.CDC_SPS cSPS = new SCLTemplateClassCDCDispatcher.CDC_SPS();
            m_dispatcherItems.Add("SPS", cSPS);
            SCLTemplateClassCDCDispatcher.CDC_DPS cDPS = new SCLTemplateClassCDCDispatcher.CDC_DPS();
            m_dispatcherItems.Add("DPS", cDPS);
            SCLTemplateClassCDCDispatcher.CDC_INS cINS = new SCLTemplateClassCDCDispatcher.CDC_INS();
            m_dispatcherItems.Add("INS", cINS);
            SCLTemplateClassCDCDispatcher.CDC_ACT cACT = new SCLTemplateClassCDCDispatcher.CDC_ACT();
            m_dispatcherItems.Add("ACT", cACT);
            SCLTemplateClassCDCDispatcher.CDC_ACD cACD = new SCLTemplateClassCDCDispatcher.CDC_ACD();
            m_dispatcherItems.Add("ACD", cACD);
            SCLTemplateClassCDCDispatcher.CDC_SEC cSEC = new SCLTemplateClassCDCDispatcher.CDC_SEC();
            m_dispatcherItems.Add("SEC", cSEC);
            SCLTemplateClassCDCDispatcher.CDC_BCR cBCR = new SCLTemplateClassCDCDispatcher.CDC_BCR();
            m_dispatcherItems.Add("BCR", cBCR);
            SCLTemplateClassCDCDispatcher.CDC_MV cMV = new SCLTemplateClassCDCDispatcher.CDC_MV();
            // MV and CMV get the same handler instance, as do WYE/DEL and SPC/DPC below.
            m_dispatcherItems.Add("MV", cMV);
            m_dispatcherItems.Add("CMV", cMV);
            SCLTemplateClassCDCDispatcher.CDC_WYE cWYE = new SCLTemplateClassCDCDispatcher.CDC_WYE();
            m_dispatcherItems.Add("WYE", cWYE);
            m_dispatcherItems.Add("DEL", cWYE);
            SCLTemplateClassCDCDispatcher.CDC_SPC cSPC = new SCLTemplateClassCDCDispatcher.CDC_SPC();
            m_dispatcherItems.Add("SPC", cSPC);
            m_dispatcherItems.Add("DPC", cSPC);
            SCLTemplateClassCDCDispatcher.CDC_INC cINC = new SCLTemplateClassCDCDispatcher.CDC_INC();
            m_dispatcherItems.Add("INC", cINC);
            SCLTemplateClassCDCDispatcher.CDC_BSC cBSC = new SCLTemplateClassCDCDispatcher.CDC_BSC();
            m_dispatcherItems.Add("BSC", cBSC);
            SCLTemplateClassCDCDispatcher.CDC_ISC cISC = new SCLTemplateClassCDCDispatcher.CDC_ISC();
            m_dispatcherItems.Add("ISC", cISC);
            SCLTemplateClassCDCDispatcher.CDC_SPG cSPG = new SCLTemplateClassCDCDispatcher.CDC_SPG();
            m_dispatcherItems.Add("SPG", cSPG);
            SCLTemplateClassCDCDispatcher.CDC_ING cING = new SCLTemplateClassCDCDispatcher.CDC_ING();
            m_dispatcherItems.Add("ING", cING);
            SCLTemplateClassCDCDispatcher.CDC_ASG cASG = new SCLTemplateClassCDCDispatcher.CDC_ASG();
            m_dispatcherItems.Add("ASG", cASG);
            SCLTemplateClassCDCDispatcher.CDC_SEQ cSEQ = new SCLTemplateClassCDCDispatcher.CDC_SEQ();
            m_dispatcherItems.Add("SEQ", cSEQ);
            //20201217 IEC 61850 7-4 Ed2.1 로 변경.
            SCLTemplateClassCDCDispatcher.CDC_CUSTOM cCUSTOM = new SCLTemplateClassCDCDispatcher.CDC_CUSTOM();
            // The fallback handler that ExecuteEventTemplate uses for codes not found in the
            // table.
            m_dispatcherItems.Add("CUSTOMMODEL", cCUSTOM);
        }

        /// <summary>
        /// Codes that are accepted with no handler call at all; the comparison is case-sensitive.
        /// </summary>
        private bool isExceptionCDC(string strKey)
        {
            if (strKey == "LPL" || strKey == "DPL" )
                return true;
            return false;
        }
        /// <summary>
        /// Returns the handler's result, or true for the exception codes; false if no handler ran
        /// or the handler threw.
        /// </summary>
        public bool ExecuteEventTemplate(string strKey, object obj, TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl,object[] tDOs)
        {
            bool bProcResult = false;
            BaseSCLDispatcher cDispatcher = null;
            lock (m_syncRoot)
            {
                if (isExceptionCDC(strKey))
                    return true;
                // A null key throws ArgumentNullException here, before any handler runs.
                if (!m_dispatcherItems.ContainsKey(strKey))
                {
                    try
                    {
                        // A failure in the fallback handler is logged and swallowed, and the
                        // method continues to the lookup below.
                        cDispatcher = (BaseSCLDispatcher)m_dispatcherItems["CUSTOMMODEL"];
                        if (cDispatcher != null)
                        {
                            bProcResult = cDispatcher.ExeEventTemplate(tn, ref strData, strDeviceProfile, ref statusList, ref analogList, viewControl, tDOs);
                        }
                    }
                    catch(Exception e)
                    {
                        string strLog = string.Format("Template CUSTOMMODEL Context Name: {0} Message: {1}", "CUSTOMMODEL", e.Message);
                        Logger.Logger.instance().log(1, "ExecuteEventInstance", strLog);
                    }
                }
                // The Hashtable indexer returns null for a missing key, so after the fallback ran
                // the else branch logs the code as undefined while keeping the fallback's result:
                // for an unregistered code "XYZ" whose fallback returns true, the log gets an
                // undefined-name entry and the method still returns true.
                cDispatcher = (BaseSCLDispatcher)m_dispatcherItems[strKey];
                try
                {
                    if (cDispatcher != null)
                    {
                        bProcResult = cDispatcher.ExeEventTemplate(tn, ref strData, strDeviceProfile, ref statusList, ref analogList, viewControl, tDOs);
                    }
                    else
                    {
                        string strLog = string.Format("Templete Undefined Context Name: {0}", strKey);
                        Logger.Logger.instance().log(1, "ExecuteEvent", strLog);
                    }
                }
                catch (Exception e)
                {
                    // For a registered code the fallback never ran, so a throwing handler makes
                    // the method return false.
                    string strLog = string.Format("Templete Exception Context Name: {0} Message: {1}", strKey, e.Message);
                    Logger.Logger.instance().log(1, "ExecuteEvent", strLog);
                    return bProcResult;
                }
            }
            return bProcResult;
        }
        /// <summary>
        /// Forwards obj to the handler's ExeRequest; an unknown code yields null with a log entry,
        /// and there is no CUSTOMMODEL fallback here.
        /// </summary>
        public object ExecuteRequest(string strKey, object obj)
        {
            object objResult = null;
            lock (m_syncRoot)
            {
                // The cast fails only if a non-BaseSCLDispatcher value were stored; a null key
                // throws ArgumentNullException from the indexer.
                BaseSCLDispatcher cDispatcher = (BaseSCLDispatcher)m_dispatcherItems[strKey];
                if (cDispatcher != null)
                {
                    objResult = cDispatcher.ExeRequest(obj);
                }
                else
                {
                    // Any exception from ExeRequest itself is not caught here and reaches the
                    // caller after the lock is released.
                    string strLog = string.Format("Templete Undefined Context Name: {0}", strKey);
                    Logger.Logger.instance().log(1, "ExecuteRequest", strLog);
                }
            }
            return objResult;
        }

    }
}
