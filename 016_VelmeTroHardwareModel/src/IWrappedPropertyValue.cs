/*
 * Exposes the unmanaged ahm.PropertyValue pointer that an implementing wrapper holds.
 */
using ahm;

namespace VelmeTro.HardwareModel
{
    internal interface IWrappedPropertyValue
    {
        unsafe ahm.PropertyValue* __wrapped();
    }
}
