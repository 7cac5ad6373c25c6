// SCL edition 1.4 (IEC 61850-6:2003) object model for XmlSerializer, written from what this
// program uses. Only the elements and attributes the program reads or writes are named. Everything
// else (Private, Text, Substation content, attributes the program does not use...) is held by the
// Any/AnyAttr members of each class, so that it survives loading and saving. Each Any member is
// declared where the schema puts the content it usually holds (Private and Text first, GSE/SMV
// after Address, GSEControl and the like before SettingControl, Inputs at the end of an LN).
// Attribute defaults are applied in the constructors, as xsd.exe does.

using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace IEC61850_SCL_1_4
{
    /// <summary>
    /// Common root of the model, with no members of its own. Its one use as a type is the element
    /// type of tDOType.Items, whose SDO entries (tNaming) and DA entries (tUnNaming) share no
    /// nearer base class.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public abstract class tBaseElement
    {
    }

    /// <summary>
    /// Base for elements that this model does not name through a shared name attribute. It gives
    /// tAccessPoint.Items, tDOI.Items and tSDI.Items one element type. Classes such as tDOI, tSDI,
    /// tDAI, tDO and tDA that do carry a name declare it themselves.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public abstract class tUnNaming : tBaseElement
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public abstract class tNaming : tBaseElement
    {
        /// <summary>
        /// Inherited by every tNaming class and written as an attribute of the derived element, as
        /// in &lt;IED name="..."&gt;. A missing attribute loads as null, and a null string is not
        /// written on save.
        /// </summary>
        [XmlAttribute("name")]
        public string name { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public abstract class tIDNaming : tBaseElement
    {
        /// <summary>
        /// The key of a template. In SCL, the lnType of an LN and the type of a DO, SDO, DA or BDA
        /// name a template by this exact text; the serializer does not resolve or check these
        /// links.
        /// </summary>
        [XmlAttribute("id")]
        public string id { get; set; }
    }

    /// <summary>
    /// XmlRoot fixes both the element name and the namespace. Only a document whose root is SCL in
    /// the edition 1.4 namespace deserializes into this class; XmlSerializer rejects any other root
    /// with an InvalidOperationException.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    [XmlRoot("SCL", Namespace = "http://www.iec.ch/61850/2003/SCL", IsNullable = false)]
    public class SCL : tBaseElement
    {
        /// <summary>
        /// The field: NonSerialized target only affects the runtime serialization that
        /// [Serializable] enables; XmlSerializer still reads and writes this member.
        /// Browsable(false) keeps it out of the property grid.
        /// </summary>
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// XmlSerializer writes elements in declaration order. Header, Substation, Communication,
        /// IED and DataTypeTemplates therefore follow the schema sequence, and moving one of these
        /// members would change the order of the saved file.
        /// </summary>
        [XmlElement("Header")]
        public tHeader Header { get; set; }

        [XmlElement("Substation")]
        public tSubstation[] Substation { get; set; }

        [XmlElement("Communication")]
        public tCommunication Communication { get; set; }

        /// <summary>
        /// One entry per IED element. The array stays null, not empty, when the file has none, so a
        /// loop over it needs a null check first.
        /// </summary>
        [XmlElement("IED")]
        public tIED[] IED { get; set; }

        [XmlElement("DataTypeTemplates")]
        public tDataTypeTemplates DataTypeTemplates { get; set; }

        /// <summary>
        /// Receives every attribute of the root that no property maps, so those attributes are
        /// written back on save.
        /// </summary>
        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tHeader
    {
        /// <summary>
        /// Sets the same values as the DefaultValue attributes below. When an attribute is absent,
        /// the serializer leaves the constructor's value in place. When a value equals its
        /// DefaultValue, the serializer omits it on save. So a header without revision loads as ""
        /// and is saved without revision again.
        /// </summary>
        public tHeader()
        {
            revision = "";
            nameStructure = tHeaderNameStructure.IEDName;
        }

        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// Kept as a plain string. A missing id loads as null and is not written back.
        /// </summary>
        [XmlAttribute("id")]
        public string id { get; set; }

        [XmlAttribute("version")]
        public string version { get; set; }

        [XmlAttribute("revision")]
        [DefaultValue("")]
        public string revision { get; set; }

        [XmlAttribute("toolID")]
        public string toolID { get; set; }

        /// <summary>
        /// Read by member name, so the attribute text must be exactly IEDName or FuncName, or
        /// loading fails. Because of DefaultValue, IEDName is never written on save and FuncName
        /// always is.
        /// </summary>
        [XmlAttribute("nameStructure")]
        [DefaultValue(tHeaderNameStructure.IEDName)]
        public tHeaderNameStructure nameStructure { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public enum tHeaderNameStructure
    {
        /// <summary>
        /// The member names are the XML literals. Renaming one changes which attribute text it
        /// reads and writes.
        /// </summary>
        IEDName,
        FuncName,
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tSubstation : tNaming
    {
        /// <summary>
        /// Apart from the inherited name, the whole content and all attributes of a Substation go
        /// to Any and AnyAttr. The section passes through a load and save unchanged but is not
        /// modelled.
        /// </summary>
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tCommunication : tUnNaming
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// Null when the file has no SubNetwork element.
        /// </summary>
        [XmlElement("SubNetwork")]
        public tSubNetwork[] SubNetwork { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tSubNetwork : tNaming
    {
        /// <summary>
        /// Unnamed children of SubNetwork, such as BitRate, are held here ahead of the ConnectedAP
        /// list.
        /// </summary>
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        [XmlElement("ConnectedAP")]
        public tConnectedAP[] ConnectedAP { get; set; }

        /// <summary>
        /// Free text, read and written unchanged.
        /// </summary>
        [XmlAttribute("type")]
        public string type { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tConnectedAP : tUnNaming
    {
        // <Address><P/>...</Address>, flattened to the P list.
        [XmlArray("Address")]
        [XmlArrayItem("P")]
        public tP[] Address { get; set; }

        // After Address: GSE, SMV and PhysConn follow it in the schema.
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// Pairs the access point with a tIED whose name has the same text; nothing here checks
        /// that such an IED exists. The apName attribute, which this class does not name, stays in
        /// AnyAttr.
        /// </summary>
        [XmlAttribute("iedName")]
        public string iedName { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// A P element of an Address. On save, a derived instance gets its xsi:type written by the
    /// serializer and a plain tP gets none. A P read without xsi:type becomes a plain tP, so code
    /// must go by the type attribute rather than by the class.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    // One derived type per P type, so that a P written with xsi:type (as the SCL schema allows) is read.
    [XmlInclude(typeof(tP_IP))]
    [XmlInclude(typeof(tP_IP_SUBNET))]
    [XmlInclude(typeof(tP_IP_GATEWAY))]
    [XmlInclude(typeof(tP_OSI_NSAP))]
    [XmlInclude(typeof(tP_OSI_TSEL))]
    [XmlInclude(typeof(tP_OSI_SSEL))]
    [XmlInclude(typeof(tP_OSI_PSEL))]
    [XmlInclude(typeof(tP_OSI_AP_Title))]
    [XmlInclude(typeof(tP_OSI_AP_Invoke))]
    [XmlInclude(typeof(tP_OSI_AE_Qualifier))]
    [XmlInclude(typeof(tP_OSI_AE_Invoke))]
    [XmlInclude(typeof(tP_MAC_Address))]
    [XmlInclude(typeof(tP_APPID))]
    [XmlInclude(typeof(tP_VLAN_PRIORITY))]
    [XmlInclude(typeof(tP_VLAN_ID))]
    public class tP
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        // A string, not an enum: the code compares its text with "IP", "OSI-AP-Title"...
        [XmlAttribute("type")]
        public string type { get; set; }

        /// <summary>
        /// The element's text, read as one string whatever the type attribute says.
        /// </summary>
        [XmlText]
        public string Value { get; set; }

        // The serializer hands xsi:type over with the unknown attributes, and writes it again
        // itself for a derived type: it is dropped here, so a save writes it once.
        [XmlAnyAttribute]
        [Browsable(false)]
        public XmlAttribute[] AnyAttr
        {
            get { return anyAttr; }
            // For example, <P type="IP" xsi:type="tP_IP"> hands over only xsi:type here, because
            // the plain type attribute is taken by the type property, and the filter leaves an
            // empty array. An attribute is dropped only when both its local name is type and its
            // namespace is the XML Schema instance one. A type attribute in any other namespace is
            // kept, and a null array stays null.
            set { anyAttr = value == null ? null : Array.FindAll(value, a => a.LocalName != "type" || a.NamespaceURI != "http://www.w3.org/2001/XMLSchema-instance"); }
        }

        /// <summary>
        /// Plain backing field. The explicit NonSerialized does here what field: NonSerialized does
        /// for the auto-properties.
        /// </summary>
        [NonSerialized]
        private XmlAttribute[] anyAttr;
    }

    /// <summary>
    /// The XmlType names carry the hyphens of the schema type names, which a C# class name cannot
    /// contain. The xsi:type text in a file must match the XmlType name, not the class name.
    /// </summary>
    [Serializable]
    [XmlType("tP_IP", Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tP_IP : tP { }

    [Serializable]
    [XmlType("tP_IP-SUBNET", Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tP_IP_SUBNET : tP { }

    [Serializable]
    [XmlType("tP_IP-GATEWAY", Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tP_IP_GATEWAY : tP { }

    [Serializable]
    [XmlType("tP_OSI-NSAP", Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tP_OSI_NSAP : tP { }

    [Serializable]
    [XmlType("tP_OSI-TSEL", Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tP_OSI_TSEL : tP { }

    [Serializable]
    [XmlType("tP_OSI-SSEL", Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tP_OSI_SSEL : tP { }

    [Serializable]
    [XmlType("tP_OSI-PSEL", Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tP_OSI_PSEL : tP { }

    [Serializable]
    [XmlType("tP_OSI-AP-Title", Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tP_OSI_AP_Title : tP { }

    [Serializable]
    [XmlType("tP_OSI-AP-Invoke", Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tP_OSI_AP_Invoke : tP { }

    [Serializable]
    [XmlType("tP_OSI-AE-Qualifier", Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tP_OSI_AE_Qualifier : tP { }

    [Serializable]
    [XmlType("tP_OSI-AE-Invoke", Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tP_OSI_AE_Invoke : tP { }

    [Serializable]
    [XmlType("tP_MAC-Address", Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tP_MAC_Address : tP { }

    [Serializable]
    [XmlType("tP_APPID", Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tP_APPID : tP { }

    [Serializable]
    [XmlType("tP_VLAN-PRIORITY", Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tP_VLAN_PRIORITY : tP { }

    [Serializable]
    [XmlType("tP_VLAN-ID", Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tP_VLAN_ID : tP { }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tIED : tNaming
    {
        /// <summary>
        /// Holds unnamed IED children that the schema puts before Services, so on save they come
        /// first.
        /// </summary>
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// Optional: null when the element is absent, and then no Services element is written.
        /// </summary>
        [XmlElement("Services")]
        public tServices Services { get; set; }

        /// <summary>
        /// One entry per AccessPoint element, in document order. Null when there are none.
        /// </summary>
        [XmlElement("AccessPoint")]
        public tAccessPoint[] AccessPoint { get; set; }

        /// <summary>
        /// manufacturer and configVersion are read as text. Other IED attributes, such as type or
        /// desc, stay in AnyAttr.
        /// </summary>
        [XmlAttribute("manufacturer")]
        public string manufacturer { get; set; }

        [XmlAttribute("configVersion")]
        public string configVersion { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// Each named member maps one child element, declared in schema order so that a save writes
    /// them in that order. A listed element that is absent stays null and is not written. A service
    /// element that is not listed lands in Any.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tServices
    {
        /// <summary>
        /// DynAssociation and the other tServiceYesNo members keep all their attributes untyped in
        /// AnyAttr.
        /// </summary>
        [XmlElement("DynAssociation")]
        public tServiceYesNo DynAssociation { get; set; }

        /// <summary>
        /// Nested element with its own two optional children.
        /// </summary>
        [XmlElement("SettingGroups")]
        public tServicesSettingGroups SettingGroups { get; set; }

        [XmlElement("GetDirectory")]
        public tServiceYesNo GetDirectory { get; set; }

        [XmlElement("GetDataObjectDefinition")]
        public tServiceYesNo GetDataObjectDefinition { get; set; }

        [XmlElement("DataObjectDirectory")]
        public tServiceYesNo DataObjectDirectory { get; set; }

        [XmlElement("GetDataSetValue")]
        public tServiceYesNo GetDataSetValue { get; set; }

        [XmlElement("SetDataSetValue")]
        public tServiceYesNo SetDataSetValue { get; set; }

        [XmlElement("DataSetDirectory")]
        public tServiceYesNo DataSetDirectory { get; set; }

        /// <summary>
        /// ConfDataSet, DynDataSet and ConfReportControl use separate classes with identical
        /// members. The class only decides the element name picked here, not what is kept from the
        /// element.
        /// </summary>
        [XmlElement("ConfDataSet")]
        public tServiceWithMaxAndMaxAttributesAndModify ConfDataSet { get; set; }

        [XmlElement("DynDataSet")]
        public tServiceWithMaxAndMaxAttributes DynDataSet { get; set; }

        [XmlElement("ReadWrite")]
        public tServiceYesNo ReadWrite { get; set; }

        [XmlElement("ConfReportControl")]
        public tServiceWithMax ConfReportControl { get; set; }

        [XmlElement("GetCBValues")]
        public tServiceYesNo GetCBValues { get; set; }

        [XmlElement("ReportSettings")]
        public tReportSettings ReportSettings { get; set; }

        [XmlElement("GSESettings")]
        public tGSESettings GSESettings { get; set; }

        /// <summary>
        /// The GOOSE element of Services, held in a class that keeps only Any and AnyAttr.
        /// </summary>
        [XmlElement("GOOSE")]
        public tServiceWithMaxAndClient GOOSE { get; set; }

        /// <summary>
        /// The last named member: services the schema places after ConfLNs come out behind it on
        /// save, through Any.
        /// </summary>
        [XmlElement("ConfLNs")]
        public tConfLNs ConfLNs { get; set; }

        // Last: the services not named here are spread over the sequence, and several of them
        // come after ConfLNs.
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    // The service element types below are only shown in the tree and the property grid. Their
    // attributes (max, maxAttributes, modify, client, cbName, datSet...) are kept in AnyAttr.

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tServiceYesNo
    {
        /// <summary>
        /// Service elements of this kind are normally empty, so Any stays empty in usual files,
        /// while AnyAttr receives every attribute.
        /// </summary>
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// Same shape as tServiceYesNo, like the six classes after it: only Any and AnyAttr, so every
    /// attribute read is written back unchanged and none is typed or checked.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tServiceWithMax
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tServiceWithMaxAndMaxAttributes
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tServiceWithMaxAndMaxAttributesAndModify
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tServiceWithMaxAndClient
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tReportSettings
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tGSESettings
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tConfLNs
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// AnonymousType gives this class no schema type name of its own. It only serves the
    /// SettingGroups element of tServices and cannot be named by xsi:type.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tServicesSettingGroups
    {
        /// <summary>
        /// SGEdit is declared before ConfSG, so the saved order is SGEdit, ConfSG. Either one is
        /// null when absent.
        /// </summary>
        [XmlElement("SGEdit")]
        public tServiceYesNo SGEdit { get; set; }

        [XmlElement("ConfSG")]
        public tServiceYesNo ConfSG { get; set; }

        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// An access point of an IED, named through tNaming. The serializer fills Items from the Server
    /// and LN children in document order and types each entry by its element name. On save, each
    /// entry's runtime type picks the element name, so an entry that is neither a tServer nor a tLN
    /// makes the save fail.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tAccessPoint : tNaming
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        // Choice: one Server, or LN elements.
        [XmlElement("Server", typeof(tServer))]
        [XmlElement("LN", typeof(tLN))]
        public tUnNaming[] Items { get; set; }

        /// <summary>
        /// Access point attributes other than name, such as desc, are kept here.
        /// </summary>
        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// Holds the LDevice list of a server. Children the schema puts before LDevice, such as
    /// Authentication, land in Any and are written ahead of the devices.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tServer : tUnNaming
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// Null when the server has no LDevice element.
        /// </summary>
        [XmlElement("LDevice")]
        public tLDevice[] LDevice { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// A logical device. Its inst text is what tFCDA.ldInst refers to.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tLDevice : tUnNaming
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// Typed as LN0 rather than tLN0, so the serializer maps the element to the anonymous LN0
        /// class. At most one per device; null when absent.
        /// </summary>
        [XmlElement("LN0")]
        public LN0 LN0 { get; set; }

        /// <summary>
        /// Null when the device has no LN element besides LN0.
        /// </summary>
        [XmlElement("LN")]
        public tLN[] LN { get; set; }

        [XmlAttribute("inst")]
        public string inst { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// Has the same DataSet, ReportControl and DOI members as tLN but is a separate class, not
    /// derived from tLN, and has no prefix or inst property. Code handling both kinds of node must
    /// treat them apart.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tLN0 : tUnNaming
    {
        /// <summary>
        /// DataSet, ReportControl and DOI are declared in schema order, which sets the order on
        /// save.
        /// </summary>
        [XmlElement("DataSet")]
        public tDataSet[] DataSet { get; set; }

        [XmlElement("ReportControl")]
        public tReportControl[] ReportControl { get; set; }

        [XmlElement("DOI")]
        public tDOI[] DOI { get; set; }

        // Before SettingControl: Inputs, GSEControl and SampledValueControl sit between DOI and
        // SettingControl in the schema.
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// A single element, written after whatever Any holds.
        /// </summary>
        [XmlElement("SettingControl")]
        public tSettingControl SettingControl { get; set; }

        [XmlAttribute("lnClass")]
        public string lnClass { get; set; }

        /// <summary>
        /// Names the id of a tLNodeType in DataTypeTemplates. The link is kept as text and
        /// resolved, if at all, outside the serializer.
        /// </summary>
        [XmlAttribute("lnType")]
        public string lnType { get; set; }

        /// <summary>
        /// LN0 attributes this class does not name, such as inst and desc, are kept here.
        /// </summary>
        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    // The <LN0> element (an anonymous type extending tLN0).
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class LN0 : tLN0
    {
    }

    /// <summary>
    /// An ordinary logical node. It differs from tLN0 by its prefix and numeric inst properties and
    /// by the absence of SettingControl.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tLN : tUnNaming
    {
        /// <summary>
        /// Same reason as in tHeader: an absent prefix loads as "", and "" matches the
        /// DefaultValue, so it is not written on save.
        /// </summary>
        public tLN()
        {
            prefix = "";
        }

        /// <summary>
        /// DataSet, ReportControl and DOI are each null when the node has none.
        /// </summary>
        [XmlElement("DataSet")]
        public tDataSet[] DataSet { get; set; }

        [XmlElement("ReportControl")]
        public tReportControl[] ReportControl { get; set; }

        [XmlElement("DOI")]
        public tDOI[] DOI { get; set; }

        // Last: Inputs follows DOI in the schema.
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        [XmlAttribute("prefix")]
        [DefaultValue("")]
        public string prefix { get; set; }

        /// <summary>
        /// lnClass is kept as text, unlike fc, which is an enum.
        /// </summary>
        [XmlAttribute("lnClass")]
        public string lnClass { get; set; }

        /// <summary>
        /// Parsed as an unsigned number, so a non-numeric inst fails the load. It is written back
        /// in decimal: inst="01" saves as inst="1". Having no DefaultValue, it is always written,
        /// so an LN read without inst saves inst="0".
        /// </summary>
        [XmlAttribute("inst")]
        public uint inst { get; set; }

        /// <summary>
        /// Like LN0, the id of a tLNodeType, held as text.
        /// </summary>
        [XmlAttribute("lnType")]
        public string lnType { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// A named data set. tReportControl.datSet refers to it by this name.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tDataSet : tNaming
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// FCDA entries keep the order of the file, and a save writes them in that same order.
        /// </summary>
        [XmlElement("FCDA")]
        public tFCDA[] FCDA { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// One reference into the data model: ldInst, prefix, lnClass, lnInst, doName and daName are
    /// kept as text, and only fc is parsed.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tFCDA
    {
        /// <summary>
        /// Same default handling for prefix as in tLN.
        /// </summary>
        public tFCDA()
        {
            prefix = "";
        }

        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// Text that matches a tLDevice.inst; the match is not checked here.
        /// </summary>
        [XmlAttribute("ldInst")]
        public string ldInst { get; set; }

        [XmlAttribute("prefix")]
        [DefaultValue("")]
        public string prefix { get; set; }

        [XmlAttribute("lnClass")]
        public string lnClass { get; set; }

        /// <summary>
        /// A string, while tLN.inst is a number, so the text is kept exactly as written, for
        /// example "01".
        /// </summary>
        [XmlAttribute("lnInst")]
        public string lnInst { get; set; }

        [XmlAttribute("doName")]
        public string doName { get; set; }

        [XmlAttribute("daName")]
        public string daName { get; set; }

        /// <summary>
        /// Parsed into tFCEnum, so an fc text outside its ten members fails the load. With no
        /// DefaultValue it is always written: an FCDA read without fc holds ST, the first member,
        /// and saves fc="ST".
        /// </summary>
        [XmlAttribute("fc")]
        public tFCEnum fc { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    // The member names are the XML literals: the code prints them with ToString().
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public enum tFCEnum
    {
        ST,
        MX,
        CO,
        SP,
        SG,
        SE,
        SV,
        CF,
        DC,
        EX,
    }

    /// <summary>
    /// A report control block, named through tNaming. Its datSet refers to a tDataSet name in the
    /// same node.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tReportControl : tNaming
    {
        /// <summary>
        /// Matches the DefaultValue attributes, so absent intgPd, buffered and bufTime load as 0,
        /// false and 0 and are not written on save.
        /// </summary>
        public tReportControl()
        {
            intgPd = 0;
            buffered = false;
            bufTime = 0;
        }

        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// TrgOps, OptFields and RptEnabled are declared in schema order and are each null when
        /// absent.
        /// </summary>
        [XmlElement("TrgOps")]
        public tTrgOps TrgOps { get; set; }

        [XmlElement("OptFields")]
        public tReportControlOptFields OptFields { get; set; }

        [XmlElement("RptEnabled")]
        public tRptEnabled RptEnabled { get; set; }

        /// <summary>
        /// Kept as text; the serializer does not check that the data set exists.
        /// </summary>
        [XmlAttribute("datSet")]
        public string datSet { get; set; }

        /// <summary>
        /// intgPd="0" in a file is read as 0, which equals the DefaultValue, so the save drops the
        /// attribute.
        /// </summary>
        [XmlAttribute("intgPd")]
        [DefaultValue(typeof(uint), "0")]
        public uint intgPd { get; set; }

        /// <summary>
        /// Kept as text and written only when not null.
        /// </summary>
        [XmlAttribute("rptID")]
        public string rptID { get; set; }

        /// <summary>
        /// Having no DefaultValue, it is always written: a file without confRev saves confRev="0".
        /// </summary>
        [XmlAttribute("confRev")]
        public uint confRev { get; set; }

        /// <summary>
        /// Parsed as an XML boolean, so "1" and "0" load as true and false. On save it is written
        /// as "true", or omitted when false: buffered="1" comes back as buffered="true".
        /// </summary>
        [XmlAttribute("buffered")]
        [DefaultValue(false)]
        public bool buffered { get; set; }

        /// <summary>
        /// Same rule as intgPd: 0 is not written.
        /// </summary>
        [XmlAttribute("bufTime")]
        [DefaultValue(typeof(uint), "0")]
        public uint bufTime { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tTrgOps
    {
        /// <summary>
        /// All four flags start false, matching their DefaultValue, so an absent flag reads false.
        /// </summary>
        public tTrgOps()
        {
            dchg = false;
            qchg = false;
            dupd = false;
            period = false;
        }

        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// Each flag is written only when true, because false equals its DefaultValue.
        /// </summary>
        [XmlAttribute("dchg")]
        [DefaultValue(false)]
        public bool dchg { get; set; }

        [XmlAttribute("qchg")]
        [DefaultValue(false)]
        public bool qchg { get; set; }

        [XmlAttribute("dupd")]
        [DefaultValue(false)]
        public bool dupd { get; set; }

        [XmlAttribute("period")]
        [DefaultValue(false)]
        public bool period { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    // The <OptFields> element of ReportControl.
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tReportControlOptFields
    {
        /// <summary>
        /// All eight options start false, matching their DefaultValue attributes.
        /// </summary>
        public tReportControlOptFields()
        {
            seqNum = false;
            timeStamp = false;
            dataSet = false;
            reasonCode = false;
            dataRef = false;
            bufOvfl = false;
            entryID = false;
            configRef = false;
        }

        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// As with tTrgOps, a flag is written only when true.
        /// </summary>
        [XmlAttribute("seqNum")]
        [DefaultValue(false)]
        public bool seqNum { get; set; }

        [XmlAttribute("timeStamp")]
        [DefaultValue(false)]
        public bool timeStamp { get; set; }

        [XmlAttribute("dataSet")]
        [DefaultValue(false)]
        public bool dataSet { get; set; }

        [XmlAttribute("reasonCode")]
        [DefaultValue(false)]
        public bool reasonCode { get; set; }

        [XmlAttribute("dataRef")]
        [DefaultValue(false)]
        public bool dataRef { get; set; }

        [XmlAttribute("bufOvfl")]
        [DefaultValue(false)]
        public bool bufOvfl { get; set; }

        [XmlAttribute("entryID")]
        [DefaultValue(false)]
        public bool entryID { get; set; }

        [XmlAttribute("configRef")]
        [DefaultValue(false)]
        public bool configRef { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// Attributes such as max and the ClientLN children of RptEnabled are kept untyped in AnyAttr
    /// and Any.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tRptEnabled : tUnNaming
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// Only Any and AnyAttr: the setting group attributes of this element are kept untyped.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tSettingControl : tUnNaming
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// An instance data object. Its name is declared here because tUnNaming has none.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tDOI : tUnNaming
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        // Choice of SDI and DAI, in document order.
        [XmlElement("SDI", typeof(tSDI))]
        [XmlElement("DAI", typeof(tDAI))]
        public tUnNaming[] Items { get; set; }

        /// <summary>
        /// The data object name within the node, kept as text.
        /// </summary>
        [XmlAttribute("name")]
        public string name { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// Recursive: Items can hold further tSDI entries, so an instance tree can nest to any depth,
    /// and code walking it has to recurse.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tSDI : tUnNaming
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        [XmlElement("SDI", typeof(tSDI))]
        [XmlElement("DAI", typeof(tDAI))]
        public tUnNaming[] Items { get; set; }

        [XmlAttribute("name")]
        public string name { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// A leaf of the instance tree, carrying one or more values.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tDAI : tUnNaming
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// Several Val elements can appear. Their attributes, such as sGroup, stay in tVal.AnyAttr.
        /// </summary>
        [XmlElement("Val")]
        public tVal[] Val { get; set; }

        [XmlAttribute("name")]
        public string name { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tVal
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// The value as written in the file, with no type conversion.
        /// </summary>
        [XmlText]
        public string Value { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// The four template lists. The links between them by id are not resolved by the serializer.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tDataTypeTemplates
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// LNodeType, DOType, DAType and EnumType are declared in schema order, and each is null
        /// when absent.
        /// </summary>
        [XmlElement("LNodeType")]
        public tLNodeType[] LNodeType { get; set; }

        [XmlElement("DOType")]
        public tDOType[] DOType { get; set; }

        [XmlElement("DAType")]
        public tDAType[] DAType { get; set; }

        [XmlElement("EnumType")]
        public tEnumType[] EnumType { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tLNodeType : tIDNaming
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// The data objects of the node type, in document order.
        /// </summary>
        [XmlElement("DO")]
        public tDO[] DO { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// A data object of a node type. Its name is declared here because tUnNaming has none.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tDO : tUnNaming
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        [XmlAttribute("name")]
        public string name { get; set; }

        /// <summary>
        /// The id of a tDOType, held as text.
        /// </summary>
        [XmlAttribute("type")]
        public string type { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tDOType : tIDNaming
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        // Choice of SDO and DA, in document order.
        [XmlElement("SDO", typeof(tSDO))]
        [XmlElement("DA", typeof(tDA))]
        public tBaseElement[] Items { get; set; }

        /// <summary>
        /// The common data class, kept as text.
        /// </summary>
        [XmlAttribute("cdc")]
        public string cdc { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// A sub data object, named through tNaming.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tSDO : tNaming
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// The id of another tDOType, so DO types can nest through SDO entries.
        /// </summary>
        [XmlAttribute("type")]
        public string type { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// A data attribute of a DO type. userValue is XmlIgnore, so it is never read from or written
    /// to the file: after a load it is null, and a value set in the grid is dropped by a save.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tDA : tUnNaming
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// Template default values, if any, in document order.
        /// </summary>
        [XmlElement("Val")]
        public tVal[] Val { get; set; }

        [XmlAttribute("name")]
        public string name { get; set; }

        /// <summary>
        /// A string, so a bType that is not in IEC61850BasicTypeEnum still loads.
        /// </summary>
        [XmlAttribute("bType")]
        public string bType { get; set; }

        /// <summary>
        /// For a structured or enumerated bType, names a tDAType or tEnumType id, as text.
        /// </summary>
        [XmlAttribute("type")]
        public string type { get; set; }

        /// <summary>
        /// Parsed into tFCEnum: an unknown fc fails the load, and a missing one becomes ST and is
        /// then saved as fc="ST".
        /// </summary>
        [XmlAttribute("fc")]
        public tFCEnum fc { get; set; }

        // Not SCL: the value edited in the property grid.
        [XmlIgnore]
        [DisplayName("Value")]
        [RALSAVIO.Windows.Forms.DynamicBrowsable(true)]
        [TypeConverter(typeof(SCLToPWSConvert.PropertyGripListConverter))]
        public string userValue { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// A member of a DA type. Its fc and userValue are XmlIgnore, so neither is read or saved.
    /// Until the program sets fc, it holds ST, the first member of tFCEnum.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tBDA : tUnNaming
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// Template default values of this member, in document order.
        /// </summary>
        [XmlElement("Val")]
        public tVal[] Val { get; set; }

        [XmlAttribute("name")]
        public string name { get; set; }

        [XmlAttribute("bType")]
        public string bType { get; set; }

        /// <summary>
        /// For a nested structure or enum, the id of a tDAType or tEnumType, as text.
        /// </summary>
        [XmlAttribute("type")]
        public string type { get; set; }

        // Not SCL: the fc of the DA this BDA belongs to, copied in by the program.
        [XmlIgnore]
        public tFCEnum fc { get; set; }

        // Not SCL: the value edited in the property grid.
        [XmlIgnore]
        [DisplayName("Value")]
        [RALSAVIO.Windows.Forms.DynamicBrowsable(true)]
        [TypeConverter(typeof(SCLToPWSConvert.PropertyGripListConverter))]
        public string userValue { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tDAType : tIDNaming
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// The members of the structure, in document order.
        /// </summary>
        [XmlElement("BDA")]
        public tBDA[] BDA { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tEnumType : tIDNaming
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// The values of the enumeration, kept in the order of the file.
        /// </summary>
        [XmlElement("EnumVal")]
        public tEnumVal[] EnumVal { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tEnumVal
    {
        [XmlAnyElement]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlElement[] Any { get; set; }

        // A string (xs:integer): the code compares it with "0" and "1".
        [XmlAttribute("ord")]
        public string ord { get; set; }

        /// <summary>
        /// The literal text of the enumeration value, kept as written.
        /// </summary>
        [XmlText]
        public string Value { get; set; }

        [XmlAnyAttribute]
        [Browsable(false)]
        [field: NonSerialized]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
