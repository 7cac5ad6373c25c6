using System;

namespace SCLToPWSConvert
{
    /// <summary>
    /// Joins the panels to the main window, which sets form when it is created.
    /// </summary>
    public class SCLToPWSInterface
    {
        private static volatile SCLToPWSInterface m_instance = null;
        private static object m_syncRoot = new Object();

        public MainForm form;

        public static SCLToPWSInterface Instance
        {
            get
            {
                if (m_instance == null)
                {
                    lock (m_syncRoot)
                    {
                        if (m_instance == null)
                        {
                            m_instance = new SCLToPWSInterface();
                        }
                    }
                }

                return m_instance;
            }
        }
    }
}
