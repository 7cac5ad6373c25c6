namespace SCLToPWSConvert
{
    /// <summary>
    /// The basic attribute types (bType) of IEC 61850-6, editions 1.4 and 2.0. Values run 0..n-1 in
    /// declaration order: BaseSCLDispatcher.isAtrributeBasicTypeEnum compares by position.
    /// </summary>
    public enum IEC61850BasicTypeEnum
    {
        BOOLEAN,
        INT8,
        INT16,
        INT24,
        INT32,
        INT64,
        INT128,
        INT8U,
        INT16U,
        INT24U,
        INT32U,
        FLOAT32,
        FLOAT64,
        Enum,
        Dbpos,
        Tcmd,
        Quality,
        Timestamp,
        VisString32,
        VisString64,
        VisString65,
        VisString129,
        VisString255,
        Octet64,
        Unicode255,
        Struct,
        EntryTime,
        Check,
        ObjRef,
        Currency,
        PhyComAddr,
        TrgOps,
        OptFlds,
        SvOptFlds,
        LogOptFlds,
        EntryID,
        Octet6,
        Octet16
    }
}
