namespace SCLToPWSConvert.SCLDataNamespace
{
    /// <summary>
    /// Marks an edition class that answers DataTypeTemplates lookups (SCL_1_4Ed). Nothing calls
    /// through it.
    /// </summary>
    public interface IDataTypeTemplates
    {
    }
}

namespace SCLToPWSConvert.SCLManager
{
}
