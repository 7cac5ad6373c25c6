/*
 * Routes named context keys to handler objects held in a hashtable, through one lazily created
 * shared instance. ExecuteEvent and ExecuteRequest both look the key up under the same lock used
 * for instance creation, so calls from different threads are serialized. An unknown key is logged
 * rather than thrown. ExecuteEvent also catches and logs handler exceptions and then returns
 * false, while ExecuteRequest lets them propagate to the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using SIL.FieldWorks.Common.Controls;
using System.Windows.Forms;

namespace SCLToPWSConvert
{
    public class SCLDispatcher
    {
        private SCLDispatcher()
        {
            InitDispather();
        }

        /// <summary>
        /// Double-checked locking: the outer null check skips the lock once the instance exists,
        /// and the inner check stops two threads that both saw null from each building one;
        /// volatile on m_instance makes the published reference visible across threads.
        /// </summary>
        public static SCLDispatcher Instance
        {
            get
            {
                if (m_instance == null)
                {
                    lock (m_syncRoot)
                    {
                        if (m_instance == null)
                            m_instance = new SCLDispatcher();
                    }
                }
                return m_instance;
            }
        }

        //
        // Entry point to add other events and extensions.
        //

        private void InitDispather()
        {

        }

        public bool ExecuteEvent(string strKey, object obj, TreeNode tn, ref string strData, ref List<string> statusList,
             ref List<string> analogList, TriStateTreeView viewControl, Object[] tDOs)
        {
            bool isDataAlreadyExisted = false;
            lock (m_syncRoot)
            {
                // Hashtable returns null for a missing key, so the cast yields null and the else
                // branch logs it instead of throwing.
                BaseSCLDispatcher item = (BaseSCLDispatcher)m_dispatcherItems[strKey];
                try
                {
                    if (item != null)
                    {
                        isDataAlreadyExisted = item.ExeEvent(obj, tn, ref strData, ref statusList, ref analogList, viewControl, tDOs);
                    }
                    else
                    {
                        String info = String.Format("Undefined Context Name: {0}", strKey);

                        Logger.Logger.instance().log(1, "ExecuteEvent", info);

                    }
                }
                catch (Exception e)
                {
                    string Error = String.Format("Exception Context Name: {0} Message: {1}", strKey, e.Message);

                    Logger.Logger.instance().log(1, "ExecuteEvent", Error);
                }                
            }
            // Stays false when the key is unknown or the handler threw.
            return isDataAlreadyExisted;
        }

        public object ExecuteRequest(string strKey, object obj)
        {
            Object ret = null;

            // Unlike ExecuteEvent there is no try/catch here, so a handler exception releases the
            // lock and reaches the caller.
            lock (m_syncRoot)
            {                
                BaseSCLDispatcher item = (BaseSCLDispatcher)m_dispatcherItems[strKey];

                if (item != null)
                {
                    ret = item.ExeRequest(obj);
                }
                else
                {
                    String info = String.Format("Undefined Context Name: {0}", strKey);

                    Logger.Logger.instance().log(1, "ExecuteRequest", info);
                }
            }
            return ret;
        }        

        #region Data Members

        private static volatile SCLDispatcher m_instance;
        private static Object m_syncRoot = new Object();

        //
        // Use to store event handling function.
        //
        // Key: Context Name
        // Value: BaseSCLDispatcher Class(RequestHandle, EventHandle)
        //
        private Hashtable m_dispatcherItems = new Hashtable();

        #endregion
    }
}
