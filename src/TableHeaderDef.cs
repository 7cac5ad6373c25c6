namespace SCLToPWSConvert
{
    /// <summary>
    /// Column titles for the header row of each worksheet in the exported workbook. Each array
    /// has one title per ';'-terminated field of the rows written to that sheet, in field order.
    /// A field that the writers always leave empty has an empty title.
    /// </summary>
    public static class TableHeaderDef
    {
        // DataSetMemory: reference, IED, member list, two fixed "0" values, six empty fields.
        public static readonly string[] DataSetTitle =
        {
            "Name", "IED", "Members", "Dynamic", "Deletable",
            "", "", "", "", "", ""
        };

        // ReportControlMemory: trigger options, data set, confRev, optional fields, bufTime,
        // and an unused last field.
        public static readonly string[] ReportContrlTitle =
        {
            "IED", "Report ID", "Name",
            "Trg Data Change", "Trg Quality Change", "Trg Data Update", "Trg Integrity",
            "Integrity Period",
            "Data Set", "Conf Rev",
            "Opt Sequence Number", "Opt Time Stamp", "Opt Reason Code", "Opt Data Set",
            "Opt Buffer Overflow", "Opt Entry ID", "Opt Data Reference", "Opt Conf Rev",
            "Buffer Time", ""
        };

        // setDefalutCommLink and writeSubNetwork: 47 fields, the OSI values from field 37 on.
        public static readonly string[] CommLinkTitle =
        {
            "Name", "Link Type", "Link Mode", "IP Address", "Port",
            "", "", "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "", "",
            "Comm Link Group",
            "", "", "", "", "", "", "", "", "", "",
            "Protocol", "AP Title", "AP Invoke/AE Invoke/AE Qualifier", "PSEL", "SSEL", "TSEL",
            "", "", "", "",
            "Use", "Enable"
        };

        // setDefalutCommGroup and writeSubNetwork: the group (subnetwork) name only.
        public static readonly string[] CommLinkGroupTitle =
        {
            "Name"
        };

        // writeSubStation: name, the fixed "1", two empty fields.
        public static readonly string[] StationTitle =
        {
            "Name", "Area", "", ""
        };

        // IED_DeviceRTU: 58 fields; display name, description and alarm fields are left blank.
        public static readonly string[] RTUTitle =
        {
            "Tagname", "Parent", "Node Name",
            "", "", "", "",
            "", "", "", "",
            "GI Instance", "", "", "", "", "",
            "Interval", "Use IED Profile",
            "", "", "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "", ""
        };

        // Status rows of the instance converters (longest layout, DPS: 62 fields).
        public static readonly string[] StatusTitle =
        {
            "Name", "Description", "RTU", "Station", "Area", "Telemetered",
            "Address", "Quality Address", "Time Address", "Address 4", "Address 5",
            "", "", "",
            "Command Address",
            "", "", "", "", "", "", "", "", "",
            "SOE", "Data Type", "Data Convert Type", "User Convert Type", "Status Profile",
            "", "", "", "", "", "", "", "", "",
            "Event Record",
            "", "", "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "", "", "",
            "", "", ""
        };

        // Analog rows of the instance converters (MV layout: 86 fields).
        public static readonly string[] AnalogTitle =
        {
            "Name", "Description", "RTU", "Station", "Area",
            "Low Limit Use", "High Limit Use", "High High Limit Use", "Low Low Limit Use",
            "Max Use", "Min Use",
            "Low Limit", "High Limit", "High High Limit", "Low Low Limit", "Max", "Min",
            "Deadband", "", "Unit",
            "", "", "", "", "",
            "Data Item Type", "Data Type", "Telemetered",
            "Address", "Quality Address", "Time Address", "",
            "", "", "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "", "", "",
            "", "", "", ""
        };

        // IED_Write: name, manufacturer, path of the exported single-IED file.
        public static readonly string[] IEDTitle =
        {
            "Name", "Manufacturer", "ICD File"
        };

        // SCLHeader_DeviceProfile: IED name plus LD instance, manufacturer, configVersion.
        public static readonly string[] DeviceProfileTitle =
        {
            "Name", "Manufacturer", "Config Version"
        };

        // Analog rows of the template converters (MV layout: 84 fields).
        public static readonly string[] AnalogProfileTitle =
        {
            "Name", "Description", "Device Profile",
            "Low Limit Use", "High Limit Use", "High High Limit Use", "Low Low Limit Use",
            "Max Use", "Min Use",
            "Low Limit", "High Limit", "High High Limit", "Low Low Limit", "Max", "Min",
            "Deadband", "", "Unit",
            "", "", "", "", "",
            "Data Item Type", "Data Type", "",
            "Address", "Quality Address", "Time Address", "Substitution Address",
            "", "", "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "", "", "",
            "", "", "", ""
        };

        // Status rows of the template converters (longest layout: 60 fields).
        public static readonly string[] StatusProfileTitle =
        {
            "Name", "Description", "Device Profile", "Telemetered",
            "Address", "Quality Address", "Time Address", "Address 4", "Address 5",
            "", "", "",
            "Command Address",
            "", "", "", "", "", "", "", "", "",
            "SOE", "Data Type", "Data Convert Type", "User Convert Type", "Status Profile",
            "", "", "", "", "", "", "", "", "",
            "Event Record",
            "", "", "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "", "", "",
            "", "", ""
        };

        // writeEnums: name and count, then one value per ordinal from 0 (rows may be longer).
        public static readonly string[] EnumsTitle =
        {
            "Name", "Count",
            "Value 0", "Value 1", "Value 2", "Value 3", "Value 4", "Value 5",
            "Value 6", "Value 7", "Value 8", "Value 9", "Value 10", "Value 11",
            "Value 12", "Value 13", "Value 14", "Value 15"
        };
    }
}
