/*
 * Reads Unity vectors, quaternions and colors from JSON float arrays. It also splits one unsigned
 * JSON integer into two, three or four byte-sized int values.
 */
using Json.Parser;
using UnityEngine;
namespace QuestTool.Parser
{
    public class TypeDeserializer
    {
        public static Vector3 DeserializeVector3(JSON json, string field)
        {
            // The array needs at least three floats; extra values are ignored, and fewer values
            // throw IndexOutOfRangeException.
            float[] temp = json.ToArray<float>(field);
            return new Vector3(temp[0], temp[1], temp[2]);
        }

        public static Quaternion DeserializeQuaternion(JSON json, string field)
        {
            float[] temp = json.ToArray<float>(field);
            // Values map in x, y, z, w order, as Unity's Quaternion constructor takes them, with
            // no normalization.
            return new Quaternion(temp[0], temp[1], temp[2], temp[3]);
        }

        public static Color DeserializeColor(JSON json, string field)
        {
            float[] temp = json.ToArray<float>(field);
            // Values map to r, g, b, a, so the array needs four of them.
            return new Color(temp[0], temp[1], temp[2], temp[3]);
        }

        /// <summary>
        /// value1 gets bits 8 to 15 and value2 gets bits 0 to 7. Higher bits are ignored but stay
        /// in the returned raw value. For example, 0x0102 gives value1 1 and value2 2.
        /// </summary>
        public static uint Deserialize4PackInt(JSON json, string field,
            ref int value1, ref int value2)
        {
            uint value1and2 = json.ToUInt32(field);
            uint value1Unsigned = (value1and2 & 0xFF00) >> 8;
            uint value2Unsigned = value1and2 & 0xFF;
            value1 = (int)value1Unsigned;
            value2 = (int)value2Unsigned;
            return value1and2;
        }

        /// <summary>
        /// Extracts three bytes from bits 16 to 23, 8 to 15 and 0 to 7, so 0x010203 gives 1, 2 and
        /// 3. Bits above 23 are ignored but returned.
        /// </summary>
        public static uint Deserialize4PackInt(JSON json, string field,
            ref int value1, ref int value2, ref int value3)
        {
            uint value1and2and3 = json.ToUInt32(field);
            uint value1Unsigned = (value1and2and3 & 0xFF0000) >> 16;
            uint value2Unsigned = (value1and2and3 & 0xFF00) >> 8;
            uint value3Unsigned = value1and2and3 & 0xFF;
            value1 = (int)value1Unsigned;
            value2 = (int)value2Unsigned;
            value3 = (int)value3Unsigned;
            return value1and2and3;
        }

        /// <summary>
        /// value1 is the top byte, so 0x01020304 gives 1, 2, 3 and 4. The shift is done on the uint
        /// before the cast, which keeps each value within 0 to 255.
        /// </summary>
        public static uint Deserialize4PackInt(JSON json, string field,
            ref int value1, ref int value2, ref int value3, ref int value4)
        {
            uint value1and2and3and4 = json.ToUInt32(field);
            uint value1Unsigned = (value1and2and3and4 & 0xFF000000) >> 24;
            uint value2Unsigned = (value1and2and3and4 & 0xFF0000) >> 16;
            uint value3Unsigned = (value1and2and3and4 & 0xFF00) >> 8;
            uint value4Unsigned = value1and2and3and4 & 0xFF;
            value1 = (int)value1Unsigned;
            value2 = (int)value2Unsigned;
            value3 = (int)value3Unsigned;
            value4 = (int)value4Unsigned;
            return value1and2and3and4;
        }
    }
}
