/*
 * Tags what kind of value a ChoiceItem holds; Any is zero, so it is the default.
 */
namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal enum ItemChoiceType
    {
        Any,
        
        Boolean,
        
        Number,
        
        Text,
    }
}
