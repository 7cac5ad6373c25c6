/*
 * Converts enum values to and from strings, using each member's DescriptionAttribute text where
 * one exists and the member name otherwise, so ConvertTo and ConvertFrom undo each other for
 * described members.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace SCLToPWSConvert
{
internal class DefaultEnumConverter :   EnumConverter
{
    private Type _enumType;

    public DefaultEnumConverter(Type type) : base(type)
    {
        this._enumType = type;
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
    {
        return destType == typeof(string);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
    {
        DescriptionAttribute descriptionAttribute = (DescriptionAttribute)Attribute.GetCustomAttribute(this._enumType.GetField(Enum.GetName(this._enumType, value)), typeof(DescriptionAttribute));
        if (descriptionAttribute != null)
            return descriptionAttribute.Description;
        return value.ToString();
    }

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
    {
        return srcType == typeof(string);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // The first field whose description equals the text wins, so duplicate descriptions
        // resolve to the earliest field that GetFields returns.
        foreach (FieldInfo fieldInfo in this._enumType.GetFields())
        {
            DescriptionAttribute descriptionAttribute = (DescriptionAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute));
            if (descriptionAttribute != null && (string)value == descriptionAttribute.Description)
                return Enum.Parse(this._enumType, fieldInfo.Name);
        }
        // Falls back to parsing the text as a member name; Enum.Parse throws ArgumentException
        // when nothing matches.
        return Enum.Parse(this._enumType, (string)value);
    }
}
}
