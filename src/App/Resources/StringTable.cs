/*
 * Returns strings by fixed number. Each public static method reads one StringCache slot and
 * returns it if it is not null. Otherwise it calls DecodeString with three constant integers and
 * returns that result. The methods never call one another, and they only read StringCache, never
 * write it. Each method passes its own number both as the cache subscript and as DecodeString's
 * first argument. The second and third arguments form a chain: each call's second argument is the
 * previous call's second plus third, so the 351 pairs tile the integers from 55251 up to 57038
 * with no gap or overlap.
 */
namespace App.Resources {

	internal partial class StringTable {
/// <summary>
/// Starts the chain at 55251, the smallest second argument in the file. With a third argument of 5,
/// it leaves 55251 + 5 = 55256 as the second argument of GetCachedString3228.
/// </summary>
public static string GetCachedString3227()
	{
		// The ?? operator evaluates DecodeString(3227, 55251, 5) only when StringCache[3227] is
		// null. A non-null entry is returned as it is, with no call. When the call does run, its
		// result is returned unchanged, and that includes a null result.
		return StringCache[3227] ?? DecodeString(3227, 55251, 5);
	}
/// <summary>
/// This is the second link of the chain: 55256 is the previous call's 55251 plus its third
/// argument, 5.
/// </summary>
public static string GetCachedString3228()
	{
		// The subscript 3228 and DecodeString's first argument 3228 both match the method's own
		// number. If only one of them were edited, the method would read one slot but pass a
		// different number to DecodeString.
		return StringCache[3228] ?? DecodeString(3228, 55256, 5);
	}
public static string GetCachedString3229()
	{
		return StringCache[3229] ?? DecodeString(3229, 55261, 5);
	}
public static string GetCachedString3230()
	{
		return StringCache[3230] ?? DecodeString(3230, 55266, 5);
	}
public static string GetCachedString3231()
	{
		return StringCache[3231] ?? DecodeString(3231, 55271, 5);
	}
public static string GetCachedString3232()
	{
		return StringCache[3232] ?? DecodeString(3232, 55276, 5);
	}
public static string GetCachedString3233()
	{
		return StringCache[3233] ?? DecodeString(3233, 55281, 5);
	}
public static string GetCachedString3234()
	{
		return StringCache[3234] ?? DecodeString(3234, 55286, 5);
	}
public static string GetCachedString3235()
	{
		return StringCache[3235] ?? DecodeString(3235, 55291, 5);
	}
/// <summary>
/// Inside a run of 5s, the second argument grows by 5 per method. Worked here: 55256 + (3236 −
/// 3228) × 5 = 55256 + 40 = 55296, the literal on the next line.
/// </summary>
public static string GetCachedString3236()
	{
		return StringCache[3236] ?? DecodeString(3236, 55296, 5);
	}
public static string GetCachedString3237()
	{
		return StringCache[3237] ?? DecodeString(3237, 55301, 5);
	}
public static string GetCachedString3238()
	{
		return StringCache[3238] ?? DecodeString(3238, 55306, 5);
	}
public static string GetCachedString3239()
	{
		return StringCache[3239] ?? DecodeString(3239, 55311, 5);
	}
public static string GetCachedString3240()
	{
		// The same rule gives 55256 + 12 × 5 = 55316 for 3240. A literal that broke this rule
		// inside a run would make two neighbouring pairs overlap or leave a gap.
		return StringCache[3240] ?? DecodeString(3240, 55316, 5);
	}
public static string GetCachedString3241()
	{
		return StringCache[3241] ?? DecodeString(3241, 55321, 5);
	}
public static string GetCachedString3242()
	{
		return StringCache[3242] ?? DecodeString(3242, 55326, 5);
	}
public static string GetCachedString3243()
	{
		return StringCache[3243] ?? DecodeString(3243, 55331, 5);
	}
public static string GetCachedString3244()
	{
		return StringCache[3244] ?? DecodeString(3244, 55336, 5);
	}
public static string GetCachedString3245()
	{
		return StringCache[3245] ?? DecodeString(3245, 55341, 5);
	}
public static string GetCachedString3246()
	{
		return StringCache[3246] ?? DecodeString(3246, 55346, 5);
	}
/// <summary>
/// This is the first call whose third argument is not 5; it is 11. The calls with a third argument
/// other than 5 come at 3247, 3314, 3381, 3448 and 3515, which are 67 numbers apart.
/// </summary>
public static string GetCachedString3247()
	{
		// Because the third argument is 11, the next method's second argument is 55351 + 11 =
		// 55362, not 55356. Changing this 11 means moving every later second argument by the same
		// difference to keep the pairs adjacent.
		return StringCache[3247] ?? DecodeString(3247, 55351, 11);
	}
/// <summary>
/// Opens a run of 66 methods, 3248 through 3313, all with a third argument of 5. Their second
/// arguments step from 55362 to 55687.
/// </summary>
public static string GetCachedString3248()
	{
		// The subscript, the first argument and the method number are all 3248. Only the second
		// argument carries the extra 6 left by the preceding call's 11.
		return StringCache[3248] ?? DecodeString(3248, 55362, 5);
	}
public static string GetCachedString3249()
	{
		return StringCache[3249] ?? DecodeString(3249, 55367, 5);
	}
public static string GetCachedString3250()
	{
		return StringCache[3250] ?? DecodeString(3250, 55372, 5);
	}
public static string GetCachedString3251()
	{
		return StringCache[3251] ?? DecodeString(3251, 55377, 5);
	}
public static string GetCachedString3252()
	{
		return StringCache[3252] ?? DecodeString(3252, 55382, 5);
	}
public static string GetCachedString3253()
	{
		return StringCache[3253] ?? DecodeString(3253, 55387, 5);
	}
public static string GetCachedString3254()
	{
		return StringCache[3254] ?? DecodeString(3254, 55392, 5);
	}
public static string GetCachedString3255()
	{
		return StringCache[3255] ?? DecodeString(3255, 55397, 5);
	}
public static string GetCachedString3256()
	{
		return StringCache[3256] ?? DecodeString(3256, 55402, 5);
	}
public static string GetCachedString3257()
	{
		return StringCache[3257] ?? DecodeString(3257, 55407, 5);
	}
public static string GetCachedString3258()
	{
		// Trace: 55362 + (3258 − 3248) × 5 = 55362 + 50 = 55412, which matches this literal.
		return StringCache[3258] ?? DecodeString(3258, 55412, 5);
	}
public static string GetCachedString3259()
	{
		return StringCache[3259] ?? DecodeString(3259, 55417, 5);
	}
public static string GetCachedString3260()
	{
		return StringCache[3260] ?? DecodeString(3260, 55422, 5);
	}
public static string GetCachedString3261()
	{
		return StringCache[3261] ?? DecodeString(3261, 55427, 5);
	}
public static string GetCachedString3262()
	{
		return StringCache[3262] ?? DecodeString(3262, 55432, 5);
	}
public static string GetCachedString3263()
	{
		return StringCache[3263] ?? DecodeString(3263, 55437, 5);
	}
public static string GetCachedString3264()
	{
		return StringCache[3264] ?? DecodeString(3264, 55442, 5);
	}
public static string GetCachedString3265()
	{
		return StringCache[3265] ?? DecodeString(3265, 55447, 5);
	}
public static string GetCachedString3266()
	{
		return StringCache[3266] ?? DecodeString(3266, 55452, 5);
	}
public static string GetCachedString3267()
	{
		return StringCache[3267] ?? DecodeString(3267, 55457, 5);
	}
public static string GetCachedString3268()
	{
		return StringCache[3268] ?? DecodeString(3268, 55462, 5);
	}
public static string GetCachedString3269()
	{
		return StringCache[3269] ?? DecodeString(3269, 55467, 5);
	}
public static string GetCachedString3270()
	{
		// Trace: 55362 + (3270 − 3248) × 5 = 55362 + 110 = 55472.
		return StringCache[3270] ?? DecodeString(3270, 55472, 5);
	}
public static string GetCachedString3271()
	{
		return StringCache[3271] ?? DecodeString(3271, 55477, 5);
	}
public static string GetCachedString3272()
	{
		return StringCache[3272] ?? DecodeString(3272, 55482, 5);
	}
public static string GetCachedString3273()
	{
		return StringCache[3273] ?? DecodeString(3273, 55487, 5);
	}
public static string GetCachedString3274()
	{
		return StringCache[3274] ?? DecodeString(3274, 55492, 5);
	}
public static string GetCachedString3275()
	{
		return StringCache[3275] ?? DecodeString(3275, 55497, 5);
	}
public static string GetCachedString3276()
	{
		return StringCache[3276] ?? DecodeString(3276, 55502, 5);
	}
public static string GetCachedString3277()
	{
		return StringCache[3277] ?? DecodeString(3277, 55507, 5);
	}
public static string GetCachedString3278()
	{
		return StringCache[3278] ?? DecodeString(3278, 55512, 5);
	}
public static string GetCachedString3279()
	{
		return StringCache[3279] ?? DecodeString(3279, 55517, 5);
	}
public static string GetCachedString3280()
	{
		return StringCache[3280] ?? DecodeString(3280, 55522, 5);
	}
public static string GetCachedString3281()
	{
		return StringCache[3281] ?? DecodeString(3281, 55527, 5);
	}
public static string GetCachedString3282()
	{
		return StringCache[3282] ?? DecodeString(3282, 55532, 5);
	}
public static string GetCachedString3283()
	{
		// A non-null StringCache[3283] short-circuits the expression. DecodeString(3283, 55537, 5)
		// then runs only on calls that find the slot null.
		return StringCache[3283] ?? DecodeString(3283, 55537, 5);
	}
public static string GetCachedString3284()
	{
		return StringCache[3284] ?? DecodeString(3284, 55542, 5);
	}
public static string GetCachedString3285()
	{
		return StringCache[3285] ?? DecodeString(3285, 55547, 5);
	}
public static string GetCachedString3286()
	{
		return StringCache[3286] ?? DecodeString(3286, 55552, 5);
	}
public static string GetCachedString3287()
	{
		return StringCache[3287] ?? DecodeString(3287, 55557, 5);
	}
public static string GetCachedString3288()
	{
		return StringCache[3288] ?? DecodeString(3288, 55562, 5);
	}
public static string GetCachedString3289()
	{
		return StringCache[3289] ?? DecodeString(3289, 55567, 5);
	}
public static string GetCachedString3290()
	{
		return StringCache[3290] ?? DecodeString(3290, 55572, 5);
	}
public static string GetCachedString3291()
	{
		return StringCache[3291] ?? DecodeString(3291, 55577, 5);
	}
public static string GetCachedString3292()
	{
		return StringCache[3292] ?? DecodeString(3292, 55582, 5);
	}
public static string GetCachedString3293()
	{
		return StringCache[3293] ?? DecodeString(3293, 55587, 5);
	}
public static string GetCachedString3294()
	{
		return StringCache[3294] ?? DecodeString(3294, 55592, 5);
	}
public static string GetCachedString3295()
	{
		return StringCache[3295] ?? DecodeString(3295, 55597, 5);
	}
public static string GetCachedString3296()
	{
		return StringCache[3296] ?? DecodeString(3296, 55602, 5);
	}
public static string GetCachedString3297()
	{
		return StringCache[3297] ?? DecodeString(3297, 55607, 5);
	}
public static string GetCachedString3298()
	{
		return StringCache[3298] ?? DecodeString(3298, 55612, 5);
	}
public static string GetCachedString3299()
	{
		return StringCache[3299] ?? DecodeString(3299, 55617, 5);
	}
public static string GetCachedString3300()
	{
		// Trace: 55362 + 52 × 5 = 55622, near the middle of the run that began at 3248.
		return StringCache[3300] ?? DecodeString(3300, 55622, 5);
	}
public static string GetCachedString3301()
	{
		return StringCache[3301] ?? DecodeString(3301, 55627, 5);
	}
public static string GetCachedString3302()
	{
		return StringCache[3302] ?? DecodeString(3302, 55632, 5);
	}
public static string GetCachedString3303()
	{
		return StringCache[3303] ?? DecodeString(3303, 55637, 5);
	}
public static string GetCachedString3304()
	{
		return StringCache[3304] ?? DecodeString(3304, 55642, 5);
	}
public static string GetCachedString3305()
	{
		return StringCache[3305] ?? DecodeString(3305, 55647, 5);
	}
public static string GetCachedString3306()
	{
		return StringCache[3306] ?? DecodeString(3306, 55652, 5);
	}
public static string GetCachedString3307()
	{
		return StringCache[3307] ?? DecodeString(3307, 55657, 5);
	}
public static string GetCachedString3308()
	{
		return StringCache[3308] ?? DecodeString(3308, 55662, 5);
	}
public static string GetCachedString3309()
	{
		return StringCache[3309] ?? DecodeString(3309, 55667, 5);
	}
public static string GetCachedString3310()
	{
		return StringCache[3310] ?? DecodeString(3310, 55672, 5);
	}
public static string GetCachedString3311()
	{
		return StringCache[3311] ?? DecodeString(3311, 55677, 5);
	}
public static string GetCachedString3312()
	{
		return StringCache[3312] ?? DecodeString(3312, 55682, 5);
	}
/// <summary>
/// Closes the run that began at 3248. Its 55687 + 5 = 55692 is the second argument of
/// GetCachedString3314.
/// </summary>
public static string GetCachedString3313()
	{
		return StringCache[3313] ?? DecodeString(3313, 55687, 5);
	}
/// <summary>
/// Has a third argument of 12, the largest in the file.
/// </summary>
public static string GetCachedString3314()
	{
		// 55692 + 12 = 55704 becomes GetCachedString3315's second argument. So the next run starts
		// 7 higher than a third argument of 5 would give.
		return StringCache[3314] ?? DecodeString(3314, 55692, 12);
	}
/// <summary>
/// Opens the run 3315 through 3380, again 66 methods with a third argument of 5. The run ends at
/// 55704 + 65 × 5 = 56029.
/// </summary>
public static string GetCachedString3315()
	{
		return StringCache[3315] ?? DecodeString(3315, 55704, 5);
	}
public static string GetCachedString3316()
	{
		return StringCache[3316] ?? DecodeString(3316, 55709, 5);
	}
public static string GetCachedString3317()
	{
		return StringCache[3317] ?? DecodeString(3317, 55714, 5);
	}
public static string GetCachedString3318()
	{
		return StringCache[3318] ?? DecodeString(3318, 55719, 5);
	}
public static string GetCachedString3319()
	{
		return StringCache[3319] ?? DecodeString(3319, 55724, 5);
	}
public static string GetCachedString3320()
	{
		return StringCache[3320] ?? DecodeString(3320, 55729, 5);
	}
public static string GetCachedString3321()
	{
		return StringCache[3321] ?? DecodeString(3321, 55734, 5);
	}
public static string GetCachedString3322()
	{
		return StringCache[3322] ?? DecodeString(3322, 55739, 5);
	}
public static string GetCachedString3323()
	{
		return StringCache[3323] ?? DecodeString(3323, 55744, 5);
	}
public static string GetCachedString3324()
	{
		return StringCache[3324] ?? DecodeString(3324, 55749, 5);
	}
public static string GetCachedString3325()
	{
		return StringCache[3325] ?? DecodeString(3325, 55754, 5);
	}
public static string GetCachedString3326()
	{
		return StringCache[3326] ?? DecodeString(3326, 55759, 5);
	}
public static string GetCachedString3327()
	{
		return StringCache[3327] ?? DecodeString(3327, 55764, 5);
	}
public static string GetCachedString3328()
	{
		return StringCache[3328] ?? DecodeString(3328, 55769, 5);
	}
public static string GetCachedString3329()
	{
		return StringCache[3329] ?? DecodeString(3329, 55774, 5);
	}
public static string GetCachedString3330()
	{
		// Trace: 55704 + (3330 − 3315) × 5 = 55704 + 75 = 55779.
		return StringCache[3330] ?? DecodeString(3330, 55779, 5);
	}
public static string GetCachedString3331()
	{
		return StringCache[3331] ?? DecodeString(3331, 55784, 5);
	}
public static string GetCachedString3332()
	{
		return StringCache[3332] ?? DecodeString(3332, 55789, 5);
	}
public static string GetCachedString3333()
	{
		return StringCache[3333] ?? DecodeString(3333, 55794, 5);
	}
public static string GetCachedString3334()
	{
		return StringCache[3334] ?? DecodeString(3334, 55799, 5);
	}
public static string GetCachedString3335()
	{
		return StringCache[3335] ?? DecodeString(3335, 55804, 5);
	}
public static string GetCachedString3336()
	{
		return StringCache[3336] ?? DecodeString(3336, 55809, 5);
	}
public static string GetCachedString3337()
	{
		return StringCache[3337] ?? DecodeString(3337, 55814, 5);
	}
public static string GetCachedString3338()
	{
		return StringCache[3338] ?? DecodeString(3338, 55819, 5);
	}
public static string GetCachedString3339()
	{
		return StringCache[3339] ?? DecodeString(3339, 55824, 5);
	}
public static string GetCachedString3340()
	{
		return StringCache[3340] ?? DecodeString(3340, 55829, 5);
	}
public static string GetCachedString3341()
	{
		return StringCache[3341] ?? DecodeString(3341, 55834, 5);
	}
public static string GetCachedString3342()
	{
		return StringCache[3342] ?? DecodeString(3342, 55839, 5);
	}
public static string GetCachedString3343()
	{
		return StringCache[3343] ?? DecodeString(3343, 55844, 5);
	}
public static string GetCachedString3344()
	{
		return StringCache[3344] ?? DecodeString(3344, 55849, 5);
	}
public static string GetCachedString3345()
	{
		return StringCache[3345] ?? DecodeString(3345, 55854, 5);
	}
public static string GetCachedString3346()
	{
		return StringCache[3346] ?? DecodeString(3346, 55859, 5);
	}
public static string GetCachedString3347()
	{
		return StringCache[3347] ?? DecodeString(3347, 55864, 5);
	}
public static string GetCachedString3348()
	{
		return StringCache[3348] ?? DecodeString(3348, 55869, 5);
	}
public static string GetCachedString3349()
	{
		return StringCache[3349] ?? DecodeString(3349, 55874, 5);
	}
public static string GetCachedString3350()
	{
		// The method takes no parameters, and every argument to DecodeString is a constant. The
		// only things that can change its result between calls are the content of
		// StringCache[3350] and DecodeString's own behaviour.
		return StringCache[3350] ?? DecodeString(3350, 55879, 5);
	}
public static string GetCachedString3351()
	{
		return StringCache[3351] ?? DecodeString(3351, 55884, 5);
	}
public static string GetCachedString3352()
	{
		return StringCache[3352] ?? DecodeString(3352, 55889, 5);
	}
public static string GetCachedString3353()
	{
		return StringCache[3353] ?? DecodeString(3353, 55894, 5);
	}
public static string GetCachedString3354()
	{
		return StringCache[3354] ?? DecodeString(3354, 55899, 5);
	}
public static string GetCachedString3355()
	{
		return StringCache[3355] ?? DecodeString(3355, 55904, 5);
	}
public static string GetCachedString3356()
	{
		return StringCache[3356] ?? DecodeString(3356, 55909, 5);
	}
public static string GetCachedString3357()
	{
		return StringCache[3357] ?? DecodeString(3357, 55914, 5);
	}
public static string GetCachedString3358()
	{
		return StringCache[3358] ?? DecodeString(3358, 55919, 5);
	}
public static string GetCachedString3359()
	{
		return StringCache[3359] ?? DecodeString(3359, 55924, 5);
	}
public static string GetCachedString3360()
	{
		return StringCache[3360] ?? DecodeString(3360, 55929, 5);
	}
public static string GetCachedString3361()
	{
		return StringCache[3361] ?? DecodeString(3361, 55934, 5);
	}
public static string GetCachedString3362()
	{
		return StringCache[3362] ?? DecodeString(3362, 55939, 5);
	}
public static string GetCachedString3363()
	{
		return StringCache[3363] ?? DecodeString(3363, 55944, 5);
	}
public static string GetCachedString3364()
	{
		return StringCache[3364] ?? DecodeString(3364, 55949, 5);
	}
public static string GetCachedString3365()
	{
		// Trace: 55704 + 50 × 5 = 55954 for 3365.
		return StringCache[3365] ?? DecodeString(3365, 55954, 5);
	}
public static string GetCachedString3366()
	{
		return StringCache[3366] ?? DecodeString(3366, 55959, 5);
	}
public static string GetCachedString3367()
	{
		return StringCache[3367] ?? DecodeString(3367, 55964, 5);
	}
public static string GetCachedString3368()
	{
		return StringCache[3368] ?? DecodeString(3368, 55969, 5);
	}
public static string GetCachedString3369()
	{
		return StringCache[3369] ?? DecodeString(3369, 55974, 5);
	}
public static string GetCachedString3370()
	{
		return StringCache[3370] ?? DecodeString(3370, 55979, 5);
	}
public static string GetCachedString3371()
	{
		return StringCache[3371] ?? DecodeString(3371, 55984, 5);
	}
public static string GetCachedString3372()
	{
		return StringCache[3372] ?? DecodeString(3372, 55989, 5);
	}
public static string GetCachedString3373()
	{
		return StringCache[3373] ?? DecodeString(3373, 55994, 5);
	}
public static string GetCachedString3374()
	{
		return StringCache[3374] ?? DecodeString(3374, 55999, 5);
	}
public static string GetCachedString3375()
	{
		return StringCache[3375] ?? DecodeString(3375, 56004, 5);
	}
public static string GetCachedString3376()
	{
		return StringCache[3376] ?? DecodeString(3376, 56009, 5);
	}
public static string GetCachedString3377()
	{
		return StringCache[3377] ?? DecodeString(3377, 56014, 5);
	}
public static string GetCachedString3378()
	{
		return StringCache[3378] ?? DecodeString(3378, 56019, 5);
	}
public static string GetCachedString3379()
	{
		return StringCache[3379] ?? DecodeString(3379, 56024, 5);
	}
/// <summary>
/// Last method of the run starting at 3315. 56029 + 5 = 56034 is handed on to 3381.
/// </summary>
public static string GetCachedString3380()
	{
		return StringCache[3380] ?? DecodeString(3380, 56029, 5);
	}
/// <summary>
/// Has a third argument of 12 again, 67 numbers after 3314.
/// </summary>
public static string GetCachedString3381()
	{
		// 56034 + 12 = 56046 becomes the second argument of GetCachedString3382.
		return StringCache[3381] ?? DecodeString(3381, 56034, 12);
	}
/// <summary>
/// Opens the run 3382 through 3447, 66 methods with a third argument of 5. Its second arguments go
/// from 56046 to 56371.
/// </summary>
public static string GetCachedString3382()
	{
		return StringCache[3382] ?? DecodeString(3382, 56046, 5);
	}
public static string GetCachedString3383()
	{
		return StringCache[3383] ?? DecodeString(3383, 56051, 5);
	}
public static string GetCachedString3384()
	{
		return StringCache[3384] ?? DecodeString(3384, 56056, 5);
	}
public static string GetCachedString3385()
	{
		return StringCache[3385] ?? DecodeString(3385, 56061, 5);
	}
public static string GetCachedString3386()
	{
		return StringCache[3386] ?? DecodeString(3386, 56066, 5);
	}
public static string GetCachedString3387()
	{
		return StringCache[3387] ?? DecodeString(3387, 56071, 5);
	}
public static string GetCachedString3388()
	{
		return StringCache[3388] ?? DecodeString(3388, 56076, 5);
	}
public static string GetCachedString3389()
	{
		return StringCache[3389] ?? DecodeString(3389, 56081, 5);
	}
public static string GetCachedString3390()
	{
		return StringCache[3390] ?? DecodeString(3390, 56086, 5);
	}
public static string GetCachedString3391()
	{
		return StringCache[3391] ?? DecodeString(3391, 56091, 5);
	}
public static string GetCachedString3392()
	{
		return StringCache[3392] ?? DecodeString(3392, 56096, 5);
	}
public static string GetCachedString3393()
	{
		return StringCache[3393] ?? DecodeString(3393, 56101, 5);
	}
public static string GetCachedString3394()
	{
		return StringCache[3394] ?? DecodeString(3394, 56106, 5);
	}
public static string GetCachedString3395()
	{
		return StringCache[3395] ?? DecodeString(3395, 56111, 5);
	}
public static string GetCachedString3396()
	{
		return StringCache[3396] ?? DecodeString(3396, 56116, 5);
	}
public static string GetCachedString3397()
	{
		return StringCache[3397] ?? DecodeString(3397, 56121, 5);
	}
public static string GetCachedString3398()
	{
		return StringCache[3398] ?? DecodeString(3398, 56126, 5);
	}
public static string GetCachedString3399()
	{
		return StringCache[3399] ?? DecodeString(3399, 56131, 5);
	}
public static string GetCachedString3400()
	{
		// Trace: 56046 + (3400 − 3382) × 5 = 56046 + 90 = 56136.
		return StringCache[3400] ?? DecodeString(3400, 56136, 5);
	}
public static string GetCachedString3401()
	{
		return StringCache[3401] ?? DecodeString(3401, 56141, 5);
	}
public static string GetCachedString3402()
	{
		return StringCache[3402] ?? DecodeString(3402, 56146, 5);
	}
public static string GetCachedString3403()
	{
		return StringCache[3403] ?? DecodeString(3403, 56151, 5);
	}
public static string GetCachedString3404()
	{
		return StringCache[3404] ?? DecodeString(3404, 56156, 5);
	}
public static string GetCachedString3405()
	{
		return StringCache[3405] ?? DecodeString(3405, 56161, 5);
	}
public static string GetCachedString3406()
	{
		return StringCache[3406] ?? DecodeString(3406, 56166, 5);
	}
public static string GetCachedString3407()
	{
		return StringCache[3407] ?? DecodeString(3407, 56171, 5);
	}
public static string GetCachedString3408()
	{
		return StringCache[3408] ?? DecodeString(3408, 56176, 5);
	}
public static string GetCachedString3409()
	{
		return StringCache[3409] ?? DecodeString(3409, 56181, 5);
	}
public static string GetCachedString3410()
	{
		return StringCache[3410] ?? DecodeString(3410, 56186, 5);
	}
public static string GetCachedString3411()
	{
		return StringCache[3411] ?? DecodeString(3411, 56191, 5);
	}
public static string GetCachedString3412()
	{
		return StringCache[3412] ?? DecodeString(3412, 56196, 5);
	}
public static string GetCachedString3413()
	{
		return StringCache[3413] ?? DecodeString(3413, 56201, 5);
	}
public static string GetCachedString3414()
	{
		return StringCache[3414] ?? DecodeString(3414, 56206, 5);
	}
public static string GetCachedString3415()
	{
		return StringCache[3415] ?? DecodeString(3415, 56211, 5);
	}
public static string GetCachedString3416()
	{
		return StringCache[3416] ?? DecodeString(3416, 56216, 5);
	}
public static string GetCachedString3417()
	{
		return StringCache[3417] ?? DecodeString(3417, 56221, 5);
	}
public static string GetCachedString3418()
	{
		return StringCache[3418] ?? DecodeString(3418, 56226, 5);
	}
public static string GetCachedString3419()
	{
		return StringCache[3419] ?? DecodeString(3419, 56231, 5);
	}
public static string GetCachedString3420()
	{
		return StringCache[3420] ?? DecodeString(3420, 56236, 5);
	}
public static string GetCachedString3421()
	{
		return StringCache[3421] ?? DecodeString(3421, 56241, 5);
	}
public static string GetCachedString3422()
	{
		return StringCache[3422] ?? DecodeString(3422, 56246, 5);
	}
public static string GetCachedString3423()
	{
		// Trace: 56046 + 41 × 5 = 56251 for 3423.
		return StringCache[3423] ?? DecodeString(3423, 56251, 5);
	}
public static string GetCachedString3424()
	{
		return StringCache[3424] ?? DecodeString(3424, 56256, 5);
	}
public static string GetCachedString3425()
	{
		return StringCache[3425] ?? DecodeString(3425, 56261, 5);
	}
public static string GetCachedString3426()
	{
		return StringCache[3426] ?? DecodeString(3426, 56266, 5);
	}
public static string GetCachedString3427()
	{
		return StringCache[3427] ?? DecodeString(3427, 56271, 5);
	}
public static string GetCachedString3428()
	{
		return StringCache[3428] ?? DecodeString(3428, 56276, 5);
	}
public static string GetCachedString3429()
	{
		return StringCache[3429] ?? DecodeString(3429, 56281, 5);
	}
public static string GetCachedString3430()
	{
		return StringCache[3430] ?? DecodeString(3430, 56286, 5);
	}
public static string GetCachedString3431()
	{
		return StringCache[3431] ?? DecodeString(3431, 56291, 5);
	}
public static string GetCachedString3432()
	{
		return StringCache[3432] ?? DecodeString(3432, 56296, 5);
	}
public static string GetCachedString3433()
	{
		return StringCache[3433] ?? DecodeString(3433, 56301, 5);
	}
public static string GetCachedString3434()
	{
		return StringCache[3434] ?? DecodeString(3434, 56306, 5);
	}
public static string GetCachedString3435()
	{
		return StringCache[3435] ?? DecodeString(3435, 56311, 5);
	}
public static string GetCachedString3436()
	{
		return StringCache[3436] ?? DecodeString(3436, 56316, 5);
	}
public static string GetCachedString3437()
	{
		return StringCache[3437] ?? DecodeString(3437, 56321, 5);
	}
public static string GetCachedString3438()
	{
		return StringCache[3438] ?? DecodeString(3438, 56326, 5);
	}
public static string GetCachedString3439()
	{
		return StringCache[3439] ?? DecodeString(3439, 56331, 5);
	}
public static string GetCachedString3440()
	{
		return StringCache[3440] ?? DecodeString(3440, 56336, 5);
	}
public static string GetCachedString3441()
	{
		return StringCache[3441] ?? DecodeString(3441, 56341, 5);
	}
public static string GetCachedString3442()
	{
		return StringCache[3442] ?? DecodeString(3442, 56346, 5);
	}
public static string GetCachedString3443()
	{
		return StringCache[3443] ?? DecodeString(3443, 56351, 5);
	}
public static string GetCachedString3444()
	{
		return StringCache[3444] ?? DecodeString(3444, 56356, 5);
	}
public static string GetCachedString3445()
	{
		return StringCache[3445] ?? DecodeString(3445, 56361, 5);
	}
public static string GetCachedString3446()
	{
		return StringCache[3446] ?? DecodeString(3446, 56366, 5);
	}
public static string GetCachedString3447()
	{
		// Ends the run starting at 3382. 56371 + 5 = 56376 is the next second argument.
		return StringCache[3447] ?? DecodeString(3447, 56371, 5);
	}
/// <summary>
/// Has a third argument of 11, 67 numbers after 3381.
/// </summary>
public static string GetCachedString3448()
	{
		// 56376 + 11 = 56387 is passed on to GetCachedString3449.
		return StringCache[3448] ?? DecodeString(3448, 56376, 11);
	}
/// <summary>
/// Opens the run 3449 through 3514, 66 methods. It ends at 56387 + 65 × 5 = 56712.
/// </summary>
public static string GetCachedString3449()
	{
		return StringCache[3449] ?? DecodeString(3449, 56387, 5);
	}
public static string GetCachedString3450()
	{
		return StringCache[3450] ?? DecodeString(3450, 56392, 5);
	}
public static string GetCachedString3451()
	{
		return StringCache[3451] ?? DecodeString(3451, 56397, 5);
	}
public static string GetCachedString3452()
	{
		return StringCache[3452] ?? DecodeString(3452, 56402, 5);
	}
public static string GetCachedString3453()
	{
		return StringCache[3453] ?? DecodeString(3453, 56407, 5);
	}
public static string GetCachedString3454()
	{
		return StringCache[3454] ?? DecodeString(3454, 56412, 5);
	}
public static string GetCachedString3455()
	{
		return StringCache[3455] ?? DecodeString(3455, 56417, 5);
	}
public static string GetCachedString3456()
	{
		return StringCache[3456] ?? DecodeString(3456, 56422, 5);
	}
public static string GetCachedString3457()
	{
		return StringCache[3457] ?? DecodeString(3457, 56427, 5);
	}
public static string GetCachedString3458()
	{
		return StringCache[3458] ?? DecodeString(3458, 56432, 5);
	}
public static string GetCachedString3459()
	{
		return StringCache[3459] ?? DecodeString(3459, 56437, 5);
	}
public static string GetCachedString3460()
	{
		return StringCache[3460] ?? DecodeString(3460, 56442, 5);
	}
public static string GetCachedString3461()
	{
		return StringCache[3461] ?? DecodeString(3461, 56447, 5);
	}
public static string GetCachedString3462()
	{
		return StringCache[3462] ?? DecodeString(3462, 56452, 5);
	}
public static string GetCachedString3463()
	{
		return StringCache[3463] ?? DecodeString(3463, 56457, 5);
	}
public static string GetCachedString3464()
	{
		return StringCache[3464] ?? DecodeString(3464, 56462, 5);
	}
public static string GetCachedString3465()
	{
		return StringCache[3465] ?? DecodeString(3465, 56467, 5);
	}
public static string GetCachedString3466()
	{
		return StringCache[3466] ?? DecodeString(3466, 56472, 5);
	}
public static string GetCachedString3467()
	{
		return StringCache[3467] ?? DecodeString(3467, 56477, 5);
	}
public static string GetCachedString3468()
	{
		return StringCache[3468] ?? DecodeString(3468, 56482, 5);
	}
public static string GetCachedString3469()
	{
		return StringCache[3469] ?? DecodeString(3469, 56487, 5);
	}
public static string GetCachedString3470()
	{
		return StringCache[3470] ?? DecodeString(3470, 56492, 5);
	}
public static string GetCachedString3471()
	{
		return StringCache[3471] ?? DecodeString(3471, 56497, 5);
	}
public static string GetCachedString3472()
	{
		return StringCache[3472] ?? DecodeString(3472, 56502, 5);
	}
public static string GetCachedString3473()
	{
		return StringCache[3473] ?? DecodeString(3473, 56507, 5);
	}
public static string GetCachedString3474()
	{
		return StringCache[3474] ?? DecodeString(3474, 56512, 5);
	}
public static string GetCachedString3475()
	{
		// Trace: 56387 + (3475 − 3449) × 5 = 56387 + 130 = 56517.
		return StringCache[3475] ?? DecodeString(3475, 56517, 5);
	}
public static string GetCachedString3476()
	{
		return StringCache[3476] ?? DecodeString(3476, 56522, 5);
	}
public static string GetCachedString3477()
	{
		return StringCache[3477] ?? DecodeString(3477, 56527, 5);
	}
public static string GetCachedString3478()
	{
		return StringCache[3478] ?? DecodeString(3478, 56532, 5);
	}
public static string GetCachedString3479()
	{
		return StringCache[3479] ?? DecodeString(3479, 56537, 5);
	}
public static string GetCachedString3480()
	{
		return StringCache[3480] ?? DecodeString(3480, 56542, 5);
	}
public static string GetCachedString3481()
	{
		return StringCache[3481] ?? DecodeString(3481, 56547, 5);
	}
public static string GetCachedString3482()
	{
		return StringCache[3482] ?? DecodeString(3482, 56552, 5);
	}
public static string GetCachedString3483()
	{
		return StringCache[3483] ?? DecodeString(3483, 56557, 5);
	}
public static string GetCachedString3484()
	{
		return StringCache[3484] ?? DecodeString(3484, 56562, 5);
	}
public static string GetCachedString3485()
	{
		return StringCache[3485] ?? DecodeString(3485, 56567, 5);
	}
public static string GetCachedString3486()
	{
		return StringCache[3486] ?? DecodeString(3486, 56572, 5);
	}
public static string GetCachedString3487()
	{
		return StringCache[3487] ?? DecodeString(3487, 56577, 5);
	}
public static string GetCachedString3488()
	{
		return StringCache[3488] ?? DecodeString(3488, 56582, 5);
	}
public static string GetCachedString3489()
	{
		return StringCache[3489] ?? DecodeString(3489, 56587, 5);
	}
public static string GetCachedString3490()
	{
		return StringCache[3490] ?? DecodeString(3490, 56592, 5);
	}
public static string GetCachedString3491()
	{
		return StringCache[3491] ?? DecodeString(3491, 56597, 5);
	}
public static string GetCachedString3492()
	{
		return StringCache[3492] ?? DecodeString(3492, 56602, 5);
	}
public static string GetCachedString3493()
	{
		return StringCache[3493] ?? DecodeString(3493, 56607, 5);
	}
public static string GetCachedString3494()
	{
		return StringCache[3494] ?? DecodeString(3494, 56612, 5);
	}
public static string GetCachedString3495()
	{
		return StringCache[3495] ?? DecodeString(3495, 56617, 5);
	}
public static string GetCachedString3496()
	{
		return StringCache[3496] ?? DecodeString(3496, 56622, 5);
	}
public static string GetCachedString3497()
	{
		return StringCache[3497] ?? DecodeString(3497, 56627, 5);
	}
public static string GetCachedString3498()
	{
		return StringCache[3498] ?? DecodeString(3498, 56632, 5);
	}
public static string GetCachedString3499()
	{
		return StringCache[3499] ?? DecodeString(3499, 56637, 5);
	}
public static string GetCachedString3500()
	{
		// Trace: 56387 + 51 × 5 = 56642 for 3500.
		return StringCache[3500] ?? DecodeString(3500, 56642, 5);
	}
public static string GetCachedString3501()
	{
		return StringCache[3501] ?? DecodeString(3501, 56647, 5);
	}
public static string GetCachedString3502()
	{
		return StringCache[3502] ?? DecodeString(3502, 56652, 5);
	}
public static string GetCachedString3503()
	{
		return StringCache[3503] ?? DecodeString(3503, 56657, 5);
	}
public static string GetCachedString3504()
	{
		return StringCache[3504] ?? DecodeString(3504, 56662, 5);
	}
public static string GetCachedString3505()
	{
		return StringCache[3505] ?? DecodeString(3505, 56667, 5);
	}
public static string GetCachedString3506()
	{
		return StringCache[3506] ?? DecodeString(3506, 56672, 5);
	}
public static string GetCachedString3507()
	{
		return StringCache[3507] ?? DecodeString(3507, 56677, 5);
	}
public static string GetCachedString3508()
	{
		return StringCache[3508] ?? DecodeString(3508, 56682, 5);
	}
public static string GetCachedString3509()
	{
		return StringCache[3509] ?? DecodeString(3509, 56687, 5);
	}
public static string GetCachedString3510()
	{
		return StringCache[3510] ?? DecodeString(3510, 56692, 5);
	}
public static string GetCachedString3511()
	{
		return StringCache[3511] ?? DecodeString(3511, 56697, 5);
	}
public static string GetCachedString3512()
	{
		return StringCache[3512] ?? DecodeString(3512, 56702, 5);
	}
public static string GetCachedString3513()
	{
		return StringCache[3513] ?? DecodeString(3513, 56707, 5);
	}
public static string GetCachedString3514()
	{
		// Closes the run starting at 3449. 56712 + 5 = 56717 is handed on to 3515.
		return StringCache[3514] ?? DecodeString(3514, 56712, 5);
	}
/// <summary>
/// This is the last call whose third argument is not 5.
/// </summary>
public static string GetCachedString3515()
	{
		// 56717 + 11 = 56728 starts the final run.
		return StringCache[3515] ?? DecodeString(3515, 56717, 11);
	}
/// <summary>
/// Opens the final run, 3516 through 3577, 62 methods with a third argument of 5. It ends at 56728
/// + 61 × 5 = 57033.
/// </summary>
public static string GetCachedString3516()
	{
		return StringCache[3516] ?? DecodeString(3516, 56728, 5);
	}
public static string GetCachedString3517()
	{
		return StringCache[3517] ?? DecodeString(3517, 56733, 5);
	}
public static string GetCachedString3518()
	{
		return StringCache[3518] ?? DecodeString(3518, 56738, 5);
	}
public static string GetCachedString3519()
	{
		return StringCache[3519] ?? DecodeString(3519, 56743, 5);
	}
public static string GetCachedString3520()
	{
		return StringCache[3520] ?? DecodeString(3520, 56748, 5);
	}
public static string GetCachedString3521()
	{
		return StringCache[3521] ?? DecodeString(3521, 56753, 5);
	}
public static string GetCachedString3522()
	{
		return StringCache[3522] ?? DecodeString(3522, 56758, 5);
	}
public static string GetCachedString3523()
	{
		return StringCache[3523] ?? DecodeString(3523, 56763, 5);
	}
public static string GetCachedString3524()
	{
		return StringCache[3524] ?? DecodeString(3524, 56768, 5);
	}
public static string GetCachedString3525()
	{
		return StringCache[3525] ?? DecodeString(3525, 56773, 5);
	}
public static string GetCachedString3526()
	{
		return StringCache[3526] ?? DecodeString(3526, 56778, 5);
	}
public static string GetCachedString3527()
	{
		return StringCache[3527] ?? DecodeString(3527, 56783, 5);
	}
public static string GetCachedString3528()
	{
		return StringCache[3528] ?? DecodeString(3528, 56788, 5);
	}
public static string GetCachedString3529()
	{
		return StringCache[3529] ?? DecodeString(3529, 56793, 5);
	}
public static string GetCachedString3530()
	{
		return StringCache[3530] ?? DecodeString(3530, 56798, 5);
	}
public static string GetCachedString3531()
	{
		return StringCache[3531] ?? DecodeString(3531, 56803, 5);
	}
public static string GetCachedString3532()
	{
		return StringCache[3532] ?? DecodeString(3532, 56808, 5);
	}
public static string GetCachedString3533()
	{
		return StringCache[3533] ?? DecodeString(3533, 56813, 5);
	}
public static string GetCachedString3534()
	{
		return StringCache[3534] ?? DecodeString(3534, 56818, 5);
	}
public static string GetCachedString3535()
	{
		return StringCache[3535] ?? DecodeString(3535, 56823, 5);
	}
public static string GetCachedString3536()
	{
		return StringCache[3536] ?? DecodeString(3536, 56828, 5);
	}
public static string GetCachedString3537()
	{
		return StringCache[3537] ?? DecodeString(3537, 56833, 5);
	}
public static string GetCachedString3538()
	{
		// Trace: 56728 + (3538 − 3516) × 5 = 56728 + 110 = 56838.
		return StringCache[3538] ?? DecodeString(3538, 56838, 5);
	}
public static string GetCachedString3539()
	{
		return StringCache[3539] ?? DecodeString(3539, 56843, 5);
	}
public static string GetCachedString3540()
	{
		return StringCache[3540] ?? DecodeString(3540, 56848, 5);
	}
public static string GetCachedString3541()
	{
		return StringCache[3541] ?? DecodeString(3541, 56853, 5);
	}
public static string GetCachedString3542()
	{
		return StringCache[3542] ?? DecodeString(3542, 56858, 5);
	}
public static string GetCachedString3543()
	{
		return StringCache[3543] ?? DecodeString(3543, 56863, 5);
	}
public static string GetCachedString3544()
	{
		return StringCache[3544] ?? DecodeString(3544, 56868, 5);
	}
public static string GetCachedString3545()
	{
		return StringCache[3545] ?? DecodeString(3545, 56873, 5);
	}
public static string GetCachedString3546()
	{
		return StringCache[3546] ?? DecodeString(3546, 56878, 5);
	}
public static string GetCachedString3547()
	{
		return StringCache[3547] ?? DecodeString(3547, 56883, 5);
	}
public static string GetCachedString3548()
	{
		return StringCache[3548] ?? DecodeString(3548, 56888, 5);
	}
public static string GetCachedString3549()
	{
		return StringCache[3549] ?? DecodeString(3549, 56893, 5);
	}
public static string GetCachedString3550()
	{
		// Trace: 56728 + 34 × 5 = 56898 for 3550.
		return StringCache[3550] ?? DecodeString(3550, 56898, 5);
	}
public static string GetCachedString3551()
	{
		return StringCache[3551] ?? DecodeString(3551, 56903, 5);
	}
public static string GetCachedString3552()
	{
		return StringCache[3552] ?? DecodeString(3552, 56908, 5);
	}
public static string GetCachedString3553()
	{
		return StringCache[3553] ?? DecodeString(3553, 56913, 5);
	}
public static string GetCachedString3554()
	{
		return StringCache[3554] ?? DecodeString(3554, 56918, 5);
	}
public static string GetCachedString3555()
	{
		return StringCache[3555] ?? DecodeString(3555, 56923, 5);
	}
public static string GetCachedString3556()
	{
		return StringCache[3556] ?? DecodeString(3556, 56928, 5);
	}
public static string GetCachedString3557()
	{
		return StringCache[3557] ?? DecodeString(3557, 56933, 5);
	}
public static string GetCachedString3558()
	{
		return StringCache[3558] ?? DecodeString(3558, 56938, 5);
	}
public static string GetCachedString3559()
	{
		return StringCache[3559] ?? DecodeString(3559, 56943, 5);
	}
public static string GetCachedString3560()
	{
		return StringCache[3560] ?? DecodeString(3560, 56948, 5);
	}
public static string GetCachedString3561()
	{
		return StringCache[3561] ?? DecodeString(3561, 56953, 5);
	}
public static string GetCachedString3562()
	{
		return StringCache[3562] ?? DecodeString(3562, 56958, 5);
	}
public static string GetCachedString3563()
	{
		return StringCache[3563] ?? DecodeString(3563, 56963, 5);
	}
public static string GetCachedString3564()
	{
		return StringCache[3564] ?? DecodeString(3564, 56968, 5);
	}
public static string GetCachedString3565()
	{
		return StringCache[3565] ?? DecodeString(3565, 56973, 5);
	}
public static string GetCachedString3566()
	{
		return StringCache[3566] ?? DecodeString(3566, 56978, 5);
	}
public static string GetCachedString3567()
	{
		return StringCache[3567] ?? DecodeString(3567, 56983, 5);
	}
public static string GetCachedString3568()
	{
		return StringCache[3568] ?? DecodeString(3568, 56988, 5);
	}
public static string GetCachedString3569()
	{
		return StringCache[3569] ?? DecodeString(3569, 56993, 5);
	}
public static string GetCachedString3570()
	{
		// Trace: 56728 + 54 × 5 = 56998 for 3570.
		return StringCache[3570] ?? DecodeString(3570, 56998, 5);
	}
public static string GetCachedString3571()
	{
		return StringCache[3571] ?? DecodeString(3571, 57003, 5);
	}
public static string GetCachedString3572()
	{
		return StringCache[3572] ?? DecodeString(3572, 57008, 5);
	}
public static string GetCachedString3573()
	{
		return StringCache[3573] ?? DecodeString(3573, 57013, 5);
	}
public static string GetCachedString3574()
	{
		return StringCache[3574] ?? DecodeString(3574, 57018, 5);
	}
public static string GetCachedString3575()
	{
		return StringCache[3575] ?? DecodeString(3575, 57023, 5);
	}
public static string GetCachedString3576()
	{
		return StringCache[3576] ?? DecodeString(3576, 57028, 5);
	}
/// <summary>
/// Ends the chain. 57033 + 5 = 57038 is one past the highest value reached. A method appended after
/// this one would take 57038 as its second argument to keep the pairs adjacent.
/// </summary>
public static string GetCachedString3577()
	{
		// The sum of all third arguments is 346 × 5 + 11 + 12 + 12 + 11 + 11 = 1787. Added to
		// 55251, that also gives 57038, which confirms that no pair overlaps another or skips a
		// value.
		return StringCache[3577] ?? DecodeString(3577, 57033, 5);
	}
}

}
