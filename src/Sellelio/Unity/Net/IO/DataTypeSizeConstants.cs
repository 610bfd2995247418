/*
 * Byte widths of primitive numeric types, read as static fields by binary I/O code.
 */
namespace Sellelio.Unity.Net.IO {
    public class DataTypeSizeConstants {
        public DataTypeSizeConstants() {
        }
        /// <summary>
        /// Static but not const or readonly, so any assignment changes the value everywhere.
        /// </summary>
        public static int BYTE = 1;
        public static int SHORT = 2;
        public static int INTEGER = 4;
        public static int LONG = 8;
        public static int FLOAT = 4;
        public static int DOUBLE = 8;
        public static int XXTEA_KEYARRAY = 16;
    }
}
