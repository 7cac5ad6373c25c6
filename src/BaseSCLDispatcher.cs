/*
 * Base class with shared helpers that turn IEC 61850 SCL model data into semicolon-delimited text
 * fields and numeric code strings for PWS output rows. The name builders repeat the point name and
 * then append the remaining fields, each ending in ';'. The mapping helpers turn SCL unit numbers,
 * basic type names and flag integers into code strings, falling back to a default when nothing
 * matches. getChildNode walks a TreeView subtree through reflectionStruct, which copies functional
 * constraints down to nested attributes, and formats each leaf as a path string ending in '#type'.
 * setAddress later strips that suffix and pads the list to a fixed number of columns, with SCL 1.4
 * and 2.0 classes handled in parallel branches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IEC61850_SCL_1_4;
using IEC61850_SCL_2_0;

namespace SCLToPWSConvert
{
    public class BaseSCLDispatcher
    {
        /// <summary>
        /// Ordinals 0 and 1 are the strings that setSOEUse and setEventRecord emit.
        /// </summary>
        public enum BasicType
        {
            None,
            Use,
        }

        /// <summary>
        /// Ordinals 0 to 2 are the codes getAtrributeTypeToPWSDataConverType returns; any other
        /// input falls back to SingleBit.
        /// </summary>
        public enum DataConvertType
        {
            SingleBit,
            SingleBit_Inverted,
            DualBit_First_bit_on
        }

        /// <summary>
        /// Ordinals 0 to 3 are the codes getAtrributeTypeToPWSDataItemType returns; unknown values
        /// map to Analog (0).
        /// </summary>
        public enum DataItemType
        {
            Analog,
            Count,
            SetPoint,
            DeletaCount
        }

        public ExecuteEvent ExeEvent;
        public ExecuteEventInstance ExeEventInstance;
        public ExecuteEventTemplate ExeEventTemplate;
        public ExecuteRequest ExeRequest;

        /// <summary>
        /// Appends strA to address only when strB occurs in it, using a culture-sensitive IndexOf,
        /// and reports whether it did; on a miss the list is left untouched.
        /// </summary>
        protected bool IndexOfToStVal(string strA, string strB, List<String> address)
        {
            if (strA.IndexOf(strB) == -1) return false;

            address.Add(strA);
                
            return true;
        }

        /// <summary>
        /// The "point.sub;" piece is written twice, then each remaining field ends in ';'. Example:
        /// ("P","S","R","1","A","0") gives "P.S;P.S;R;1;A;0;".
        /// </summary>
        protected string setBasicStatus(string pointName, string subName, string rtuName, string stationId, string area, string telemeted)
        {
            string name = pointName + "." + subName + ";";

            return name + name + rtuName + ";" + stationId + ";" + area + ";" + telemeted + ";";
        }

        /// <summary>
        /// Uses the same doubled name as setBasicStatus, followed by the device profile and
        /// telemetered flag: ("P","S","D","1") gives "P.S;P.S;D;1;".
        /// </summary>
        protected string setBasicTemplateStatus(string pointName, string subName, string deviceProfile, string telemeted)
        {
            string name = pointName + "." + subName + ";";

            return name + name + deviceProfile + ";" + telemeted + ";";
        }

        /// <summary>
        /// Template variant without the telemetered field; the dot is inserted even when subName is
        /// empty.
        /// </summary>
        protected string setBasicTemplateCommon(string pointName, string subName, string deviceProfile)
        {
            string name = pointName + "." + subName + ";";

            return name + name + deviceProfile + ";";
        }

        /// <summary>
        /// Unlike the other builders, this one adds the '.' and subName only when subName is
        /// non-empty.
        /// </summary>
        protected string setBasicCommon(string pointName, string subName, string rtuName, string stationId, string area)
        {
            string name = pointName;
            if (string.IsNullOrEmpty(subName) == false)
            {
                name += ".";
                name += subName;
            }

            name += ";";
            // Doubling happens after the ';' so both copies end in it: "P" with no subName becomes
            // "P;P;", and with rtu, station and area added the result is "P;P;R;1;A;".
            name += name;

            name += rtuName;
            name += ";";
            name += stationId;
            name += ";";
            name += area;
            name += ";";

            return name;
        }

        /// <summary>
        /// Maps a fixed set of SCL unit numbers to PWS unit codes returned as strings; unit 1 and
        /// any number not listed give the empty string.
        /// </summary>
        protected static string get61850UnitToPWSUnit(int unit)
        {
            if (unit == 1)
                return "";
            if (unit == 6)
                return string.Format("{0}", 32);
            if (unit == 5)
                return string.Format("{0}", 23);
            if (unit == 29)
                return string.Format("{0}", 1); 
            if (unit == 33)
                return string.Format("{0}", 11); 

            if (unit == 61)
                return string.Format("{0}", 19); 
            if (unit == 62)
                return string.Format("{0}", 69); 
            if (unit == 63)
                return string.Format("{0}", 70); 
            if (unit == 65)
                return string.Format("{0}", 72); 
             
            if (unit == 72)
                return string.Format("{0}", 79); 
            if (unit == 73)
                return string.Format("{0}", 80); 

            return "";
        }


        /// <summary>
        /// Returns the PWS value type code for an SCL basic type name, as a string. The chain is
        /// checked from the top and the first match wins; several names share a code, for example
        /// INT16 and INT24 both give "3".
        /// </summary>
        protected static string getBasicTypeToPWSType(string basicType)
        {
            // This default of "0" survives only for the names excluded in the last branch.
            string type = string.Format("{0}", 0);

            if (basicType == "BOOLEAN")//값타입이 bool인경우 불리언
            {
                type = string.Format("{0}", 1);
            }
            else if (basicType == "INT8")
            {
                type = string.Format("{0}", 2);
            }
            else if (basicType == "INT16")
            {
                type = string.Format("{0}", 3);
            }
            else if (basicType == "INT24")
            {
                type = string.Format("{0}", 3);
            }
            else if (basicType == "INT32")
            {
                type = string.Format("{0}", 4);
            }
            else if (basicType == "INT128")
            {
                type = string.Format("{0}", 7);
            }
            else if (basicType == "INT8U")
            {
                type = string.Format("{0}", 8);
            }
            else if (basicType == "INT16U")
            {
                type = string.Format("{0}", 9);
            }
            else if (basicType == "INT24U")
            {
                type = string.Format("{0}", 9);
            }
            else if (basicType == "INT32U")
            {
                type = string.Format("{0}", 10);
            }
            else if (basicType == "FLOAT32")
            {
                type = string.Format("{0}", 14); 
            }
            else if (basicType == "FLOAT64")
            {
                type = string.Format("{0}", 14);  
            }
            else if (basicType == "Enum")
            {
                type = string.Format("{0}", 4); 
            }
            else if (basicType == "Dbpos")
            {
                type = string.Format("{0}", 2);  
            }
            else if (basicType == "Quality")
            {
                type = string.Format("{0}", 24);
            }
            else if (basicType == "Timestamp")
            {
                type = string.Format("{0}", 20);
            }            
            else if (basicType == "Struct")
            {
                type = string.Format("{0}", 14);
            }
            else if (basicType != "Tcmd" &&
                      basicType != "Quality" &&
                      basicType != "Timestamp" &&
                      basicType != "VisString32" &&
                      basicType != "VisString64" &&
                      basicType != "VisString129" &&
                      basicType != "VisString255" &&
                      basicType != "Octet64" &&
                      basicType != "Unicode255" &&
                      basicType != "EntryTime" &&
                      basicType != "Check" &&
                      basicType != "ObjRef")
            {
                // Reached for any name not matched above and not in the exclusion list, so an
                // unlisted name such as "INT64" gives "4"; the string-like names in that list keep
                // "0".
                type = string.Format("{0}", 4);  
            }

            return type;
        }


        /// <summary>
        /// BOOLEAN maps to the fixed name "$Off/On"; every other type becomes "$" + type +
        /// "_Status", so "Dbpos" gives "$Dbpos_Status".
        /// </summary>
        protected static string getAtrributeTypeToPWSStatuName(string type)
        {
            if (type == "BOOLEAN")                  //값타입이 bool인경우 불리언
                return "$Off/On";
            else if (type == "sev")
                return "$sev_Status";
            else
                return string.Format("${0}{1}", type, "_Status");       //suffix
        }
 
        /// <summary>
        /// Builds the convertor name the same way: "$" + type + "_Convertor".
        /// </summary>
        protected static string getAtrributeTypeToPWSUserConvertType(string type)
        {
            return string.Format("${0}{1}", type, "_Convertor");
        }

        /// <summary>
        /// Values 1 and 2 are returned as themselves; 0 and anything out of range, negatives
        /// included, give "0".
        /// </summary>
        protected static string getAtrributeTypeToPWSDataConverType(int type)
        {
            if (type == (int)DataConvertType.SingleBit_Inverted)
            {
                return string.Format("{0}", (int)DataConvertType.SingleBit_Inverted);
            }
            else if (type == (int)DataConvertType.DualBit_First_bit_on)
            {
                return string.Format("{0}", (int)DataConvertType.DualBit_First_bit_on);
            }
            else
            {
                return string.Format("{0}", (int)DataConvertType.SingleBit);
            }
        }

        /// <summary>
        /// Returns 1, 2 or 3 unchanged as text; any other value, such as 7, yields "0" (Analog).
        /// </summary>
        protected static string getAtrributeTypeToPWSDataItemType(int type)
        {
            if (type == (int)DataItemType.DeletaCount)
            {
                return string.Format("{0}", (int)DataItemType.DeletaCount);
            }
            else if (type == (int)DataItemType.SetPoint)
            {
                return string.Format("{0}", (int)DataItemType.SetPoint);
            }
            else if (type == (int)DataItemType.Count)
            {
                return string.Format("{0}", (int)DataItemType.Count);
            }
            else
            {
                return string.Format("{0}", (int)DataItemType.Analog);
            }
        }

        /// <summary>
        /// Looks for attibute among the names of IEC61850BasicTypeEnum, fetching each name by the
        /// running index i. Returns true on the first exact, case-sensitive match and false
        /// otherwise.
        /// </summary>
        protected static bool isAtrributeBasicTypeEnum(string attibute)
        {
            int i = 0;
            foreach (int e in Enum.GetValues(typeof(IEC61850BasicTypeEnum)))
            {
                if (Enum.GetName(typeof(IEC61850BasicTypeEnum), i).ToString() == attibute)
                {
                    return true;
                }
                i++;
            }
            return false;
        }

        /// <summary>
        /// An input of 1 yields "1" (Use) and any other value yields "0" (None); setEventRecord
        /// applies the same rule.
        /// </summary>
        protected static string setSOEUse(int attibute)
        {
            if (attibute == 1)
            {
                return string.Format("{0}", (int)BasicType.Use);
            }
            else
            {
                return string.Format("{0}", (int)BasicType.None);
            }
        }

        protected static string setEventRecord(int attibute)
        {
            if (attibute == 1)
            {
                return string.Format("{0}", (int)BasicType.Use);
            }
            else
            {
                return string.Format("{0}", (int)BasicType.None);
            }
        }

        /// <summary>
        /// Returns limitCnt - addressCnt semicolons, so (2, 5) gives ";;;". When addressCnt is
        /// already at or past limitCnt the loop never runs and the result is null, not an empty
        /// string.
        /// </summary>
        protected string addressDummy(int addressCnt, int limitCnt)
        {
            string dummyaddress = null;
            for (int addressCount = addressCnt; addressCount < limitCnt; addressCount++)
            {
                dummyaddress += ";";
            }
            return dummyaddress;
        }

        /// <summary>
        /// Joins the non-empty addresses, each cut at its first '#', and pads with empty ';' fields
        /// up to limitCnt. Example: ["a#INT32", "", "b"] with limit 4 gives "a;b;;;", two real
        /// fields and two padding. Entries beyond limitCnt are still written, and an empty list
        /// with limit 0 returns null.
        /// </summary>
        protected string setAddress(List<string> addressList, int limitCnt)
        {
            string address = null;
            int cnt = 0;
            foreach (string item in addressList)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    // Drops the "#type" suffix that getChildNode appends.
                    address += item.Split('#')[0];
                    address += ";";
                    cnt++;
                }
            }
            for (int addressCount = cnt; addressCount < limitCnt; addressCount++)
            {
                address += ";";
            }
            return address;
        }

        /// <summary>
        /// Collects every leaf under tn and its following siblings into tempDic, keyed by
        /// TreeNode.FullPath. The loop walks siblings through NextNode. For a node with children it
        /// recurses on the first child, whose own loop then covers the rest of that level, so
        /// nodeCount never needs to go past 0.
        /// </summary>
        protected void reflectionStruct(TreeNode tn, Dictionary<string, object> tempDic)
        {
            for (TreeNode nodes = tn; nodes != null; nodes = nodes.NextNode)
            {
                int nodeCount = 0;
                if (nodes.Nodes.Count != 0)
                {
                    string getType = nodes.Tag.GetType().ToString();
                    reflectionStruct(nodes.Nodes[nodeCount], tempDic);
                    nodeCount++;
                }
                else
                {
                    // A leaf BDA gets the fc of the DA one or two levels above it; if neither
                    // level is a DA, the leaf keeps its own fc. This writes into the tag object
                    // itself, so anything else holding that object sees the change.
                    if (nodes.Tag is IEC61850_SCL_1_4.tBDA)
                    {
                        TreeNode getParent = nodes.Parent;
                        if (getParent.Tag is IEC61850_SCL_1_4.tDA)
                        {
                            ((IEC61850_SCL_1_4.tBDA)nodes.Tag).fc = ((IEC61850_SCL_1_4.tDA)getParent.Tag).fc;
                        }

                        if (getParent.Tag is IEC61850_SCL_1_4.tBDA)
                        {
                            TreeNode getParentParent = getParent.Parent;
                            if (getParentParent.Tag is IEC61850_SCL_1_4.tDA)
                            {
                                ((IEC61850_SCL_1_4.tBDA)nodes.Tag).fc = ((IEC61850_SCL_1_4.tDA)getParentParent.Tag).fc;
                            }
                        }
                    }
                    else if (nodes.Tag is IEC61850_SCL_2_0.tBDA)
                    {
                        // Same fc propagation for the SCL 2.0 classes.
                        TreeNode getParent = nodes.Parent;
                        if (getParent.Tag is IEC61850_SCL_2_0.tDA)
                        {
                            ((IEC61850_SCL_2_0.tBDA)nodes.Tag).fc = ((IEC61850_SCL_2_0.tDA)getParent.Tag).fc;
                        }

                        if (getParent.Tag is IEC61850_SCL_2_0.tBDA)
                        {
                            TreeNode getParentParent = getParent.Parent;
                            if (getParentParent.Tag is IEC61850_SCL_2_0.tDA)
                            {
                                ((IEC61850_SCL_2_0.tBDA)nodes.Tag).fc = ((IEC61850_SCL_2_0.tDA)getParentParent.Tag).fc;
                            }
                        }
                    }
                    // Dictionary.Add throws if two leaves share a FullPath, which happens when
                    // sibling nodes have the same text.
                    tempDic.Add(nodes.FullPath, nodes.Tag);
                }
            }
        }

        /// <summary>
        /// Turns the leaves below tn's first child into strings of the form
        /// "seg3/seg4$fc$seg5$…#btype", built from each leaf's tree path. tn must have at least one
        /// child, or Nodes[0] throws.
        /// </summary>
        protected List<string> getChildNode(TreeNode tn)
        {
            Dictionary<string, object> tempDic = new Dictionary<string, object>();

            reflectionStruct(tn.Nodes[0], tempDic);

            // fc and btype are declared outside the loop, so an entry of an unrecognised type
            // reuses the previous entry's values, or null if it comes first.
            string fc = null;
            string btype = null;
            List<string> structchildList = new List<string>();
            foreach (var item in tempDic)
            {
                string getType = item.Value.GetType().ToString();
   
                if (getType == "IEC61850_SCL_1_4.tDA")
                {
                    IEC61850_SCL_1_4.tDA da = (IEC61850_SCL_1_4.tDA)item.Value;
                    fc = da.fc.ToString();
                    // For Enum attributes, the enum type name from type is used instead of the
                    // word "Enum"; all four branches follow this rule.
                    if (da.bType.ToString() != "Enum")
                    {
                        btype = da.bType.ToString();
                    }
                    else
                    {
                        btype = da.type.ToString();
                    }
                }
                else if (getType == "IEC61850_SCL_1_4.tBDA")
                {
                    IEC61850_SCL_1_4.tBDA bda = (IEC61850_SCL_1_4.tBDA)item.Value;
                    fc = bda.fc.ToString();
                    if (bda.bType.ToString() != "Enum")
                    {
                        btype = bda.bType.ToString();
                    }
                    else
                    {
                        btype = bda.type.ToString();
                    }
                }
                else if (getType == "IEC61850_SCL_2_0.tDA")
                {
                    IEC61850_SCL_2_0.tDA da = (IEC61850_SCL_2_0.tDA)item.Value;
                    fc = da.fc.ToString();
                    if (da.bType.ToString() != "Enum")
                    {
                        btype = da.bType.ToString();
                    }
                    else
                    {
                        //enum인경우
                        btype = da.type.ToString();
                    }
                }
                else if (getType == "IEC61850_SCL_2_0.tBDA")
                {
                    IEC61850_SCL_2_0.tBDA bda = (IEC61850_SCL_2_0.tBDA)item.Value;
                    fc = bda.fc.ToString();
                    if (bda.bType.ToString() != "Enum")
                    {
                        btype = bda.bType.ToString();
                    }
                    else
                    {
                        //enum인경우
                        btype = bda.type.ToString();
                    }
                }
                // Splits FullPath on '\\', the default TreeView path separator. Example:
                // "a\b\c\LD0\LLN0\Mod\stVal" with fc ST and type INT8 gives
                // "LD0/LLN0$ST$Mod$stVal#INT8". A path with fewer than five segments makes
                // spltstr[4] throw.
                string[] spltstr = item.Key.Split('\\');

                string structValue = string.Format("{0}/{1}${2}", spltstr[3], spltstr[4], fc);
                
                for (int i = 5; i < spltstr.Length; i++)
                {
                    structValue += "$";
                    structValue += spltstr[i];
                }

                structValue += string.Format("#{0}", btype);
                structchildList.Add(structValue);
            }
            return structchildList;
        }
    }
}
