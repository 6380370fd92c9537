/*
 * Stores an int in IStorage as four int entries, one byte per entry, each under the key plus its
 * own suffix, after XOR with a fixed constant. Unpack and Pack undo each other, so a value written
 * by SetSafeInt reads back unchanged through GetSafeInt.
 */
namespace Assets.game.logic {
	using DraneTro.Storage;

    public static class SafeStorageExtensions {
	    /// <summary>
	    /// Shared scratch buffer reused by every Get and Set call.
	    /// </summary>
	    private static byte[] s_bytes4 = new byte[4];
	    private static string[] s_suff = new [] {"__i", "__p", "__l", "__q"};

	    /// <summary>
	    /// Splits the value little-endian after the XOR: a post-XOR value of 0x11223344 gives bytes
	    /// 0x44, 0x33, 0x22, 0x11.
	    /// </summary>
	    static void Unpack(int value, byte[] bytes) {
		    var val = (uint)value;
		    val ^= 0x55C4436C;
		    bytes[0] = (byte)(val >> 0);
		    bytes[1] = (byte)(val >> 8);
		    bytes[2] = (byte)(val >> 16);
		    bytes[3] = (byte)(val >> 24);
	    }

	    static int Pack(byte[] bytes) {
		    uint val = 0;
		    val |= ((uint)bytes[0]) << 0;
		    val |= ((uint)bytes[1]) << 8;
		    val |= ((uint)bytes[2]) << 16;
		    val |= ((uint)bytes[3]) << 24;
		    val ^= 0x55C4436C;
            return (int)val;
	    }

	    /// <summary>
	    /// Reports true only when all four part keys exist.
	    /// </summary>
	    public static bool HasSafeInt(this IStorage storage, string key) {
		    for (int i = 0; i < 4; i++) {
				if (!storage.HasKey(key + s_suff[i])) {
					return false;
				}
		    }
		    return true;
	    }

	    /// <summary>
	    /// The default is unpacked first so that each missing part falls back to its own byte,
	    /// which makes a key with no parts return exactly defaultValue. Stored parts are cast to
	    /// byte, keeping only their low 8 bits.
	    /// </summary>
	    public static int GetSafeInt(this IStorage storage, string key, int defaultValue) {
		    Unpack(defaultValue, s_bytes4);
		    for (int i = 0; i < 4; i++) {
				s_bytes4[i] = (byte)storage.GetInt(key + s_suff[i], (int)s_bytes4[i]);
			}
		    return Pack(s_bytes4);
	    }

	    public static void SetSafeInt(this IStorage storage, string key, int value) {
			Unpack(value, s_bytes4);
		    for (int i = 0; i < 4; i++) {
				storage.SetInt(key + s_suff[i], (int)s_bytes4[i]);
			}
	    }
    }
}
