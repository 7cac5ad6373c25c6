/*
 * Gives a property grid a drop-down list of enumeration values for SCL data attributes from both
 * the 1_4 and 2_0 schemas, and turns MMS quality bit strings into text. For tDA and tBDA instances
 * whose bType is "Enum", the allowed values come from SCLObject.Instance.DATypeToEnumVal, keyed by
 * the attribute's type. That list is exclusive, so only those values can be picked. Instances of
 * any other type are reported as supporting standard values.
 */
using IEC61850_SCL_1_4;
using IEC61850_SCL_2_0;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TDA20 = IEC61850_SCL_2_0.tDA;

namespace SCLToPWSConvert
{
public class PropertyGripListConverter : StringConverter
{
    /// <summary>
    /// mmsQuality must hold at least 13 characters, two validity bits followed by detail bits read
    /// at positions 0 to 10 of the rest; a shorter string makes Substring or the indexing throw.
    /// </summary>
    public static string decodeQuality(string mmsQuality)
    {
        string validityBits = mmsQuality.Substring(0, 2);
        string validity = "Good ";
        // "00" and any other pair keep the default "Good ".
        if (validityBits == "01")
            validity = "Invalid ";
        else if (validityBits == "11")
            validity = "Questionable ";
        else if (validityBits == "10")
            validity = "Reserved ";
        string detail = string.Empty;
        string detailBits = mmsQuality.Substring(2, mmsQuality.Length - 2);
        // Bits are tested in a fixed order that differs from their positions, so Oscillatory (bit
        // 3) is listed after Inconsistent (bit 6), and Test (bit 9) comes before Inaccurate (bit
        // 7).
        if (detailBits[0] == '1')
            detail = detail + (detail.Length > 0 ? ",": "") + "OverFlow";
        if (detailBits[1] == '1')
            detail = detail + (detail.Length > 0 ? ",": "") + "OutOfRange";
        if (detailBits[2] == '1')
            detail = detail + (detail.Length > 0 ? ",": "") + "BadReference";
        if (detailBits[4] == '1')
            detail = detail + (detail.Length > 0 ? ",": "") + "Failure";
        if (detailBits[5] == '1')
            detail = detail + (detail.Length > 0 ? ",": "") + "OldData";
        if (detailBits[6] == '1')
            detail = detail + (detail.Length > 0 ? ",": "") + "Inconsistent";
        if (detailBits[3] == '1')
            detail = detail + (detail.Length > 0 ? ",": "") + "Oscillatory";
        if (detailBits[9] == '1')
            detail = detail + (detail.Length > 0 ? ",": "") + "Test";
        if (detailBits[7] == '1')
            detail = detail + (detail.Length > 0 ? ",": "") + "Inaccurate";
        // Bit 8 always adds exactly one word, so the result is never just the validity:
        // "0000000000000" gives "Good Process", and "0100000000100" gives "Invalid Substituted".
        detail = detailBits[8] != '1' ? detail + (detail.Length > 0 ? ",": "") + "Process" : detail + (detail.Length > 0 ? ",": "") + "Substituted";
        if (detailBits[10] == '1')
            detail = detail + (detail.Length > 0 ? ",": "") + "OperateBlocked";
        return validity + detail;
    }

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
        // Matching is by full type name, so context and context.Instance must be non-null. A known
        // type whose bType is not "Enum" gets a plain text box, and every other case returns true.
        string name = context.Instance.GetType().ToString();
        if (name == "IEC61850_SCL_1_4.tDA")
        {
            if (((IEC61850_SCL_1_4.tDA)context.Instance).bType != "Enum")
                return false;
        }
        else if (name == "IEC61850_SCL_1_4.tBDA")
        {
            if (((IEC61850_SCL_1_4.tBDA)context.Instance).bType != "Enum")
                return false;
        }
        else if (name == "IEC61850_SCL_2_0.tDA")
        {
            if (((TDA20)context.Instance).bType != "Enum")
                return false;
        }
        else if (name == "IEC61850_SCL_2_0.tBDA" && ((IEC61850_SCL_2_0.tBDA)context.Instance).bType != "Enum")
            return false;
        return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
        // Makes the same decision as GetStandardValuesSupported, so enum-typed attributes accept
        // only the listed values.
        string name = context.Instance.GetType().ToString();
        if (name == "IEC61850_SCL_1_4.tDA")
        {
            if (((IEC61850_SCL_1_4.tDA)context.Instance).bType != "Enum")
                return false;
        }
        else if (name == "IEC61850_SCL_1_4.tBDA")
        {
            if (((IEC61850_SCL_1_4.tBDA)context.Instance).bType != "Enum")
                return false;
        }
        else if (name == "IEC61850_SCL_2_0.tDA")
        {
            if (((TDA20)context.Instance).bType != "Enum")
                return false;
        }
        else if (name == "IEC61850_SCL_2_0.tBDA" && ((IEC61850_SCL_2_0.tBDA)context.Instance).bType != "Enum")
            return false;
        return true;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
        // list stays null when the instance matches none of the four type names, and that null is
        // passed to the StandardValuesCollection.
        System.Collections.Generic.List<string> list = null;
        string name = context.Instance.GetType().ToString();
        if (name == "IEC61850_SCL_1_4.tDA")
        {
            IEC61850_SCL_1_4.tDA sclTDa =(IEC61850_SCL_1_4.tDA) context.Instance;
            if (sclTDa.bType != "Enum")
                return null;
            // The returned object[] is cast to this schema's tEnumVal array; a null result from
            // the lookup gives no list.
            IEC61850_SCL_1_4.tEnumVal[] tEnumValArray = (IEC61850_SCL_1_4.tEnumVal[]) SCLObject.Instance.DATypeToEnumVal(sclTDa.type);
            if (tEnumValArray == null)
                return null;
            list = new System.Collections.Generic.List<string>(tEnumValArray.Length);
            int index = 0;
            foreach (IEC61850_SCL_1_4.tEnumVal tenumVal in tEnumValArray)
            {
                // Inserting at a running index equal to the count appends, so the list keeps the
                // enumeration's order.
                list.Insert(index, tenumVal.Value);
                ++index;
            }
            // Only tDA instances also copy userValue into Val[0], creating a one-element Val array
            // when none exists, so opening the drop-down writes the current user value back into
            // the SCL value.
            if (sclTDa.Val != null)
                sclTDa.Val[0].Value = sclTDa.userValue;
            else
                sclTDa.Val = new IEC61850_SCL_1_4.tVal[1]
                {
          new IEC61850_SCL_1_4.tVal() { Value = sclTDa.userValue }
                };
        }
        else if (name == "IEC61850_SCL_1_4.tBDA")
        {
            IEC61850_SCL_1_4.tBDA iclTBda = (IEC61850_SCL_1_4.tBDA)context.Instance;
            if (iclTBda.bType != "Enum")
                return null;
            IEC61850_SCL_1_4.tEnumVal[] tEnumValArray = (IEC61850_SCL_1_4.tEnumVal[])SCLObject.Instance.DATypeToEnumVal(iclTBda.type);
            if (tEnumValArray == null)
                return null;
            list = new System.Collections.Generic.List<string>(tEnumValArray.Length);
            int index = 0;
            foreach (IEC61850_SCL_1_4.tEnumVal tenumVal in tEnumValArray)
            {
                list.Insert(index, tenumVal.Value);
                ++index;
            }
        }
        else if (name == "IEC61850_SCL_2_0.tDA")
        {
            TDA20 tda2 = (TDA20)context.Instance;
            if (tda2.bType != "Enum")
                return null;
            IEC61850_SCL_2_0.tEnumVal[] tEnumValArray = (IEC61850_SCL_2_0.tEnumVal[])SCLObject.Instance.DATypeToEnumVal(tda2.type);
            if (tEnumValArray == null)
                return null;
            list = new System.Collections.Generic.List<string>(tEnumValArray.Length);
            int index = 0;
            foreach (IEC61850_SCL_2_0.tEnumVal tEnumVal in tEnumValArray)
            {
                list.Insert(index, tEnumVal.Value);
                ++index;
            }
            // Same write-back of userValue into Val as for the 1_4 tDA.
            if (tda2.Val != null)
                tda2.Val[0].Value = tda2.userValue;
            else
                tda2.Val = new IEC61850_SCL_2_0.tVal[1]
                {
          new IEC61850_SCL_2_0.tVal() { Value = tda2.userValue }
                };
        }
        else if (name == "IEC61850_SCL_2_0.tBDA")
        {
            IEC61850_SCL_2_0.tBDA tBda = (IEC61850_SCL_2_0.tBDA)context.Instance;
            if (tBda.bType != "Enum")
                return null;
            IEC61850_SCL_2_0.tEnumVal[] tEnumValArray = (IEC61850_SCL_2_0.tEnumVal[])SCLObject.Instance.DATypeToEnumVal(tBda.type);
            if (tEnumValArray == null)
                return null;
            list = new System.Collections.Generic.List<string>(tEnumValArray.Length);
            int index = 0;
            foreach (IEC61850_SCL_2_0.tEnumVal tEnumVal in tEnumValArray)
            {
                list.Insert(index, tEnumVal.Value);
                ++index;
            }
        }
        return new StandardValuesCollection(list);
    }

    /// <summary>
    /// Members follow the detail-bit positions read by decodeQuality, from 0 for OverFlow to 10 for
    /// OperateBlocked, with Source at bit 8, the bit that selects Process or Substituted.
    /// </summary>
    private enum QualityCode : int
    {
        OverFlow,
        OutOfRange,
        BadReference,
        Oscillatory,
        Failure,
        OldData,
        Inconsistent,
        Inaccurate,
        Source,
        Test,
        OperateBlocked,
    }
}
}
