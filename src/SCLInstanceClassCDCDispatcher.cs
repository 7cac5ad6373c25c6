/*
 * Converts IEC 61850 SCL data objects into semicolon-separated point rows for a status list and an
 * analog list, with one nested dispatcher class per common data class (CDC) such as SPS, DPS, MV
 * or SPC. Each nested class subscribes its ExecuteForFile to the inherited ExeEventInstance event
 * in its constructor. ExecuteForFile gathers attribute entries of the form name#type, most often
 * from the tree node's children through getChildNode, and sorts them with IndexOfToStVal into
 * value entries and q/t entries. A private makeParser then builds each row by concatenating fields
 * in a fixed order, with CommonDef.DummyTap calls between them, and adds it to the caller's list.
 * CDC_WYE builds no rows itself: it re-dispatches its sub data objects through
 * SCLInstanceDispatcher by the CDC named in their DOType template.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using SIL.FieldWorks.Common.Controls;

using IEC61850_SCL_1_4;
using IEC61850_SCL_2_0;


namespace SCLToPWSConvert
{
    /// <summary>
    /// putting instancename
    /// </summary>
    class SCLInstanceClassCDCDispatcher
    {
        /// <summary>
        /// The outer class holds no fields and its constructor does nothing. It only groups the
        /// nested dispatcher classes, and each of those is reached on its own through the
        /// ExeEventInstance event it inherits from BaseSCLDispatcher.
        /// </summary>
        public SCLInstanceClassCDCDispatcher()
        {

        }

        /// <summary>
        /// SCL에서 CDC SPS를 해석하는 Class
        /// Single Point Status
        /// </summary>
        //SPS
        public class CDC_SPS : BaseSCLDispatcher
        {
            /// <summary>
            /// Adds ExecuteForFile as a handler of the inherited ExeEventInstance event, so the
            /// base class's event invocation reaches this conversion. No other state is set up, and
            /// each call of ExecuteForFile starts from fresh local lists.
            /// </summary>
            public CDC_SPS()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }

            #region delegate
            /// <summary>
            /// Collects the stVal, q and t entries among the node's children into one list and
            /// builds a single status row from them. obj, viewControl, analogList and tDOs are not
            /// read here. It returns true even when no child matched; makeParser then adds nothing.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> ar = getChildNode(tn);
                List<string> resultList = new List<string>();

                // Each child is tested for $stVal first. The boolean result of IndexOfToStVal
                // makes $q a fallback for it, and $t a fallback for $q, so one child yields at
                // most one entry. All three kinds go into the same resultList in child order.
                foreach (var strTemp in ar)
                {
                    //CyName$q, CyName$t, CyName$stVal
                    if (!IndexOfToStVal(strTemp, "$stVal", resultList))
                    {
                        if (!IndexOfToStVal(strTemp, "$q", resultList))
                            IndexOfToStVal(strTemp, "$t", resultList);
                    }
                }
                // strData is passed by value at this point even though the handler receives it by
                // ref, so makeParser cannot change the caller's string.
                makeParser(strData, strDeviceName, strStationName, strArea, statusList, resultList);
                return true;
            }
            #endregion
            /// <summary>
            /// Builds one status row for the whole data object: the setBasicStatus prefix with
            /// label stVal and flag "1", the collected addresses, the PWS type, the status name and
            /// an event record. The row is added to statusList.
            /// </summary>
            private void makeParser(string strData, string strDeviceName, string strStationName, string strArea, List<string> statusList, List<string> addressList)
            {

                // With no matching child there is no row. This return also keeps the
                // addressList[0] access below from throwing ArgumentOutOfRangeException on an
                // empty list.
                if (addressList.Count == 0)
                    return;

                // Only the first ';'-separated field of strData names the point. The row type is
                // the text after '#' in the first collected entry, which is the stVal type only
                // when stVal came before q and t among the children; e.g. "X$ST$Ind$stVal#BOOLEAN"
                // gives BOOLEAN. An entry without '#' would throw IndexOutOfRangeException.
                string[] strSplitData = strData.Split(';');

                //KEY Name of Address Type
                string keyType = addressList[0].Split('#')[1];

                //basic style
                string strTemp = setBasicStatus(strSplitData[0], "stVal", strDeviceName, strStationName, strArea, "1");
                // setAddress receives every collected entry, the stVal entry included, with the
                // count 4, and its result follows the setBasicStatus prefix directly.
                strTemp += setAddress(addressList, 4);
                CommonDef.DummyTap(15, ref strTemp); //15
                // getBasicTypeToPWSType and getAtrributeTypeToPWSStatuName both map the same
                // keyType, so the PWS type and the status name always describe the first collected
                // entry.
                strTemp += getBasicTypeToPWSType(keyType);
                CommonDef.DummyTap(3, ref strTemp); //3
                strTemp += getAtrributeTypeToPWSStatuName(keyType);
                CommonDef.DummyTap(00010, ref strTemp);
                // setEventRecord(1) closes the data part of the row. Because every field is
                // appended in sequence, the position of each field depends on all the appends and
                // DummyTap calls before it.
                strTemp += setEventRecord(1);
                CommonDef.DummyTap(21, ref strTemp);
                statusList.Add(strTemp);
            }

        }

        /// <summary>
        /// SCL에서 CDC DPS를 해석하는 Class
        /// SCL Double Point Status
        /// </summary>
        //DPS
        public class CDC_DPS : BaseSCLDispatcher
        {
            /// <summary>
            /// Subscribes ExecuteForFile to the inherited event, as every nested dispatcher does.
            /// </summary>
            public CDC_DPS()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }

            #region delegate
            /// <summary>
            /// Gathers stVal, q and t entries exactly as CDC_SPS does, into one list in child
            /// order; only the row that makeParser builds differs.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> ar = getChildNode(tn);
                List<string> resultList = new List<string>();

                // $stVal, then $q, then $t: each later pattern is tried only when the earlier one
                // did not match the same child.
                foreach (var strTemp in ar)
                {
                    //CyName$q, CyName$t, CyName$stVal
                    if (!IndexOfToStVal(strTemp, "$stVal", resultList))
                    {
                        if (!IndexOfToStVal(strTemp, "$q", resultList))
                            IndexOfToStVal(strTemp, "$t", resultList);
                    }
                }
                makeParser(strData, strDeviceName, strStationName, strArea, statusList, resultList);
                return true;
            }
            #endregion
            /// <summary>
            /// Produces one status row like CDC_SPS, but after the PWS type it writes a data
            /// convert type, a user convert type and the status name, each closed by ';'. It ends
            /// with DummyTap(32) instead of an event-record field.
            /// </summary>
            private void makeParser(string strData, string strDeviceName, string strStationName, string strArea, List<string> statusList, List<string> addressList)
            {

                // An empty list returns before addressList[0] is read, so an object without stVal,
                // q or t adds no row.
                if (addressList.Count == 0)
                    return;
                // Only the first ';' field of strData is used. keyType comes from the first
                // collected entry and drives the PWS type, the user convert type and the status
                // name.
                string[] strSplitData = strData.Split(';');
                //KEY Name of Address Type
                string keyType = addressList[0].Split('#')[1];

                //basic style
                string strTemp = setBasicStatus(strSplitData[0], "stVal", strDeviceName, strStationName, strArea, "1");
                // All collected entries are passed to setAddress with the count 4, the same
                // address layout as in CDC_SPS rows.
                strTemp += setAddress(addressList, 4);
                CommonDef.DummyTap(15, ref strTemp); //15
                strTemp += getBasicTypeToPWSType(keyType);
                CommonDef.DummyTap(2, ref strTemp);
                // DualBit_First_bit_on is written for every DPS row whatever keyType is; the value
                // is cast to int for the mapper.
                strTemp += getAtrributeTypeToPWSDataConverType((int)DataConvertType.DualBit_First_bit_on);
                strTemp += ";";
                // The user convert type is the only field that depends on keyType between the two
                // ';' separators.
                strTemp += getAtrributeTypeToPWSUserConvertType(keyType);
                strTemp += ";";
                strTemp += getAtrributeTypeToPWSStatuName(keyType);
                strTemp += ";";
                CommonDef.DummyTap(32, ref strTemp);
                statusList.Add(strTemp);
            }

        }//END DPS

        /// <summary>
        /// SCL에서 CDC INS를 해석하는 Class
        /// Integer Status
        /// </summary>
        //INS
        public class CDC_INS : BaseSCLDispatcher
        {
            public CDC_INS()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }

            #region delegate
            /// <summary>
            /// Collects stVal, q and t entries into one list like CDC_SPS, but also forwards
            /// analogList, because the object may end up as an analog row.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> ar = getChildNode(tn);
                List<string> resultList = new List<string>();

                foreach (var strTemp in ar)
                {
                    //CyName$q, CyName$t, CyName$stVal
                    if (!IndexOfToStVal(strTemp, "$stVal", resultList))
                    {
                        if (!IndexOfToStVal(strTemp, "$q", resultList))
                            IndexOfToStVal(strTemp, "$t", resultList);
                    }
                }
                makeParser(strData, strDeviceName, strStationName, strArea, statusList, analogList, resultList);
                return true;
            }
            #endregion
            /// <summary>
            /// Chooses between one status row and one analog row for the whole object, using the
            /// name and the type of the first collected entry.
            /// </summary>
            private void makeParser(string strData, string strDeviceName, string strStationName, string strArea, List<string> statusList, List<string> analogList, List<string> addressList)
            {

                // No collected entry means no row, and addressList[0] is never read.
                if (addressList.Count == 0)
                    return;
                // keyName (text before '#') is checked only for OpCnt, and keyType (text after
                // '#') decides enumerated versus basic type; e.g. "LD0/X$ST$OpCnt$stVal#INT32"
                // contains OpCnt and so becomes an analog row.
                string[] strSplitData = strData.Split(';');

                //KEY Name of Address Name
                string keyName = addressList[0].Split('#')[0];
                //KEY Name of Address Type
                string keyType = addressList[0].Split('#')[1];


                // setBasicCommon gives the shared prefix without the flag that setBasicStatus
                // takes as an argument. The status branch appends "1" right away; the analog
                // branch appends it only after the item type and PWS type.
                string basicTemp = setBasicCommon(strSplitData[0], "stVal", strDeviceName, strStationName, strArea);
                // An enumerated status becomes a status row. A value of a basic type or an operation
                // counter (OpCnt) becomes an analog row carrying every address.
                if (isAtrributeBasicTypeEnum(keyType) == false && keyName.IndexOf("OpCnt") == -1)
                {
                    //basic style
                    basicTemp += "1";
                    basicTemp += ";";
                    // Status rows use the same address layout as CDC_SPS: all collected entries
                    // with the count 4.
                    basicTemp += setAddress(addressList, 4);
                    CommonDef.DummyTap(15, ref basicTemp); //15
                    basicTemp += getBasicTypeToPWSType(keyType);
                    CommonDef.DummyTap(3, ref basicTemp); //3
                    basicTemp += getAtrributeTypeToPWSStatuName(keyType);
                    basicTemp += ";";
                    // The status row ends here and the method returns, so an object never yields
                    // both a status and an analog row.
                    CommonDef.DummyTap(32, ref basicTemp);
                    statusList.Add(basicTemp);
                    return;

                }
                else
                {

                    //else sbo w/enhanced security
                    CommonDef.DummyTap(20, ref basicTemp); //20
                    // DataItemType.Analog is cast to int before mapping, as every analog row in
                    // this class family does.
                    basicTemp += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);
                    basicTemp += ";";
                    basicTemp += getBasicTypeToPWSType(keyType);
                    CommonDef.DummyTap(1, ref basicTemp);
                    basicTemp += "1";
                    basicTemp += ";";
                    // Every non-empty entry contributes its name and ';' in collection order,
                    // stVal, q and t alike; e.g.
                    // "LD0/X$ST$OpCnt$stVal;LD0/X$ST$OpCnt$q;LD0/X$ST$OpCnt$t;".
                    foreach (string strAdd in addressList)
                    {
                        if (!string.IsNullOrEmpty(strAdd))
                        {
                            basicTemp += strAdd.Split('#')[0];
                            basicTemp += ";";
                        }
                    }
                    // DummyTap(54) follows the address list and closes the analog row before it is
                    // added.
                    CommonDef.DummyTap(54, ref basicTemp);
                    analogList.Add(basicTemp);
                    return;
                }


            }
        }//END INS

        /// <summary>
        /// SCL에서 CDC ACT를 해석하는 Class
        /// Protection activation information 
        /// </summary>
        //ACT
        public class CDC_ACT : BaseSCLDispatcher
        {
            /// <summary>
            /// Subscribes ExecuteForFile to the inherited event.
            /// </summary>
            public CDC_ACT()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }

            #region delegate
            /// <summary>
            /// Splits the children into value entries (general and the phase and neutral values)
            /// and q/t entries, then builds one status row per value entry.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> ar = getChildNode(tn);

                List<string> resultList = new List<string>();
                List<string> resultListB = new List<string>();

                // The five value tests are separate calls, not fallbacks, so every matching value
                // is kept. q goes to resultListB, and t is tried only when q did not match the
                // same child.
                foreach (var strTemp in ar)
                {
                    //general
                    IndexOfToStVal(strTemp, "$general", resultList);
                    //phsA
                    IndexOfToStVal(strTemp, "$phsA", resultList);
                    //phsC
                    IndexOfToStVal(strTemp, "$phsC", resultList);
                    //phsB
                    IndexOfToStVal(strTemp, "$phsB", resultList);
                    //neut
                    IndexOfToStVal(strTemp, "$neut", resultList);


                    if (!IndexOfToStVal(strTemp, "$q", resultListB))
                        IndexOfToStVal(strTemp, "$t", resultListB);
                }


                // statusList arrives in makeParser as nodeList. The q/t list comes before the
                // value list in the argument order.
                makeParser(strData, strDeviceName, strStationName, strArea, statusList, resultListB, resultList);
                return true;
            }
            #endregion
            //makeParser하기 전 
            private void makeParser(string strData, string strDeviceName, string strStationName, string strArea, List<string> nodeList, List<string> strAddressB, List<string> strDataAttNames)
            {

                // Makes one status row per collected value entry, and every row carries the same
                // q/t addresses; e.g. an object with general and phsA yields two rows sharing one
                // q and one t. Unlike CDC_ACD there is no empty-entry check, so every entry must
                // contain '#'.
                for (int i = 0; i < strDataAttNames.Count; i++)
                {
                    //Start making statement
                    //type is ACT
                    //0 : xyz LD0/XCBR1.Pos.stVal : FLOAT (general,q)

                    string[] strSplitData = strData.Split(';');
                    //<string,neutTmp.phsATmp>
                    string keyName = strDataAttNames[i].Split('#')[0];

                    //<string,FLOAT>
                    string keyType = strDataAttNames[i].Split('#')[1];

                    //Start making statement
                    string strTemp = setBasicStatus(strSplitData[0], indexToName(keyName), strDeviceName, strStationName, strArea, "1");
                    // After the prefix the full attribute address is written, followed by the name
                    // of each non-empty q/t entry with its own ';'.
                    strTemp += keyName;
                    strTemp += ";";
                    foreach (string strAdd in strAddressB)
                    {
                        if (!string.IsNullOrEmpty(strAdd))
                        {
                            strTemp += strAdd.Split('#')[0];
                            strTemp += ";";
                        }
                    }

                    // setSOEUse(1) is written between DummyTap calls; among these classes only ACT
                    // rows carry this field.
                    CommonDef.DummyTap(15, ref strTemp); //15
                    strTemp += setSOEUse(1);
                    CommonDef.DummyTap(1, ref strTemp);
                    strTemp += getBasicTypeToPWSType(keyType);
                    CommonDef.DummyTap(3, ref strTemp);
                    strTemp += getAtrributeTypeToPWSStatuName(keyType);
                    CommonDef.DummyTap(00010, ref strTemp);
                    // As in CDC_SPS, the event record comes after the status name and a DummyTap
                    // gap.
                    strTemp += setEventRecord(1);
                    CommonDef.DummyTap(21, ref strTemp);
                    nodeList.Add(strTemp);

                }//end for


            }

            /// <summary>
            /// convert of attribute name
            /// </summary>
            private static string indexToName(string name)
            {
                {
                    //index of name convert

                    //general
                    int pos = name.IndexOf("general");
                    // Returns the tail of name starting at the first label found, searched in the
                    // order general, phsA, phsC, phsB, neut. E.g. "LD0/PTRC1$ST$Op$phsA" gives
                    // "phsA". len is only used when pos is a real index.
                    int len = name.Length - pos;
                    if (pos != -1)
                        return name.Substring(pos, len);

                    pos = name.IndexOf("phsA");
                    len = name.Length - pos;
                    if (pos != -1)
                        return name.Substring(pos, len);

                    pos = name.IndexOf("phsC");
                    len = name.Length - pos;
                    if (pos != -1)
                        return name.Substring(pos, len);

                    pos = name.IndexOf("phsB");
                    len = name.Length - pos;
                    if (pos != -1)
                        return name.Substring(pos, len);

                    pos = name.IndexOf("neut");
                    len = name.Length - pos;
                    if (pos != -1)
                        return name.Substring(pos, len);

                    // When no label is found, null reaches setBasicStatus as the row label.
                    return null;
                }
            }

        }//END ACT

        /// <summary>
        /// SCL에서 CDC ACD를 해석하는 Class
        /// Control functions
        /// </summary>
        //ACD
        public class CDC_ACD : BaseSCLDispatcher
        {
            /// <summary>
            /// Subscribes ExecuteForFile to the inherited event.
            /// </summary>
            public CDC_ACD()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }

            #region delegate
            /// <summary>
            /// Like CDC_ACT, but each value also has a direction counterpart (dirGeneral, dirPhsA
            /// and so on) that is collected as its own entry.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> ar = getChildNode(tn);

                List<string> resultList = new List<string>();
                List<string> resultListB = new List<string>();

                foreach (var strTemp in ar)
                {
                    //general
                    IndexOfToStVal(strTemp, "$general", resultList);
                    // IndexOf is case-sensitive, so "$general" does not match a $dirGeneral child
                    // and the two come out as separate entries. The same holds for each phase and
                    // for neut.
                    IndexOfToStVal(strTemp, "$dirGeneral", resultList);
                    //phsA
                    IndexOfToStVal(strTemp, "$phsA", resultList);
                    IndexOfToStVal(strTemp, "$dirPhsA", resultList);
                    //phsB
                    IndexOfToStVal(strTemp, "$phsB", resultList);
                    IndexOfToStVal(strTemp, "$dirPhsB", resultList);

                    //phsC
                    IndexOfToStVal(strTemp, "$phsC", resultList);
                    IndexOfToStVal(strTemp, "$dirPhsC", resultList);
                    //neut
                    IndexOfToStVal(strTemp, "$neut", resultList);
                    IndexOfToStVal(strTemp, "$dirNeut", resultList);
                    // q/t handling is the same as in CDC_ACT: q first, and t only when q did not
                    // match.
                    if (!IndexOfToStVal(strTemp, "$q", resultListB))
                        IndexOfToStVal(strTemp, "$t", resultListB);

                }
                // The q/t list goes in as strAddressB and the value list as strDataAttNames.
                makeParser(strData, strDeviceName, strStationName, strArea, statusList, resultListB, resultList);
                return true;
            }
            #endregion
            //makeParser하기 전 
            private void makeParser(string strData, string strDeviceName, string strStationName, string strArea, List<string> statusList, List<string> strAddressB, List<string> strDataAttNames)
            {

                // Makes one status row per non-empty value entry. A BOOLEAN value gets the q/t
                // addresses, a literal "1" and an event record. Any other type, such as a
                // direction value, gets neither addresses nor an event record, only the PWS type
                // and the status name.
                for (int i = 0; i < strDataAttNames.Count; i++)
                {
                    // Null or empty entries are skipped, so they never reach the Split calls
                    // below.
                    if (!string.IsNullOrEmpty(strDataAttNames[i]))
                    {
                        //Start making statement
                        //type is ACT
                        //0 : xyz LD0/XCBR1.Pos.stVal : FLOAT (general,q)

                        string[] strSplitData = strData.Split(';');
                        //<string,neutTmp.phsATmp>
                        string keyName = strDataAttNames[i].Split('#')[0];

                        // The label comes from indexToName and the full address keyName follows
                        // the prefix, for both kinds of row.
                        string basicTemp = setBasicStatus(strSplitData[0], indexToName(keyName), strDeviceName, strStationName, strArea, "1");
                        basicTemp += keyName;
                        basicTemp += ";";

                        //<string,FLOAT>
                        string keyType = strDataAttNames[i].Split('#')[1];
                        // keyType is compared as an exact string, so only the literal BOOLEAN
                        // takes the address and event-record branch.
                        if (keyType == "BOOLEAN")
                        {
                            foreach (string strAdd in strAddressB)
                            {
                                if (!string.IsNullOrEmpty(strAdd))
                                {
                                    basicTemp += strAdd.Split('#')[0];
                                    basicTemp += ";";
                                }
                            }
                            CommonDef.DummyTap(15, ref basicTemp); //15
                            basicTemp += "1";
                            CommonDef.DummyTap(1, ref basicTemp);
                            basicTemp += getBasicTypeToPWSType(keyType);
                            CommonDef.DummyTap(3, ref basicTemp);
                            basicTemp += getAtrributeTypeToPWSStatuName(keyType);
                            CommonDef.DummyTap(00010, ref basicTemp);
                            basicTemp += setEventRecord(1);
                            CommonDef.DummyTap(21, ref basicTemp);

                        }
                        else
                        {
                            // Non-BOOLEAN rows skip the addresses and the event record;
                            // DummyTap(18) stands in their place before the PWS type.
                            CommonDef.DummyTap(18, ref basicTemp);
                            basicTemp += getBasicTypeToPWSType(keyType);
                            CommonDef.DummyTap(3, ref basicTemp);
                            basicTemp += getAtrributeTypeToPWSStatuName(keyType);
                            CommonDef.DummyTap(32, ref basicTemp);


                        }
                        // Both branches add their row to the same statusList.
                        statusList.Add(basicTemp);

                    }
                }//end for


            }

            /// <summary>
            /// convert of attribute name
            /// </summary>
            private static string indexToName(string name)
            {
                // Returns the tail of name from the first label found, checking the plain labels
                // and then the dir labels. Because the search is case-sensitive, "general" is not
                // found inside "dirGeneral" and each label matches only itself; e.g.
                // "X$ST$Str$dirPhsB" gives "dirPhsB".
                int pos = name.IndexOf("general");
                int len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("dirGeneral");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("phsA");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("phsB");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("phsC");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("dirPhsA");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("dirPhsB");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("dirPhsC");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("neut");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("dirNeut");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);


                // null means no known label was found; the row is still built with it.
                return null;
            }


        }//END ACD

        /// <summary>
        /// SCL에서 CDC SEC를 해석하는 Class
        /// Security violation counting
        /// </summary>
        //SEC
        public class CDC_SEC : BaseSCLDispatcher
        {
            /// <summary>
            /// Subscribes ExecuteForFile to the inherited event.
            /// </summary>
            public CDC_SEC()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }
            #region delegate
            /// <summary>
            /// Reads data attributes directly from obj instead of the tree's children. obj must be
            /// an IEC61850_SCL_1_4.tBaseElement array; any other runtime type throws
            /// InvalidCastException at the cast, which is outside the try.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                IEC61850_SCL_1_4.tBaseElement[] ar = (IEC61850_SCL_1_4.tBaseElement[])obj;
                List<string> resultObj = new List<string>();
                //to here

                foreach (var item in ar)
                {
                    // Each item's failure is contained by this try, so one bad attribute does not
                    // stop the others.
                    try
                    {
                        // An item that is not a tDA throws InvalidCastException; the catch
                        // swallows it and the item is skipped.
                        IEC61850_SCL_1_4.tDA da = (IEC61850_SCL_1_4.tDA)item;
                        if (da != null)
                        {
                            // The check state is read from tn, not from the attribute, so a fully
                            // checked node skips every attribute and leaves resultObj empty.
                            if (viewControl.GetChecked(tn) == TriStateTreeView.CheckState.Checked)
                                continue;

                            string treePath = null;
                            // tn.FullPath is split on '\\' and segments 4 and 5 are used. A path
                            // with fewer than six segments throws IndexOutOfRangeException, which
                            // the catch turns into a skipped item.
                            string[] treeChilderen = tn.FullPath.Split('\\');
                            //path, parent, current
                            if (da.type == null)
                            {
                                // Builds "P4$fc$P5$name/type". E.g. segments P4 and P5, fc ST,
                                // name cnt and bType INT32 give "P4$ST$P5$cnt/INT32". The named
                                // type is used when da.type is set, the basic type otherwise.
                                treePath += String.Format("{0}${1}${2}${3}/{4}", treeChilderen[4], da.fc, treeChilderen[5], da.name, da.bType);
                            }
                            else
                            {
                                treePath += String.Format("{0}${1}${2}${3}/{4}", treeChilderen[4], da.fc, treeChilderen[5], da.name, da.type);
                            }
                            resultObj.Add(treePath);
                        }
                        else
                        {
                        }
                    }
                    catch (Exception ex)
                    {
                        // The message is read into a local and not used further, so a failed item
                        // leaves no trace.
                        string temp = ex.Message;
                    }
                }
                List<string> resultList = new List<string>();
                List<string> resultListB = new List<string>();

                // Only cnt and sev go to resultList and t to resultListB. The three tests are
                // independent, and q is not collected for this class.
                foreach (var strTemp in resultObj)
                {
                    //CyName$q, CyName$t, CyName$stVal

                    IndexOfToStVal(strTemp, "$cnt", resultList);
                    IndexOfToStVal(strTemp, "$sev", resultList);
                    IndexOfToStVal(strTemp, "$t", resultListB);

                }

                // tDOs is not forwarded; SEC rows need no instance values.
                makeParser(strData, strDeviceName, strStationName, strArea, statusList, analogList, resultListB, resultList);
                return true;
            }
            #endregion
            //makeParser하기 전 
            private void makeParser(string strData, string strDeviceName, string strStationName, string strArea, List<string> sList, List<string> aList, List<string> strAddressB, List<string> strDataAttNames)
            {

                // Makes one row per non-empty entry. Names containing cnt become analog rows
                // carrying the t addresses. Everything else becomes a status row whose status name
                // is always looked up with the fixed key "sev".
                for (int i = 0; i < strDataAttNames.Count; i++)
                {
                    if (!string.IsNullOrEmpty(strDataAttNames[i]))
                    {
                        //Start making statement
                        //type is ACT
                        //0 : xyz LD0/XCBR1.Pos.stVal : FLOAT (general,q)

                        string[] strSplitData = strData.Split(';');
                        //<string,neutTmp.phsATmp>
                        string keyName = strDataAttNames[i].Split('#')[0];

                        //Start making statement
                        string strTemp = setBasicCommon(strSplitData[0], indexToName(keyName), strDeviceName, strStationName, strArea);

                        //<string,FLOAT>
                        string keyType = strDataAttNames[i].Split('#')[1];
                        // IsAnalog tests the whole entry, type suffix included.
                        if (IsAnalog(strDataAttNames[i]))
                        {
                            //cnt
                            CommonDef.DummyTap(19, ref strTemp); //19
                            strTemp += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);

                            strTemp += ";";
                            strTemp += getBasicTypeToPWSType(keyType);
                            CommonDef.DummyTap(1, ref strTemp);
                            strTemp += "1";
                            strTemp += ";";
                            // Both branches write the whole entry, type suffix after '#' included,
                            // as the address field.
                            strTemp += strDataAttNames[i];
                            strTemp += ";";
                            foreach (string strAdd in strAddressB)
                            {
                                if (!string.IsNullOrEmpty(strAdd))
                                {
                                    strTemp += ";";
                                    strTemp += strAdd.Split('#')[0];
                                    strTemp += ";";
                                }
                            }
                            CommonDef.DummyTap(54, ref strTemp);
                            aList.Add(strTemp);
                        }
                        else
                        {
                            strTemp += "1";
                            strTemp += ";";
                            strTemp += strDataAttNames[i];
                            strTemp += ";";
                            CommonDef.DummyTap(18, ref strTemp);
                            strTemp += getBasicTypeToPWSType(keyType);
                            CommonDef.DummyTap(3, ref strTemp);
                            // The status name is looked up with the literal "sev", not with
                            // keyType.
                            strTemp += getAtrributeTypeToPWSStatuName("sev");
                            CommonDef.DummyTap(32, ref strTemp);

                            // Status rows carry no q/t addresses.
                            sList.Add(strTemp);
                        }

                    }
                }//end for


            }
            /// <summary>
            /// using analog
            /// </summary>
            private bool IsAnalog(string name)
            {
                // True when "cnt" occurs anywhere in name; e.g. "P4$ST$P5$cnt/INT32" is analog and
                // "P4$ST$P5$sev/..." is not.
                int pos = name.IndexOf("cnt");
                if (pos != -1)
                    return true;

                return false;
            }

            /// <summary>
            /// convert of attribute name
            /// </summary>
            private static string indexToName(string name)
            {
                // Returns the tail from "cnt" or else from "sev", or null when neither occurs.
                int pos = name.IndexOf("cnt");
                int len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("sev");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                return null;
            }



        }//END SEC

        /// <summary>
        /// SCL에서 CDC BCR을 해석하는 Class
        /// Binary Counter Reading
        /// </summary>
        //BCR
        public class CDC_BCR : BaseSCLDispatcher
        {
            /// <summary>
            /// Subscribes ExecuteForFile to the inherited event.
            /// </summary>
            public CDC_BCR()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }

            #region delegate
            /// <summary>
            /// Same collection as CDC_SEC: obj must be an IEC61850_SCL_1_4.tBaseElement array, each
            /// tDA becomes a path string, and items that fail the cast or the path lookup are
            /// skipped by the catch.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                IEC61850_SCL_1_4.tBaseElement[] ar = (IEC61850_SCL_1_4.tBaseElement[])obj;
                List<string> resultObj = new List<string>();
                //to here

                foreach (var item in ar)
                {
                    try
                    {
                        IEC61850_SCL_1_4.tDA da = (IEC61850_SCL_1_4.tDA)item;
                        if (da != null)
                        {
                            // A checked tn skips every attribute, because the state is read from
                            // the node and not from the attribute.
                            if (viewControl.GetChecked(tn) == TriStateTreeView.CheckState.Checked)
                                continue;

                            string treePath = null;
                            // Segments 4 and 5 of the node path must exist. The path is always
                            // formatted with da.bType, unlike CDC_SEC, which prefers da.type.
                            string[] treeChilderen = tn.FullPath.Split('\\');
                            //path, parent, current
                            treePath += String.Format("{0}${1}${2}${3}/{4}", treeChilderen[4], da.fc, treeChilderen[5], da.name, da.bType);
                            resultObj.Add(treePath);

                        }
                        else
                        {

                        }
                    }
                    catch (Exception ex)
                    {
                        string temp = ex.Message;
                    }
                }

                List<string> resultList = new List<string>();
                List<string> resultListB = new List<string>();

                // Eight counter attributes are tested independently into resultList. q goes to
                // resultListB, with t as its fallback.
                foreach (var strTemp in resultObj)
                {
                    //CyName$q, CyName$t, CyName$stVal
                    IndexOfToStVal(strTemp, "$frEna", resultList);
                    IndexOfToStVal(strTemp, "$frRs", resultList);
                    IndexOfToStVal(strTemp, "$actVal", resultList);
                    IndexOfToStVal(strTemp, "$frVal", resultList);
                    IndexOfToStVal(strTemp, "$frTm", resultList);
                    IndexOfToStVal(strTemp, "$pulsQty", resultList);
                    IndexOfToStVal(strTemp, "$strTm", resultList);
                    IndexOfToStVal(strTemp, "$frPd", resultList);
                    if (!IndexOfToStVal(strTemp, "$q", resultListB))
                        IndexOfToStVal(strTemp, "$t", resultListB);
                }
                // tDOs is forwarded so that makeParser can read instance values such as units.
                makeParser(strData, strDeviceName, strStationName, strArea, statusList, analogList, resultListB, resultList, tDOs);
                return true;
            }
            #endregion
            //makeParser하기 전 
            private void makeParser(string strData, string strDeviceName, string strStationName, string strArea, List<string> sList, List<string> aList, List<string> addressB, List<string> dataNamesList, object[] objInstance)
            {
                // FindObjectToTValString fills Instancedic from the data object instances. Only
                // the "units" key is read below, for actVal and frVal rows.
                Dictionary<string, string> Instancedic = new Dictionary<string, string>();
                CommonDef.FindObjectToTValString(objInstance, null, ref Instancedic);
                // Each entry takes the row shape of the first branch whose label keyName contains,
                // in the order frEna/frRs, actVal, frVal, frTm, then pulsQty/strTm/frPd. An entry
                // matching none of them adds no row.
                for (int i = 0; i < dataNamesList.Count; i++)
                {

                    //Start making statement
                    //type is ACT
                    //0 : xyz LD0/XCBR1.Pos.stVal : FLOAT (general,q)
                    string[] strSplitData = strData.Split(';');
                    //<string,neutTmp.phsATmp>
                    string keyName = dataNamesList[i].Split('#')[0];

                    //Start making statement
                    string strTemp = setBasicCommon(strSplitData[0], indexToName(keyName), strDeviceName, strStationName, strArea);

                    //<string,FLOAT>
                    string keyType = dataNamesList[i].Split('#')[1];
                    // frEna and frRs become status rows in sList. All other counter attributes go
                    // to aList.
                    if (keyName.IndexOf("frEna") != -1 || keyName.IndexOf("frRs") != -1)
                    {
                        strTemp += "1";
                        strTemp += ";";
                        strTemp += keyName;
                        strTemp += ";";
                        // The configurable flag repeats its address as the command address.
                        CommonDef.DummyTap(7, ref strTemp);
                        strTemp += keyName;
                        CommonDef.DummyTap(11, ref strTemp);
                        strTemp += getBasicTypeToPWSType(keyType);
                        CommonDef.DummyTap(3, ref strTemp);
                        // The type is read again from the entry. A BOOLEAN appends the literal
                        // "$disable/enable" as status text, and any other type leaves that field
                        // empty before the ';'.
                        if (dataNamesList[i].Split('#')[1] == "BOOLEAN")
                        {
                            strTemp += "$disable/enable";
                        }
                        strTemp += ";";
                        CommonDef.DummyTap(32, ref strTemp);
                        sList.Add(strTemp);
                    }
                    else if (keyName.IndexOf("actVal") != -1)
                    {
                        // actVal rows carry the unit, the Analog item type, the address and then
                        // every q/t address.
                        CommonDef.DummyTap(14, ref strTemp);
                        // SetUnits always appends a ';', so the unit column exists even when no
                        // unit is known.
                        SetUnits(Instancedic, ref strTemp, "units");

                        CommonDef.DummyTap(5, ref strTemp);
                        strTemp += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);

                        strTemp += ";";
                        strTemp += getBasicTypeToPWSType(keyType);
                        CommonDef.DummyTap(1, ref strTemp);
                        strTemp += "1";
                        strTemp += ";";
                        strTemp += keyName;
                        strTemp += ";";
                        // Each non-empty q/t entry adds its name and ';'.
                        foreach (string strAdd in addressB)
                        {
                            if (!string.IsNullOrEmpty(strAdd))
                            {
                                strTemp += strAdd.Split('#')[0];
                                strTemp += ";";
                            }
                        }
                        CommonDef.DummyTap(54, ref strTemp);
                        aList.Add(strTemp);
                    }
                    else if (keyName.IndexOf("frVal") != -1)
                    {
                        // frVal rows are laid out like actVal rows but end without the q/t
                        // addresses.
                        CommonDef.DummyTap(14, ref strTemp);
                        SetUnits(Instancedic, ref strTemp, "units");

                        CommonDef.DummyTap(5, ref strTemp);
                        strTemp += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);

                        strTemp += ";";
                        strTemp += getBasicTypeToPWSType(keyType);
                        CommonDef.DummyTap(1, ref strTemp);
                        strTemp += "1";
                        strTemp += ";";
                        strTemp += keyName;
                        strTemp += ";";
                        CommonDef.DummyTap(56, ref strTemp);
                        aList.Add(strTemp);
                    }
                    else if (keyName.IndexOf("frTm") != -1)
                    {
                        // frTm rows carry neither a unit nor q/t addresses, and the address is not
                        // followed by ';' before DummyTap(57).
                        CommonDef.DummyTap(20, ref strTemp);
                        strTemp += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);

                        strTemp += ";";
                        strTemp += getBasicTypeToPWSType(keyType);
                        CommonDef.DummyTap(1, ref strTemp);
                        strTemp += "1";
                        strTemp += ";";
                        strTemp += keyName;
                        CommonDef.DummyTap(57, ref strTemp);
                        aList.Add(strTemp);
                    }
                    else if (keyName.IndexOf("pulsQty") != -1 || keyName.IndexOf("strTm") != -1 || keyName.IndexOf("frPd") != -1)
                    {
                        // These three are configuration values and become SetPoint rows rather
                        // than Analog rows.
                        CommonDef.DummyTap(20, ref strTemp);
                        strTemp += getAtrributeTypeToPWSDataItemType((int)DataItemType.SetPoint);

                        strTemp += ";";
                        strTemp += getBasicTypeToPWSType(keyType);
                        CommonDef.DummyTap(1, ref strTemp);
                        strTemp += "1";
                        strTemp += ";";
                        strTemp += keyName;
                        CommonDef.DummyTap(57, ref strTemp);
                        aList.Add(strTemp);
                    }
                }//end for


            }

            /// <summary>
            /// Appends the PWS unit for Instancedic[strIndex], then ';'. A missing key
            /// (KeyNotFoundException) or a non-integer value (FormatException) is caught and leaves
            /// only the ';', and so does a null value; e.g. a stored "5" is parsed to 5 before
            /// mapping.
            /// </summary>
            private static void SetUnits(Dictionary<string, string> Instancedic, ref string strTempSplit, string strIndex)
            {
                try
                {
                    if (Instancedic[strIndex] != null)
                        strTempSplit += get61850UnitToPWSUnit((Int32.Parse(Instancedic[strIndex])));
                    strTempSplit += ";";
                }
                catch (Exception ex)
                {
                    strTempSplit += ";";
                    string temp = ex.Message;
                }
            }

            /// <summary>
            /// convert of attribute name
            /// </summary>
            private static string indexToName(string name)
            {
                //index of name convert
                int pos = name.IndexOf("frEna");
                // Returns the tail from the first label found, in the order frEna, frRs, actVal,
                // frVal, frTm, pulsQty, strTm, frPd, or null when none occurs.
                int len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("frRs");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("actVal");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("frVal");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("frTm");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("pulsQty");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("strTm");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("frPd");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                return null;
            }



        }//END BCR

        /// <summary>
        /// SCL에서 CDC MV를 해석하는 Class
        /// MV: Measured value
        /// </summary>
        //MV
        public class CDC_MV : BaseSCLDispatcher
        {
            /// <summary>
            /// Subscribes ExecuteForFile to the inherited event.
            /// </summary>
            public CDC_MV()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }

            #region delegate
            /// <summary>
            /// Gathers magnitude and angle values into resultList and maps each q and t entry to
            /// the value it belongs to, through two dictionaries keyed by a shortened value
            /// address.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOInst)
            {
                List<string> resultList = new List<string>();

                Dictionary<string, string> resultAddressQ = new Dictionary<string, string>();
                Dictionary<string, string> resultAddressT = new Dictionary<string, string>();
                List<string> ar = getChildNode(tn);
                // strOKKey remembers the last child that matched a value pattern. q and t entries
                // are keyed by it, so they must come after their value in child order.
                string strOKKey = null;
                foreach (var strTemp in ar)
                {
                    // Children under subCVal are skipped completely; a "$subCVal$mag$f" child
                    // would otherwise match $mag$f and add an extra row.
                    if (strTemp.IndexOf("$subCVal") != -1)
                        continue;

                    //CyName$q, CyName$t, CyName$mag$f, CyName$mag$f
                    if (IndexOfToStVal(strTemp, "$instMag$f", resultList))
                        strOKKey = strTemp;
                    // The six value patterns are tested independently. Every match adds an entry
                    // and moves strOKKey to this child. Case-sensitive search keeps "$mag$f" from
                    // matching "$instMag$f".
                    if (IndexOfToStVal(strTemp, "$instMag$i", resultList))
                        strOKKey = strTemp;

                    if (IndexOfToStVal(strTemp, "$mag$f", resultList))
                        strOKKey = strTemp;
                    if (IndexOfToStVal(strTemp, "$mag$i", resultList))
                        strOKKey = strTemp;

                    if (IndexOfToStVal(strTemp, "$ang$f", resultList))
                        strOKKey = strTemp;
                    if (IndexOfToStVal(strTemp, "$ang$i", resultList))
                        strOKKey = strTemp;
                    // The type suffix is cut off before the q/t test, so the bare name is stored.
                    // t is tried only when q did not match. A q or t that comes before any value
                    // match finds strOKKey null and is dropped.
                    if (!IndexOfToStVal(strTemp.Split('#')[0], "$q", strOKKey, ref resultAddressQ))
                        IndexOfToStVal(strTemp.Split('#')[0], "$t", strOKKey, ref resultAddressT);//1

                }
                // tDOInst is forwarded for the limits, deadband and units read in makeParser.
                makeParser(strData, strDeviceName, strStationName, strArea, statusList, analogList, resultList, resultAddressQ, resultAddressT, tDOInst);
                return true;
            }
            #endregion

            //makeParser하기 전 
            private void makeParser(string strData, string strDeviceName, string strStationName, string strArea, List<string> sList, List<string> aList, List<string> dataNames, Dictionary<string, string> address_Q, Dictionary<string, string> address_T, object[] tDOInst)
            {
                // Builds one analog row per value entry: label, six limit-use flags, six limit
                // values, deadband, unit, item and PWS type, the value address, and the q and t
                // addresses found for its key.
                Dictionary<string, string> Instancedic = new Dictionary<string, string>();
                CommonDef.FindObjectToTValString(tDOInst, null, ref Instancedic);
                foreach (string strTemp in dataNames)
                {
                    // Empty entries are skipped before any Split.
                    if (!string.IsNullOrEmpty(strTemp))
                    {
                        //Start making statement
                        //type is ACT
                        //0 : xyz LD0/XCBR1.Pos.stVal : FLOAT (general,q)
                        string[] strSplitData = strData.Split(';');

                        //<string,neutTmp.phsATmp>
                        string keyName = strTemp.Split('#')[0];

                        //<string,FLOAT>
                        string keyType = strTemp.Split('#')[1];

                        //Start making statement

                        string strTempSplit = setBasicCommon(strSplitData[0], indexToName(keyName), strDeviceName, strStationName, strArea);

                        // UseLimit writes one column per key: "1" when the key holds a value, "0"
                        // when it holds null, and an empty column when the key is absent. The six
                        // flags come first.
                        UseLimit(Instancedic, ref strTempSplit, "lLim");
                        UseLimit(Instancedic, ref strTempSplit, "hLim");
                        UseLimit(Instancedic, ref strTempSplit, "hhLim");
                        UseLimit(Instancedic, ref strTempSplit, "llLim");
                        UseLimit(Instancedic, ref strTempSplit, "max");
                        UseLimit(Instancedic, ref strTempSplit, "min");

                        // SetValue then writes the six limit values in the same key order as the
                        // flags, so flag and value columns line up.
                        SetValue(Instancedic, ref strTempSplit, "lLim");
                        SetValue(Instancedic, ref strTempSplit, "hLim");
                        SetValue(Instancedic, ref strTempSplit, "hhLim");
                        SetValue(Instancedic, ref strTempSplit, "llLim");
                        SetValue(Instancedic, ref strTempSplit, "max");
                        SetValue(Instancedic, ref strTempSplit, "min");

                        // The deadband is stored as an integer and scaled by 0.001; e.g. "500"
                        // becomes 0.5. A missing or empty db leaves the column empty. The ';'
                        // after it is written either way, and a non-integer value throws
                        // FormatException, which nothing here catches.
                        if ((Instancedic.ContainsKey("db")) && (!string.IsNullOrEmpty(Instancedic["db"])))
                        {
                            double db = 0.001 * (Int32.Parse(Instancedic["db"]));
                            strTempSplit += db.ToString();
                        }
                        strTempSplit += ";";
                        CommonDef.DummyTap(1, ref strTempSplit);
                        // The unit column is written even when no unit is known, as an empty
                        // field.
                        SetUnits(Instancedic, ref strTempSplit, "units");

                        CommonDef.DummyTap(5, ref strTempSplit);
                        strTempSplit += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);

                        strTempSplit += ";";
                        strTempSplit += getBasicTypeToPWSType(keyType);
                        CommonDef.DummyTap(1, ref strTempSplit);
                        strTempSplit += "1";
                        strTempSplit += ";";
                        strTempSplit += keyName;
                        strTempSplit += ";";
                        // keyTemp must be cut with the same rule IndexOfToStVal used for the
                        // dictionary keys: up to five '$'-parts keep the first three, more keep
                        // the first four. E.g. "LD0/MMXU1$MX$A$phsA$cVal$mag$f" has seven parts
                        // and gives "LD0/MMXU1$MX$A$phsA".
                        string[] temp = keyName.Split('$');
                        string keyTemp = null;
                        // The '#' suffix on strOKKey sits inside its last part, so keyName and
                        // strOKKey split into the same number of parts and produce matching keys.
                        if (temp.Length <= 5)
                        {
                            keyTemp = String.Format("{0}${1}${2}", temp[0], temp[1], temp[2]);
                        }
                        else
                        {
                            keyTemp = String.Format("{0}${1}${2}${3}", temp[0], temp[1], temp[2], temp[3]);
                        }
                        // A value with no q or t of its own leaves those fields empty; both ';'
                        // are still written, so later fields keep their place.
                        if (address_Q.ContainsKey(keyTemp) && (!string.IsNullOrEmpty(address_Q[keyTemp])))
                            strTempSplit += address_Q[keyTemp];
                        strTempSplit += ";";
                        if (address_T.ContainsKey(keyTemp) && (!string.IsNullOrEmpty(address_T[keyTemp])))
                            strTempSplit += address_T[keyTemp];
                        strTempSplit += ";";

                        // An extra empty column follows the t address before the closing
                        // DummyTap(54).
                        strTempSplit += ";";

                        CommonDef.DummyTap(54, ref strTempSplit);
                        aList.Add(strTempSplit);//3
                    }
                }//end for


            }

            /// <summary>
            /// Appends the raw stored string, or nothing when the value is null or the key is
            /// absent (KeyNotFoundException is caught), followed in every case by ';'.
            /// </summary>
            private static void SetValue(Dictionary<string, string> Instancedic, ref string strTempSplit, string strIndex)
            {
                {
                    try
                    {
                        if (Instancedic[strIndex] != null)
                            strTempSplit += Instancedic[strIndex];
                        strTempSplit += ";";
                    }
                    catch (Exception ex)
                    {
                        strTempSplit += ";";
                        string temp = ex.Message;
                    }
                }
            }
            /// <summary>
            /// Same as CDC_BCR.SetUnits: the mapped unit when the value parses as an integer, then
            /// ';', with only the ';' on a missing key or a parse failure.
            /// </summary>
            private static void SetUnits(Dictionary<string, string> Instancedic, ref string strTempSplit, string strIndex)
            {
                try
                {
                    if (Instancedic[strIndex] != null)
                        strTempSplit += get61850UnitToPWSUnit((Int32.Parse(Instancedic[strIndex])));
                    strTempSplit += ";";
                }
                catch (Exception ex)
                {
                    strTempSplit += ";";
                    string temp = ex.Message;
                }
            }

            /// <summary>
            /// An absent key raises KeyNotFoundException, and the catch still writes ';', so each
            /// call adds exactly one column.
            /// </summary>
            private static void UseLimit(Dictionary<string, string> Instancedic, ref string strTempSplit, string strIndex)
            {
                try
                {
                    if (Instancedic[strIndex] != null)
                        strTempSplit += "1";
                    else
                        strTempSplit += "0";
                    strTempSplit += ";";

                }
                catch (Exception ex)
                {
                    strTempSplit += ";";
                    string temp = ex.Message;
                }
            }

            /// <summary>
            /// set address using end with name
            /// 
            /// </summary>
            private string setEndWithAddName(string name, int strPos, int endPos, string cmdChar, string endChar)
            {
                // Returns endPos characters of name from strPos, with '$' turned into '.', plus
                // endChar, but only if name ends with cmdChar; otherwise "". endPos is a length,
                // not an end index. E.g. "X$phsA$cVal$mag$i" with strPos at phsA and 9 gives
                // "phsA.cVal.i". A name too short for the span throws ArgumentOutOfRangeException.
                if (name.EndsWith(cmdChar))
                {
                    return (name.Substring(strPos, endPos).Replace('$', '.') + endChar);
                }

                return "";
            }

            /// <summary>
            /// convert of attribute name
            /// </summary>
            /// <param name="name"></param>
            /// <returns></returns>
            private string indexToName(string name)
            {
                // Derives the row label from the phase or component word, then instCVal versus
                // cVal and angle versus magnitude. Each fixed length counts the characters of the
                // expected span; e.g. 18 is "phsAB$instCVal$ang" and 10 is "phsAB$cVal".
                string temp = null;
                //phsC - phsA
                //phsB - phsC
                //phsA - phsB
                //index of name convert
                int pos = name.IndexOf("instMag");
                // instMag values are labelled without their phase: "instMag", or "instMag.i" when
                // the name ends in "$i".
                if (pos != -1)
                {
                    temp = setEndWithAddName(name, pos, 7, "$i", ".i");
                    if (temp != "")
                        return temp;
                    else return name.Substring(pos, 7);
                }
                // Phase pairs are searched before single phases, because "phsA" also occurs inside
                // "phsAB" and "phsC" inside "phsCA". A name with neither instCVal nor cVal falls
                // through to the next test.
                pos = name.IndexOf("phsAB");
                if (pos != -1)
                {
                    // instCVal is tested before cVal. The case-sensitive search keeps "cVal" from
                    // matching inside "instCVal".
                    if (name.IndexOf("instCVal") != -1)
                    {
                        // An angle adds four characters ("$ang") to the span; e.g. 14 for
                        // "phsAB$instCVal" becomes 18.
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 18, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 18).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 14, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 14).Replace('$', '.');
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 14, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 14).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 10, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 10).Replace('$', '.');
                    }
                }
                // The same spans apply to phsBC and phsCA, which are also five characters long.
                pos = name.IndexOf("phsBC");
                if (pos != -1)
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 18, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 18).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 14, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 14).Replace('$', '.');
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 14, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 14).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 10, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 10).Replace('$', '.');
                    }
                }
                pos = name.IndexOf("phsBC");
                if (pos != -1)
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 18, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 18).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 14, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 14).Replace('$', '.');
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 14, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 14).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 10, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 10).Replace('$', '.');
                    }
                }
                // phsCA is searched here, before the single-phase "phsC" test further down.
                pos = name.IndexOf("phsCA");
                if (pos != -1)
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 18, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 18).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 14, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 14).Replace('$', '.');
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 14, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 14).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 10, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 10).Replace('$', '.');
                    }

                }
                // Single-phase words are four characters, so each span is one shorter: 17 for
                // "phsA$instCVal$ang", 13 for "phsA$instCVal" or "phsA$cVal$ang", and 9 for
                // "phsA$cVal".
                pos = name.IndexOf("phsA");
                if (pos != -1)
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 17, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 17).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 13, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 13).Replace('$', '.');
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 13, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 13).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 9, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 9).Replace('$', '.');
                    }
                }

                // phsB uses the same spans as phsA.
                pos = name.IndexOf("phsB");
                if (pos != -1)
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 17, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 17).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 13, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 13).Replace('$', '.');
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 13, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 13).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 9, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 9).Replace('$', '.');
                    }
                }
                // phsC uses the same spans; a phsCA name has already been handled above.
                pos = name.IndexOf("phsC");
                if (pos != -1)
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 17, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 17).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 13, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 13).Replace('$', '.');
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 13, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 13).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 9, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 9).Replace('$', '.');
                    }
                }

                // neut is four characters long like the single phases, so it uses 17, 13, 13 and
                // 9.
                pos = name.IndexOf("neut");
                if (pos != -1)
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 17, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 17).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 13, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 13).Replace('$', '.');
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 13, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 13).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 9, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 9).Replace('$', '.');
                    }
                }

                // Three-letter words shorten the spans again, to 16, 12, 12 and 8; e.g. "net$cVal"
                // is 8 characters.
                pos = name.IndexOf("net");
                if (pos != -1)
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 16, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 16).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 12, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 12).Replace('$', '.');
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 12, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 12).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 8, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 8).Replace('$', '.');
                    }
                }
                // res uses the same three-letter spans as net.
                pos = name.IndexOf("res");
                if (pos != -1)
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 16, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 16).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 12, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 12).Replace('$', '.');
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        if (name.IndexOf("ang") != -1)
                        {
                            temp = setEndWithAddName(name, pos, 12, "$i", ".i");
                            if (temp != "")
                                return temp;
                            else return name.Substring(pos, 12).Replace('$', '.');
                        }
                        temp = setEndWithAddName(name, pos, 8, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 8).Replace('$', '.');
                    }
                }
                // A plain magnitude gives "mag", or "mag.i" when the name ends in "$i".
                pos = name.IndexOf("mag");
                if (pos != -1)
                {
                    temp = setEndWithAddName(name, pos, 3, "$i", ".i");
                    if (temp != "")
                        return temp;
                    else
                        return name.Substring(pos, 3);
                }

                // null when no word is found; the row is still built with it.
                return null;
            }

            /// <summary>
            /// Stores strA under a key cut from strCurrent when strA contains strB. It returns
            /// false without storing when strB is absent or no value has been seen yet.
            /// Dictionary.Add throws ArgumentException when a second q (or t) maps to the same key,
            /// and ExecuteForFile does not catch it.
            /// </summary>
            public bool IndexOfToStVal(string strA, string strB, string strCurrent, ref Dictionary<string, string> addressDic)
            {
                //A = LPHD0/MMDC$mag$f#FLOAT32
                //B = stVal or mag$f and so on..
                if (strA.IndexOf(strB) == -1)
                    return false;

                if (strCurrent == null)
                {
                    return false;
                }
                string[] strTemp = strCurrent.Split('$');
                // E.g. strCurrent "LD0/MMXU1$MX$TotW$mag$f#FLOAT32" splits into five parts and
                // gives the key "LD0/MMXU1$MX$TotW". A phase value with seven parts keeps four.
                if (strTemp.Length <= 5)
                {
                    addressDic.Add(String.Format("{0}${1}${2}", strTemp[0], strTemp[1], strTemp[2]), strA);
                }
                else
                {
                    addressDic.Add(String.Format("{0}${1}${2}${3}", strTemp[0], strTemp[1], strTemp[2], strTemp[3]), strA);
                }
                return true;
            }
            /// <summary>
            /// Same matching and key cut as IndexOfToStVal, but the key also gets '/' and the last
            /// character of strA. A q and a t for the same value can then share one dictionary;
            /// e.g. strA ending in "$q" adds "/q".
            /// </summary>
            public bool IndexOfToAddressD(string strA, string strB, string strCurrent, ref Dictionary<string, string> addressDic)
            {
                //A = LPHD0/MMDC$mag$f#FLOAT32
                //B = stVal or mag$f and so on..
                if (strA.IndexOf(strB) == -1)
                    return false;

                if (strCurrent == null)
                {
                    return false;
                }
                string[] strTemp = strCurrent.Split('$');
                if (strTemp.Length <= 5)
                {
                    addressDic.Add(String.Format("{0}${1}${2}/{3}", strTemp[0], strTemp[1], strTemp[2], strA.Substring(strA.Length - 1)), strA);

                }
                else
                {
                    addressDic.Add(String.Format("{0}${1}${2}${3}/{4}", strTemp[0], strTemp[1], strTemp[2], strTemp[3], strA.Substring(strA.Length - 1)), strA);
                }
                return true;
            }

            /// <summary>
            /// Same matching and keying as the IndexOfToStVal overload above. It returns false when
            /// strB is absent or strCurrent is null, and throws on a duplicate key.
            /// </summary>
            public bool IndexOfToSubVal(string strA, string strB, string strCurrent, ref Dictionary<string, string> addressDic)
            {
                //A = LPHD0/MMDC$mag$f#FLOAT32
                //B = stVal or mag$f and so on..
                if (strA.IndexOf(strB) == -1)
                    return false;

                if (strCurrent == null)
                {
                    return false;
                }
                string[] strTemp = strCurrent.Split('$');
                if (strTemp.Length <= 5)
                {
                    addressDic.Add(String.Format("{0}${1}${2}", strTemp[0], strTemp[1], strTemp[2]), strA);
                }
                else
                {
                    addressDic.Add(String.Format("{0}${1}${2}${3}", strTemp[0], strTemp[1], strTemp[2], strTemp[3]), strA);
                }
                return true;
            }

        }//END MV

        /// <summary>
        /// SCL에서 CDC WYE을 해석하는 Class
        /// phase to ground related measured value of a three phase system
        /// 3상 시스템의 상과 지면 관련 측정
        /// </summary>
        //WYE
        public class CDC_WYE : BaseSCLDispatcher
        {
            /// <summary>
            /// Subscribes ExecuteForFile to the inherited event.
            /// </summary>
            public CDC_WYE()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }
            #region delegate
            /// <summary>
            /// Builds no rows itself. It finds the DOType of a sub data object and re-dispatches it
            /// through SCLInstanceDispatcher with that type's CDC name and attribute items. The
            /// same node, data string and lists go along, the lists by reference, so the nested
            /// CDC's rows land in the caller's lists.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                // The SCL edition decides which generated schema classes obj and the templates are
                // cast to. Any other version does nothing and still returns true.
                if (SCLObject.Instance.version == (int)SCLObject.Version.SCL_1_4)
                {
                    IEC61850_SCL_1_4.tBaseElement[] ar = (IEC61850_SCL_1_4.tBaseElement[])obj;
                    foreach (var item in ar)
                    {
                        try
                        {
                            // An item that is not a tSDO throws InvalidCastException and is
                            // skipped through the continue in the catch.
                            IEC61850_SCL_1_4.tSDO sdo = (IEC61850_SCL_1_4.tSDO)item;
                            if (sdo != null)
                            {
                                // Every DOType whose id equals sdo.type is dispatched, so two
                                // templates with the same id would both be dispatched.
                                foreach (var doType in ((SCL_1_4Ed)SCLObject.Instance.getScl()).scl.DataTypeTemplates.DOType)
                                {
                                    if (doType.id == sdo.type)
                                    {
                                        SCLInstanceDispatcher.Instance.ExecuteEventInstance(doType.cdc, doType.Items, tn, ref strData, strDeviceName, strStationName, strArea, ref statusList, ref analogList, viewControl, tDOs);
                                    }
                                }
                            }
                            else
                            {

                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception thrown inside the nested dispatch also lands here and
                            // moves on to the next item.
                            string temp = ex.Message;
                            continue;
                        }
                        // The break ends the loop after the first item that did not throw, so only
                        // one sub data object is handled per call. A null item casts to null
                        // without an exception and also ends the loop.
                        break;
                    }
                }
                else if (SCLObject.Instance.version == (int)SCLObject.Version.SCL_2_0)
                {
                    // The same walk for edition 2.0 schema types and templates.
                    IEC61850_SCL_2_0.tBaseElement[] ar = (IEC61850_SCL_2_0.tBaseElement[])obj;
                    foreach (var item in ar)
                    {
                        try
                        {
                            IEC61850_SCL_2_0.tSDO sdo = (IEC61850_SCL_2_0.tSDO)item;
                            if (sdo != null)
                            {
                                foreach (var doType in ((SCL_2_0Ed)SCLObject.Instance.getScl()).scl.DataTypeTemplates.DOType)
                                {
                                    if (doType.id == sdo.type)
                                    {
                                        SCLInstanceDispatcher.Instance.ExecuteEventInstance(doType.cdc, doType.Items, tn, ref strData, strDeviceName, strStationName, strArea, ref statusList, ref analogList, viewControl, tDOs);
                                    }
                                }
                            }
                            else
                            {

                            }
                        }
                        catch (Exception ex)
                        {
                            string temp = ex.Message;

                            continue;
                        }
                        // As in the 1.4 branch, only the first item that runs without an exception
                        // is handled.
                        break;
                    }
                }
                return true;
            }
            #endregion

       }//END WYE

        /// <summary>
        /// SCL에서 CDC SPC을 해석하는 Class
        /// controlable single point
        /// </summary>
        //SPC
        public class CDC_SPC : BaseSCLDispatcher
        {
            /// <summary>
            /// Subscribes ExecuteForFile to the inherited event.
            /// </summary>
            public CDC_SPC()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }
            #region delegate
            /// <summary>
            /// Collects status, control-model and select-before-operate attributes into resultListA
            /// and q/t into resultListB, and notes whether the object has an operate structure.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> ar = getChildNode(tn);
                bool controlPoint = false;
                List<string> resultListA = new List<string>();
                List<string> resultListB = new List<string>();

                foreach (var strTemp in ar)
                {
                    // controlPoint becomes true when any child path contains both "$CO" and
                    // "$Oper", and it stays true for the rest of the loop.
                    if ((strTemp.IndexOf("$CO") != -1) && (strTemp.IndexOf("$Oper") != -1))
                        controlPoint = true;

                    // The five attribute tests are independent calls, so every one that matches is
                    // collected.
                    IndexOfToStVal(strTemp, "$stVal", resultListA);
                    IndexOfToStVal(strTemp, "$ctlModel", resultListA);
                    IndexOfToStVal(strTemp, "$sboTimeout", resultListA);
                    IndexOfToStVal(strTemp, "$stSeld", resultListA);
                    IndexOfToStVal(strTemp, "$sboClass", resultListA);

                    if (!IndexOfToStVal(strTemp, "$q", resultListB))
                        if (!IndexOfToStVal(strTemp, "$t", resultListB))
                            continue;
                }
                // controlPoint decides in makeParser whether stVal rows get a command address.
                makeParser(strData, strDeviceName, strStationName, strArea, statusList, analogList, resultListB, resultListA, controlPoint);

                return true;
            }
            #endregion
            //makeParser하기 전 
            private void makeParser(string strData, string strDeviceName, string strStationName, string strArea, List<string> sList, List<string> aList, List<string> addressB, List<string> addressA, bool controlPoint)
            {

                // stVal, ctlModel, stSeld and sboClass become status rows, each with its own
                // column layout. Anything else collected, i.e. sboTimeout, becomes a SetPoint row
                // in aList.
                foreach (string strTemp in addressA)
                {
                    if (!string.IsNullOrEmpty(strTemp))
                    {
                        //Start making statement
                        //type is ACT
                        //0 : xyz LD0/XCBR1.Pos.stVal : FLOAT (general,q)
                        string[] strSplitData = strData.Split(';');

                        //<#,address name>
                        string keyName = strTemp.Split('#')[0];
                        //<#,table type>
                        string keyType = strTemp.Split('#')[1];
                        //CYNAME
                        string strTemps = setBasicCommon(strSplitData[0], indexToName(keyName), strDeviceName, strStationName, strArea);

                        // IsStatus looks at the address name only, not at the type suffix.
                        if (IsStatus(keyName) == true)
                        {
                            //make address & command address
                            strTemps += "1"; //is use
                            strTemps += ";";
                            strTemps += keyName; //address#

                            strTemps += ";";

                            // A stVal row carries the q/t addresses through setAddress with the
                            // count 4, and a command address when the object is controllable.
                            if (keyName.IndexOf("stVal") != -1)
                            {
                                strTemps += setAddress(addressB, 4);
                                CommonDef.DummyTap(3, ref strTemps);
                                if (controlPoint == true)
                                {
                                    string temp = null;
                                    // The command address is the stVal address with $ST switched
                                    // to $CO and $stVal removed; e.g. "LD0/CSWI1$ST$Pos$stVal"
                                    // becomes "LD0/CSWI1$CO$Pos". Replace changes every "$ST" in
                                    // the name.
                                    temp = keyName.Replace("$ST", "$CO");
                                    temp = temp.Replace("$stVal", ""); //need cmd-address#
                                    strTemps += temp;
                                }
                                CommonDef.DummyTap(11, ref strTemps);
                                strTemps += getBasicTypeToPWSType(keyType);
                                // A Dbpos type gets "3" and a converter name built from the type,
                                // "$Dbpos_Convertor". Other types take DummyTap(3) in their place.
                                if (strTemp.Split('#')[1] == "Dbpos")
                                {
                                    CommonDef.DummyTap(1, ref strTemps);
                                    strTemps += "3";
                                    CommonDef.DummyTap(1, ref strTemps);
                                    strTemps += String.Format("${0}{1}", strTemp.Split('#')[1], "_Convertor"); //is depened on typeName : comet convertor
                                    strTemps += ";";
                                }
                                else
                                {
                                    CommonDef.DummyTap(3, ref strTemps); //3
                                }

                                strTemps += getAtrributeTypeToPWSStatuName(keyType);
                                CommonDef.DummyTap(00010, ref strTemps);
                                // Only stVal rows carry an event record; the other status rows end
                                // with DummyTap(32) or DummyTap(33).
                                strTemps += setEventRecord(1);
                                CommonDef.DummyTap(21, ref strTemps);
                            }
                            else if (keyName.IndexOf("ctlMode") != -1)
                            {
                                CommonDef.DummyTap(7, ref strTemps);
                                strTemps += keyName;
                                strTemps += ";";
                                CommonDef.DummyTap(00010, ref strTemps);
                                strTemps += getBasicTypeToPWSType(keyType);
                                CommonDef.DummyTap(3, ref strTemps); //3
                                strTemps += getAtrributeTypeToPWSStatuName(keyType);
                                strTemps += ";";
                                CommonDef.DummyTap(32, ref strTemps);
                            }
                            else if (keyName.IndexOf("stSeld") != -1)
                            {
                                // stSeld rows write no address after the prefix.
                                CommonDef.DummyTap(8, ref strTemps);
                                CommonDef.DummyTap(00010, ref strTemps);
                                strTemps += getBasicTypeToPWSType(keyType);
                                CommonDef.DummyTap(3, ref strTemps); //3
                                strTemps += getAtrributeTypeToPWSStatuName(keyType);
                                CommonDef.DummyTap(33, ref strTemps);
                            }
                            else if (keyName.IndexOf("sboClass") != -1)
                            {
                                // sboClass rows are laid out like ctlModel rows but end with
                                // DummyTap(33) and no ';' after the status name.
                                CommonDef.DummyTap(7, ref strTemps);
                                strTemps += keyName;
                                strTemps += ";";
                                CommonDef.DummyTap(00010, ref strTemps);
                                strTemps += getBasicTypeToPWSType(keyType);
                                CommonDef.DummyTap(3, ref strTemps); //3
                                strTemps += getAtrributeTypeToPWSStatuName(keyType);
                                CommonDef.DummyTap(33, ref strTemps);
                            }
                            sList.Add(strTemps);

                        }
                        else
                        {
                            //analog : Q,T cmd type is custom, stSeld(not shown)
                            CommonDef.DummyTap(20, ref strTemps);
                            // Non-status attributes are written as SetPoint analog rows with their
                            // own address and no q/t.
                            strTemps += getAtrributeTypeToPWSDataItemType((int)DataItemType.SetPoint);
                            strTemps += ";";
                            strTemps += getBasicTypeToPWSType(keyType);
                            CommonDef.DummyTap(1, ref strTemps);
                            strTemps += "1";
                            strTemps += ";";
                            strTemps += keyName;
                            CommonDef.DummyTap(56, ref strTemps);
                            aList.Add(strTemps);

                        }
                    }

                }
            }

            /// <summary>
            /// using status
            /// </summary>
            private static bool IsStatus(string name)
            {
                // True when stVal, ctlModel, stSeld or sboClass occurs anywhere in name.
                // sboTimeout and ctlVal are not status.
                int pos = name.IndexOf("stVal");
                if (pos != -1) return true;
                pos = name.IndexOf("ctlModel");
                if (pos != -1) return true;
                pos = name.IndexOf("stSeld");
                if (pos != -1) return true;
                pos = name.IndexOf("sboClass");
                if (pos != -1) return true;

                return false;
            }

            /// <summary>
            /// convert of attribute name
            /// </summary>
            private static string indexToName(string name)
            {
                //index of name convert
                int pos = name.IndexOf("stVal");
                // Returns the tail from the first label found, in the order stVal, ctlModel,
                // sboTimeout, stSeld, sboClass, ctlVal, or null.
                int len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);


                pos = name.IndexOf("ctlModel");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("sboTimeout");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("stSeld");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("sboClass");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("ctlVal");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);
                return null;
            }


        }//END SPC

        /// <summary>
        /// SCL에서 CDC INC을 해석하는 Class
        /// controlable integer stataus : Tap
        /// </summary>
        //INC
        public class CDC_INC : BaseSCLDispatcher
        {
            /// <summary>
            /// Subscribes ExecuteForFile to the inherited event.
            /// </summary>
            public CDC_INC()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }
            #region delegate
            /// <summary>
            /// Collects ctlVal, stVal and ctlModel into resultListA and q/t into resultListB, and
            /// records two flags that shape the rows: whether the object is controllable and
            /// whether stVal has a basic type.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {

                List<string> ar = getChildNode(tn);
                bool controlPoint = false;
                bool stValIsAnalog = false;
                List<string> resultListA = new List<string>();
                List<string> resultListB = new List<string>();


                foreach (var strTemp in ar)
                {
                    // controlPoint is set by any child path containing both "$CO" and "$Oper".
                    if ((strTemp.IndexOf("$CO") != -1) && (strTemp.IndexOf("$Oper") != -1))
                        controlPoint = true;
                    // Any stVal of a basic type (not an enumeration) sets this flag. It alone decides
                    // whether an analog set-point row may be built from ctlVal.
                    if ((strTemp.IndexOf("stVal") != -1) && (isAtrributeBasicTypeEnum(strTemp.Split('#')[1]) == true))
                        stValIsAnalog = true;

                    // ctlVal is collected but gives a row only when stVal has a basic type and
                    // the object is controllable.
                    IndexOfToStVal(strTemp, "$ctlVal", resultListA);
                    // The three tests are independent. q goes to resultListB, with t tried only
                    // when q did not match.
                    IndexOfToStVal(strTemp, "$stVal", resultListA);
                    IndexOfToStVal(strTemp, "$ctlModel", resultListA);

                    if (!IndexOfToStVal(strTemp, "$q", resultListB))
                        IndexOfToStVal(strTemp, "$t", resultListB);
                }

                makeParser(strData, strDeviceName, strStationName, strArea, statusList, analogList, resultListB, resultListA, controlPoint, stValIsAnalog);
                return true;
            }
            #endregion
            //makeParser하기 전 
            private void makeParser(string strData, string strDeviceName, string strStationName, string strArea, List<string> sList, List<string> aList, List<string> addressB, List<string> addressA, bool controlPoint, bool isAnalogAttribut)
            {

                // ctlValueMade limits the SetPoint row to one per object, even when several ctlVal
                // entries were collected.
                bool ctlValueMade = false;
                foreach (string strTemp in addressA)
                {
                    if (!string.IsNullOrEmpty(strTemp))
                    {
                        //Start making statement
                        //type is ACT
                        //0 : xyz LD0/XCBR1.Pos.stVal : FLOAT (general,q)
                        string[] strSplitData = strData.Split(';');

                        //<#,address name>
                        string keyName = strTemp.Split('#')[0];
                        //<#,table type>
                        string keyType = strTemp.Split('#')[1];
                        //CYNAME
                        string strTemps = setBasicCommon(strSplitData[0], indexToName(keyName), strDeviceName, strStationName, strArea);

                        // A ctlModel row repeats its address as its command address and always
                        // goes to sList.
                        if (keyName.IndexOf("ctlModel") != -1)
                        {
                            strTemps += "1"; //is use
                            strTemps += ";";
                            strTemps += keyName; //address#
                            strTemps += ";";
                            CommonDef.DummyTap(7, ref strTemps);
                            strTemps += keyName;
                            strTemps += ";";
                            CommonDef.DummyTap(00010, ref strTemps);
                            strTemps += getBasicTypeToPWSType(keyType);
                            CommonDef.DummyTap(3, ref strTemps); //3
                            strTemps += getAtrributeTypeToPWSStatuName(keyType);
                            CommonDef.DummyTap(33, ref strTemps);
                            sList.Add(strTemps);
                        }
                        else if (keyName.IndexOf("ctlVal") != -1)
                        {
                            if (ctlValueMade == false)
                            {
                                if (isAnalogAttribut == true)
                                {
                                    if (controlPoint == true)
                                    {
                                        // The SetPoint address is built from strData's first
                                        // field, not from keyName: spaces become '/' and every '.'
                                        // becomes "$CO$"; e.g. "A B.C" becomes "A/B$CO$C".
                                        string strCtlVal = strSplitData[0];
                                        strCtlVal = strCtlVal.Replace(" ", "/");
                                        strCtlVal = strCtlVal.Replace(".", "$CO$");

                                        CommonDef.DummyTap(20, ref strTemps);
                                        strTemps += getAtrributeTypeToPWSDataItemType((int)DataItemType.SetPoint);
                                        strTemps += ";";
                                        strTemps += getBasicTypeToPWSType(keyType);
                                        CommonDef.DummyTap(1, ref strTemps);
                                        strTemps += "1";
                                        strTemps += ";";
                                        strTemps += strCtlVal;
                                        CommonDef.DummyTap(56, ref strTemps);
                                        aList.Add(strTemps);
                                        // After the first row is made, later ctlVal entries are
                                        // ignored.
                                        ctlValueMade = true;
                                    }
                                }
                            }
                        }
                        else if (keyName.IndexOf("stVal") != -1)
                        {
                            // An enumerated stVal becomes a status row with up to three q/t
                            // addresses. A stVal of a basic type becomes an analog row followed by
                            // every q and t address.
                            if (isAtrributeBasicTypeEnum(keyType) == false)
                            {
                                strTemps += "1";
                                strTemps += ";";
                                strTemps += keyName;
                                strTemps += ";";
                                strTemps += setAddress(addressB, 3);
                                CommonDef.DummyTap(4, ref strTemps); //4
                                // The command address follows the same rule as in CDC_SPC: $ST
                                // becomes $CO and $stVal is removed.
                                if (controlPoint == true)
                                {
                                    string temp = null;
                                    temp = keyName.Replace("$ST", "$CO");
                                    temp = temp.Replace("$stVal", ""); //need cmd-address#
                                    strTemps += temp;
                                }
                                CommonDef.DummyTap(11, ref strTemps);
                                strTemps += getBasicTypeToPWSType(keyType);
                                CommonDef.DummyTap(3, ref strTemps); //3
                                strTemps += getAtrributeTypeToPWSStatuName(keyType);
                                CommonDef.DummyTap(32, ref strTemps);


                                sList.Add(strTemps);

                            }
                            else
                            {
                                // The analog form of stVal is an Analog item, not a SetPoint.
                                CommonDef.DummyTap(20, ref strTemps);
                                strTemps += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);

                                strTemps += ";";
                                strTemps += getBasicTypeToPWSType(keyType);
                                CommonDef.DummyTap(1, ref strTemps);
                                strTemps += "1";
                                strTemps += ";";
                                strTemps += keyName;
                                strTemps += ";";
                                foreach (string strAdd in addressB)
                                {
                                    if (!string.IsNullOrEmpty(strAdd))
                                    {
                                        strTemps += strAdd.Split('#')[0];
                                        strTemps += ";";
                                    }
                                }
                                CommonDef.DummyTap(54, ref strTemps);
                                aList.Add(strTemps);

                            }
                        }
                    }
                }
            }

            /// <summary>
            /// convert of attribute name
            /// </summary>
            private static string indexToName(string name)
            {
                //index of name convert
                int pos = name.IndexOf("stVal");
                // Returns the tail from stVal, ctlModel or ctlVal, checked in that order, or null.
                int len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("ctlModel");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("ctlVal");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);
                return null;
            }

        }//END INC

        /// <summary>
        /// SCL에서 CDC BSC을 해석하는 Class
        /// integer controlled
        /// </summary>
        //BSC
        public class CDC_BSC : BaseSCLDispatcher
        {
            /// <summary>
            /// Subscribes ExecuteForFile to the inherited event.
            /// </summary>
            public CDC_BSC()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }
            #region delegate
            /// <summary>
            /// Collects the step-position attributes, persistent and ctlVal into resultListA and
            /// q/t into resultListB, and records whether an operate structure exists.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> ar = getChildNode(tn);
                List<string> resultListA = new List<string>();
                List<string> resultListB = new List<string>();
                bool controlPoint = false;

                foreach (var strTemp in ar)
                {
                    if ((strTemp.IndexOf("$CO") != -1) && (strTemp.IndexOf("$Oper") != -1))
                        controlPoint = true;

                    // The four value tests are independent; posVal and transInd are only matched
                    // inside valWTr.
                    IndexOfToStVal(strTemp, "$valWTr$posVal", resultListA);
                    IndexOfToStVal(strTemp, "$valWTr$transInd", resultListA);
                    IndexOfToStVal(strTemp, "$persistent", resultListA);
                    IndexOfToStVal(strTemp, "$ctlVal", resultListA);

                    if (!IndexOfToStVal(strTemp, "$q", resultListB))
                        IndexOfToStVal(strTemp, "$t", resultListB);
                }
                makeParser(strData, strDeviceName, strStationName, strArea, statusList, analogList, resultListB, resultListA, controlPoint);
                return true;
            }
            #endregion
            //makeParser하기 전 
            private void makeParser(string strData, string strDeviceName, string strStationName, string strArea, List<string> sList, List<string> aList, List<string> addressB, List<string> addressA, bool controlPoint)
            {
                // Only the first ctlVal entry of a controllable object yields a row.
                bool ctlValueMade = false;
                foreach (string strTemp in addressA)
                {
                    if (!string.IsNullOrEmpty(strTemp))
                    {
                        //Start making statement
                        //type is ACT
                        //0 : xyz LD0/XCBR1.Pos.stVal : FLOAT (general,q)
                        string[] strSplitData = strData.Split(';');

                        //<#,address name>
                        string keyName = strTemp.Split('#')[0];
                        //<#,table type>
                        string keyType = strTemp.Split('#')[1];
                        //CYNAME
                        string strTemps = setBasicCommon(strSplitData[0], indexToName(keyName), strDeviceName, strStationName, strArea);

                        // IsStatus receives the whole entry, type suffix included. Only persistent
                        // entries become status rows.
                        if (IsStatus(strTemp) == true)
                        {
                            //make address & command address
                            strTemps += "1"; //is use
                            strTemps += ";";
                            strTemps += keyName; //address#
                            strTemps += ";";
                            // Status rows here carry no q/t or command address: DummyTap(18)
                            // follows the address directly.
                            CommonDef.DummyTap(18, ref strTemps);
                            strTemps += getBasicTypeToPWSType(keyType);
                            CommonDef.DummyTap(3, ref strTemps); //3
                            strTemps += getAtrributeTypeToPWSStatuName(keyType);
                            CommonDef.DummyTap(32, ref strTemps);
                            sList.Add(strTemps);

                        }
                        else if (keyName.IndexOf("$ctlVal") != -1)
                        {
                            // Without an operate structure (controlPoint false), ctlVal entries
                            // add no row.
                            if (ctlValueMade == false)
                            {
                                if (controlPoint == true)
                                {
                                    string strCtlVal = strSplitData[0];
                                    int pos = strCtlVal.IndexOf(" ");
                                    if (pos != -1)
                                    {
                                        strCtlVal = strCtlVal.Substring(pos + 1, strCtlVal.Length - pos - 1);
                                    }

                                    strCtlVal = strCtlVal.Replace(".", "$CO$");

                                    CommonDef.DummyTap(20, ref strTemps);
                                    strTemps += getAtrributeTypeToPWSDataItemType((int)DataItemType.SetPoint);
                                    strTemps += ";";
                                    strTemps += getBasicTypeToPWSType(keyType);
                                    CommonDef.DummyTap(1, ref strTemps);
                                    strTemps += "1";
                                    strTemps += ";";
                                    // The row's address is the ctlVal entry name itself.
                                    strTemps += keyName;
                                    CommonDef.DummyTap(56, ref strTemps);
                                    aList.Add(strTemps);
                                    ctlValueMade = true;
                                }
                            }

                        }
                        else if (keyName.IndexOf("valWTr$posVal") != -1)
                        {
                            // posVal is the reported position and becomes an Analog row followed
                            // by every q/t address.
                            CommonDef.DummyTap(20, ref strTemps);
                            strTemps += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);
                            strTemps += ";";
                            strTemps += getBasicTypeToPWSType(keyType);
                            CommonDef.DummyTap(1, ref strTemps);
                            strTemps += "1";
                            strTemps += ";";
                            strTemps += keyName;
                            strTemps += ";";
                            foreach (string strAdd in addressB)
                            {
                                if (!string.IsNullOrEmpty(strAdd))
                                {
                                    strTemps += strAdd.Split('#')[0];
                                    strTemps += ";";
                                }
                            }
                            CommonDef.DummyTap(54, ref strTemps);
                            aList.Add(strTemps);
                        }
                        else if (keyName.IndexOf("valWTr$transInd") != -1)
                        {
                            // transInd becomes a SetPoint row without q/t addresses.
                            CommonDef.DummyTap(20, ref strTemps);
                            strTemps += getAtrributeTypeToPWSDataItemType((int)DataItemType.SetPoint);

                            strTemps += ";";
                            strTemps += getBasicTypeToPWSType(keyType);
                            CommonDef.DummyTap(1, ref strTemps);
                            strTemps += "1";
                            strTemps += ";";
                            strTemps += keyName;
                            strTemps += ";";
                            CommonDef.DummyTap(56, ref strTemps);
                            aList.Add(strTemps);
                        }
                    }
                }
            }

            /// <summary>
            /// using status
            /// </summary>
            private static bool IsStatus(string name)
            {
                // True when "persistent" occurs anywhere in name.
                int pos = name.IndexOf("persistent");
                if (pos != -1) return true;
                return false;
            }

            /// <summary>
            /// convert of attribute name
            /// </summary>
            private static string indexToName(string name)
            {
                //index of name convert
                int pos = name.IndexOf("persistent");
                // Returns the tail from persistent, transInd, posVal or ctlVal, checked in that
                // order, or null.
                int len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("transInd");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("posVal");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("ctlVal");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);
                return null;
            }

        }//END BSC

        /// <summary>
        /// SCL에서 CDC ISC을 해석하는 Class
        /// integer controlled
        /// </summary>
        //ISC
        public class CDC_ISC : BaseSCLDispatcher
        {
            /// <summary>
            /// Subscribes ExecuteForFile to the inherited event.
            /// </summary>
            public CDC_ISC()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }
            #region delegate
            /// <summary>
            /// Like CDC_BSC without the persistent attribute: valWTr position, transient flag and
            /// ctlVal go into resultListA, q/t into resultListB.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> ar = getChildNode(tn);
                List<string> resultListA = new List<string>();
                List<string> resultListB = new List<string>();
                bool controlPoint = false;


                foreach (var strTemp in ar)
                {
                    // controlPoint is set by any child path containing both "$CO" and "$Oper".
                    if ((strTemp.IndexOf("$CO") != -1) && (strTemp.IndexOf("$Oper") != -1))
                        controlPoint = true;

                    IndexOfToStVal(strTemp, "$valWTr$posVal", resultListA);
                    IndexOfToStVal(strTemp, "$valWTr$transInd", resultListA);
                    IndexOfToStVal(strTemp, "$ctlVal", resultListA);


                    if (!IndexOfToStVal(strTemp, "$q", resultListB))
                        IndexOfToStVal(strTemp, "$t", resultListB);

                }
                makeParser(strData, strDeviceName, strStationName, strArea, statusList, analogList, resultListB, resultListA, controlPoint);
                return true;
            }
            #endregion
            //makeParser하기 전 
            private void makeParser(string strData, string strDeviceName, string strStationName, string strArea, List<string> sList, List<string> aList, List<string> addressB, List<string> addressA, bool controlPoint)
            {
                // At most one ctlVal SetPoint row is made per object.
                bool ctlValueMade = false;
                foreach (string strTemp in addressA)
                {
                    if (!string.IsNullOrEmpty(strTemp))
                    {
                        //Start making statement
                        //type is ACT
                        //0 : xyz LD0/XCBR1.Pos.stVal : FLOAT (general,q)
                        string[] strSplitData = strData.Split(';');

                        //<#,address name>
                        string keyName = strTemp.Split('#')[0];
                        //<#,table type>
                        string keyType = strTemp.Split('#')[1];
                        //CYNAME
                        string strTemps = setBasicCommon(strSplitData[0], indexToName(keyName), strDeviceName, strStationName, strArea);

                        // posVal becomes an Analog row with every q/t address. It is tested on the
                        // whole entry, while the other branches test keyName; both contain the
                        // label.
                        if (strTemp.IndexOf("valWTr$posVal") != -1)
                        {
                            CommonDef.DummyTap(20, ref strTemps);
                            strTemps += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);

                            strTemps += ";";
                            strTemps += getBasicTypeToPWSType(keyType);
                            CommonDef.DummyTap(1, ref strTemps);
                            strTemps += "1";
                            strTemps += ";";
                            strTemps += keyName;
                            strTemps += ";";
                            foreach (string strAdd in addressB)
                            {
                                if (!string.IsNullOrEmpty(strAdd))
                                {
                                    strTemps += strAdd.Split('#')[0];
                                    strTemps += ";";
                                }
                            }
                            CommonDef.DummyTap(54, ref strTemps);
                            aList.Add(strTemps);
                        }
                        else if (keyName.IndexOf("valWTr$transInd") != -1)
                        {
                            // transInd is written as a SetPoint row without q/t addresses.
                            CommonDef.DummyTap(20, ref strTemps);
                            strTemps += getAtrributeTypeToPWSDataItemType((int)DataItemType.SetPoint);

                            strTemps += ";";
                            strTemps += getBasicTypeToPWSType(keyType);
                            CommonDef.DummyTap(1, ref strTemps);
                            strTemps += "1";
                            strTemps += ";";
                            strTemps += keyName;
                            strTemps += ";";
                            CommonDef.DummyTap(56, ref strTemps);
                            aList.Add(strTemps);
                        }

                        else if (keyName.IndexOf("$ctlVal") != -1)
                        {
                            if (ctlValueMade == false)
                            {
                                if (controlPoint == true)
                                {
                                    // The SetPoint address comes from strData's first field: text
                                    // up to and including the first space is dropped, then each
                                    // '.' becomes "$CO$"; e.g. "A B.C" becomes "B$CO$C". Without a
                                    // space the whole field is kept.
                                    string strCtlVal = strSplitData[0];
                                    int pos = strCtlVal.IndexOf(" ");
                                    if (pos != -1)
                                    {
                                        strCtlVal = strCtlVal.Substring(pos + 1, strCtlVal.Length - pos - 1);
                                    }

                                    strCtlVal = strCtlVal.Replace(".", "$CO$");

                                    CommonDef.DummyTap(20, ref strTemps);
                                    strTemps += getAtrributeTypeToPWSDataItemType((int)DataItemType.SetPoint);
                                    strTemps += ";";
                                    strTemps += getBasicTypeToPWSType(keyType);
                                    CommonDef.DummyTap(1, ref strTemps);
                                    strTemps += "1";
                                    strTemps += ";";
                                    strTemps += strCtlVal;
                                    CommonDef.DummyTap(56, ref strTemps);
                                    aList.Add(strTemps);
                                    ctlValueMade = true;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// convert of attribute name
            /// </summary>
            private static string indexToName(string name)
            {
                //index of name convert
                int pos = name.IndexOf("posVal");
                // Returns the tail from posVal, transInd or ctlVal, checked in that order, or
                // null.
                int len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("transInd");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("ctlVal");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);
                return null;
            }

        }//END ISC

        /// <summary>
        /// SCL에서 CDC SPG을 해석하는 Class
        /// setting
        /// </summary>
        //SPG
        public class CDC_SPG : BaseSCLDispatcher
        {
            /// <summary>
            /// Subscribes ExecuteForFile to the inherited event.
            /// </summary>
            public CDC_SPG()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }
            #region delegate
            /// <summary>
            /// Only setVal entries are collected. No q/t is gathered, and only statusList receives
            /// rows.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> ar = getChildNode(tn);
                List<string> resultListA = new List<string>();

                foreach (var strTemp in ar)
                {
                    IndexOfToStVal(strTemp, "$setVal", resultListA);
                }
                makeParser(strData, strDeviceName, strStationName, strArea, statusList, resultListA);

                return true;
            }
            #endregion
            //makeParser하기 전 
            private void makeParser(string strData, string strDeviceName, string strStationName, string strArea, List<string> sList, List<string> addressA)
            {
                // Each non-empty setVal entry becomes one status row.
                foreach (string strTemp in addressA)
                {
                    if (!string.IsNullOrEmpty(strTemp))
                    {
                        //Start making statement
                        //type is ACT
                        //0 : xyz LD0/XCBR1.Pos.stVal : FLOAT (general,q)
                        string[] strSplitData = strData.Split(';');

                        //<#,address name>
                        string keyName = strTemp.Split('#')[0];
                        //<#,table type>
                        string keyType = strTemp.Split('#')[1];
                        //CYNAME
                        string strTemps = setBasicStatus(strSplitData[0], indexToName(keyName), strDeviceName, strStationName, strArea, "1");

                        //make address & command address
                        strTemps += keyName;
                        // setBasicStatus already wrote flag "1". keyName is then written twice:
                        // once as the address and once after DummyTap(7) as the command address,
                        // so the setting can be written back to the same attribute.
                        strTemps += ";";
                        CommonDef.DummyTap(7, ref strTemps);
                        strTemps += keyName;
                        CommonDef.DummyTap(11, ref strTemps);
                        strTemps += getBasicTypeToPWSType(keyType);
                        CommonDef.DummyTap(3, ref strTemps); //3
                        strTemps += getAtrributeTypeToPWSStatuName(keyType);
                        CommonDef.DummyTap(32, ref strTemps);
                        sList.Add(strTemps);
                    }
                }
            }


            /// <summary>
            /// convert of attribute name
            /// </summary>
            private static string indexToName(string name)
            {
                //index of name convert
                int pos = name.IndexOf("setVal");
                // Returns the tail from setVal, or null.
                int len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);
                return null;
            }

        }//END SPG

        /// <summary>
        /// SCL에서 CDC ING을 해석하는 Class
        /// integer setting
        /// </summary>
        //ING
        public class CDC_ING : BaseSCLDispatcher
        {
            /// <summary>
            /// Subscribes ExecuteForFile to the inherited event.
            /// </summary>
            public CDC_ING()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }
            #region delegate
            /// <summary>
            /// setVal, minVal, maxVal and stepSize are each collected independently. All of them
            /// become SetPoint rows in analogList, and statusList is not touched.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> ar = getChildNode(tn);
                List<string> resultListA = new List<string>();

                foreach (var strTemp in ar)
                {
                    IndexOfToStVal(strTemp, "$setVal", resultListA);
                    IndexOfToStVal(strTemp, "$minVal", resultListA);
                    IndexOfToStVal(strTemp, "$maxVal", resultListA);
                    IndexOfToStVal(strTemp, "$stepSize", resultListA);
                }
                makeParser(strData, strDeviceName, strStationName, strArea, analogList, resultListA);

                return true;
            }
            #endregion
            //makeParser하기 전 
            private void makeParser(string strData, string strDeviceName, string strStationName, string strArea, List<string> aList, List<string> addressA)
            {

                // One row per non-empty entry, with no q/t addresses.
                foreach (string strTemp in addressA)
                {
                    if (!string.IsNullOrEmpty(strTemp))
                    {
                        //Start making statement
                        //type is ACT
                        //0 : xyz LD0/XCBR1.Pos.stVal : FLOAT (general,q)
                        string[] strSplitData = strData.Split(';');

                        //<#,address name>
                        string keyName = strTemp.Split('#')[0];
                        //<#,table type>
                        string keyType = strTemp.Split('#')[1];
                        //CYNAME
                        string strTemps = setBasicCommon(strSplitData[0], indexToName(keyName), strDeviceName, strStationName, strArea);
                        //possible setting point

                        CommonDef.DummyTap(20, ref strTemps);
                        // The item type is followed by DummyTap(1), not by a ';', before the PWS
                        // type.
                        strTemps += getAtrributeTypeToPWSDataItemType((int)DataItemType.SetPoint);
                        CommonDef.DummyTap(1, ref strTemps);
                        strTemps += getBasicTypeToPWSType(keyType);
                        CommonDef.DummyTap(1, ref strTemps);
                        strTemps += "1";
                        strTemps += ";";
                        strTemps += keyName;
                        strTemps += ";";
                        CommonDef.DummyTap(56, ref strTemps);
                        aList.Add(strTemps);

                    }
                }
            }

            /// <summary>
            /// convert of attribute name
            /// </summary>
            private static string indexToName(string name)
            {
                //index of name convert
                int pos = name.IndexOf("setVal");
                // Returns the tail from the first of setVal, minVal, maxVal, stepSize found, or
                // null.
                int len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("minVal");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("maxVal");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("stepSize");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);
                return null;
            }

        }//END ING

        /// <summary>
        /// SCL에서 CDC ASG을 해석하는 Class
        /// analog setting
        /// </summary>
        //ASG
        public class CDC_ASG : BaseSCLDispatcher
        {
            /// <summary>
            /// Subscribes ExecuteForFile to the inherited event.
            /// </summary>
            public CDC_ASG()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }
            #region delegate
            /// <summary>
            /// Collects the float (f), angle (ang) and integer (i) parts of the setting and its
            /// limits. All become SetPoint rows in analogList.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> ar = getChildNode(tn);
                List<string> resultListA = new List<string>();

                foreach (var strTemp in ar)
                {
                    //CyName$q, CyName$t, CyName$stVal
                    IndexOfToStVal(strTemp, "$setMag$f", resultListA);
                    // The twelve tests are independent, so each part that is present yields its
                    // own entry and its own row.
                    IndexOfToStVal(strTemp, "$setMag$ang", resultListA);
                    IndexOfToStVal(strTemp, "$setMag$i", resultListA);
                    IndexOfToStVal(strTemp, "$maxVal$f", resultListA);
                    IndexOfToStVal(strTemp, "$maxVal$ang", resultListA);
                    IndexOfToStVal(strTemp, "$maxVal$i", resultListA);
                    IndexOfToStVal(strTemp, "$minVal$f", resultListA);
                    IndexOfToStVal(strTemp, "$minVal$ang", resultListA);
                    IndexOfToStVal(strTemp, "$minVal$i", resultListA);
                    IndexOfToStVal(strTemp, "$stepSize$f", resultListA);
                    IndexOfToStVal(strTemp, "$stepSize$ang", resultListA);
                    IndexOfToStVal(strTemp, "$stepSize$i", resultListA);
                }
                makeParser(strData, strDeviceName, strStationName, strArea, analogList, resultListA);

                return true;
            }
            #endregion
            //makeParser하기 전 
            private void makeParser(string strData, string strDeviceName, string strStationName, string strArea, List<string> aList, List<string> addressA)
            {
                // One SetPoint row per non-empty entry, laid out like CDC_ING rows.
                foreach (string strTemp in addressA)
                {
                    if (!string.IsNullOrEmpty(strTemp))
                    {
                        //Start making statement
                        //type is ACT
                        //0 : xyz LD0/XCBR1.Pos.stVal : FLOAT (general,q)
                        string[] strSplitData = strData.Split(';');

                        //<#,address name>
                        string keyName = strTemp.Split('#')[0];
                        //<#,table type>
                        string keyType = strTemp.Split('#')[1];
                        //CYNAME
                        string strTemps = setBasicCommon(strSplitData[0], indexToName(keyName), strDeviceName, strStationName, strArea);
                        //possible setting point

                        CommonDef.DummyTap(20, ref strTemps);
                        strTemps += getAtrributeTypeToPWSDataItemType((int)DataItemType.SetPoint);
                        CommonDef.DummyTap(1, ref strTemps);
                        strTemps += getBasicTypeToPWSType(keyType);
                        CommonDef.DummyTap(1, ref strTemps);
                        strTemps += "1";
                        strTemps += ";";
                        strTemps += keyName;
                        strTemps += ";";
                        CommonDef.DummyTap(56, ref strTemps);
                        aList.Add(strTemps);

                    }
                }
            }

            /// <summary>
            /// convert of attribute name
            /// </summary>
            private static string indexToName(string name)
            {
                //index of name convert
                if (name.IndexOf("setMag") != -1)
                    return "setMag";

                // indexToName returns a fixed word rather than a tail, so the f, ang and i parts
                // of one value share a label; e.g. "...$minVal$i" gives "minVal".
                if (name.IndexOf("minVal") != -1)
                    return "minVal";

                if (name.IndexOf("maxVal") != -1)
                    return "maxVal";

                if (name.IndexOf("stepSize") != -1)
                    return "stepSize";

                if (name.IndexOf("minVal") != -1)
                    return "minVal";


                // null when the entry has none of the four words.
                return null;
            }

        }//END ASG

        /// <summary>
        /// SCL에서 CDC SEQ을 해석하는 Class
        /// sequence-values
        /// </summary>
        //SEQ
        public class CDC_SEQ : BaseSCLDispatcher
        {
            /// <summary>
            /// Subscribes ExecuteForFile to the inherited event.
            /// </summary>
            public CDC_SEQ()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }

            #region delegate
            /// <summary>
            /// Works like CDC_MV for sequence components: value entries go to resultList, and q and
            /// t go into dictionaries keyed by the last matched value.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> resultList = new List<string>();

                Dictionary<string, string> resultAddressQ = new Dictionary<string, string>();
                Dictionary<string, string> resultAddressT = new Dictionary<string, string>();
                List<string> ar = getChildNode(tn);
                // strOKKey is the last child that matched a value pattern; q and t found before
                // any value are dropped.
                string strOKKey = null;
                foreach (var strTemp in ar)
                {
                    // Children under subCVal skip only the value tests. Their q and t are still
                    // keyed to the last value seen.
                    if (strTemp.IndexOf("$subCVal") == -1)
                    {
                        //CyName$q, CyName$t, CyName$mag$f
                        if (IndexOfToStVal(strTemp, "$mag$f", resultList))
                            strOKKey = strTemp;
                        if (IndexOfToStVal(strTemp, "$mag$i", resultList))
                            strOKKey = strTemp;
                        if (IndexOfToStVal(strTemp, "$seqT", resultList))
                            strOKKey = strTemp;
                    }
                    // The type suffix is removed before the q/t test. t is tried only when q did
                    // not match, and a duplicate key throws ArgumentException from Dictionary.Add.
                    if (!IndexOfToStVal(strTemp.Split('#')[0], "$q", strOKKey, ref resultAddressQ))
                        IndexOfToStVal(strTemp.Split('#')[0], "$t", strOKKey, ref resultAddressT);//1
                }
                makeParser(strData, strDeviceName, strStationName, strArea, statusList, analogList, resultList, resultAddressQ, resultAddressT, tDOs);
                return true;
            }
            #endregion
            //makeParser하기 전 
            private void makeParser(string strData, string strDeviceName, string strStationName, string strArea, List<string> sList, List<string> aList, List<string> dataNames, Dictionary<string, string> address_Q, Dictionary<string, string> address_T, object[] objInstance)
            {
                // mag$f entries get the full limit, deadband and unit layout plus the q and t of
                // their key. mag$i and seqT entries get a short Analog row.
                Dictionary<string, string> Instancedic = new Dictionary<string, string>();
                CommonDef.FindObjectToTValString(objInstance, null, ref Instancedic);
                foreach (string strTemp in dataNames)
                {
                    if (!string.IsNullOrEmpty(strTemp))
                    {
                        //Start making statement
                        //0 : xyz LD0/XCBR1.Pos.stVal : FLOAT (general,q)
                        string[] strSplitData = strData.Split(';');

                        //<string,address name>
                        string keyName = strTemp.Split('#')[0];
                        //<string,FLOAT>
                        string keyType = strTemp.Split('#')[1];
                        //Start making statement

                        string strTempSplit = setBasicCommon(strSplitData[0], indexToName(keyName), strDeviceName, strStationName, strArea);
                        // The test runs on the whole entry, so any name containing "mag$f" takes
                        // the long layout.
                        if (strTemp.IndexOf("mag$f") != -1)
                        {
                            UseLimit(Instancedic, ref strTempSplit, "lLim");
                            UseLimit(Instancedic, ref strTempSplit, "hLim");
                            UseLimit(Instancedic, ref strTempSplit, "hhLim");
                            UseLimit(Instancedic, ref strTempSplit, "llLim");
                            UseLimit(Instancedic, ref strTempSplit, "max");
                            UseLimit(Instancedic, ref strTempSplit, "min");

                            SetValue(Instancedic, ref strTempSplit, "lLim");
                            SetValue(Instancedic, ref strTempSplit, "hLim");
                            SetValue(Instancedic, ref strTempSplit, "hhLim");
                            SetValue(Instancedic, ref strTempSplit, "llLim");
                            SetValue(Instancedic, ref strTempSplit, "max");
                            SetValue(Instancedic, ref strTempSplit, "min");

                            // Same deadband scaling as CDC_MV: an integer string times 0.001, e.g.
                            // "500" gives 0.5. Here no ';' follows it; DummyTap(2) comes next
                            // instead.
                            if ((Instancedic.ContainsKey("db")) && (!string.IsNullOrEmpty(Instancedic["db"])))
                            {
                                double db = 0.001 * (Int32.Parse(Instancedic["db"]));
                                strTempSplit += db.ToString();


                            }
                            CommonDef.DummyTap(2, ref strTempSplit);
                            SetUnits(Instancedic, ref strTempSplit, "units");

                            CommonDef.DummyTap(5, ref strTempSplit);
                            strTempSplit += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);

                            strTempSplit += ";";
                            strTempSplit += getBasicTypeToPWSType(keyType);
                            CommonDef.DummyTap(1, ref strTempSplit);
                            strTempSplit += "1";
                            strTempSplit += ";";
                            strTempSplit += keyName;
                            strTempSplit += ";";
                            // The whole entry is split. The '#' suffix stays in the last part, so
                            // the part count and the cut key match the rule IndexOfToStVal applied
                            // to strOKKey.
                            string[] temp = strTemp.Split('$');
                            string keyTemp = null;
                            if (temp.Length <= 5)
                            {
                                keyTemp = String.Format("{0}${1}${2}", temp[0], temp[1], temp[2]);
                            }
                            else
                            {
                                keyTemp = String.Format("{0}${1}${2}${3}", temp[0], temp[1], temp[2], temp[3]);
                            }
                            // Missing q or t addresses leave empty columns, but both ';' are
                            // written.
                            if (address_Q.ContainsKey(keyTemp) && (!string.IsNullOrEmpty(address_Q[keyTemp])))
                                strTempSplit += address_Q[keyTemp];
                            strTempSplit += ";";
                            if (address_T.ContainsKey(keyTemp) && (!string.IsNullOrEmpty(address_T[keyTemp])))
                                strTempSplit += address_T[keyTemp];
                            strTempSplit += ";";

                            strTempSplit += ";";

                            CommonDef.DummyTap(54, ref strTempSplit);
                            aList.Add(strTempSplit);//3
                        }
                        else
                        {

                            // Short rows carry no limits, unit or q/t, and end with DummyTap(58).
                            CommonDef.DummyTap(20, ref strTempSplit);
                            strTempSplit += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);

                            strTempSplit += ";";
                            strTempSplit += getBasicTypeToPWSType(keyType);
                            CommonDef.DummyTap(1, ref strTempSplit);
                            strTempSplit += "1";
                            strTempSplit += ";";
                            strTempSplit += keyName;
                            CommonDef.DummyTap(58, ref strTempSplit);
                            aList.Add(strTempSplit);
                        }

                    }
                }//end for


            }

            /// <summary>
            /// Same as CDC_MV.SetValue: the stored string or nothing, and always one ';'.
            /// </summary>
            private static void SetValue(Dictionary<string, string> Instancedic, ref string strTempSplit, string strIndex)
            {
                {
                    try
                    {
                        if (Instancedic[strIndex] != null)
                            strTempSplit += Instancedic[strIndex];
                        strTempSplit += ";";
                    }
                    catch (Exception ex)
                    {
                        strTempSplit += ";";
                        string temp = ex.Message;
                    }
                }
            }
            /// <summary>
            /// Same as CDC_MV.SetUnits: the mapped unit when present and an integer, and always one
            /// ';'.
            /// </summary>
            private static void SetUnits(Dictionary<string, string> Instancedic, ref string strTempSplit, string strIndex)
            {
                try
                {
                    if (Instancedic[strIndex] != null)
                        strTempSplit += get61850UnitToPWSUnit((Int32.Parse(Instancedic[strIndex])));
                    strTempSplit += ";";
                }
                catch (Exception ex)
                {
                    strTempSplit += ";";
                    string temp = ex.Message;
                }
            }

            /// <summary>
            /// Same as CDC_MV.UseLimit: "1", "0" or an empty column, each closed by ';'.
            /// </summary>
            private static void UseLimit(Dictionary<string, string> Instancedic, ref string strTempSplit, string strIndex)
            {
                try
                {
                    if (Instancedic[strIndex] != null)
                        strTempSplit += "1";
                    else
                        strTempSplit += "0";
                    strTempSplit += ";";

                }
                catch (Exception ex)
                {
                    strTempSplit += ";";
                    string temp = ex.Message;
                }
            }

            /// <summary>
            /// set address using end with name
            /// 
            /// </summary>
            private string setEndWithAddName(string name, int strPos, int endPos, string cmdChar, string endChar)
            {
                // Same as CDC_MV.setEndWithAddName: endPos is a length, and the ".i" suffix is
                // added only when name ends with cmdChar.
                if (name.EndsWith(cmdChar))
                {
                    return (name.Substring(strPos, endPos).Replace('$', '.') + endChar);
                }

                return "";
            }

            /// <summary>
            /// convert of attribute name
            /// </summary>
            /// <param name="name"></param>
            /// <returns></returns>
            private string indexToName(string name)
            {
                // Labels sequence components c1, c2 and c3. 15 is the length of "c1$instCVal$mag"
                // and 11 of "c1$cVal$mag"; e.g. "X$c2$cVal$mag$i" gives "c2.cVal.mag.i". seqT
                // gives "seqT".
                string temp = null;

                int pos = name.IndexOf("c1");
                if (pos != -1)
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        temp = setEndWithAddName(name, pos, 15, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 15).Replace('$', '.');
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        temp = setEndWithAddName(name, pos, 11, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 11).Replace('$', '.');
                    }
                }

                pos = name.IndexOf("c2");
                if (pos != -1)
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        temp = setEndWithAddName(name, pos, 15, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 15).Replace('$', '.');
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        temp = setEndWithAddName(name, pos, 11, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 11).Replace('$', '.');
                    }
                }

                pos = name.IndexOf("c3");
                if (pos != -1)
                {
                    if (name.IndexOf("instCVal") != -1)
                    {
                        temp = setEndWithAddName(name, pos, 15, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 15).Replace('$', '.');
                    }
                    else if (name.IndexOf("cVal") != -1)
                    {
                        temp = setEndWithAddName(name, pos, 11, "$i", ".i");
                        if (temp != "")
                            return temp;
                        else return name.Substring(pos, 11).Replace('$', '.');
                    }
                }

                pos = name.IndexOf("seqT");
                if (pos != -1)
                {
                    return name.Substring(pos, 4);
                }
                // null when neither a component nor seqT is found.
                return null;
            }

            /// <summary>
            /// Same matching and key cut as the CDC_MV overload: up to five '$'-parts keep three,
            /// more keep four, and a duplicate key throws.
            /// </summary>
            public bool IndexOfToStVal(string strA, string strB, string strCurrent, ref Dictionary<string, string> addressDic)
            {
                //A = LPHD0/MMDC$mag$f#FLOAT32
                //B = stVal or mag$f and so on..
                if (strA.IndexOf(strB) == -1)
                    return false;

                if (strCurrent == null)
                {
                    return false;
                }
                string[] strTemp = strCurrent.Split('$');
                if (strTemp.Length <= 5)
                {
                    addressDic.Add(String.Format("{0}${1}${2}", strTemp[0], strTemp[1], strTemp[2]), strA);
                }
                else
                {
                    addressDic.Add(String.Format("{0}${1}${2}${3}", strTemp[0], strTemp[1], strTemp[2], strTemp[3]), strA);
                }
                return true;
            }
        }//END SEQ

        /// <summary>
        /// IED defined common data Class
        /// 유향계전기 전용
        /// 기본적인 CUSTOM Catalog 상에 존재하는 Table
        /// 그 이상 IED defined common data, general data은 정해진 것이 없음
        /// 관리기 구현시 Operation Data가 모든 것 계전기 제조사에 따라 상이함
        /// 일단 General로 분류하는 Type
        /// </summary>
        // custom
        public class CDC_CUSTOM : BaseSCLDispatcher
        {
            /// <summary>
            /// Subscribes ExecuteForFile to the inherited event.
            /// </summary>
            public CDC_CUSTOM()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }
            #region delegate
            /// <summary>
            /// Handles data objects of any other CDC. Attribute objects are read by reflection from
            /// the node's first child and turned into "P4$fc$P5$.../type" paths. These are sorted
            /// into value and q/t lists by functional constraint and type.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                // reflectionStruct fills customReflection with the node's first child; each entry
                // pairs a tree path key with an attribute object.
                Dictionary<string, Object> customReflection = new Dictionary<string, object>();

                //attribute data
                reflectionStruct(tn.Nodes[0], customReflection);

                // fc and bType are declared outside the loop, so a tBDA entry, which sets no fc,
                // reuses the fc of the last tDA seen. Before any tDA, fc is null.
                string fc = null;
                string bType = null;
                List<string> current = new List<string>();
                foreach (KeyValuePair<string, Object> Pair in customReflection)
                {
                    //cdc really data get from tDA Class
                    string typeName = Pair.Value.GetType().ToString();
                    // The runtime type name picks the cast. Only edition 1.4 tDA and tBDA are
                    // recognised, and any other object keeps fc and bType from earlier entries.
                    if (typeName == "IEC61850_SCL_1_4.tDA")
                    {
                        IEC61850_SCL_1_4.tDA da = (IEC61850_SCL_1_4.tDA)Pair.Value;
                        fc = da.fc.ToString();

                        // An Enum attribute records its named type instead of the word Enum.
                        if (da.bType.ToString() != "Enum")
                        {
                            bType = da.bType.ToString();
                        }
                        else
                        {
                            bType = da.type.ToString();
                        }
                    }
                    else if (typeName == "IEC61850_SCL_1_4.tBDA")
                    {
                        IEC61850_SCL_1_4.tBDA da = (IEC61850_SCL_1_4.tBDA)Pair.Value;

                        if (da.bType.ToString() != "Enum")
                        {
                            bType = da.bType.ToString();
                        }
                        else
                        {
                            bType = da.type.ToString();
                        }
                    }
                    // Key segments from index 4 on are joined with '$', with fc after the first;
                    // e.g. key "a\b\c\d\P4\P5\P6" with fc ST and bType BOOLEAN gives
                    // "P4$ST$P5$P6/BOOLEAN".
                    string[] treeName = Pair.Key.Split('\\');
                    string strTemp = String.Format("{0}${1}", treeName[4], fc);///Location/Physical/FC/Rearrange
                    for (int i = 5; i < treeName.Length; i++)
                    {
                        strTemp += "$";
                        strTemp += treeName[i];
                    }

                    strTemp += String.Format("/{0}", bType);
                    current.Add(strTemp);
                }

                List<string> resultList = new List<string>();
                List<string> resultListB = new List<string>();

                foreach (var strTemp in current)
                {
                    // isStatus is tried first, so an entry that passes both tests is sorted only
                    // once. Entries that pass neither test are dropped.
                    if (isStatus(strTemp) == true)
                    {
                        // q and t are recognised by "$q/" and "$t/", i.e. as the last segment
                        // right before the type.
                        if ((strTemp.IndexOf("$q/") != -1) || (strTemp.IndexOf("$t/") != -1))
                            resultListB.Add(strTemp);
                        else
                            resultList.Add(strTemp);
                    }
                    else if (isAnalog(strTemp) == true)
                    {
                        if ((strTemp.IndexOf("$q/") != -1) || (strTemp.IndexOf("$t/") != -1))
                            resultListB.Add(strTemp);
                        else
                            resultList.Add(strTemp);
                    }
                }
                makeParser(strData, strDeviceName, strStationName, strArea, statusList, analogList, resultList, resultListB);
                return true;
            }
            #endregion
            /// <summary>
            /// using status
            /// </summary>
            private bool isStatus(string address)
            {
                // True for CO, CF or ST functional constraints, for Enum together with "$ST", or
                // for a Dbpos type.
                bool retVal = false;
                if (address.IndexOf("$CO$") != -1 || address.IndexOf("$CF$") != -1 || address.IndexOf("$ST$") != -1) retVal = true;
                if (address.IndexOf("Enum") != -1 && address.IndexOf("$ST") != -1) retVal = true;
                if (address.IndexOf("/Dbpos") != -1) retVal = true;

                return retVal;
            }
            /// <summary>
            /// using analog
            /// </summary>
            private bool isAnalog(string address)
            {
                // Both conditions must hold; e.g. "P4$MX$P5$mag/FLOAT32" is analog, while an MX
                // entry whose text contains "Enum" is not.
                bool analog = false, notenum = false;
                if (address.IndexOf("$MX$") != -1 || address.IndexOf("$ST$") != -1 || address.IndexOf("$CF$") != -1) analog = true;
                if (address.IndexOf("Enum") == -1) notenum = true;


                return analog & notenum;
            }

            /// <summary>
            /// convert of attribute name
            /// </summary>
            private static string indexToNameSplite(string name)
            {
                // Joins the '$'-parts from index 3 on, each followed by '.'; e.g. "A$B$C$D$E"
                // gives "D.E.". Fewer than four parts give null.
                string[] strTemp = name.Split('$');
                string strReturn = null;
                for (int i = 3; i < strTemp.Length; i++)
                {
                    strReturn += strTemp[i];
                    strReturn += '.';
                }
                return strReturn;

            }
            //makeParser하기 전 
            private void makeParser(string strData, string strDeviceName, string strStationName, string strArea, List<string> sList, List<string> aList, List<string> addressA, List<string> addressB)
            {
                // Status entries under CO or CF repeat their address as command address. ST
                // entries of Enum or BOOLEAN type get the q/t addresses and an event record. Any
                // other status entry is only logged.
                foreach (string strTemp in addressA)
                {
                    string[] strSplitData = strData.Split(';');
                    //<string,neutTmp.phsATmp>
                    string keyName = strTemp.Split('#')[0];

                    //<string,FLOAT>
                    string keyType = strTemp.Split('#')[1];
                    //Start making statement
                    string strTemps = setBasicCommon(strSplitData[0], indexToNameSplite(keyName), strDeviceName, strStationName, strArea);
                    if (isStatus(strTemp) == true)
                    {
                        strTemps += "1";
                        strTemps += ";";
                        strTemps += keyName;
                        strTemps += ";";
                        if ((keyName.IndexOf("$CO$") != -1) || (keyName.IndexOf("$CF$") != -1))
                        {
                            CommonDef.DummyTap(7, ref strTemps);
                            strTemps += keyName;
                            strTemps += ";";
                            CommonDef.DummyTap(00010, ref strTemps);
                            strTemps += getBasicTypeToPWSType(keyType);
                            CommonDef.DummyTap(3, ref strTemps); //3
                            strTemps += getAtrributeTypeToPWSStatuName(keyType);
                            CommonDef.DummyTap(33, ref strTemps);
                            sList.Add(strTemps);
                        }
                        else if ((keyName.IndexOf("$ST$") != -1))
                        {
                            // The type follows '/' in these paths, so the test looks for "/Enum"
                            // or "/BOOLEAN".
                            if ((strTemp.IndexOf("/Enum") != -1) || (strTemp.IndexOf("/BOOLEAN") != -1))
                            {
                                foreach (string strAdd in addressB)
                                {
                                    if (!string.IsNullOrEmpty(strAdd))
                                    {
                                        strTemps += strAdd.Split('#')[0];
                                        strTemps += ";";
                                    }
                                }
                                CommonDef.DummyTap(16, ref strTemps);
                                strTemps += getBasicTypeToPWSType(keyType);
                                CommonDef.DummyTap(3, ref strTemps); //3
                                strTemps += getAtrributeTypeToPWSStatuName(keyType);
                                CommonDef.DummyTap(00010, ref strTemps);
                                strTemps += setEventRecord(1);
                                CommonDef.DummyTap(21, ref strTemps);
                                sList.Add(strTemps);
                            }
                            else
                            {
                                // Unsupported status points add no row; the point address goes to
                                // the logger instead.
                                string strMessage = String.Format("CUSTOMMODEL Satatus Not Define - point: {0}", keyName);
                                Logger.Logger.instance().log(1, "ExecuteEventInstance", strMessage);
                            }
                        }
                        else
                        {
                            // Status entries that are neither CO, CF nor ST, such as a Dbpos under
                            // another constraint, are logged the same way.
                            string strMessage = String.Format("CUSTOMMODEL Satatus Not Define - point: {0}", keyName);
                            Logger.Logger.instance().log(1, "ExecuteEventInstance", strMessage);
                        }


                    }
                    else if (isAnalog(strTemp) == true)
                    {
                        if (keyName.IndexOf("$CF$") != -1)
                        {
                            CommonDef.DummyTap(20, ref strTemps);
                            strTemps += getAtrributeTypeToPWSDataItemType((int)DataItemType.SetPoint);
                            strTemps += ";";
                            strTemps += getBasicTypeToPWSType(keyType);
                            CommonDef.DummyTap(1, ref strTemps);
                            strTemps += "1";
                            strTemps += ";";
                            strTemps += keyName;
                            CommonDef.DummyTap(56, ref strTemps);
                            aList.Add(strTemps);
                        }
                        else
                        {
                            // Other analog entries become Analog rows followed by every q/t
                            // address.
                            CommonDef.DummyTap(20, ref strTemps);
                            strTemps += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);
                            strTemps += ";";
                            strTemps += getBasicTypeToPWSType(keyType);
                            CommonDef.DummyTap(1, ref strTemps);
                            strTemps += "1";
                            strTemps += ";";
                            strTemps += keyName;
                            strTemps += ";";
                            foreach (string strAdd in addressB)
                            {
                                if (!string.IsNullOrEmpty(strAdd))
                                {
                                    strTemps += strAdd.Split('#')[0];
                                    strTemps += ";";
                                }
                            }
                            CommonDef.DummyTap(54, ref strTemps);
                            aList.Add(strTemps);
                        }
                    }
                }//end for
            }
        }//END CUSTOM

        /// <summary>
        /// SCL에서 CDC SAV 해석하는 Class
        /// sampled analogue value.
        /// </summary>
        //SAV
        public class CDC_SAV : BaseSCLDispatcher
        {
            /// <summary>
            /// Subscribes ExecuteForFile to the inherited event.
            /// </summary>
            public CDC_SAV()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }

            #region delegate
            /// <summary>
            /// Collects instMag float or integer values into resultList. A child goes on to the q/t
            /// test only when it is neither, and t is tried only when q did not match.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOInst)
            {
                List<string> ar = getChildNode(tn);

                List<string> resultList = new List<string>();
                List<string> resultListB = new List<string>();

                foreach (var strTemp in ar)
                {
                    //PhsA- Definite으로 강제 수정
                    //10.Local TP_3E25.11LN$MSQI$PhsA - Definite$instMag$f - FLOAT32#유저 갑 계산 - #ASDU 번지?
                    //10.Local TP_3E25.11LN$MSQI$PhsA - Definite$instMag$i - INT32#유저 갑 계산 - #ASDU 번지?
                    //10.Local TP_3E25.11LN$MSQI$PhsA - Definite$q - BIT_STRING#유저 갑 계산 - #ASDU 번지?
                    //10.Local TP_3E25.11LN$MSQI$PhsA - Definite$t - Timestamp#유저 갑 계산 - #ASDU 번지?

                    if (!(IndexOfToStVal(strTemp, "$instMag$f", resultList)) && !(IndexOfToStVal(strTemp, "$instMag$i", resultList)))
                    {
                        if (!IndexOfToStVal(strTemp, "$q", resultListB))
                            IndexOfToStVal(strTemp, "$t", resultListB);
                    }
                }

                makeParser(strData, strDeviceName, strStationName, strArea, statusList, analogList, resultList, resultListB, tDOInst);
                return true;
            }
            #endregion

            //makeParser하기 전 
            private void makeParser(string strData, string strDeviceName, string strStationName, string strArea, List<string> sList, List<string> aList, List<string> dataNames, List<string> address_B, object[] tDOInst)
            {
                // Instance values are read for the unit column only.
                Dictionary<string, string> Instancedic = new Dictionary<string, string>();
                CommonDef.FindObjectToTValString(tDOInst, null, ref Instancedic);

                foreach (string strTemp in dataNames)
                {
                    if (!string.IsNullOrEmpty(strTemp))
                    {
                        string[] strSplitData = strData.Split(';');

                        //<string,neutTmp.phsATmp>
                        string keyName = strTemp.Split('#')[0];
                        //<string,FLOAT>
                        string keyType = strTemp.Split('#')[1];

                        // Every row gets the unit, the Analog item type, the address and the q/t
                        // addresses.
                        string strTempSplit = setBasicCommon(strSplitData[0], indexToName(keyName), strDeviceName, strStationName, strArea);
                        CommonDef.DummyTap(14, ref strTempSplit);
                        SetUnits(Instancedic, ref strTempSplit, "units");

                        CommonDef.DummyTap(5, ref strTempSplit);
                        strTempSplit += getAtrributeTypeToPWSDataItemType((int)DataItemType.Analog);

                        strTempSplit += ";";
                        strTempSplit += getBasicTypeToPWSType(keyType);
                        CommonDef.DummyTap(1, ref strTempSplit);
                        strTempSplit += "1";
                        strTempSplit += ";";
                        strTempSplit += keyName;
                        strTempSplit += ";";
                        // The q/t addresses go through setAddress with the count 2, followed by an
                        // extra ';'.
                        strTempSplit += setAddress(address_B, 2);
                        strTempSplit += ";";
                        CommonDef.DummyTap(54, ref strTempSplit);
                        aList.Add(strTempSplit);
                    }
                }

            }

            /// <summary>
            /// Same as CDC_MV.SetUnits: the mapped unit when present and an integer, and always one
            /// ';'.
            /// </summary>
            private static void SetUnits(Dictionary<string, string> Instancedic, ref string strTempSplit, string strIndex)
            {
                try
                {
                    if (Instancedic[strIndex] != null)
                        strTempSplit += get61850UnitToPWSUnit((Int32.Parse(Instancedic[strIndex])));
                    strTempSplit += ";";
                }
                catch (Exception ex)
                {
                    strTempSplit += ";";
                    string temp = ex.Message;
                }
            }

            /// <summary>
            /// set address using end with name
            /// 
            /// </summary>
            private string setEndWithAddName(string name, int strPos, int endPos, string cmdChar, string endChar)
            {
                // Same as CDC_MV.setEndWithAddName: endPos is a length, and ".i" is added only
                // when name ends with cmdChar.
                if (name.EndsWith(cmdChar))
                {
                    return (name.Substring(strPos, endPos).Replace('$', '.') + endChar);
                }

                return "";
            }

            /// <summary>
            /// convert of attribute name
            /// </summary>
            /// <param name="name"></param>
            /// <returns></returns>
            private string indexToName(string name)
            {
                // Gives "instMag", or "instMag.i" for names ending in "$i", and null for anything
                // else.
                string temp = null;

                //index of name convert
                int pos = name.IndexOf("instMag");
                if (pos != -1)
                {
                    temp = setEndWithAddName(name, pos, 7, "$i", ".i");
                    if (temp != "")
                        return temp;
                    else return name.Substring(pos, 7);
                }

                return null;
            }



        }

        /// <summary>
        /// SCL에서 CDC APC 해석하는 Class
        /// time additive setpoint
        /// </summary>
        //CDC_APC
        public class CDC_APC : BaseSCLDispatcher
        {
            /// <summary>
            /// Subscribes ExecuteForFile to the inherited event.
            /// </summary>
            public CDC_APC()
            {
                ExeEventInstance += new ExecuteEventInstance(ExecuteForFile);
            }

            #region delegate
            /// <summary>
            /// Collects the setMag float or integer value and ctlModel into resultList, and q/t
            /// into resultListB.
            /// </summary>
            public bool ExecuteForFile(object obj, TreeNode tn, ref string strData, string strDeviceName, string strStationName, string strArea, ref List<string> statusList, ref List<string> analogList, TriStateTreeView viewControl, object[] tDOs)
            {
                List<string> ar = getChildNode(tn);
                List<string> resultList = new List<string>();
                List<string> resultListB = new List<string>();

                foreach (var strTemp in ar)
                {
                    //general
                    IndexOfToStVal(strTemp, "$setMag$f", resultList);
                    IndexOfToStVal(strTemp, "$setMag$i", resultList);

                    IndexOfToStVal(strTemp, "$ctlModel", resultList);

                    // q/t handling is the same as in the other classes: t only when q did not
                    // match.
                    if (!IndexOfToStVal(strTemp, "$q", resultListB))
                        IndexOfToStVal(strTemp, "$t", resultListB);
                }

                makeParser(strData, strDeviceName, strStationName, strArea, statusList, analogList, resultListB, resultList);
                return true;
            }
            #endregion
            //makeParser하기 전 
            private void makeParser(string strData, string strDeviceName, string strStationName, string strArea, List<string> sList, List<string> aList, List<string> addressB, List<string> addressA)
            {
                // ctlModel becomes a status row that repeats its address as command address. The
                // setMag values become SetPoint rows carrying the q/t addresses through setAddress
                // with the count 2.
                foreach (string strTemp in addressA)
                {
                    if (!string.IsNullOrEmpty(strTemp))
                    {
                        string[] strSplitData = strData.Split(';');

                        //<string,neutTmp.phsATmp>
                        string keyName = strTemp.Split('#')[0];

                        //<string,FLOAT>
                        string keyType = strTemp.Split('#')[1];

                        //Start making statement
                        string strTempSplit = setBasicCommon(strSplitData[0], indexToName(keyName), strDeviceName, strStationName, strArea);
                        // IsStatus checks only for ctlModel, so every setMag entry takes the
                        // SetPoint branch.
                        if (IsStatus(keyName) == true)
                        {
                            strTempSplit += "1";
                            strTempSplit += ";";
                            strTempSplit += keyName;
                            strTempSplit += ";";
                            CommonDef.DummyTap(7, ref strTempSplit);
                            strTempSplit += keyName;
                            strTempSplit += ";";
                            CommonDef.DummyTap(00010, ref strTempSplit);
                            strTempSplit += getBasicTypeToPWSType(keyType);
                            CommonDef.DummyTap(3, ref strTempSplit); //3
                            strTempSplit += getAtrributeTypeToPWSStatuName(keyType);
                            strTempSplit += ";";

                            CommonDef.DummyTap(32, ref strTempSplit);
                            sList.Add(strTempSplit);
                        }
                        else
                        {
                            CommonDef.DummyTap(20, ref strTempSplit);
                            strTempSplit += getAtrributeTypeToPWSDataItemType((int)DataItemType.SetPoint);
                            strTempSplit += ";";
                            strTempSplit += getBasicTypeToPWSType(keyType);
                            CommonDef.DummyTap(1, ref strTempSplit);
                            strTempSplit += "1";
                            strTempSplit += ";";
                            strTempSplit += keyName;
                            strTempSplit += ";";

                            strTempSplit += setAddress(addressB, 2);
                            CommonDef.DummyTap(54, ref strTempSplit);
                            aList.Add(strTempSplit);
                        }

                    }
                }

            }

            /// <summary>
            /// True when "ctlModel" occurs anywhere in name.
            /// </summary>
            private bool IsStatus(string name)
            {
                int pos = name.IndexOf("ctlModel");
                if (pos != -1) return true;
                return false;
            }
            private static string indexToName(string name)
            {
                // Returns the tail from setMag or ctlModel, or null.
                int pos = name.IndexOf("setMag");
                int len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);

                pos = name.IndexOf("ctlModel");
                len = name.Length - pos;
                if (pos != -1)
                    return name.Substring(pos, len);



                return null;
            }
        }
    }
}
