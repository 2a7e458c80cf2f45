/*
 * Groups small shared enums and converts between the two-valued BOOL enum and bool.
 */
namespace VelmeTro.General {
    public class DataTypes {
        public enum HostType {
            None,
            ManagedHost,
            UnmanagedHost
        }
        public enum BOOL {
            False,
            True
        }
        public enum ButtonSize {
            Small,
            Standard,
            Large
        }

        /// <summary>
        /// Only BOOL.True yields true; BOOL.False and any other cast value give false.
        /// </summary>
        public static bool ConvertBOOL( BOOL val ) {
            bool result = false;
            if (val == BOOL.True)
                result = true;
            else if (val == BOOL.False)
                result = false;
            return ( result );
        }

        /// <summary>
        /// Maps true to BOOL.True (underlying 1) and false to BOOL.False (underlying 0).
        /// </summary>
        public static BOOL ConvertBOOL( bool val ) {
            BOOL result = BOOL.False;
            if (val == true)
                result = BOOL.True;
            else if (val == false)
                result = BOOL.False;
            return ( result );
        }
    }
}
