/*
 * Pairs an untyped Item with an ItemChoiceType tag; nothing here checks that they agree.
 */
namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal struct ChoiceItem
    {
        public ItemChoiceType ItemElementName;

        public object Item;
    }
}
