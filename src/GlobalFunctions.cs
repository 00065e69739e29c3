/*
 * Provides lookup tables that translate player colours between their byte-array form, their names
 * and their colour dropdown indices, plus a file helper used when seeding settings.
 */
using System.Collections.Generic;
using System.IO;
using static GameBackend2D.Colours;
public static class GlobalFunctions
{
    /// <summary>
    /// Byte-array keys need ByteArrayEqualityComparer, because arrays otherwise match only by
    /// reference. With it, any array holding the same bytes as a colour constant finds the entry.
    /// </summary>
    public static readonly Dictionary<byte[], string> ByteColourToString = new Dictionary<byte[], string>(new ByteArrayEqualityComparer())
    {
        { BLACK, "BLACK" },
        { BLUE, "BLUE" },
        { BROWN, "BROWN"},
        { GREEN, "GREEN" },
        { PINK, "PINK" },
        { PURPLE, "PURPLE" },
        { RED, "RED" },
        { YELLOW, "YELLOW" }
    };
    public static readonly Dictionary<byte[], int> ByteColourToOption = new Dictionary<byte[], int>(new ByteArrayEqualityComparer())
    {
        { BLACK, 7 },
        { BLUE, 1 },
        { BROWN, 5},
        { GREEN, 2 },
        { PINK, 6 },
        { PURPLE, 4 },
        { RED, 0 },
        { YELLOW, 3 }
    };
    /// <summary>
    /// The int and string tables use default key equality and map back to the shared colour arrays.
    /// </summary>
    public static readonly Dictionary<int, byte[]> OptionToByteColour = new Dictionary<int, byte[]>()
    {
        { 7, BLACK },
        { 1, BLUE },
        { 5, BROWN},
        { 2, GREEN },
        { 6, PINK },
        { 4, PURPLE },
        { 0, RED },
        { 3, YELLOW }
    };

    public static readonly Dictionary<string, byte[]> StringToByteColour = new Dictionary<string, byte[]>()
    {
        { "BLACK", BLACK },
        { "BLUE", BLUE },
        { "BROWN", BROWN},
        { "GREEN", GREEN },
        { "PINK", PINK },
        { "PURPLE", PURPLE },
        { "RED", RED },
        { "YELLOW", YELLOW }
    };

    public class ByteArrayEqualityComparer : IEqualityComparer<byte[]>
    {
        public bool Equals(byte[] x, byte[] y)
        {
            if (x.Length != y.Length)
                return false;
            for (int i = 0; i < x.Length; i++)
                if (x[i] != y[i])
                    return false;
            return true;
        }

        public int GetHashCode(byte[] obj)
        {
            // The hash folds in each byte as result * 23 + byte, starting from 17, and unchecked
            // lets it wrap instead of throwing. For bytes 1 and 2: (17 * 23 + 1) * 23 + 2 = 9018.
            int result = 17;
            for (int i = 0; i < obj.Length; i++)
            {
                unchecked
                {
                    result = result * 23 + obj[i];
                }
            }
            return result;
        }
    }

    public static void CopyFileIfNonexistent(string from, string to)
    {
        // An existing target is left untouched, so saved settings are not replaced by the
        // defaults.
        if (!File.Exists(to)) // make sure it exists first
            File.Copy(from, to);
    }
}
