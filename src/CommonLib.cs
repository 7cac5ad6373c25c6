/*
 * Shared helpers plus the container that gathers output rows by category. CommonDef picks a Korean
 * or English string from the current culture, serializes objects to and from memory with
 * BinaryFormatter, pads strings with ';' fields, and flattens SCL 1.4 or 2.0 DAI values into a
 * name-to-value map. DataPointList owns one string list per category and indexes most of them by
 * TypeList ordinal in dataPoints.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Globalization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using SIL.FieldWorks.Common.Controls;

using IEC61850_SCL_1_4;
using IEC61850_SCL_2_0;

namespace SCLToPWSConvert
{
    class CommonDef
    {           
        /// <summary>
        /// Only the exact culture name "ko-KR" selects krString; any other culture, including plain
        /// "ko", gets enString.
        /// </summary>
        public static string currentCultureLanguage(string krString, string enString)
        {
            string resultStr = null;

            if (CultureInfo.CurrentCulture.Name == "ko-KR")
            {
                resultStr = krString;
            }
            else
            {
                resultStr = enString;
            }

            return resultStr;
        }

        /// <summary>
        /// On failure the error is shown in a message box and the stream is still returned,
        /// possibly empty or partly written. The stream's position is left at the end;
        /// DeserializeFromStream seeks to 0 before reading, so the two pair without a manual
        /// rewind.
        /// </summary>
        public static MemoryStream SerializeToStream(object o)
        {
            MemoryStream stream = new MemoryStream();
            IFormatter formatter = new BinaryFormatter();
            try
            {

                formatter.Serialize(stream, o);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            return stream;
        }

        /// <summary>
        /// Exceptions from Deserialize are not caught here.
        /// </summary>
        public static object DeserializeFromStream(MemoryStream stream)
        {
            IFormatter formatter = new BinaryFormatter();
            stream.Seek(0, SeekOrigin.Begin);
            return formatter.Deserialize(stream);
        }

        /// <summary>
        /// Appends cnt ';' characters. A cnt of zero or less leaves the string as it is, and a null
        /// string with cnt 2 becomes ";;".
        /// </summary>
        public static void DummyTap(int cnt, ref string strDummy)
        {
            for (int i = 0; i < cnt; i++)
                strDummy += ";";
        }

        /// <summary>
        /// Recursively walks SDI and DAI items and records the first value of each DAI as a string.
        /// A DAI directly in objs is keyed by its own name; one inside an SDI is keyed by the name
        /// of its nearest enclosing SDI, since preObj is replaced at each level. Example: SDI "mag"
        /// holding DAI "f" = 10 gives "mag" → "10".
        /// </summary>
        public static void FindObjectToTValString(object[] objs, object preObj, ref Dictionary<string, string> dic)
        {
            try
            {
                foreach (object obj in objs)
                {
                    string getType = obj.GetType().ToString();
                    if (getType == "IEC61850_SCL_1_4.tSDI")
                    {
                        IEC61850_SCL_1_4.tSDI sdi = (IEC61850_SCL_1_4.tSDI)obj;
                        if (sdi.Items != null)
                        {
                            FindObjectToTValString(sdi.Items, obj, ref dic);
                        }
                    }
                    else if (getType == "IEC61850_SCL_1_4.tDAI")
                    {
                        IEC61850_SCL_1_4.tDAI dai = (IEC61850_SCL_1_4.tDAI)obj;
                        if (dai != null && dai.Val != null)
                        {
                            // Only the first value is taken; a DAI with no Val is skipped.
                            IEC61850_SCL_1_4.tVal val = dai.Val[0];
                            if (preObj != null)
                            {
                                // Several DAIs under one SDI share its name as the key, so the
                                // first one is kept.
                                if (!dic.ContainsKey(((IEC61850_SCL_1_4.tSDI)preObj).name))
                                    dic.Add(((IEC61850_SCL_1_4.tSDI)preObj).name, val.Value.ToString());
                            }
                            else
                            {
                                // Top-level names are added without a check, so a duplicate
                                // throws. The empty catch below then ends the whole walk, keeping
                                // the entries already added.
                                dic.Add(dai.name, val.Value.ToString());
                            }
                        }
                    }
                    else if (getType == "IEC61850_SCL_2_0.tSDI")
                    {
                        IEC61850_SCL_2_0.tSDI sdi = (IEC61850_SCL_2_0.tSDI)obj;
                        if (sdi.Items != null)
                        {
                            FindObjectToTValString(sdi.Items, obj, ref dic);
                        }
                    }
                    else if (getType == "IEC61850_SCL_2_0.tDAI")
                    {
                        // Same handling as above for the SCL 2.0 classes.
                        IEC61850_SCL_2_0.tDAI dai = (IEC61850_SCL_2_0.tDAI)obj;
                        if (dai != null && dai.Val != null)
                        {
                            IEC61850_SCL_2_0.tVal val = dai.Val[0];
                            if (preObj != null)
                            {
                                if (!dic.ContainsKey(((IEC61850_SCL_2_0.tSDI)preObj).name))
                                    dic.Add(((IEC61850_SCL_2_0.tSDI)preObj).name, val.Value.ToString());
                            }
                            else
                            {
                                dic.Add(dai.name, val.Value.ToString());
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
    }

    #region Common Class to PWS(Database)

    //각각클래스로 개별화시켜둔다(향후 문서자동화 편의성)
    public class DataPointList
    {
        /// <summary>
        /// Ordinals match the category numbers noted beside the lists; TOTAL's value, 13, equals
        /// the number of members above it.
        /// </summary>
        public enum TypeList
        {
            COMMLINKGROUP,
            COMMLINK,
            STATION,
            RTU,
            DEVIECE_PROFILE,
            STATUS_PROFILE,
            ANALOG_PROFILE,
            STATUS,
            ANALOG,
            DATASET,
            REPORTCONTROL,
            IED,
            ENUMNS,
            TOTAL
        }

        /// <summary>
        /// Keyed by TypeList ordinal. The values are the same list instances as the node_ fields
        /// below, so anything added through one path is visible through the other.
        /// </summary>
        public Dictionary<int, List<string>> dataPoints = new Dictionary<int, List<string>>();

        public List<string> node_StationList = new List<string>();          //category:2

        public List<string> node_CommList = new List<string>();            //commlink category : 1
        public List<string> node_CommGroupList = new List<string>();       //commlinkgroup category : 0
        /// <summary>
        /// The status, analog and device profile lists are not registered in dataPoints and can be
        /// reached only through their fields.
        /// </summary>
        public List<string> node_StatusProfileList = new List<string>();
        public List<string> node_AnalogProfileList = new List<string>();

        public List<string> node_StatusList = new List<string>();           //category:7
        public List<string> node_AnalogList = new List<string>();           //category:8

        public List<string> node_DeviceProfileList = new List<string>();

        public List<string> node_ReportControlList = new List<string>();    //category:10
        public List<string> node_DataSetList = new List<string>();          //category:9

        public List<string> node_RTUList = new List<string>();              //category:3
        public List<string> node_IEDList = new List<string>();              //category:11
        public List<string> node_EnumsList = new List<string>();            //category:12

        /// <summary>
        /// Registers ten of the category lists. Looking up a key that is not added here, such as
        /// DEVIECE_PROFILE, makes dataPoints[key] throw KeyNotFoundException.
        /// </summary>
        public DataPointList()
        {
            dataPoints.Add((int)TypeList.STATION, node_StationList);                //category:2
            dataPoints.Add((int)TypeList.COMMLINKGROUP, node_CommGroupList);        //category:0
            dataPoints.Add((int)TypeList.COMMLINK, node_CommList);                  //category:1

            dataPoints.Add((int)TypeList.RTU, node_RTUList);                        //category:3

            dataPoints.Add((int)TypeList.STATUS, node_StatusList);                  //category:7
            dataPoints.Add((int)TypeList.ANALOG, node_AnalogList);                  //category:8

            dataPoints.Add((int)TypeList.DATASET, node_DataSetList);                //category:9
            dataPoints.Add((int)TypeList.REPORTCONTROL, node_ReportControlList);    //category:10
            dataPoints.Add((int)TypeList.IED, node_IEDList);                        //category:11
            dataPoints.Add((int)TypeList.ENUMNS, node_EnumsList);                   //category:12
        }
    }
    #endregion
}
