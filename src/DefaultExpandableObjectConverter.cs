using System;
using System.ComponentModel;
using System.Globalization;

namespace SCLToPWSConvert
{
class DefaultExpandableObjectConverter : ExpandableObjectConverter
{
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
    {
        // For string targets the value is returned as its own text.
        if (destType == typeof(string))
            return Convert.ToString(value, culture);
        return base.ConvertTo(context, culture, value, destType);
    }
}
}
