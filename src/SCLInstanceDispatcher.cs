/*
 * Routes work for IEC 61850 common data classes to handler objects, looked up by CDC name in a
 * Hashtable. A lazily created singleton fills the table once in its constructor. Callers pass a
 * CDC name to ExecuteEventInstance, which hands tree-node, output-text and status/analog list
 * arguments to the handler's ExeEventInstance, or to ExecuteRequest, which hands one object to
 * ExeRequest. Both entry points take the lock used for singleton creation, so only one dispatch
 * runs at a time across threads. Unknown names are logged at DEBUG level and do not fail.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using SIL.FieldWorks.Common.Controls;
using tDAI = IEC61850_SCL_1_4.tDAI;
using tDOI = IEC61850_SCL_1_4.tDOI;

namespace SCLToPWSConvert
{
    class SCLInstanceDispatcher
    {

        /// <summary>
        /// One lock object guards both singleton creation and every dispatch, so handlers never run
        /// at the same time on different threads.
        /// </summary>
        static private object m_syncRoot = new object();

        /// <summary>
        /// volatile keeps the double-checked read in Instance from seeing a partly constructed
        /// dispatcher.
        /// </summary>
        private static volatile SCLInstanceDispatcher m_instance = null;

        /// <summary>
        /// Maps CDC name strings to handler instances. InitDispather fills it once and the entry
        /// points only read it afterwards; the Hashtable indexer returns null for a missing key,
        /// which the entry points treat as undefined.
        /// </summary>
        private Hashtable m_dispatcherItems = new Hashtable();


        private SCLInstanceDispatcher()
        {
            InitDispather();
        }


        /// <summary>
        /// Double-checked locking: the outer null test skips the lock once the instance exists, and
        /// the inner test keeps two threads that both saw null from building two dispatchers.
        /// </summary>
        public static SCLInstanceDispatcher Instance
        {
            get
            {
                {
                    if (m_instance == null)
                    {
                        lock (m_syncRoot)
                        {
                            if (m_instance == null)
                                m_instance = new SCLInstanceDispatcher();
                        }
                    }
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Each key is added once; Hashtable.Add throws ArgumentException on a duplicate key, which
        /// would abort the constructor and so the Instance getter.
        /// </summary>
        private void InitDispather()
        {
            {
                SCLInstanceClassCDCDispatcher.CDC_SPS tmp = new SCLInstanceClassCDCDispatcher.CDC_SPS();

                m_dispatcherItems.Add("SPS", tmp);
            }

            {
                SCLInstanceClassCDCDispatcher.CDC_DPS tmp = new SCLInstanceClassCDCDispatcher.CDC_DPS();

                m_dispatcherItems.Add("DPS", tmp);
            }

            {
                SCLInstanceClassCDCDispatcher.CDC_INS tmp = new SCLInstanceClassCDCDispatcher.CDC_INS();

                m_dispatcherItems.Add("INS", tmp);
                
            }

            {
                SCLInstanceClassCDCDispatcher.CDC_ACT tmp = new SCLInstanceClassCDCDispatcher.CDC_ACT();

                m_dispatcherItems.Add("ACT", tmp);
            }

            {
                SCLInstanceClassCDCDispatcher.CDC_ACD tmp = new SCLInstanceClassCDCDispatcher.CDC_ACD();

                m_dispatcherItems.Add("ACD", tmp);
            }

            {
                SCLInstanceClassCDCDispatcher.CDC_SEC tmp = new SCLInstanceClassCDCDispatcher.CDC_SEC();

                m_dispatcherItems.Add("SEC", tmp);
            }

            {
                SCLInstanceClassCDCDispatcher.CDC_BCR tmp = new SCLInstanceClassCDCDispatcher.CDC_BCR();

                m_dispatcherItems.Add("BCR", tmp);
            }

            {
                SCLInstanceClassCDCDispatcher.CDC_MV tmp = new SCLInstanceClassCDCDispatcher.CDC_MV();

                // One handler object serves both MV and CMV, so any state it holds is shared
                // between the two classes; WYE/DEL and SPC/DPC below share a handler in the same
                // way.
                m_dispatcherItems.Add("MV", tmp);
                m_dispatcherItems.Add("CMV", tmp);
            }

            {
                SCLInstanceClassCDCDispatcher.CDC_WYE tmp = new SCLInstanceClassCDCDispatcher.CDC_WYE();

                m_dispatcherItems.Add("WYE", tmp);
                m_dispatcherItems.Add("DEL", tmp);
            }

            {
                SCLInstanceClassCDCDispatcher.CDC_SPC tmp = new SCLInstanceClassCDCDispatcher.CDC_SPC();

                m_dispatcherItems.Add("SPC", tmp);
                m_dispatcherItems.Add("DPC", tmp);
            }

            {
                SCLInstanceClassCDCDispatcher.CDC_INC tmp = new SCLInstanceClassCDCDispatcher.CDC_INC();

                m_dispatcherItems.Add("INC", tmp);
            }

            {
                SCLInstanceClassCDCDispatcher.CDC_BSC tmp = new SCLInstanceClassCDCDispatcher.CDC_BSC();

                m_dispatcherItems.Add("BSC", tmp);
            }

            {
                SCLInstanceClassCDCDispatcher.CDC_ISC tmp = new SCLInstanceClassCDCDispatcher.CDC_ISC();

                m_dispatcherItems.Add("ISC", tmp);
            }

            {
                SCLInstanceClassCDCDispatcher.CDC_SPG tmp = new SCLInstanceClassCDCDispatcher.CDC_SPG();

                m_dispatcherItems.Add("SPG", tmp);
            }

            {
                SCLInstanceClassCDCDispatcher.CDC_ING tmp = new SCLInstanceClassCDCDispatcher.CDC_ING();

                m_dispatcherItems.Add("ING", tmp);
            }

            {
                SCLInstanceClassCDCDispatcher.CDC_ASG tmp =  new SCLInstanceClassCDCDispatcher.CDC_ASG();

                m_dispatcherItems.Add("ASG", tmp);
            }
            {
                SCLInstanceClassCDCDispatcher.CDC_SEQ tmp = new SCLInstanceClassCDCDispatcher.CDC_SEQ();

                m_dispatcherItems.Add("SEQ", tmp);
            }

            {
                // Class CDC used to handle analogy data (SAV), and APC set points.
                SCLInstanceClassCDCDispatcher.CDC_SAV tmp = new SCLInstanceClassCDCDispatcher.CDC_SAV();

                m_dispatcherItems.Add("SAV", tmp);

                // SAV and APC get separate handler objects even though they are registered in the
                // same block.
                SCLInstanceClassCDCDispatcher.CDC_APC tmp1 = new SCLInstanceClassCDCDispatcher.CDC_APC();
                m_dispatcherItems.Add("APC", tmp1);
            }
        }

        /// <summary>
        /// Returns true for exactly "LPL" and "DPL", names that have no entry in the table; the
        /// comparison is case-sensitive.
        /// </summary>
        private bool isExceptionCDC(string strKey)
        {
            if (strKey == "LPL")
            {
                return true;
            }
            if (strKey == "DPL")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// CDC class dispather entrance.
        /// </summary>
        /// <param name="strKey">Cdc class name</param>
        /// <param name="obj">Instantance</param>
        /// <param name="tn">Tree node</param>
        /// <param name="strData">out data plant</param>
        /// <returns>true success</returns>
        public bool ExecuteEventInstance(string strKey, object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea
            , ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
        {
            // ret stays false when no handler is registered or the handler throws.
            bool ret = false;

            
                BaseSCLDispatcher tmpBaseSCLDispatcher = null;

                lock (m_syncRoot)
                {
                    tmpBaseSCLDispatcher = (BaseSCLDispatcher)m_dispatcherItems[strKey];

                    // The try sits inside the lock, so an exception from a handler is logged with
                    // the CDC name and message, and the lock is still released normally.
                    try
                    {
                        if (tmpBaseSCLDispatcher != null)
                        {
                            // statusList and analogList are passed by ref, so a handler may
                            // replace the caller's lists as well as add to them.
                            ret = tmpBaseSCLDispatcher.ExeEventInstance(obj, tn, ref strData, strDeviceName, strStationName, strArea
                                , ref statusList, ref analogList, viewControl,tDOs);

                        }
                        else
                        {
                            // 异常处理
                            string strText = string.Format("Instance Undefined Context Name: {0}", strKey);

                            Logger.Logger.instance().log(Logger.LogLevel.DEBUG, "ExecuteEventInstance", strText);
                        }
                    }
                    catch (Exception ex)
                    {
                        string strText = string.Format("Instance Exception Context Name: {0} Message: {1}", strKey, ex.Message);

                        Logger.Logger.instance().log(Logger.LogLevel.DEBUG, "ExecuteEventInstance", strText);
                    }
                }
           
            return ret;
        }

        /// <summary>
        /// CDC class dispatcher entrance.
        /// </summary>
        /// <param name="strKey">Cdc class name</param>
        /// <param name="obj">param</param>
        /// <returns>out param</returns>
        public object ExecuteRequest(string strKey, object obj)
        {
            object ret = null;


            
             lock (m_syncRoot)
                {
                    // Unlike ExecuteEventInstance, this has no try/catch, so an exception from
                    // ExeRequest reaches the caller; the lock statement still releases m_syncRoot.
                    BaseSCLDispatcher tmpBaseSCLDispatcher = (BaseSCLDispatcher)
                       m_dispatcherItems[strKey];


                    if (tmpBaseSCLDispatcher != null)
                    {
                        ret = tmpBaseSCLDispatcher.ExeRequest(obj);
                    }
                    else
                    {
                        // 异常处理
                        string strText = string.Format("Undefined Context Name: {0}", strKey);

                        Logger.Logger.instance().log(Logger.LogLevel.DEBUG, "ExecuteRequest", strText);
                    }
                }

            // null means either no handler for strKey or a handler that returned null, and callers
            // cannot tell these apart from the result alone.
            return ret;
        }
    }
}
