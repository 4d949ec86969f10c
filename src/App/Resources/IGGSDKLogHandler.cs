/// <summary>
/// Declares log-level and log-owner enums, a fixed-size message struct for native marshaling, and a
/// set of StringTable lookups for entries 8835 to 8903. Each lookup returns the StringCache slot
/// for its index when that slot is not null; otherwise it calls DecodeString with the same index, a
/// start offset and a length. The offsets are contiguous: each start equals the previous start plus
/// the previous length, so the entries read back to back from one region. LOG_TYPE numbers its
/// levels implicitly, so LOG, WARNING and ERROR are 0, 1 and 2.
/// </summary>
public enum LOG_TYPE { LOG, WARNING, ERROR }
/// <summary>
/// With a single member, DEFAULT is 0, which is also the value of any LOG_ONER field left
/// uninitialized.
/// </summary>
public enum LOG_ONER { DEFAULT };

/// <summary>
/// With no StructLayout attribute this struct still gets sequential layout, the C# default for
/// structs, so its fields marshal in declaration order.
/// </summary>
public struct TMessageStruct{
	/// <summary>
	/// Marshaled as a fixed inline buffer of 512 characters rather than as a pointer, so the native
	/// side sees a constant-size field.
	/// </summary>
	[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=512)] public string Action;
	/// <summary>
	/// Uses the same fixed 512-character inline buffer as Action and follows it directly in the
	/// marshaled layout.
	/// </summary>
	[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=512)] public string Data;
	/// <summary>
	/// Comes after the two 512-character buffers, so its native offset depends on the character
	/// width those buffers marshal with.
	/// </summary>
	public float Timer;
}

