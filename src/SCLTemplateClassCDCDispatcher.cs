/*
 * Turns SCL data objects, read from the children of a tree view node, into semicolon-separated
 * point records that are appended to caller-supplied status and analog lists, with one nested
 * dispatcher class per common data class. Each class registers its ExecuteForFile on the inherited
 * ExeEventTemplate. ExecuteForFile sorts the children's address/type entries into value entries
 * and quality or time entries and passes them to a private makeParser. makeParser starts each
 * record from the first ';' field of strData and appends fields in a fixed order. The
 * measured-value and sequence classes pair quality and time addresses with values through
 * dictionaries keyed by address prefix; the custom class reads reflected SCL type objects instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SIL.FieldWorks.Common.Controls;
using IEC61850_SCL_1_4;
namespace SCLToPWSConvert
{
    /// <summary>
    /// Holds no state and does no work of its own; it only groups the nested dispatcher classes,
    /// which are created and used independently as SCLTemplateClassCDCDispatcher.CDC_xxx and share
    /// nothing with each other at run time.
    /// </summary>
    class SCLTemplateClassCDCDispatcher
    {
        public SCLTemplateClassCDCDispatcher()
        {

        }
        /*
         * CDC_SPS : Single Point Status(SPS) (45-SCLresource)
         * Type : Status
         */
        public class CDC_SPS : BaseSCLDispatcher
        {
            /// <summary>
            /// Adding ExecuteForFile to the inherited ExeEventTemplate delegate is the only setup a
            /// dispatcher needs. Whatever invokes that delegate on this instance then runs this
            /// class's conversion, and without the subscription the handler is never reached that
            /// way. Every nested class repeats this pattern.
            /// </summary>
            public CDC_SPS() //CDC : convert 
            {
                this.ExeEventTemplate += new ExecuteEventTemplate(this.ExecuteForFile);
            }

            /// <summary>
            /// Scans every child string once, and the else-if chain records a string under at most
            /// one key, the first that matches. The more specific keys must come before "$t",
            /// because "$t" occurs inside many longer attribute paths. For example,
            /// "GGIO1$ST$Ind1$stVal/BOOLEAN" stops at "$stVal". The empty bodies exist only so the
            /// chain stops. Value, quality, time and substitution entries all land in the same
            /// list, in child order.
            /// </summary>
            public bool ExecuteForFile(TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                
                List<string> nodelist_1 = getChildNode(tn);
                // Starts empty, and IndexOfToStVal is its only writer here. Whatever makeParser
                // later reads as "address/type" entries therefore comes from the matches above.
                List<string> nodetorval = new List<string>(); 
                foreach (string currentString in nodelist_1) // attribute search.
                {
                    if (IndexOfToStVal(currentString, "$stVal", nodetorval))
                    {
                    }
                    else if (IndexOfToStVal(currentString, "$q", nodetorval))
                    {
                    }
                    else if (IndexOfToStVal(currentString, "$t", nodetorval))
                    {
                    }
                    else if (IndexOfToStVal(currentString, "$subVal", nodetorval))
                    {
                    }
                }
                // Always reports success. When no child matched, makeParser returns early and
                // statusList is left unchanged.
                makeParser(strData, strDeviceProfile, statusList, nodetorval);
                return true;
            }

            
            /// <summary>
            /// Builds a single status record for the whole data object rather than one per
            /// attribute. The record is the base template, then the address part of every collected
            /// entry, each ending in ';', then the type and status-name fields and the event-record
            /// flag. The finished record is added to statusList.
            /// </summary>
            private void makeParser(string strData, string strDeviceProfile, List<string> statusList, List<string> addressList)
            {
                // An empty list produces no record. The check also protects the addressList[0]
                // read just below from an index error.
                if (addressList.Count <= 0) return;
                string[] strTempSpit = strData.Split(';');
                // The value type comes from the first collected entry only, so child order decides
                // it. "GGIO1$ST$Ind1$stVal/BOOLEAN" gives "BOOLEAN". An entry without '/' makes
                // the [1] index throw IndexOutOfRangeException.
                string strValueType = addressList[0].Split('/')[1];

                string strTemp;
                // Only the first ';' field of strData is used as the template source. Split always
                // returns at least one element, so a strData without ';' is passed through whole.
                // A null strData throws here.
                strTemp = setBasicTemplateStatus(strTempSpit[0], "stVal", strDeviceProfile, "1");
                foreach (string s in addressList)
                {
                    if (!string.IsNullOrEmpty(s))
                    {
                        // Appends just the address before '/', in list order. Entries
                        // "X$ST$Ind$stVal/BOOLEAN" and "X$ST$Ind$q/Quality" add
                        // "X$ST$Ind$stVal;X$ST$Ind$q;".
                        strTemp += s.Split('/')[0];
                        strTemp += ";";
                    }
                }
                // DummyTap receives the record by reference. Its argument and its place between
                // the appends are therefore part of the record layout just as much as the appended
                // values are, and the same counts recur in every dispatcher below.
                CommonDef.DummyTap(16, ref strTemp);
                strTemp += getBasicTypeToPWSType(strValueType);
                CommonDef.DummyTap(3, ref strTemp);
                strTemp += getAtrributeTypeToPWSStatuName(strValueType);
                CommonDef.DummyTap(10, ref strTemp);
                strTemp += setEventRecord(1);
                CommonDef.DummyTap(21, ref strTemp);
                statusList.Add(strTemp);
            }
            
        }

        /*
         * CDC_DPS : Double Point Status(DPS) (46-SCLresource)
         * Type : Status
         */
        public class CDC_DPS : BaseSCLDispatcher
        {
            public CDC_DPS() //CDC : convert 
            {
                this.ExeEventTemplate += new ExecuteEventTemplate(this.ExecuteForFile);
            }

            /// <summary>
            /// Uses the same single-list, first-match scan as the single point class, so value,
            /// quality, time and substitution addresses again end up mixed in child order.
            /// </summary>
            public bool ExecuteForFile(TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> nodelist_1 = getChildNode(tn);
                List<string> nodetorval = new List<string>();
                foreach (string currentString in nodelist_1) // attribute search.
                {
                    if (IndexOfToStVal(currentString, "$stVal", nodetorval))
                    {
                    }
                    else if (IndexOfToStVal(currentString, "$q", nodetorval))
                    {
                    }
                    else if (IndexOfToStVal(currentString, "$t", nodetorval))
                    {
                    }
                    else if (IndexOfToStVal(currentString, "$subVal", nodetorval))
                    {
                    }
                }
                makeParser(strData, strDeviceProfile, statusList, nodetorval);
                return true;
            }

            
            /// <summary>
            /// Produces one status record like the single point variant, but it has no event-record
            /// field. After the PWS type it writes three ';'-terminated conversion fields: a
            /// data-convert code for the dual-bit first-bit-on case, a user conversion type derived
            /// from the value type, and the status name.
            /// </summary>
            private void makeParser(string strData, string strDeviceProfile, List<string> statusList, List<string> addressList)
            {
                if (addressList.Count <= 0) return;
                string[] strTempSpit = strData.Split(';');
                string strValueType = addressList[0].Split('/')[1];

                string strTemp;
                strTemp = setBasicTemplateStatus(strTempSpit[0], "stVal", strDeviceProfile, "1");
                foreach (string s in addressList)
                {
                    if (!string.IsNullOrEmpty(s))
                    {
                        strTemp += s.Split('/')[0];
                        strTemp += ";";
                    }
                }
                CommonDef.DummyTap(14, ref strTemp);
                strTemp += getBasicTypeToPWSType(strValueType);
                CommonDef.DummyTap(2, ref strTemp);
                // The DataConvertType member is cast to int because the lookup helper takes the
                // numeric code, not the enum itself.
                strTemp += getAtrributeTypeToPWSDataConverType((int)DataConvertType.DualBit_First_bit_on);
                strTemp += ";";
                strTemp += getAtrributeTypeToPWSUserConvertType(strValueType);
                strTemp += ";";
                strTemp += getAtrributeTypeToPWSStatuName(strValueType);
                strTemp += ";";
                CommonDef.DummyTap(32, ref strTemp);
                statusList.Add(strTemp);
            }
        }

        /*
         * CDC_INS : Integer Status(INS) (51-SCLresource)
         * Type : Status
         */
        public class CDC_INS : BaseSCLDispatcher
        {
            public CDC_INS() //CDC : convert 
            {
                this.ExeEventTemplate += new ExecuteEventTemplate(this.ExecuteForFile);
            }

            public bool ExecuteForFile(TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                // Collects all entries into one list through the same first-match chain.
                // makeParser reads the list's first entry to pick both the record kind and the
                // value type.
                List<string> nodelist_1 = getChildNode(tn);
                List<string> nodetorval = new List<string>();
                foreach (string currentString in nodelist_1) // attribute search.
                {
                    if (IndexOfToStVal(currentString, "$stVal", nodetorval)) { }//int
                    else if (IndexOfToStVal(currentString, "$q", nodetorval)) { }//dq
                    else if (IndexOfToStVal(currentString, "$t", nodetorval)) { }
                    else if (IndexOfToStVal(currentString, "$subVal", nodetorval)) { }
                }
                makeParser(strData, strDeviceProfile, statusList, analogList, nodetorval);
                return true;
            }

            /// <summary>
            /// Writes either one status record or one analog record for the data object, never
            /// both. The status form is used unless isAtrributeBasicTypeEnum reports the first
            /// entry's type as an enum, or its address contains "OpCnt". Either way, every
            /// collected address is written in list order.
            /// </summary>
            private void makeParser(string strData, string strDeviceProfile, List<string> sList, List<string> aList, List<string> addressList)
            {
                if (addressList.Count <= 0) return;
                string[] strTempSpit = strData.Split(';');
                // The first entry's address is read only for the case-sensitive "OpCnt" test
                // below. Its type drives both the branch choice and the type fields.
                string strAddress = addressList[0].Split('/')[0];
                string strValueType = addressList[0].Split('/')[1];

                string strTemp;
                // Uses the common template, so the status count "1" must be appended by hand in
                // the status branch. The analog branch gets no count.
                strTemp = setBasicTemplateCommon(strTempSpit[0], "stVal", strDeviceProfile);//base

                // For example, "XCBR1$ST$OpCnt$stVal/INT32" holds "OpCnt" and goes to the analog
                // list. An INT32 stVal anywhere else goes to the status list, unless the helper
                // classes its type as an enum.
                if (!isAtrributeBasicTypeEnum(strValueType) && strAddress.IndexOf("OpCnt")==-1) //Not Enum
                {
                    strTemp += "1";//Status Count
                    strTemp += ";";
                    foreach (string s in addressList)
                    {
                        if (!string.IsNullOrEmpty(s))
                        {
                            strTemp += s.Split('/')[0];
                            strTemp += ";";
                        }
                    }
                    CommonDef.DummyTap(16, ref strTemp);
                    strTemp += getBasicTypeToPWSType(strValueType);
                    CommonDef.DummyTap(3, ref strTemp);
                    strTemp += getAtrributeTypeToPWSStatuName(strValueType);
                    strTemp += ";";
                    CommonDef.DummyTap(32, ref strTemp);
                    sList.Add(strTemp);
                }
                else
                {
                    // The analog layout puts the data item type and the PWS type ahead of the
                    // addresses. The status layout puts them after, so the two branches cannot
                    // share their append sequence.
                    CommonDef.DummyTap(20, ref strTemp);
                    strTemp += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);
                    strTemp += ";";
                    strTemp += getBasicTypeToPWSType(strValueType);
                    CommonDef.DummyTap(2, ref strTemp);
                    foreach (string s in addressList)
                    {
                        if (!string.IsNullOrEmpty(s))
                        {
                            strTemp += s.Split('/')[0];
                            strTemp += ";";
                        }
                    }
                    CommonDef.DummyTap(54, ref strTemp);
                    aList.Add(strTemp);
                }
            }
        }

        /*
         * CDC_ACT : Trip Information(ACT) (52-SCLresource)
         * Type : Protection
         */
        public class CDC_ACT : BaseSCLDispatcher
        {
            public CDC_ACT() //CDC : convert 
            {
                this.ExeEventTemplate += new ExecuteEventTemplate(this.ExecuteForFile);
            }

            /// <summary>
            /// The four value keys are tested independently, not chained, so every matching phase
            /// or general attribute is collected into the first list. Quality and time go into a
            /// second list through a chain in which "$q" is tried first.
            /// </summary>
            public bool ExecuteForFile(TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> nodelist_1 = getChildNode(tn);
                List<string> nodetorval_1 = new List<string>();
                List<string> nodetorval_2 = new List<string>();
                foreach (string currentString in nodelist_1) // attribute search.
                {
                    IndexOfToStVal(currentString, "$general", nodetorval_1);//sts bool
                    IndexOfToStVal(currentString, "$phsA", nodetorval_1);
                    IndexOfToStVal(currentString, "$phsC", nodetorval_1);
                    IndexOfToStVal(currentString, "$phsB", nodetorval_1);

                    if (IndexOfToStVal(currentString, "$q", nodetorval_2)) { }
                    else if (IndexOfToStVal(currentString, "$t", nodetorval_2)) { }
                }
                makeParser(strData, strDeviceProfile, statusList, nodetorval_2, nodetorval_1);
                return true;
            }
            
            /// <summary>
            /// Emits one status record per value attribute. Each record carries its own address
            /// followed by every quality and time address, so all four phase records share the same
            /// quality and time fields. The list parameter named nodeList is the caller's
            /// statusList.
            /// </summary>
            private void makeParser(string strData, string strDeviceProfile, List<string> nodeList, List<string> strAddressB, List<string> strDataAttNames)
            {
                // Entries are not checked for null or empty here. Each one must hold a '/' or the
                // Split(...)[1] below throws.
                foreach (string strDataAttName in strDataAttNames)
                {
                    string[] strTemp = strData.Split(';');
                    string strAddress = strDataAttName.Split('/')[0];
                    string strValueType = strDataAttName.Split('/')[1];

                    string strTemStatus;
                    // The point name is the attribute suffix from indexToName. "PTRC1$ST$Tr$phsA"
                    // gives "phsA", and an address matching none of the keys gives null.
                    strTemStatus = setBasicTemplateStatus(strTemp[0], indexToName(strAddress), strDeviceProfile, "1");
                    strTemStatus += strAddress;
                    strTemStatus += ";";
                    foreach (string s in strAddressB)
                    {
                        if (!string.IsNullOrEmpty(s))
                        {
                            strTemStatus += s.Split('/')[0];
                            strTemStatus += ";";
                        }
                    }
                    CommonDef.DummyTap(15, ref strTemStatus);
                    // An SOE-use flag of 1 sits in this layout where the event-record variants
                    // have only DummyTap spacing. The record still ends with the event-record
                    // flag.
                    strTemStatus += setSOEUse(1);
                    CommonDef.DummyTap(1, ref strTemStatus);
                    strTemStatus += getBasicTypeToPWSType(strValueType);
                    CommonDef.DummyTap(3, ref strTemStatus);
                    strTemStatus += getAtrributeTypeToPWSStatuName(strValueType);
                    CommonDef.DummyTap(10, ref strTemStatus);
                    strTemStatus += setEventRecord(1);
                    CommonDef.DummyTap(21, ref strTemStatus);
                    nodeList.Add(strTemStatus);
                }
            }
            /// <summary>
            /// Returns the address tail from the first occurrence of the first key found, checked
            /// in the order shown. "PTRC1$ST$Tr$general" gives "general". A name with none of the
            /// keys gives null.
            /// </summary>
            private static string indexToName(string name)
            {
                int index = name.IndexOf("general");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("phsA");
                if (index != -1) { return name.Substring(index, name.Length - index); }
                
                index = name.IndexOf("phsC");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("phsB");
                if (index != -1) { return name.Substring(index, name.Length - index); }
                return null;
            }
        }

        /*
         * CDC_ACD : Directional protection activation information(ACD) (53)
         * Type : Protection
         */
        public class CDC_ACD : BaseSCLDispatcher
        {
            public CDC_ACD() //CDC : convert 
            {
                this.ExeEventTemplate += new ExecuteEventTemplate(this.ExecuteForFile);
            }

            /// <summary>
            /// Collects eight value keys independently into the first list, and quality or time
            /// into the second, as in the trip class. The direction attributes are included, so
            /// their records are built alongside the boolean ones.
            /// </summary>
            public bool ExecuteForFile(TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> nodelist_1 = getChildNode(tn);
                List<string> nodetorval_1 = new List<string>();
                List<string> nodetorval_2 = new List<string>();
                foreach (string currentString in nodelist_1) // attribute search.
                {
                    IndexOfToStVal(currentString, "$general", nodetorval_1);//sts bool 
                    IndexOfToStVal(currentString, "$dirGeneral", nodetorval_1);
                    IndexOfToStVal(currentString, "$phsA", nodetorval_1);
                    IndexOfToStVal(currentString, "$dirPhsA", nodetorval_1);
                    IndexOfToStVal(currentString, "$phsB", nodetorval_1);
                    IndexOfToStVal(currentString, "$dirPhsB", nodetorval_1);
                    IndexOfToStVal(currentString, "$phsC", nodetorval_1);
                    IndexOfToStVal(currentString, "$dirPhsC", nodetorval_1);

                    if (IndexOfToStVal(currentString, "$q", nodetorval_2)) { }//Quality Type.
                    else if (IndexOfToStVal(currentString, "$t", nodetorval_2)) { }//data and time
                }
                makeParser(strData, strDeviceProfile, statusList, nodetorval_2, nodetorval_1);
                return true;
            }

            /// <summary>
            /// Skips null or empty entries, then chooses the layout by value type. BOOLEAN
            /// attributes get the quality and time addresses, a status count of "1" and an
            /// event-record flag. Every other type, such as a direction attribute, gets a shorter
            /// record with no quality or time addresses. Both forms go to statusList.
            /// </summary>
            private void makeParser(string strData, string strDeviceProfile, List<string> statusList, List<string> strAddressB, List<string> strDataAttNames)
            {
                foreach (string strDataAttName in strDataAttNames)
                {
                    if (!string.IsNullOrEmpty(strDataAttName))
                    {
                        string[] strTemp = strData.Split(';');
                        string strAddress = strDataAttName.Split('/')[0];
                        string strValueType = strDataAttName.Split('/')[1];

                        string strTemStatus;
                        strTemStatus = setBasicTemplateStatus(strTemp[0], indexToName(strAddress), strDeviceProfile, "1");
                        strTemStatus += strAddress;
                        strTemStatus += ";";

                        // The comparison is exact and case-sensitive, so only the literal type
                        // text "BOOLEAN" selects the longer layout.
                        if (strValueType == "BOOLEAN")
                        {
                            foreach (string s in strAddressB)
                            {
                                if (!string.IsNullOrEmpty(s))
                                {
                                    strTemStatus += s.Split('/')[0];
                                    strTemStatus += ";";
                                }
                            }
                            CommonDef.DummyTap(15, ref strTemStatus);
                            strTemStatus += "1";//STS_Count
                            CommonDef.DummyTap(1, ref strTemStatus);
                            strTemStatus += getBasicTypeToPWSType(strValueType);
                            CommonDef.DummyTap(3, ref strTemStatus);//DI
                            strTemStatus += getAtrributeTypeToPWSStatuName(strValueType);
                            CommonDef.DummyTap(10, ref strTemStatus);
                            strTemStatus += setEventRecord(1);
                            CommonDef.DummyTap(21, ref strTemStatus);//Convet
                        }
                        else
                        {
                            CommonDef.DummyTap(18, ref strTemStatus);
                            strTemStatus += getBasicTypeToPWSType(strValueType);
                            CommonDef.DummyTap(3, ref strTemStatus);//DI
                            strTemStatus += getAtrributeTypeToPWSStatuName(strValueType);
                            CommonDef.DummyTap(32, ref strTemStatus);//Convet
                        }
                        statusList.Add(strTemStatus);
                    }
                }
            }
            /// <summary>
            /// The check order still separates the direction names because IndexOf is
            /// case-sensitive. "PTOC1$ST$Str$dirGeneral" contains "General", not "general", so it
            /// skips the first test and returns "dirGeneral". "dirPhsA" likewise skips "phsA" and
            /// reaches its own test. Unmatched names give null.
            /// </summary>
            private static string indexToName(string name)
            {
                int index = name.IndexOf("general");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("dirGeneral");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("phsA");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("phsB");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("phsC");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("dirPhsA");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("dirPhsB");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("dirPhsC");
                if (index != -1) { return name.Substring(index, name.Length - index); }
                return null;
            }
        }

        /*
         * CDC_SEC : Security event (compared to SPS only attSet, rptSET)
         * Type : Protection
         */
        public class CDC_SEC : BaseSCLDispatcher
        {
            public CDC_SEC() //CDC : convert 
            {
                this.ExeEventTemplate += new ExecuteEventTemplate(this.ExecuteForFile);
            }

            /// <summary>
            /// Collects count and severity attributes as values, and every child containing "$t" as
            /// a time address. No quality key is searched, so no quality address is written for
            /// this class.
            /// </summary>
            public bool ExecuteForFile(TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> nodelist_1 = getChildNode(tn);
                List<string> nodetorval_1 = new List<string>();
                List<string> nodetorval_2 = new List<string>();
                foreach (string currentString in nodelist_1) // attribute search.
                {
                    IndexOfToStVal(currentString, "$cnt", nodetorval_1);
                    IndexOfToStVal(currentString, "$sev", nodetorval_1);
                    IndexOfToStVal(currentString, "$t", nodetorval_2);
                }
                makeParser(strData, strDeviceProfile, statusList, analogList, nodetorval_2, nodetorval_1);
                return true;
            }

            /// <summary>
            /// Sends count entries to the analog list and all others, in practice severity, to the
            /// status list, one record each. Both layouts write the whole entry, type suffix
            /// included, as the point address.
            /// </summary>
            private void makeParser(string strData, string strDeviceProfile, List<string> sList, List<string> aList, List<string> strAddressB, List<string> strDataAttNames)
            {
                foreach (string strDataAttName in strDataAttNames)
                {
                    if (!string.IsNullOrEmpty(strDataAttName))
                    {
                        string[] strTemp = strData.Split(';');
                        string strAddress = strDataAttName.Split('/')[0];
                        // The base template is built before the value type is split out. An entry
                        // without '/' therefore fails only after this call has already run.
                        string strTemp1 = setBasicTemplateCommon(strTemp[0], indexToName(strAddress), strDeviceProfile);
                        string strValueType = strDataAttName.Split('/')[1];

                        if (IsAnalog(strDataAttName))
                        {
                            CommonDef.DummyTap(20, ref strTemp1);
                            strTemp1 += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);
                            strTemp1 += ";";
                            strTemp1 += getBasicTypeToPWSType(strValueType);
                            CommonDef.DummyTap(2, ref strTemp1);
                            strTemp1 += strDataAttName;
                            strTemp1 += ";";

                            foreach (string s in strAddressB)
                            {
                                if (!string.IsNullOrEmpty(s))
                                {
                                    // Each time address gets a ';' before and after it. Two time
                                    // entries "A$t/T" and "B$t/T" add ";A$t;;B$t;".
                                    strTemp1 += ";";
                                    strTemp1 += s.Split('/')[0];
                                    strTemp1 += ";";
                                }
                            }
                            CommonDef.DummyTap(54, ref strTemp1);
                            aList.Add(strTemp1);
                        }
                        else
                        {
                            strTemp1 += "1";
                            strTemp1 += ";";
                            strTemp1 += strDataAttName;
                            strTemp1 += ";";

                            CommonDef.DummyTap(18, ref strTemp1);
                            strTemp1 += getBasicTypeToPWSType(strValueType);
                            CommonDef.DummyTap(3, ref strTemp1);//DI
                            // The status-name lookup uses the literal "sev" rather than the
                            // entry's value type, so every severity record gets the same status
                            // name whatever its type.
                            strTemp1 += getAtrributeTypeToPWSStatuName("sev");
                            CommonDef.DummyTap(32, ref strTemp1);//Convet

                            sList.Add(strTemp1);
                        }
                    }
                }
            }
            /// <summary>
            /// Looks for "cnt" anywhere in the entry, including its prefix and its "/type" suffix.
            /// Any entry holding those letters is treated as analog.
            /// </summary>
            private bool IsAnalog(string name)
            {
                if (name.IndexOf("cnt") != -1) return true;
                return false;
            }
            /// <summary>
            /// Checks "cnt" before "sev" and returns the address tail from the first hit.
            /// "GSAL1$ST$AuthFail$cnt" gives "cnt". Null is returned when neither key is present.
            /// </summary>
            private static string indexToName(string name)
            {
                int index = name.IndexOf("cnt");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("sev");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                return null;
            }
        }

        /*
         * CDC_BCR : Binary counter reading
         */
        public class CDC_BCR : BaseSCLDispatcher
        {
            public CDC_BCR() //CDC : convert 
            {
                this.ExeEventTemplate += new ExecuteEventTemplate(this.ExecuteForFile);
            }

            /// <summary>
            /// Gathers eight counter attributes independently into the value list and chains
            /// quality before time into the second list. The tDOs instance objects are passed
            /// through so makeParser can read the units setting.
            /// </summary>
            public bool ExecuteForFile(TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> nodelist_1 = getChildNode(tn);
                List<string> nodetorval_1 = new List<string>();
                List<string> nodetorval_2 = new List<string>();
                foreach (string currentString in nodelist_1) // attribute search.
                {
                    IndexOfToStVal(currentString, "$frEna", nodetorval_1);
                    IndexOfToStVal(currentString, "$frRs", nodetorval_1);

                    IndexOfToStVal(currentString, "$actVal", nodetorval_1);
                    IndexOfToStVal(currentString, "$frVal", nodetorval_1);
                    IndexOfToStVal(currentString, "$frTm", nodetorval_1);
                    IndexOfToStVal(currentString, "$pulsQty", nodetorval_1);
                    IndexOfToStVal(currentString, "$strTm", nodetorval_1);
                    IndexOfToStVal(currentString, "$frPd", nodetorval_1);

                    if (IndexOfToStVal(currentString, "$q", nodetorval_2)) { }
                    else if (IndexOfToStVal(currentString, "$t", nodetorval_2)) { }
                }
                makeParser(strData, strDeviceProfile, statusList, analogList, nodetorval_2, nodetorval_1, tDOs);
                return true;
            }
            /// <summary>
            /// Builds one record per counter attribute and routes it by name. Freeze-enable and
            /// freeze-reset become status records. The actual value becomes an analog record with
            /// units and quality/time addresses. The frozen value becomes an analog record with
            /// units only, the frozen time a bare analog record, and pulse quantity, start time and
            /// freeze period become setpoint records. An entry that matches none of these is still
            /// given a base template but is never added to a list.
            /// </summary>
            private void makeParser(string strData, string strDeviceProfile, List<string> sList, List<string> aList, List<string> addressB, List<string> dataNamesList, object[] objInstance)
            {

                Dictionary<string, string> insDic = new Dictionary<string, string>();
                // Fills insDic from the instance objects once, before the loop, so every record
                // reads the same lookup. In this class only the "units" key is read, by SetUnits.
                CommonDef.FindObjectToTValString(objInstance, null, ref insDic);

                foreach (string dataName in dataNamesList)
                {
                    string[] strTempSpit = strData.Split(';');
                    string strAddress = dataName.Split('/')[0];
                    string strTemp = setBasicTemplateCommon(strTempSpit[0], indexToName(strAddress), strDeviceProfile);
                    string strValueType = dataName.Split('/')[1];

                    // Tested in this order, so a name holding both "frEna" and "actVal" would be
                    // treated as status. The checks are case-sensitive substring tests.
                    if (strAddress.IndexOf("frEna") != -1 || strAddress.IndexOf("frRs") != -1)
                    {
                        strTemp += "1";//Status Count
                        strTemp += ";";
                        strTemp += strAddress;
                        strTemp += ";";
                        // The configurable flag repeats its address as the command address.
                        CommonDef.DummyTap(7, ref strTemp);
                        strTemp += strAddress;
                        CommonDef.DummyTap(11, ref strTemp);
                        strTemp += getBasicTypeToPWSType(strValueType);
                        CommonDef.DummyTap(3, ref strTemp);
                        strTemp += getAtrributeTypeToPWSStatuName(strValueType);
                        strTemp += ";";
                        CommonDef.DummyTap(32, ref strTemp);
                        sList.Add(strTemp);
                    }
                    else if (strAddress.IndexOf("actVal") != -1)
                    {
                        CommonDef.DummyTap(14, ref strTemp);//base Count
                        // Adds the unit field between spacing calls. If "units" is absent or not
                        // an integer, only the ';' is written and the record keeps the same field
                        // count.
                        SetUnits(insDic, ref strTemp, "units");
                        CommonDef.DummyTap(5, ref strTemp);
                        strTemp += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);
                        strTemp += ";";
                        strTemp += getBasicTypeToPWSType(strValueType);
                        CommonDef.DummyTap(2, ref strTemp);
                        strTemp += strAddress;
                        strTemp += ";";

                        foreach (string s in addressB)
                        {
                            if (!string.IsNullOrEmpty(s))
                            {
                                strTemp += s.Split('/')[0];
                                strTemp += ";";
                            }
                        }
                        CommonDef.DummyTap(54, ref strTemp);
                        aList.Add(strTemp);
                    }
                    
                    else if (strAddress.IndexOf("frVal") != -1)
                    {
                        CommonDef.DummyTap(14, ref strTemp);//base Count
                        SetUnits(insDic, ref strTemp, "units");
                        CommonDef.DummyTap(5, ref strTemp);
                        strTemp += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);
                        strTemp += ";";
                        strTemp += getBasicTypeToPWSType(strValueType);
                        CommonDef.DummyTap(2, ref strTemp);
                        strTemp += strAddress;
                        strTemp += ";";
                        CommonDef.DummyTap(56, ref strTemp);
                        aList.Add(strTemp);
                    }
                    else if (strAddress.IndexOf("frTm") != -1)
                    {
                        CommonDef.DummyTap(20, ref strTemp);//base Count
                        strTemp += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);
                        strTemp += ";";
                        strTemp += getBasicTypeToPWSType(strValueType);
                        CommonDef.DummyTap(2, ref strTemp);
                        strTemp += strAddress;
                        CommonDef.DummyTap(57, ref strTemp);
                        aList.Add(strTemp);
                    }
                    else if (strAddress.IndexOf("pulsQty") != -1 || strAddress.IndexOf("strTm") != -1 || strAddress.IndexOf("frPd") != -1)
                    {
                        CommonDef.DummyTap(20, ref strTemp);//base Count
                        strTemp += getAtrributeTypeToPWSDataItemType((int)DataItemType.SetPoint);
                        strTemp += ";";
                        strTemp += getBasicTypeToPWSType(strValueType);
                        CommonDef.DummyTap(2, ref strTemp);
                        strTemp += strAddress;
                        CommonDef.DummyTap(57, ref strTemp);
                        aList.Add(strTemp);
                    }
                }
            }

            /// <summary>
            /// Appends the PWS unit for insDic[strIndex], then ';'. A missing key makes the indexer
            /// throw KeyNotFoundException and non-numeric text makes int.Parse throw
            /// FormatException. Both are caught and leave just ';'. With units "5",
            /// get61850UnitToPWSUnit(5)'s text and ';' are appended.
            /// </summary>
            private static void SetUnits(Dictionary<string, string> Instancedic, ref string strTempSplit, string strIndex)
            {
                try
                {
                    if (Instancedic[strIndex] != null) strTempSplit = strTempSplit + get61850UnitToPWSUnit(int.Parse(Instancedic[strIndex]));
                    strTempSplit = strTempSplit + ";";
                }
                catch (Exception e)
                {
                    strTempSplit = strTempSplit + ";";
                }
            }

            /// <summary>
            /// Returns the address tail from the first key found, in the listed order.
            /// "MMTR1$ST$TotWh$frRs" gives "frRs". Null is returned when none of the eight keys
            /// appear.
            /// </summary>
            private static string indexToName(string name)
            {
                int index = name.IndexOf("frEna");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("frRs");
                if (index != -1) { return name.Substring(index, name.Length - index); }



                index = name.IndexOf("actVal");
                if (index != -1) { return name.Substring(index, name.Length - index); }
                
                index = name.IndexOf("frVal");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("frTm");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("pulsQty");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("strTm");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("frPd");
                if (index != -1) { return name.Substring(index, name.Length - index); }
                return null;
            }   
        }

        /*
          * CDC_MV : Measured value
          */
        public class CDC_MV : BaseSCLDispatcher
        {
            public CDC_MV() //CDC : convert 
            {
                this.ExeEventTemplate += new ExecuteEventTemplate(this.ExecuteForFile);
            }

            /// <summary>
            /// Skips every child containing "$subCVal", collects magnitude and angle values from
            /// the others, and remembers the last matched value string in nameIndexCoup. Quality,
            /// time and substitute-magnitude children are then keyed by that remembered string's
            /// prefix. A quality or time child therefore pairs with the value node that came before
            /// it in child order.
            /// </summary>
            public bool ExecuteForFile(TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOInst)
            {
                
                List<string> nodelist_1 = getChildNode(tn);
                List<string> nodetorval_1 = new List<string>(); 


                // Map an address prefix such as "GGIO1$MX$AnIn1" to the quality, time or
                // substitute address found under it. makeParser rebuilds the same prefix from each
                // value address to look them up.
                Dictionary<string, string> addressQDic = new Dictionary<string, string>();
                Dictionary<string, string> addressTDic = new Dictionary<string, string>();
                Dictionary<string, string> addressSubDic = new Dictionary<string, string>();
                // Null until the first value child is seen. Until then the four-argument
                // IndexOfToStVal returns false, so quality or time children that come first are
                // not recorded.
                string nameIndexCoup=null; 
                foreach (string currentString in nodelist_1)
                {
                    if (currentString.IndexOf("$subCVal") == -1)
                    {
                        if (IndexOfToStVal(currentString, "$instMag$f", nodetorval_1)) { nameIndexCoup = currentString; } //A$RS$ACD1$A$res$instMag$f/FLOAT32
                        if (IndexOfToStVal(currentString, "$instMag$i", nodetorval_1)) { nameIndexCoup = currentString; }
                        if (IndexOfToStVal(currentString, "$mag$f", nodetorval_1)) { nameIndexCoup = currentString; }  //GGIO1$MX$AnIn1$mag$f
                        if (IndexOfToStVal(currentString, "$mag$i", nodetorval_1)) { nameIndexCoup = currentString; }
                        if (IndexOfToStVal(currentString, "$ang$f", nodetorval_1)) { nameIndexCoup = currentString; }  //GGIO1$MX$AnIn1$ang$f                     
                        // Only the part before '/' is stored as the dictionary value, so
                        // makeParser writes bare addresses. The chain stops at the first key that
                        // is found with a non-null current value.
                        if(!IndexOfToStVal(currentString.Split('/')[0], "$q", nameIndexCoup, ref addressQDic))//q
                        {
                            if (!IndexOfToStVal(currentString.Split('/')[0], "$t", nameIndexCoup, ref addressTDic))//t
                            {
                                if (!IndexOfToStVal(currentString.Split('/')[0], "$subMag$f", nameIndexCoup, ref addressSubDic))
                                {
                                    if (!IndexOfToStVal(currentString.Split('/')[0], "$subCVal$mag$f", nameIndexCoup, ref addressSubDic)) { }
                                }
                            }                                                   
                        }
                        
                    }
                }

                makeParser(strData, strDeviceProfile, statusList, analogList, nodetorval_1, addressQDic, addressTDic, addressSubDic, tDOInst);
                return true;
            }

            /// <summary>
            /// Writes one analog record per value entry. The record holds the base template, six
            /// limit-use flags, six limit values, the deadband, units, data item and PWS type, the
            /// address, then the quality, time and substitute addresses looked up by prefix. The
            /// limits, deadband and units come from the same instance dictionary for every entry of
            /// the object.
            /// </summary>
            private void makeParser(string strData, string strDeviceProfile, List<string> sList, List<string> aList, List<string> dataNames, Dictionary<string, string> address_Q, Dictionary<string, string> address_T, Dictionary<string, string> address_SUB, object[] tDOInst)
            {
                Dictionary<string, string> Instancedic = new Dictionary<string, string>();
                CommonDef.FindObjectToTValString(tDOInst, null, ref Instancedic);

                

                foreach (string dataName in dataNames)
                {
                    if (string.IsNullOrEmpty(dataName)) continue;
                    string[] strTempSpit = strData.Split(';');
                    string strAddress = dataName.Split('/')[0];
                    string strValueType = dataName.Split('/')[1];
                    string strTemp = setBasicTemplateCommon(strTempSpit[0], indexToName(strAddress), strDeviceProfile);

                    // Each UseLimit call writes "1;" when the key holds a value, "0;" when it
                    // holds null, and only ";" when the key is absent. Six fields are therefore
                    // always produced in this order.
                    UseLimit(Instancedic, ref strTemp, "lLim");
                    UseLimit(Instancedic, ref strTemp, "hLim");
                    UseLimit(Instancedic, ref strTemp, "hhLim");
                    UseLimit(Instancedic, ref strTemp, "llLim");
                    UseLimit(Instancedic, ref strTemp, "max");
                    UseLimit(Instancedic, ref strTemp, "min");

                    // Writes the six limit values in the same key order as the flags above. A
                    // missing key still yields an empty ';'-terminated field, so field positions
                    // stay fixed.
                    SetValue(Instancedic, ref strTemp, "lLim");//LLO
                    SetValue(Instancedic, ref strTemp, "hLim");//HI
                    SetValue(Instancedic, ref strTemp, "hhLim");
                    SetValue(Instancedic, ref strTemp, "llLim");
                    SetValue(Instancedic, ref strTemp, "max");
                    SetValue(Instancedic, ref strTemp, "min");

                    // The stored deadband is parsed as an integer and scaled by 0.001, so "500" is
                    // written as "0.5". Text that is not an integer throws FormatException here,
                    // which nothing in makeParser catches. double.ToString uses the current
                    // culture's decimal separator.
                    if (Instancedic.ContainsKey("db") && !string.IsNullOrEmpty(Instancedic["db"]))
                    {
                        double db = int.Parse(Instancedic["db"]) * 0.001;
                        strTemp += db.ToString();
                    }
                    strTemp += ";";
                    
                    CommonDef.DummyTap(1, ref strTemp);
                    SetUnits(Instancedic, ref strTemp, "units");
                    CommonDef.DummyTap(5, ref strTemp);

                    strTemp += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);
                    strTemp += ";";
                    strTemp += getBasicTypeToPWSType(strValueType);
                    CommonDef.DummyTap(2, ref strTemp);
                    strTemp += strAddress;
                    strTemp += ";";

                    // Rebuilds the prefix the same way IndexOfToStVal keyed the dictionaries.
                    // "GGIO1$MX$AnIn1$mag$f" has 5 parts and gives "GGIO1$MX$AnIn1".
                    // "MMXU1$MX$A$phsA$cVal$mag$f" has 7 parts and gives "MMXU1$MX$A$phsA".
                    string[] splitname = strAddress.Split('$');
                    string indexNameSplit=null;
                    if (splitname.Length <= 5)
                    {
                        indexNameSplit = string.Format("{0}${1}${2}", splitname[0], splitname[1], splitname[2]);
                    }
                    else
                    {
                        indexNameSplit = string.Format("{0}${1}${2}${3}", splitname[0], splitname[1], splitname[2], splitname[3]);
                    }
                   
                    // Each of the three address fields is always ';'-terminated, even when its
                    // prefix is absent or maps to an empty string, so the record length does not
                    // depend on which companions exist.
                    if (address_Q.ContainsKey(indexNameSplit) && !string.IsNullOrEmpty(address_Q[indexNameSplit]))
                        strTemp += address_Q[indexNameSplit];
                    strTemp += ";";
                    if (address_T.ContainsKey(indexNameSplit) && !string.IsNullOrEmpty(address_T[indexNameSplit])) 
                        strTemp += address_T[indexNameSplit];
                    strTemp += ";";
                    if (address_SUB.ContainsKey(indexNameSplit) && !string.IsNullOrEmpty(address_SUB[indexNameSplit])) 
                        strTemp += address_SUB[indexNameSplit];
                    strTemp += ";";
                    CommonDef.DummyTap(54, ref strTemp);

                    aList.Add(strTemp);
                }
            }

            /// <summary>
            /// Appends the dictionary value for strIndex and then ';'. A missing key throws
            /// KeyNotFoundException, which is caught so that only ';' is written.
            /// </summary>
            private static void SetValue(Dictionary<string, string> Instancedic, ref string strTempSplit, string strIndex)
            {
                try
                {
                    if (Instancedic[strIndex] != null) strTempSplit = strTempSplit + Instancedic[strIndex];
                    strTempSplit = strTempSplit + ";";
                }
                catch (Exception e)
                {
                    strTempSplit = strTempSplit +";";
                }
            }

            /// <summary>
            /// Same lookup as the counter class's SetUnits: unit text and ';' on success, and a
            /// bare ';' when the key is missing or its value does not parse as an integer.
            /// </summary>
            private static void SetUnits(Dictionary<string, string> Instancedic, ref string strTempSplit, string strIndex)
            {
                try
                {
                    if (Instancedic[strIndex] != null) strTempSplit = strTempSplit + get61850UnitToPWSUnit(int.Parse(Instancedic[strIndex]));
                    strTempSplit = strTempSplit + ";";
                }
                catch (Exception e)
                {
                    strTempSplit = strTempSplit + ";";
                }
            }

            /// <summary>
            /// Writes "1" for a present non-null value and "0" for a present null one. An absent
            /// key throws and is caught, so the caller gets a bare ';' instead of "0;".
            /// </summary>
            private static void UseLimit(Dictionary<string, string> Instancedic, ref string strTempSplit, string strIndex)
            {
                try
                {
                    if (Instancedic[strIndex] != null) strTempSplit = strTempSplit + "1";
                    else strTempSplit = strTempSplit + "0";
                    strTempSplit = strTempSplit + ";";
                }
                catch (Exception e)
                {
                    strTempSplit = strTempSplit + ";";
                }
            }

            /// <summary>
            /// Derives the display name by case-sensitive substring tests tried in order, with
            /// fixed lengths counted from the match. "instMag" returns itself. The phase and
            /// neutral blocks return dotted paths. The last checks "net", "res" and "mag" return
            /// just those three letters. Null is returned when nothing fits.
            /// </summary>
            private static string indexToName(string name)
            {
                int index = name.IndexOf("instMag");
                if (index != -1) return name.Substring(index, 7);       //cvmTMMXU1.A.
               
                #region phase
                // Two-phase names are tried before the single phases because "phsAB" also contains
                // "phsA". "instCVal" is tested before "cVal", and with IndexOf being
                // case-sensitive it does not contain "cVal". "phsAB$instCVal$ang" is 18 characters
                // and becomes "phsAB.instCVal.ang"; without "ang", 14 characters give
                // "phsAB.instCVal"; "phsAB$cVal$ang" is 14 and "phsAB$cVal" is 10.
                index = name.IndexOf("phsAB");
                if (index != -1) 
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                            return name.Substring(index, 18).Replace('$', '.');    //cvmTMMXU1.A. [instMag]
                        else
                            return name.Substring(index, 14).Replace('$', '.');    //cvmTMMXU1.A. [instMag]
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                            return name.Substring(index, 14).Replace('$', '.');    //cvmTMMXU1.A. [cval]
                        else
                            return name.Substring(index, 10).Replace('$', '.');    //cvmTMMXU1.A. [cval]
                    }
                }

                // "phsBC" comes before the single-phase "phsB", which it contains. The lengths
                // match the phsAB block because both names have five characters.
                index = name.IndexOf("phsBC");
                if (index != -1)
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                            return name.Substring(index, 18).Replace('$', '.');    //cvmTMMXU1.A. [instMag]
                        else
                            return name.Substring(index, 14).Replace('$', '.');    //cvmTMMXU1.A. [instMag]
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                            return name.Substring(index, 14).Replace('$', '.');    //cvmTMMXU1.A. [cval]
                        else
                            return name.Substring(index, 10).Replace('$', '.');    //cvmTMMXU1.A. [cval]
                    }
                }


                // "phsCA" is likewise tried before "phsC". When the name has neither "instCVal"
                // nor "cVal", control falls through to the later tests, which can still match
                // "phsC".
                index = name.IndexOf("phsCA");
                if (index != -1)
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                            return name.Substring(index, 18).Replace('$', '.');    //cvmTMMXU1.A. [instMag]
                        else
                            return name.Substring(index, 14).Replace('$', '.');    //cvmTMMXU1.A. [instMag]
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                            return name.Substring(index, 14).Replace('$', '.');    //cvmTMMXU1.A. [cval]
                        else
                            return name.Substring(index, 10).Replace('$', '.');    //cvmTMMXU1.A. [cval]
                    }
                }


                // The single-phase lengths are one shorter than the two-phase ones.
                // "phsA$instCVal$ang" is 17 characters, "phsA$instCVal" 13, "phsA$cVal$ang" 13 and
                // "phsA$cVal" 9. Substring throws ArgumentOutOfRangeException if fewer characters
                // follow the match.
                index = name.IndexOf("phsA");
                if (index != -1) 
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                            return name.Substring(index, 17).Replace('$', '.');    //cvmTMMXU1.A. [instMag]
                        else
                            return name.Substring(index, 13).Replace('$', '.');    //cvmTMMXU1.A. [instMag]
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                            return name.Substring(index, 13).Replace('$', '.');    //cvmTMMXU1.A. [cval]
                        else
                            return name.Substring(index, 9).Replace('$', '.');    //cvmTMMXU1.A. [cval]
                    }
                }

                index = name.IndexOf("phsB");
                if (index != -1) 
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                            return name.Substring(index, 17).Replace('$', '.');    //cvmTMMXU1.A. [instMag]
                        else
                            return name.Substring(index, 13).Replace('$', '.');    //cvmTMMXU1.A. [instMag]
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                            return name.Substring(index, 13).Replace('$', '.');    //cvmTMMXU1.A. [cval]
                        else
                            return name.Substring(index, 9).Replace('$', '.');    //cvmTMMXU1.A. [cval]
                    }
                }

                index = name.IndexOf("phsC");
                if (index != -1) 
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                            return name.Substring(index, 17).Replace('$', '.');    //cvmTMMXU1.A. [instMag]
                        else
                            return name.Substring(index, 13).Replace('$', '.');    //cvmTMMXU1.A. [instMag]
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                            return name.Substring(index, 13).Replace('$', '.');    //cvmTMMXU1.A. [cval]
                        else
                            return name.Substring(index, 9).Replace('$', '.');    //cvmTMMXU1.A. [cval]
                    }
                }
                #endregion
                #region neutral

                // "neut" has four letters, so it uses the same lengths as a single phase:
                // "neut$cVal$mag" gives "neut.cVal.mag".
                index = name.IndexOf("neut");
                if (index != -1) 
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                            return name.Substring(index, 17).Replace('$', '.');    //cvmTMMXU1.A. [instMag]
                        else
                            return name.Substring(index, 13).Replace('$', '.');    //cvmTMMXU1.A. [instMag]
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                            return name.Substring(index, 13).Replace('$', '.');    //cvmTMMXU1.A. [cval]
                        else
                            return name.Substring(index, 9).Replace('$', '.');    //cvmTMMXU1.A. [cval]
                    }
                }

                // "net" is tested after "neut" and does not match "neut", so a name such as
                // "LSMMTMMXU1$MX$net$cVal$mag$f" reaches here and is named "net".
                index = name.IndexOf("net");
                if (index != -1) return name.Substring(index, 3);//LSMMTMMXU1.net.cVal.mag.f

                index = name.IndexOf("res");
                if (index != -1) return name.Substring(index, 3);

                // This is the last test, for plain analogue inputs such as "GGIO1$MX$AnIn1$mag$f",
                // which are all named "mag".
                index = name.IndexOf("mag");
                if (index != -1) return name.Substring(index, 3);                       //MMTGGIO1$MX$AnIn1$mag$f
                #endregion
                return null;
            }

            /// <summary>
            /// Records strA under the prefix of strCurrent when strA contains strB and a current
            /// value string is known. The prefix is the first three '$' parts when the value has
            /// five or fewer parts, and the first four otherwise. Dictionary.Add throws
            /// ArgumentException if a second companion with the same key and prefix arrives. A null
            /// current value returns false, which lets the caller's chain try the next key.
            /// </summary>
            public bool IndexOfToStVal(string strA, string strB, string strCurrent, ref Dictionary<string, string> addressDic)
            {
                if (strA.IndexOf(strB) == -1) return false;
                if (strCurrent == null) return false;
                string[] strTemp = strCurrent.Split('$');
                if (strTemp.Length <= 5)
                {
                    addressDic.Add(string.Format("{0}${1}${2}", strTemp[0], strTemp[1], strTemp[2]), strA);
                }
                else
                {
                    addressDic.Add(string.Format("{0}${1}${2}${3}", strTemp[0], strTemp[1], strTemp[2], strTemp[3]), strA);
                }
                return true;
            }
        }

        /*
        * CDC_WYE : Phase to ground three-phase values (no points are produced)
        */
        public class CDC_WYE : BaseSCLDispatcher
        {
            public CDC_WYE() //CDC : convert 
            {
                this.ExeEventTemplate += new ExecuteEventTemplate(this.ExecuteForFile);
            }

            /// <summary>
            /// Returns true without reading the node or touching either list, so no points are
            /// produced for this class.
            /// </summary>
            public bool ExecuteForFile(TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                return true;
            }
        }

        /*
       * CDC_SPC : Single point controlled (63-SCLresource)
       * Type : Control
       */
        public class CDC_SPC : BaseSCLDispatcher
        {
            public CDC_SPC() //CDC : convert 
            {
                this.ExeEventTemplate += new ExecuteEventTemplate(this.ExecuteForFile);
            }

            /// <summary>
            /// Collects status value, control model, select timeout, selected flag and select class
            /// independently into the value list. Quality, time and substitution go into the second
            /// list, chained in that order.
            /// </summary>
            public bool ExecuteForFile(TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> nodelist_1 = getChildNode(tn);
                List<string> nodetorval_1 = new List<string>();
                List<string> nodetorval_2 = new List<string>();
                foreach (string currentString in nodelist_1) // attribute search.
                {
                    IndexOfToStVal(currentString, "$stVal", nodetorval_1);
                    IndexOfToStVal(currentString, "$ctlModel", nodetorval_1);
                    IndexOfToStVal(currentString, "$sboTimeout", nodetorval_1);
                    IndexOfToStVal(currentString, "$stSeld", nodetorval_1);
                    IndexOfToStVal(currentString, "$sboClass", nodetorval_1);//application 

                    if (IndexOfToStVal(currentString, "$q", nodetorval_2)) { }//dq
                    else if (IndexOfToStVal(currentString, "$t", nodetorval_2)) { }                   
                    else if (IndexOfToStVal(currentString, "$subVal", nodetorval_2)) { }
                }
                makeParser(strData, strDeviceProfile, statusList, analogList, nodetorval_2, nodetorval_1);
                return true;
            }

            /// <summary>
            /// Builds one record per collected attribute. The status-value, control-model, selected
            /// and select-class attributes become status records in four layouts. Any other entry,
            /// such as the select timeout, becomes a setpoint record in the analog list.
            /// </summary>
            private void makeParser(string strData, string strDeviceProfile, List<string> sList, List<string> aList, List<string> addressB, List<string> addressA)
            {
                foreach (string strDataAttName in addressA)
                {
                    if (string.IsNullOrEmpty(strDataAttName)) continue;
                    string[] strTemp = strData.Split(';');
                    string strAddress = strDataAttName.Split('/')[0];
                    string strValueType = strDataAttName.Split('/')[1];
                    string strTemp1 = setBasicTemplateCommon(strTemp[0], indexToName(strAddress), strDeviceProfile);

                    // IsStatus tests the address without its type suffix, using the same four
                    // names that the branches below distinguish.
                    if (IsStatus(strAddress)) //Status
                    {
                        strTemp1 += "1";//Status Count
                        strTemp1 += ";";
                        strTemp1 += strAddress;
                        strTemp1 += ";";

                        if (strAddress.IndexOf("stVal") != -1)
                        {
                            foreach (string s in addressB)
                            {
                                if (!string.IsNullOrEmpty(s))
                                {
                                    strTemp1 += s.Split('/')[0];
                                    strTemp1 += ";";
                                }
                            }

                            CommonDef.DummyTap(5, ref strTemp1);

                            string strCashstVal = null;
                            // Derives the command address from the status address.
                            // "XCBR1$ST$Pos$stVal" becomes "XCBR1$CO$Pos$stVal" and then
                            // "XCBR1$CO$Pos". Replace changes every "$ST" occurrence, not only the
                            // functional-constraint segment.
                            strCashstVal = strAddress.Replace("$ST", "$CO");
                            strCashstVal = strCashstVal.Replace("$stVal", "");
                            strTemp1 += strCashstVal;
                            CommonDef.DummyTap(11, ref strTemp1);

                            strTemp1 += getBasicTypeToPWSType(strValueType);
                            // A Dbpos value gets an extra numeric field and a converter name built
                            // from the type, "$Dbpos_Convertor;". Other types keep a plain
                            // three-step DummyTap gap, so the status name that follows lands after
                            // different content in the two cases.
                            if (strDataAttName.Split('/')[1] == "Dbpos")
                            {
                                CommonDef.DummyTap(1, ref strTemp1);
                                strTemp1 += "3";
                                CommonDef.DummyTap(1, ref strTemp1);
                                strTemp1 += string.Format("${0}{1}", strDataAttName.Split('/')[1],"_Convertor");
                                strTemp1 += ";";
                            }
                            else
                                CommonDef.DummyTap(3, ref strTemp1);//DI
                            strTemp1 += getAtrributeTypeToPWSStatuName(strValueType);
                            CommonDef.DummyTap(10, ref strTemp1);//Convet
                            strTemp1 += setEventRecord(1);
                            CommonDef.DummyTap(21, ref strTemp1);//Convet
                        }
                        else if (strAddress.IndexOf("ctlMode") != -1)
                        {
                            // Control-model records repeat the address in the command position and
                            // have no quality or time addresses. The test is on "ctlMode", which
                            // "ctlModel" contains.
                            CommonDef.DummyTap(7, ref strTemp1);
                            strTemp1 += strAddress;
                            strTemp1 += ";";
                            CommonDef.DummyTap(10, ref strTemp1);//Convet
                            strTemp1 += getBasicTypeToPWSType(strValueType);
                            CommonDef.DummyTap(3, ref strTemp1);//DI
                            strTemp1 += getAtrributeTypeToPWSStatuName(strValueType);
                            strTemp1 += ";";
                            CommonDef.DummyTap(32, ref strTemp1);
                        }
                        else if (strAddress.IndexOf("stSeld") != -1)
                        {
                            // The selected-flag record has no command address; the two spacing
                            // calls stand where the control-model layout writes one.
                            CommonDef.DummyTap(8, ref strTemp1);
                            CommonDef.DummyTap(10, ref strTemp1);//Convet
                            strTemp1 += getBasicTypeToPWSType(strValueType);
                            CommonDef.DummyTap(3, ref strTemp1);//DI
                            strTemp1 += getAtrributeTypeToPWSStatuName(strValueType);
                            CommonDef.DummyTap(33, ref strTemp1);//Convet
                        }

                        else if (strAddress.IndexOf("sboClass") != -1)
                        {
                            // The select-class layout matches the control-model one except for its
                            // ending DummyTap count, which equals the selected-flag layout's.
                            CommonDef.DummyTap(7, ref strTemp1);
                            strTemp1 += strAddress;
                            strTemp1 += ";";
                            CommonDef.DummyTap(10, ref strTemp1);//Convet
                            strTemp1 += getBasicTypeToPWSType(strValueType);
                            CommonDef.DummyTap(3, ref strTemp1);//DI
                            strTemp1 += getAtrributeTypeToPWSStatuName(strValueType);
                            CommonDef.DummyTap(33, ref strTemp1);//Convet
                        }
                        sList.Add(strTemp1);
                    }
                    else //"DataValue"
                    {
                        // Setpoint records end with the address and a DummyTap but no ';' after
                        // it, and no quality or time addresses are added.
                        CommonDef.DummyTap(20, ref strTemp1);//base Count
                        strTemp1 += getAtrributeTypeToPWSDataItemType((int)DataItemType.SetPoint);
                        strTemp1 += ";";
                        strTemp1 += getBasicTypeToPWSType(strValueType);
                        CommonDef.DummyTap(2, ref strTemp1);
                        strTemp1 += strAddress;
                        CommonDef.DummyTap(56, ref strTemp1);
                        aList.Add(strTemp1);
                    }
                }

            }
            private static bool IsStatus(string name)
            {
                if (name.IndexOf("stVal") != -1) return true;
                if (name.IndexOf("ctlModel") != -1) return true;
                if (name.IndexOf("stSeld") != -1) return true;
                if (name.IndexOf("sboClass") != -1) return true;
                return false;
            }
            private static string indexToName(string name)
            {
                int index = name.IndexOf("stVal");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("ctlModel");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("sboTimeout");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("stSeld");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("sboClass");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                return null;
            }
        }

        /*
        * CDC_INC : Integer controlled (65-SCLresource)
        * Type : Control
        */
        public class CDC_INC : BaseSCLDispatcher
        {
            public CDC_INC() //CDC : convert 
            {
                this.ExeEventTemplate += new ExecuteEventTemplate(this.ExecuteForFile);
            }

            /// <summary>
            /// Collects control value, status value and control model independently, and quality,
            /// time and substitution as a chained second list. The control and status entries both
            /// feed makeParser's three branches.
            /// </summary>
            public bool ExecuteForFile(TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> nodelist_1 = getChildNode(tn);
                List<string> nodetorval_1 = new List<string>();
                List<string> nodetorval_2 = new List<string>();
                foreach (string currentString in nodelist_1) // attribute search.
                {
                    IndexOfToStVal(currentString, "$ctlVal", nodetorval_1);
                    IndexOfToStVal(currentString, "$stVal", nodetorval_1);
                    IndexOfToStVal(currentString, "$ctlModel", nodetorval_1);

                    if (IndexOfToStVal(currentString, "$q", nodetorval_2)) { }
                    else if (IndexOfToStVal(currentString, "$t", nodetorval_2)) { }
                    else if (IndexOfToStVal(currentString, "$subVal", nodetorval_2)) { }
                }
                makeParser(strData, strDeviceProfile, statusList, analogList, nodetorval_2, nodetorval_1);
                return true;
            }
            /// <summary>
            /// Chooses each record's layout by name in this order: control model, then control
            /// value, then status value. Control model and control value give status records with
            /// the address repeated. Status value gives a status record, or an analog one when its
            /// type is an enum. An entry matching none of the three produces nothing.
            /// </summary>
            private void makeParser(string strData, string strDeviceProfile, List<string> sList, List<string> aList, List<string> addressB, List<string> addressA)
            {
                foreach (string strDataAttName in addressA)
                {
                    if (string.IsNullOrEmpty(strDataAttName)) continue;
                    string[] strTemp = strData.Split(';');
                    string strAddress = strDataAttName.Split('/')[0];
                    string strValueType = strDataAttName.Split('/')[1];
                    string strTemp1 = setBasicTemplateCommon(strTemp[0], indexToName(strAddress), strDeviceProfile);

                    // "ctlModel" does not contain "ctlVal", so the first two tests cannot both
                    // fire for one address.
                    if (strAddress.IndexOf("ctlModel") != -1) //Status
                    {
                        strTemp1 += "1";//Status Count
                        strTemp1 += ";";
                        strTemp1 += strAddress;
                        strTemp1 += ";";

                        CommonDef.DummyTap(7, ref strTemp1);
                        strTemp1 += strAddress;
                        strTemp1 += ";";
                        CommonDef.DummyTap(10, ref strTemp1);//Convet
                        strTemp1 += getBasicTypeToPWSType(strValueType);
                        CommonDef.DummyTap(3, ref strTemp1);//DI
                        strTemp1 += getAtrributeTypeToPWSStatuName(strValueType);
                        CommonDef.DummyTap(33, ref strTemp1);//Convet
                        sList.Add(strTemp1);
                    }
                    else if (strAddress.IndexOf("ctlVal") != -1) //Status
                    {
                        strTemp1 += "1";//Status Count
                        strTemp1 += ";";
                        strTemp1 += strAddress;
                        strTemp1 += ";";

                        CommonDef.DummyTap(7, ref strTemp1);
                        strTemp1 += strAddress;
                        strTemp1 += ";";
                        CommonDef.DummyTap(10, ref strTemp1);//Convet
                        strTemp1 += getBasicTypeToPWSType(strValueType);
                        CommonDef.DummyTap(3, ref strTemp1);//DI
                        strTemp1 += getAtrributeTypeToPWSStatuName(strValueType);
                        CommonDef.DummyTap(33, ref strTemp1);//Convet
                        sList.Add(strTemp1);
                    }
                    else if (strAddress.IndexOf("stVal") != -1)
                    {
                        // The type test is the reverse of what a reader might expect: a type that
                        // isAtrributeBasicTypeEnum reports as an enum gets the analog layout, with
                        // quality and time addresses, in aList.
                        if (!isAtrributeBasicTypeEnum(strValueType)) //Not Enum
                        {
                            strTemp1 += "1";//Status Count
                            strTemp1 += ";";
                            strTemp1 += strAddress;
                            strTemp1 += ";";
                            foreach (string s in addressB)
                            {
                                if (!string.IsNullOrEmpty(s))
                                {
                                    strTemp1 += s.Split('/')[0];
                                    strTemp1 += ";";
                                }
                            }

                            CommonDef.DummyTap(16, ref strTemp1);
                            strTemp1 += getBasicTypeToPWSType(strValueType);
                            CommonDef.DummyTap(3, ref strTemp1);//DI
                            strTemp1 += getAtrributeTypeToPWSStatuName(strValueType);
                            CommonDef.DummyTap(32, ref strTemp1);//Convet
                            sList.Add(strTemp1);
                        }
                        else
                        {
                            // The analog form writes its own address before the quality and time
                            // addresses. The status form just above writes the address right after
                            // the count.
                            CommonDef.DummyTap(20, ref strTemp1);
                            strTemp1 += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);
                            strTemp1 += ";";
                            strTemp1 += getBasicTypeToPWSType(strValueType);
                            CommonDef.DummyTap(2, ref strTemp1);
                            strTemp1 += strAddress;
                            strTemp1 += ";";

                            foreach (string s in addressB)
                            {
                                if (!string.IsNullOrEmpty(s))
                                {
                                    strTemp1 += s.Split('/')[0];
                                    strTemp1 += ";";
                                }
                            }
                            CommonDef.DummyTap(54, ref strTemp1);
                            aList.Add(strTemp1);
                        }
                    }
                }
            }
            /// <summary>
            /// Returns the address tail from "stVal", "ctlModel" or "ctlVal", checked in that
            /// order, or null when none appear.
            /// </summary>
            private static string indexToName(string name)
            {
                int index = name.IndexOf("stVal");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("ctlModel");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("ctlVal");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                return null;
            }
        }

        /*
       * CDC_BSC : Binary-controlled step-position information output (66-SCLresource)
       * Type : Control
       */
        public class CDC_BSC : BaseSCLDispatcher
        {
            public CDC_BSC() //CDC : convert 
            {
                this.ExeEventTemplate += new ExecuteEventTemplate(this.ExecuteForFile);
            }

            /// <summary>
            /// Collects the step position, the transient indicator and the persistent flag
            /// independently into the value list, and chains quality, time and substitution into
            /// the second. The two step-position keys include the "$valWTr" segment, so only nested
            /// paths match them.
            /// </summary>
            public bool ExecuteForFile(TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> nodelist_1 = getChildNode(tn);
                List<string> nodetorval_1 = new List<string>();
                List<string> nodetorval_2 = new List<string>();
                foreach (string currentString in nodelist_1) // attribute search.
                {
                    IndexOfToStVal(currentString, "$valWTr$posVal", nodetorval_1);//application 
                    IndexOfToStVal(currentString, "$valWTr$transInd", nodetorval_1);

                    IndexOfToStVal(currentString, "$persistent", nodetorval_1);

                    if (IndexOfToStVal(currentString, "$q", nodetorval_2)) { }//dq
                    else if (IndexOfToStVal(currentString, "$t", nodetorval_2)) { }
                    else if (IndexOfToStVal(currentString, "$subVal", nodetorval_2)) { }
                }
                makeParser(strData, strDeviceProfile, statusList, analogList, nodetorval_2, nodetorval_1);
                return true;
            }
            /// <summary>
            /// Sends the persistent flag to the status list, the step position to the analog list
            /// with quality and time addresses, and the transient indicator to the analog list as a
            /// setpoint. Other entries get a base template but are not stored.
            /// </summary>
            private void makeParser(string strData, string strDeviceProfile, List<string> sList, List<string> aList, List<string> addressB, List<string> addressA)
            {
                foreach (string strDataAttName in addressA)
                {
                    if (string.IsNullOrEmpty(strDataAttName)) continue;
                    string[] strTemp = strData.Split(';');
                    string strAddress = strDataAttName.Split('/')[0];
                    string strValueType = strDataAttName.Split('/')[1];
                    string strTemp1 = setBasicTemplateCommon(strTemp[0], indexToName(strAddress), strDeviceProfile);

                    // Tests the whole entry, type suffix included, for "persistent". Any entry
                    // with those letters anywhere takes the status branch before the step-position
                    // tests run.
                    if (IsStatus(strDataAttName)) //Status
                    {
                        strTemp1 += "1";//Status Count
                        strTemp1 += ";";
                        strTemp1 += strAddress;
                        strTemp1 += ";";

                        // Status records here carry no quality or time addresses.
                        CommonDef.DummyTap(18, ref strTemp1);
                        strTemp1 += getBasicTypeToPWSType(strValueType);
                        CommonDef.DummyTap(3, ref strTemp1);//DI
                        strTemp1 += getAtrributeTypeToPWSStatuName(strValueType);
                        CommonDef.DummyTap(32, ref strTemp1);//Convet
                        sList.Add(strTemp1);
                    }
                    else if (strAddress.IndexOf("valWTr$posVal") != -1)
                    {
                        CommonDef.DummyTap(20, ref strTemp1);
                        strTemp1 += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);
                        strTemp1 += ";";
                        strTemp1 += getBasicTypeToPWSType(strValueType);
                        CommonDef.DummyTap(2, ref strTemp1);
                        strTemp1 += strAddress;
                        strTemp1 += ";";

                        foreach (string s in addressB)
                        {
                            if (!string.IsNullOrEmpty(s))
                            {
                                strTemp1 += s.Split('/')[0];
                                strTemp1 += ";";
                            }
                        }
                        CommonDef.DummyTap(54, ref strTemp1);
                        aList.Add(strTemp1);
                    }
                    else if (strAddress.IndexOf("valWTr$transInd") != -1)
                    {
                        // The transient indicator is written as a setpoint data item even though
                        // it comes from the value-with-transient structure. Its record ends after
                        // the address with a spacing call and no companion addresses.
                        CommonDef.DummyTap(20, ref strTemp1);
                        strTemp1 += getAtrributeTypeToPWSDataItemType((int)DataItemType.SetPoint);
                        strTemp1 += ";";
                        strTemp1 += getBasicTypeToPWSType(strValueType);
                        CommonDef.DummyTap(2, ref strTemp1);
                        strTemp1 += strAddress;
                        strTemp1 += ";";
                        CommonDef.DummyTap(56, ref strTemp1);
                        aList.Add(strTemp1);
                    }
                }
            }
            private static bool IsStatus(string name)
            {
                if (name.IndexOf("persistent") != -1) return true;
                return false;
            }
            /// <summary>
            /// "persistent" is tested first, then "transInd", then "posVal". Returns the tail from
            /// the match, for example "valWTr$posVal" gives "posVal", or null.
            /// </summary>
            private static string indexToName(string name)
            {
                int index = name.IndexOf("persistent");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("transInd");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("posVal");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                return null;
            }
        }

        /*
      * CDC_ISC : Integer-controlled step-position information output (67-SCLresource)
      * Type : Control
      */
        public class CDC_ISC : BaseSCLDispatcher
        {
            public CDC_ISC() //CDC : convert 
            {
                this.ExeEventTemplate += new ExecuteEventTemplate(this.ExecuteForFile);
            }
            /// <summary>
            /// Same collection as the binary step class but without the persistent flag, so this
            /// class produces only analog records.
            /// </summary>
            public bool ExecuteForFile(TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> nodelist_1 = getChildNode(tn);
                List<string> nodetorval_1 = new List<string>();
                List<string> nodetorval_2 = new List<string>();
                foreach (string currentString in nodelist_1) // attribute search.
                {
                    IndexOfToStVal(currentString, "$valWTr$posVal", nodetorval_1);//application 
                    IndexOfToStVal(currentString, "$valWTr$transInd", nodetorval_1);

                    if (IndexOfToStVal(currentString, "$q", nodetorval_2)) { }//dq
                    else if (IndexOfToStVal(currentString, "$t", nodetorval_2)) { }
                    else if (IndexOfToStVal(currentString, "$subVal", nodetorval_2)) { }
                }
                makeParser(strData, strDeviceProfile, statusList, analogList, nodetorval_2, nodetorval_1);
                return true;
            }
            /// <summary>
            /// Step positions become analog records followed by quality and time addresses.
            /// Transient indicators become setpoint records. Nothing goes to the status list.
            /// </summary>
            private void makeParser(string strData, string strDeviceProfile, List<string> sList, List<string> aList, List<string> addressB, List<string> addressA)
            {
                foreach (string strDataAttName in addressA)
                {
                    if (string.IsNullOrEmpty(strDataAttName)) continue;
                    string[] strTemp = strData.Split(';');
                    string strAddress = strDataAttName.Split('/')[0];
                    string strValueType = strDataAttName.Split('/')[1];
                    string strTemp1 = setBasicTemplateCommon(strTemp[0], indexToName(strAddress), strDeviceProfile);

                    // The step-position test looks at the whole entry while the transient test
                    // looks at the address only. Both are case-sensitive substring checks and
                    // cannot both match one entry.
                    if (strDataAttName.IndexOf("valWTr$posVal") != -1)
                    {
                        CommonDef.DummyTap(20, ref strTemp1);
                        strTemp1 += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);
                        strTemp1 += ";";
                        strTemp1 += getBasicTypeToPWSType(strValueType);
                        CommonDef.DummyTap(2, ref strTemp1);
                        strTemp1 += strAddress;
                        strTemp1 += ";";

                        foreach (string s in addressB)
                        {
                            if (!string.IsNullOrEmpty(s))
                            {
                                strTemp1 += s.Split('/')[0];
                                strTemp1 += ";";
                            }
                        }
                        CommonDef.DummyTap(54, ref strTemp1);
                        aList.Add(strTemp1);
                    }
                    else if (strAddress.IndexOf("valWTr$transInd") != -1)
                    {
                        CommonDef.DummyTap(20, ref strTemp1);
                        strTemp1 += getAtrributeTypeToPWSDataItemType((int)DataItemType.SetPoint);
                        strTemp1 += ";";
                        strTemp1 += getBasicTypeToPWSType(strValueType);
                        CommonDef.DummyTap(2, ref strTemp1);
                        strTemp1 += strAddress;
                        strTemp1 += ";";
                        CommonDef.DummyTap(56, ref strTemp1);
                        aList.Add(strTemp1);
                    }
                }
            }
            /// <summary>
            /// Returns the tail from "posVal" or "transInd", or null.
            /// </summary>
            private static string indexToName(string name)
            {
                int index = name.IndexOf("posVal");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("transInd");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                return null;
            }
        }
        /*
       * CDC_SPG : Single point setting (71-SCLresource)
       * Type : Control
       */
        public class CDC_SPG : BaseSCLDispatcher
        {
            public CDC_SPG() //CDC : convert 
            {
                this.ExeEventTemplate += new ExecuteEventTemplate(this.ExecuteForFile);
            }

            /// <summary>
            /// Collects only set-value attributes and ignores quality and time, so each resulting
            /// record has no companion addresses.
            /// </summary>
            public bool ExecuteForFile(TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> nodelist_1 = getChildNode(tn);
                List<string> nodetorval_1 = new List<string>();
                foreach (string currentString in nodelist_1)
                {
                    IndexOfToStVal(currentString, "$setVal", nodetorval_1);//sts bool
                }
                makeParser(strData, strDeviceProfile, statusList, nodetorval_1);
                return true;
            }
            /// <summary>
            /// Writes one status record per set value, using the status template with count "1".
            /// The address is written twice, once as the point address and once in the command
            /// position after a spacing call.
            /// </summary>
            private void makeParser(string strData, string strDeviceProfile, List<string> sList, List<string> addressA)
            {
                foreach (string strDataAttName in addressA)
                {
                    if (string.IsNullOrEmpty(strDataAttName)) continue;
                    string[] strTemp = strData.Split(';');
                    string strAddress = strDataAttName.Split('/')[0];
                    string strValueType = strDataAttName.Split('/')[1];
                    // indexToName for "LLN0$SP$SetA$setVal" returns "setVal".
                    string strTemp1 = setBasicTemplateStatus(strTemp[0], indexToName(strAddress), strDeviceProfile, "1");

                    strTemp1 += strAddress;
                    strTemp1 += ";";
                    CommonDef.DummyTap(7, ref strTemp1);
                    strTemp1 += strAddress;
                    CommonDef.DummyTap(11, ref strTemp1);
                    strTemp1 += getBasicTypeToPWSType(strValueType);
                    CommonDef.DummyTap(3, ref strTemp1);//DI
                    strTemp1 += getAtrributeTypeToPWSStatuName(strValueType);
                    CommonDef.DummyTap(32, ref strTemp1);//Convet
                    sList.Add(strTemp1);
                }
            }
            private static string indexToName(string name)
            {
                int index = name.IndexOf("setVal");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                return null;
            }
        }

        /*
       * CDC_ING : Integer status setting (72-SCLresource)
       * Type : Control
       */
        public class CDC_ING : BaseSCLDispatcher
        {
            public CDC_ING() //CDC : convert 
            {
                this.ExeEventTemplate += new ExecuteEventTemplate(this.ExecuteForFile);
            }

            /// <summary>
            /// Collects set, minimum, maximum and step-size values independently. Each becomes its
            /// own setpoint record in the analog list, and no status record is made.
            /// </summary>
            public bool ExecuteForFile(TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> nodelist_1 = getChildNode(tn);
                List<string> nodetorval_1 = new List<string>();
                foreach (string currentString in nodelist_1) // attribute search.
                {
                    IndexOfToStVal(currentString, "$setVal", nodetorval_1);
                    IndexOfToStVal(currentString, "$minVal", nodetorval_1);
                    IndexOfToStVal(currentString, "$maxVal", nodetorval_1);
                    IndexOfToStVal(currentString, "$stepSize", nodetorval_1);
                }
                makeParser(strData, strDeviceProfile, analogList, nodetorval_1);
                return true;
            }
            /// <summary>
            /// Every entry gets the same setpoint layout. Only the name from indexToName and the
            /// type differ between the four kinds.
            /// </summary>
            private void makeParser(string strData, string strDeviceProfile, List<string> aList, List<string> addressA)
            {
                foreach (string strDataAttName in addressA)
                {
                    if (string.IsNullOrEmpty(strDataAttName)) continue;
                    string[] strTemp = strData.Split(';');
                    string strAddress = strDataAttName.Split('/')[0];
                    string strValueType = strDataAttName.Split('/')[1];
                    string strTemp1 = setBasicTemplateCommon(strTemp[0], indexToName(strAddress), strDeviceProfile);

                    CommonDef.DummyTap(20, ref strTemp1);
                    strTemp1 += getAtrributeTypeToPWSDataItemType((int)DataItemType.SetPoint);
                    // Here a DummyTap call follows the data item type where the analog variants
                    // append ';'.
                    CommonDef.DummyTap(1, ref strTemp1);//refVal type
                    strTemp1 += getBasicTypeToPWSType(strValueType);
                    CommonDef.DummyTap(2, ref strTemp1);
                    // The whole entry is written, "address/type" suffix included, as the point
                    // address.
                    strTemp1 += strDataAttName;
                    strTemp1 += ";";
                    CommonDef.DummyTap(56, ref strTemp1);
                    aList.Add(strTemp1);
                }

            }
            /// <summary>
            /// Returns the tail from "setVal", "minVal", "maxVal" or "stepSize", tested in that
            /// order, or null.
            /// </summary>
            private static string indexToName(string name)
            {
                int index = name.IndexOf("setVal");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("minVal");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("maxVal");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                index = name.IndexOf("stepSize");
                if (index != -1) { return name.Substring(index, name.Length - index); }

                return null;
            }
        }

        /*
        * CDC_ASG : Analog Setting (73-SCLresource)
        * Type : Control
        * <DOType id="INC_SPCSO/ASG_1" cdc="ASG" Revision="D">
             <DA bType="FLOAT32" dchg="true" fc="SP" name="setMag.f"/>
             <DA bType="INT32" dchg="true" fc="SP" name="maxVal.i"/>
             <DA bType="INT32" dchg="true" fc="SP" name="minVal.i"/>
             <DA bType="INT32" dchg="true" fc="SP" name="stepSize.i"/>
          </DOType>
        */
        public class CDC_ASG : BaseSCLDispatcher
        {
            public CDC_ASG() //CDC : convert 
            {
                this.ExeEventTemplate += new ExecuteEventTemplate(this.ExecuteForFile);
            }

            /// <summary>
            /// Searches twelve keys, each of four setting names with a float, angle or integer
            /// member, all into one list. A child that matches two keys would be recorded twice.
            /// </summary>
            public bool ExecuteForFile(TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> nodelist_1 = getChildNode(tn); //ASG has got items as Child nodes. Only leaf items
                List<string> nodetorval_1 = new List<string>();
                foreach (string currentString in nodelist_1)
                {
                    IndexOfToStVal(currentString, "$setMag$f", nodetorval_1);
                    IndexOfToStVal(currentString, "$setMag$ang", nodetorval_1);
                    IndexOfToStVal(currentString, "$setMag$i", nodetorval_1);

                    IndexOfToStVal(currentString, "$maxVal$f", nodetorval_1);
                    IndexOfToStVal(currentString, "$maxVal$ang", nodetorval_1);
                    IndexOfToStVal(currentString, "$maxVal$i", nodetorval_1);
                    IndexOfToStVal(currentString, "$minVal$f", nodetorval_1);
                    IndexOfToStVal(currentString, "$minVal$ang", nodetorval_1);
                    IndexOfToStVal(currentString, "$minVal$i", nodetorval_1);
                    IndexOfToStVal(currentString, "$stepSize$f", nodetorval_1);
                    IndexOfToStVal(currentString, "$stepSize$ang", nodetorval_1);
                    IndexOfToStVal(currentString, "$stepSize$i", nodetorval_1);
                }
                makeParser(strData, strDeviceProfile, analogList, nodetorval_1);
                return true;
            }

            /// <summary>
            /// Same setpoint layout as the integer setting class. Each collected entry, type suffix
            /// included, becomes its own analog record.
            /// </summary>
            private void makeParser(string strData, string strDeviceProfile, List<string> aList, List<string> addressA)
            {
                foreach (string strDataAttName in addressA)
                {
                    if (string.IsNullOrEmpty(strDataAttName)) continue;
                    string[] strTemp = strData.Split(';');
                    string strAddress = strDataAttName.Split('/')[0];
                    string strValueType = strDataAttName.Split('/')[1];
                    string strTemp1 = setBasicTemplateCommon(strTemp[0], indexToName(strAddress), strDeviceProfile);

                    CommonDef.DummyTap(20, ref strTemp1);
                    strTemp1 += getAtrributeTypeToPWSDataItemType((int)DataItemType.SetPoint);
                    CommonDef.DummyTap(1, ref strTemp1);//refVal type
                    strTemp1 += getBasicTypeToPWSType(strValueType);
                    CommonDef.DummyTap(2, ref strTemp1);
                    strTemp1 += strDataAttName;
                    strTemp1 += ";";
                    CommonDef.DummyTap(56, ref strTemp1);
                    aList.Add(strTemp1);
                }

            }

            /// <summary>
            /// Returns a fixed base name rather than the address tail, so "ASG1$SP$setMag$f" and a
            /// "$setMag$i" entry are both named "setMag". Null is returned when none of the four
            /// names appear.
            /// </summary>
            private static string indexToName(string name)
            {
                if (name.IndexOf("setMag") != -1)
                    return "setMag";

                if (name.IndexOf("minVal") != -1)
                    return "minVal";

                if (name.IndexOf("maxVal") != -1)
                    return "maxVal";

                if (name.IndexOf("stepSize") != -1)
                    return "stepSize";

                return null;
            }
        }

        /*
       * CDC_SEQ : Sequences of value (75-SCLresource)
       * Type : Control
       */
        public class CDC_SEQ : BaseSCLDispatcher
        {
            public CDC_SEQ() //CDC : convert 
            {
                this.ExeEventTemplate += new ExecuteEventTemplate(this.ExecuteForFile);
            }

            /// <summary>
            /// Collects float and integer magnitudes and the sequence type from children without
            /// "$subCVal", tracking the last of them in nameIndexCoup. Unlike the measured-value
            /// class, every child, including "$subCVal" ones, is then tried as a quality or time
            /// address keyed to that value's prefix.
            /// </summary>
            public bool ExecuteForFile(TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> nodelist_1 = getChildNode(tn);
                List<string> nodetorval_1 = new List<string>();
                Dictionary<string, string> addressQDic = new Dictionary<string, string>();
                Dictionary<string, string> addressTDic = new Dictionary<string, string>();
                string nameIndexCoup = null;

                foreach (string currentString in nodelist_1)
                {
                    if (currentString.IndexOf("$subCVal") == -1)
                    {
                        if (IndexOfToStVal(currentString, "$mag$f", nodetorval_1)) { nameIndexCoup = currentString; }  //GGIO1$MX$AnIn1$mag$f
                        if (IndexOfToStVal(currentString, "$mag$i", nodetorval_1)) { nameIndexCoup = currentString; }
                        if (IndexOfToStVal(currentString, "$seqT", nodetorval_1)) { nameIndexCoup = currentString; }
                    }
                    // The whole child string, type suffix included, is what gets stored as the
                    // quality or time address. The time key is tried only when the quality test
                    // returns false.
                    if (!IndexOfToStVal(currentString, "$q", nameIndexCoup, ref addressQDic))
                    {
                        IndexOfToStVal(currentString, "$t", nameIndexCoup, ref addressTDic);
                    }
                }

                makeParser(strData, strDeviceProfile, statusList, analogList, nodetorval_1, addressQDic, addressTDic, tDOs);
                return true;
            }

            /// <summary>
            /// Writes one analog record per value entry. Float magnitudes get the full limit,
            /// deadband and unit layout with the quality and time addresses found by prefix.
            /// Integer magnitudes and the sequence type get a short analog layout with no companion
            /// addresses.
            /// </summary>
            private void makeParser(string strData, string strDeviceProfile, List<string> sList, List<string> aList, List<string> dataNames, Dictionary<string, string> address_Q, Dictionary<string, string> address_T, object[] objInstance)
            {
                Dictionary<string, string> Instancedic = new Dictionary<string, string>();
                CommonDef.FindObjectToTValString(objInstance, null, ref Instancedic);

                foreach (string dataName in dataNames)
                {
                    if (string.IsNullOrEmpty(dataName)) continue;
                    string[] strTempSpit = strData.Split(';');
                    string strAddress = dataName.Split('/')[0];
                    string strValueType = dataName.Split('/')[1];
                    string strTemp = setBasicTemplateCommon(strTempSpit[0], indexToName(strAddress), strDeviceProfile);

                    // Only float magnitudes take the long layout. "$mag$i" and "$seqT" entries
                    // fall to the short form below.
                    if (dataName.IndexOf("mag$f") != -1)
                    {
                        UseLimit(Instancedic, ref strTemp, "lLim");
                        UseLimit(Instancedic, ref strTemp, "hLim");
                        UseLimit(Instancedic, ref strTemp, "hhLim");
                        UseLimit(Instancedic, ref strTemp, "llLim");
                        UseLimit(Instancedic, ref strTemp, "max");
                        UseLimit(Instancedic, ref strTemp, "min");

                        SetValue(Instancedic, ref strTemp, "lLim");//LLO
                        SetValue(Instancedic, ref strTemp, "hLim");//HI
                        SetValue(Instancedic, ref strTemp, "hhLim");
                        SetValue(Instancedic, ref strTemp, "llLim");
                        SetValue(Instancedic, ref strTemp, "max");
                        SetValue(Instancedic, ref strTemp, "min");

                        // Scales an integer deadband by 0.001, as the measured-value class does.
                        // Here a DummyTap call rather than ';' follows the value, and a
                        // non-integer deadband still throws out of makeParser.
                        if (Instancedic.ContainsKey("db") && !string.IsNullOrEmpty(Instancedic["db"]))
                        {
                            double db = int.Parse(Instancedic["db"]) * 0.001;
                            strTemp += db.ToString();
                        }
                        CommonDef.DummyTap(2, ref strTemp);
                        SetUnits(Instancedic, ref strTemp, "units");
                        CommonDef.DummyTap(5, ref strTemp);

                        strTemp += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);
                        strTemp += ";";
                        strTemp += getBasicTypeToPWSType(strValueType);
                        CommonDef.DummyTap(2, ref strTemp);
                        strTemp += strAddress;
                        strTemp += ";";


                        // The prefix is built from the whole entry, type included. The type suffix
                        // contains no '$', so the part count and prefix match the ones
                        // IndexOfToStVal built from nameIndexCoup.
                        string[] splitname = dataName.Split('$');
                        string indexNameSplit = null;

                        if (splitname.Length <= 5)
                        {
                            indexNameSplit = string.Format("{0}${1}${2}", splitname[0], splitname[1], splitname[2]);
                        }
                        else
                        {
                            indexNameSplit = string.Format("{0}${1}${2}${3}", splitname[0], splitname[1], splitname[2], splitname[3]);
                        }

                        if (address_Q.ContainsKey(indexNameSplit) && !string.IsNullOrEmpty(address_Q[indexNameSplit]))
                            strTemp += address_Q[indexNameSplit];
                        strTemp += ";";
                        if (address_T.ContainsKey(indexNameSplit) && !string.IsNullOrEmpty(address_T[indexNameSplit]))
                            strTemp += address_T[indexNameSplit];
                        strTemp += ";";

                        /* Not Need for SUB Address Analog Add*/
                        strTemp += ";";

                        CommonDef.DummyTap(54, ref strTemp);

                        aList.Add(strTemp);
                    }

                    else
                    {
                        // The short form covers the integer magnitude and the sequence type. It
                        // writes the address with no ';' and no quality or time fields.
                        CommonDef.DummyTap(20, ref strTemp);
                        strTemp += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);
                        strTemp += ";";
                        strTemp += getBasicTypeToPWSType(strValueType);
                        CommonDef.DummyTap(2, ref strTemp);
                        strTemp += strAddress;
                        CommonDef.DummyTap(58, ref strTemp);
                        aList.Add(strTemp);
                    }

                }
            }

            private static void SetValue(Dictionary<string, string> Instancedic, ref string strTempSplit, string strIndex)
            {
                try
                {
                    if (Instancedic[strIndex] != null) strTempSplit = strTempSplit + Instancedic[strIndex];
                    strTempSplit = strTempSplit + ";";
                }
                catch (Exception e)
                {
                    strTempSplit = strTempSplit + ";";
                }
            }

            private static void SetUnits(Dictionary<string, string> Instancedic, ref string strTempSplit, string strIndex)
            {
                try
                {
                    if (Instancedic[strIndex] != null) strTempSplit = strTempSplit + get61850UnitToPWSUnit(int.Parse(Instancedic[strIndex]));
                    strTempSplit = strTempSplit + ";";
                }
                catch (Exception e)
                {
                    strTempSplit = strTempSplit + ";";
                }
            }

            private static void UseLimit(Dictionary<string, string> Instancedic, ref string strTempSplit, string strIndex)
            {
                try
                {
                    if (Instancedic[strIndex] != null) strTempSplit = strTempSplit + "1";
                    else strTempSplit = strTempSplit + "0";
                    strTempSplit = strTempSplit + ";";
                }
                catch (Exception e)
                {
                    strTempSplit = strTempSplit + ";";
                }
            }
            /// <summary>
            /// Names sequence components by fixed lengths from the match. "c1$instCVal$mag" is 15
            /// characters and gives "c1.instCVal.mag"; "c1$cVal$mag" is 11 and gives "c1.cVal.mag".
            /// "seqT" returns itself. Null is returned when nothing fits, and a name that matches
            /// "c1" but has neither value form falls on to the later tests.
            /// </summary>
            private static string indexToName(string name)
            {
                int index = name.IndexOf("c1");
                if (index != -1)
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        return name.Substring(index, 15).Replace('$', '.');    //cvmTMMXU1.A. [instMag]
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        return name.Substring(index, 11).Replace('$', '.');    //cvmTMMXU1.A. [cval]
                    }
                }

                index = name.IndexOf("c2");
                if (index != -1)
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        return name.Substring(index, 15).Replace('$', '.');    //cvmTMMXU1.A. [instMag]
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        return name.Substring(index, 11).Replace('$', '.');    //cvmTMMXU1.A. [cval]
                    }
                }
                index = name.IndexOf("c3");
                if (index != -1)
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        return name.Substring(index, 15).Replace('$', '.');    //cvmTMMXU1.A. [instMag]
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        return name.Substring(index, 11).Replace('$', '.');    //cvmTMMXU1.A. [cval]
                    }
                }

                index = name.IndexOf("seqT");
                if (index != -1) return name.Substring(index, 4);

                return null;
            }

            /// <summary>
            /// Same prefix keying as the measured-value class. Three '$' parts are used for values
            /// with five or fewer parts and four otherwise, and a duplicate prefix for the same
            /// dictionary throws on Add.
            /// </summary>
            public bool IndexOfToStVal(string strA, string strB, string strCurrent, ref Dictionary<string, string> addressDic)
            {
                if (strA.IndexOf(strB) == -1) return false;
                if (strCurrent == null) return false;
                string[] strTemp = strCurrent.Split('$');
                if (strTemp.Length <= 5)
                {
                    addressDic.Add(string.Format("{0}${1}${2}", strTemp[0], strTemp[1], strTemp[2]), strA);
                }
                else
                {
                    addressDic.Add(string.Format("{0}${1}${2}${3}", strTemp[0], strTemp[1], strTemp[2], strTemp[3]), strA);
                }
                return true;
            }
        }
        /*
       * CDC_CUSTOM : CDC custom setting
       * Type : Control
       */
        public class CDC_CUSTOM : BaseSCLDispatcher
        {
            public CDC_CUSTOM() //CDC : convert 
            {
                this.ExeEventTemplate += new ExecuteEventTemplate(this.ExecuteForFile);
            }

            /// <summary>
            /// Builds "address/type" entries from reflected SCL type objects rather than from child
            /// strings. Each reflected attribute becomes an entry whose path comes from the
            /// reflection key and whose functional constraint and type come from the attribute
            /// objects. The entries are then split into value entries and quality or time entries
            /// and passed to makeParser.
            /// </summary>
            public bool ExecuteForFile(TreeNode tn, ref string strData, string strDeviceProfile, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                Dictionary<string, object> reflectiondic = new Dictionary<string, object>();
                // Only the first child of tn is reflected. A node without children makes Nodes[0]
                // throw.
                reflectionStruct(tn.Nodes[0], reflectiondic);
                string fc = null;
                string bType = null;
                List<string> stateAddress = new List<string>();

                // fc and bType are not reset between entries. A basic attribute, or an entry of
                // any other type, reuses the fc, and for the other types also the bType, left by
                // the entry before it, so the result depends on the order in which reflectiondic
                // yields its entries.
                foreach (KeyValuePair<string, object> kvp in reflectiondic)
                {
                    string vtype = kvp.Value.GetType().ToString();
                    if (vtype == "IEC61850_SCL_1_4.tDA")
                    {
                        tDA da = (tDA)kvp.Value;
                        fc = da.fc.ToString();
                        // For an Enum basic type the attribute's type name is stored instead, so
                        // the entry ends in that name rather than in "/Enum".
                        if (da.bType.ToString() != "Enum") { bType = da.bType.ToString(); }
                        else { bType = da.type.ToString(); }
                    }
                    else if (vtype == "IEC61850_SCL_1_4.tBDA")
                    {
                        tBDA bda = (tBDA)kvp.Value;
                        if (bda.bType.ToString() != "Enum") { bType = bda.bType.ToString(); }
                        else { bType = bda.type.ToString(); }
                    }

                    // Splits the reflection key on backslashes and keeps part 4 onward, putting fc
                    // after part 4. A key "a\b\c\d\XCBR1\Pos\stVal" with fc "ST" and type "Dbpos"
                    // gives "XCBR1$ST$Pos$stVal/Dbpos". Keys with fewer than five parts throw
                    // IndexOutOfRangeException.
                    string[] strparse = kvp.Key.Split('\\');
                    string strtemp = null;
                    strtemp = string.Format("{0}${1}", strparse[4], fc);
                    for (int i = 5; i < strparse.Length; i++)
                    {
                        strtemp += "$";
                        strtemp += strparse[i];
                    }
                    strtemp += string.Format("/{0}", bType);
                    stateAddress.Add(strtemp);
                }

                List<string> nodelist_1 = new List<string>();
                List<string> nodelist_2 = new List<string>();

                // Entries that are neither status nor analog are dropped. In both kinds, an
                // attribute whose last segment is exactly q or t, detected by "$q/" or "$t/", goes
                // to the companion list; all others go to the value list.
                foreach (string s in stateAddress)
                {
                    if (isStatus(s))
                    {
                        if (s.IndexOf("$q/") != -1 || s.IndexOf("$t/") != -1)
                        {
                            nodelist_2.Add(s);
                        }
                        else { nodelist_1.Add(s); }
                    }
                    else if (isAnalog(s))
                    {
                        if (s.IndexOf("$q/") != -1 || s.IndexOf("$t/") != -1)
                        {
                            nodelist_2.Add(s);
                        }
                        else { nodelist_1.Add(s); }
                    }
                }

                makeParser(strData, strDeviceProfile, statusList, analogList, nodelist_1, nodelist_2);
                return true;
            }

            private bool isStatus(string address)
            {
                bool check = false;
                // Any command, configuration or status functional constraint marks the entry as
                // status. Because this test runs first, "$ST$" and "$CF$" entries never reach the
                // analog test.
                if ((address.IndexOf("$CO$") != -1) || (address.IndexOf("$CF$") != -1) || (address.IndexOf("$ST$") != -1)) check = true;

                if (address.IndexOf("Enum") != -1 && address.IndexOf("$ST") != -1) check = true;

                // A Dbpos type is status whatever its functional constraint.
                if (address.IndexOf("/Dbpos") != -1) check = true;//LD4$ST$Pos$stVal

                return check;
            }

            private bool isAnalog(string address)
            {
                bool analog = false;
                bool notenum = false;
                // Only reached for entries isStatus rejected, so in practice this accepts "$MX$"
                // entries whose text does not contain "Enum".
                if (address.IndexOf("$MX$") != -1 || address.IndexOf("$ST$") != -1 || address.IndexOf("$CF$") != -1)
                { analog = true; }
                if (address.IndexOf("Enum") == -1) { notenum = true; }

                return (analog && notenum);
            }

            /// <summary>
            /// Joins the '$' parts from the fourth onward with '.', leaving a trailing dot.
            /// "XCBR1$ST$Pos$stVal" gives "stVal." and "MMXU1$MX$A$phsA$cVal$mag$f" gives
            /// "phsA.cVal.mag.f.". Fewer than four parts return null.
            /// </summary>
            private static string indexToNameSplite(string name)
            {
                string[] s = name.Split('$');
                string str = null;
                for (int i = 3; i < s.Length; i++)
                {
                    str += s[i];
                    str += ".";
                }

                return str;
            }

            /// <summary>
            /// Writes one record per value entry. Command or configuration status entries get a
            /// layout with the address repeated. Status entries with a non-enum or BOOLEAN type get
            /// the quality and time addresses and an event-record flag. Other status entries are
            /// only logged. Analog entries get a record with the companion addresses.
            /// </summary>
            private void makeParser(string strData, string strDeviceProfile, List<string> sList, List<string> aList, List<string> addressA, List<string> addressB)
            {
                foreach (string strDataAttName in addressA)
                {
                    string[] strTemp = strData.Split(';');
                    string strAddress = strDataAttName.Split('/')[0];
                    string strValueType = strDataAttName.Split('/')[1];

                    // Entries are not checked for emptiness. Each must contain '/', which holds
                    // for every entry built in ExecuteForFile.
                    string strTemp1 = setBasicTemplateCommon(strTemp[0], indexToNameSplite(strAddress), strDeviceProfile);


                    // The same classifier as in ExecuteForFile, so status entries keep their
                    // status classification here.
                    if (isStatus(strDataAttName)) //Status
                    {
                        strTemp1 += "1";//Status Count
                        strTemp1 += ";";
                        strTemp1 += strAddress;
                        strTemp1 += ";";

                        // Tested before "$ST$", so an address holding both "$CO$" or "$CF$" and
                        // "$ST$" takes the command layout.
                        if (strAddress.IndexOf("$CO$") != -1 || strAddress.IndexOf("$CF$") != -1)
                        {
                            CommonDef.DummyTap(7, ref strTemp1);
                            strTemp1 += strAddress;
                            strTemp1 += ";";
                            CommonDef.DummyTap(10, ref strTemp1);
                            strTemp1 += getBasicTypeToPWSType(strValueType);
                            CommonDef.DummyTap(3, ref strTemp1);
                            strTemp1 += getAtrributeTypeToPWSStatuName(strValueType);
                            CommonDef.DummyTap(33, ref strTemp1);
                            sList.Add(strTemp1);
                        }
                        else if (strAddress.IndexOf("$ST$") != -1 && (!isAtrributeBasicTypeEnum(strValueType) || strDataAttName.IndexOf("/BOOLEAN") != -1))
                        {
                            // BOOLEAN is accepted even when isAtrributeBasicTypeEnum reports it as
                            // an enum. All companion addresses of the object are written into each
                            // such record.
                            foreach (string s in addressB)
                            {
                                if (!string.IsNullOrEmpty(s))
                                {
                                    strTemp1 += s.Split('/')[0];
                                    strTemp1 += ";";
                                }
                            }
                            CommonDef.DummyTap(16, ref strTemp1);
                            strTemp1 += getBasicTypeToPWSType(strValueType);
                            CommonDef.DummyTap(3, ref strTemp1);
                            strTemp1 += getAtrributeTypeToPWSStatuName(strValueType);
                            CommonDef.DummyTap(10, ref strTemp1);
                            strTemp1 += setEventRecord(1);
                            CommonDef.DummyTap(21, ref strTemp1);
                            sList.Add(strTemp1);
                        }
                        else //Display Error
                        {
                            // No record is added for this entry. The address is written to the
                            // shared Logger instance and the loop moves on.
                            string str = string.Format("CUSTOMMODEL Satatus Not Define - point: {0}", strAddress); Logger.Logger.instance().log(1, "ExecuteEventInstance", str);
                        }
                        
                    }
                    else if (isAnalog(strDataAttName))//Analog
                    {
                        if (strAddress.IndexOf("$CF$") != -1)
                        {
                            CommonDef.DummyTap(20, ref strTemp1);
                            strTemp1 += getAtrributeTypeToPWSDataItemType((int)DataItemType.SetPoint);
                            strTemp1 += ";";
                            strTemp1 += getBasicTypeToPWSType(strValueType);
                            CommonDef.DummyTap(2, ref strTemp1);
                            strTemp1 += strAddress;
                            CommonDef.DummyTap(56, ref strTemp1);
                            aList.Add(strTemp1);
                        }
                        else
                        {
                            // The analog records get a data item type of Analog, and every quality
                            // and time address of the object follows the entry's own address.
                            CommonDef.DummyTap(20, ref strTemp1);
                            strTemp1 += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);
                            strTemp1 += ";";
                            strTemp1 += getBasicTypeToPWSType(strValueType);
                            CommonDef.DummyTap(2, ref strTemp1);
                            strTemp1 += strAddress;
                            strTemp1 += ";";

                            foreach (string s in addressB)
                            {
                                if (!string.IsNullOrEmpty(s))
                                {
                                    strTemp1 += s.Split('/')[0];
                                    strTemp1 += ";";
                                }
                            }
                            CommonDef.DummyTap(54, ref strTemp1);
                            aList.Add(strTemp1);
                        }
                    }

                }
            }
        }
    }
}
