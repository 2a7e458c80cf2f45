/*
 * Tells whether a camera type is the EZ4Family value.
 */
namespace VelmeTro.Framework
{
    public static class CameraTypeExtensionMethods
    {
        public static bool IsEz4Family(this CameraType type)
        {
            return (type == CameraType.EZ4Family);
        }
    }
}