namespace App.Resources
{
    partial class StringTable
    {
        /// <summary>
        /// The ?? operator calls DecodeString whenever slot 8835 is null. Its arguments are the
        /// index, start 109772 and length 18, so the next entry begins at 109772 + 18 = 109790.
        /// </summary>
        public static string GetText8835() { return StringCache[8835] ?? DecodeString(8835, 109772, 18); }
        public static string GetText8836() { return StringCache[8836] ?? DecodeString(8836, 109790, 15); }
        public static string GetText8837() { return StringCache[8837] ?? DecodeString(8837, 109805, 12); }
        public static string GetText8838() { return StringCache[8838] ?? DecodeString(8838, 109817, 24); }
        public static string GetText8839() { return StringCache[8839] ?? DecodeString(8839, 109841, 8); }
        public static string GetText8840() { return StringCache[8840] ?? DecodeString(8840, 109849, 12); }
        public static string GetText8841() { return StringCache[8841] ?? DecodeString(8841, 109861, 18); }
        public static string GetText8842() { return StringCache[8842] ?? DecodeString(8842, 109879, 18); }
        public static string GetText8843() { return StringCache[8843] ?? DecodeString(8843, 109897, 12); }
        public static string GetText8844() { return StringCache[8844] ?? DecodeString(8844, 109909, 18); }
        public static string GetText8845() { return StringCache[8845] ?? DecodeString(8845, 109927, 14); }
        public static string GetText8846() { return StringCache[8846] ?? DecodeString(8846, 109941, 18); }
        public static string GetText8847() { return StringCache[8847] ?? DecodeString(8847, 109959, 15); }
        public static string GetText8848() { return StringCache[8848] ?? DecodeString(8848, 109974, 21); }
        public static string GetText8849() { return StringCache[8849] ?? DecodeString(8849, 109995, 12); }
        public static string GetText8850() { return StringCache[8850] ?? DecodeString(8850, 110007, 12); }
        public static string GetText8851() { return StringCache[8851] ?? DecodeString(8851, 110019, 21); }
        public static string GetText8852() { return StringCache[8852] ?? DecodeString(8852, 110040, 18); }
        /// <summary>
        /// Length 5 is the shortest in this range. 110058 + 5 = 110063, which is where entry 8854
        /// starts.
        /// </summary>
        public static string GetText8853() { return StringCache[8853] ?? DecodeString(8853, 110058, 5); }
        /// <summary>
        /// This starts a run of sixteen entries of length 44 (8854 to 8869), so the starts step by
        /// 44, from 110063 to 110063 + 15 × 44 = 110723.
        /// </summary>
        public static string GetText8854() { return StringCache[8854] ?? DecodeString(8854, 110063, 44); }
        public static string GetText8855() { return StringCache[8855] ?? DecodeString(8855, 110107, 44); }
        public static string GetText8856() { return StringCache[8856] ?? DecodeString(8856, 110151, 44); }
        public static string GetText8857() { return StringCache[8857] ?? DecodeString(8857, 110195, 44); }
        public static string GetText8858() { return StringCache[8858] ?? DecodeString(8858, 110239, 44); }
        public static string GetText8859() { return StringCache[8859] ?? DecodeString(8859, 110283, 44); }
        public static string GetText8860() { return StringCache[8860] ?? DecodeString(8860, 110327, 44); }
        public static string GetText8861() { return StringCache[8861] ?? DecodeString(8861, 110371, 44); }
        public static string GetText8862() { return StringCache[8862] ?? DecodeString(8862, 110415, 44); }
        public static string GetText8863() { return StringCache[8863] ?? DecodeString(8863, 110459, 44); }
        public static string GetText8864() { return StringCache[8864] ?? DecodeString(8864, 110503, 44); }
        public static string GetText8865() { return StringCache[8865] ?? DecodeString(8865, 110547, 44); }
        public static string GetText8866() { return StringCache[8866] ?? DecodeString(8866, 110591, 44); }
        public static string GetText8867() { return StringCache[8867] ?? DecodeString(8867, 110635, 44); }
        public static string GetText8868() { return StringCache[8868] ?? DecodeString(8868, 110679, 44); }
        public static string GetText8869() { return StringCache[8869] ?? DecodeString(8869, 110723, 44); }
        /// <summary>
        /// Entries 8870 to 8874 have lengths 6, 7, 9, 6 and 8. Together they cover 36 positions,
        /// from 110767 to 110803, where the next run of length-44 entries begins.
        /// </summary>
        public static string GetText8870() { return StringCache[8870] ?? DecodeString(8870, 110767, 6); }
        public static string GetText8871() { return StringCache[8871] ?? DecodeString(8871, 110773, 7); }
        public static string GetText8872() { return StringCache[8872] ?? DecodeString(8872, 110780, 9); }
        public static string GetText8873() { return StringCache[8873] ?? DecodeString(8873, 110789, 6); }
        public static string GetText8874() { return StringCache[8874] ?? DecodeString(8874, 110795, 8); }
        /// <summary>
        /// Fourteen entries of length 44 follow (8875 to 8888), with starts from 110803 to 110803 +
        /// 13 × 44 = 111375.
        /// </summary>
        public static string GetText8875() { return StringCache[8875] ?? DecodeString(8875, 110803, 44); }
        public static string GetText8876() { return StringCache[8876] ?? DecodeString(8876, 110847, 44); }
        public static string GetText8877() { return StringCache[8877] ?? DecodeString(8877, 110891, 44); }
        public static string GetText8878() { return StringCache[8878] ?? DecodeString(8878, 110935, 44); }
        public static string GetText8879() { return StringCache[8879] ?? DecodeString(8879, 110979, 44); }
        public static string GetText8880() { return StringCache[8880] ?? DecodeString(8880, 111023, 44); }
        public static string GetText8881() { return StringCache[8881] ?? DecodeString(8881, 111067, 44); }
        public static string GetText8882() { return StringCache[8882] ?? DecodeString(8882, 111111, 44); }
        public static string GetText8883() { return StringCache[8883] ?? DecodeString(8883, 111155, 44); }
        public static string GetText8884() { return StringCache[8884] ?? DecodeString(8884, 111199, 44); }
        public static string GetText8885() { return StringCache[8885] ?? DecodeString(8885, 111243, 44); }
        public static string GetText8886() { return StringCache[8886] ?? DecodeString(8886, 111287, 44); }
        public static string GetText8887() { return StringCache[8887] ?? DecodeString(8887, 111331, 44); }
        public static string GetText8888() { return StringCache[8888] ?? DecodeString(8888, 111375, 44); }
        public static string GetText8889() { return StringCache[8889] ?? DecodeString(8889, 111419, 11); }
        /// <summary>
        /// Length 57 is the longest here, so entry 8891 starts at 111430 + 57 = 111487.
        /// </summary>
        public static string GetText8890() { return StringCache[8890] ?? DecodeString(8890, 111430, 57); }
        public static string GetText8891() { return StringCache[8891] ?? DecodeString(8891, 111487, 10); }
        public static string GetText8892() { return StringCache[8892] ?? DecodeString(8892, 111497, 41); }
        /// <summary>
        /// Six entries of length 44 (8893 to 8898) run from 111538 to 111758.
        /// </summary>
        public static string GetText8893() { return StringCache[8893] ?? DecodeString(8893, 111538, 44); }
        public static string GetText8894() { return StringCache[8894] ?? DecodeString(8894, 111582, 44); }
        public static string GetText8895() { return StringCache[8895] ?? DecodeString(8895, 111626, 44); }
        public static string GetText8896() { return StringCache[8896] ?? DecodeString(8896, 111670, 44); }
        public static string GetText8897() { return StringCache[8897] ?? DecodeString(8897, 111714, 44); }
        public static string GetText8898() { return StringCache[8898] ?? DecodeString(8898, 111758, 44); }
        public static string GetText8899() { return StringCache[8899] ?? DecodeString(8899, 111802, 18); }
        public static string GetText8900() { return StringCache[8900] ?? DecodeString(8900, 111820, 16); }
        public static string GetText8901() { return StringCache[8901] ?? DecodeString(8901, 111836, 11); }
        public static string GetText8902() { return StringCache[8902] ?? DecodeString(8902, 111847, 18); }
        /// <summary>
        /// This is the last entry of the group. It ends at 111865 + 41 = 111906, so the group
        /// covers 111906 − 109772 = 2134 positions.
        /// </summary>
        public static string GetText8903() { return StringCache[8903] ?? DecodeString(8903, 111865, 41); }
    }
}
