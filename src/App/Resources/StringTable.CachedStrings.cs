/*
 * Provides static accessors that each return one string by slot number. Every accessor reads
 * StringCache at the slot named in its own method name and returns that entry when it is non-null.
 * When the entry is null it returns whatever DecodeString gives for three integer arguments, the
 * first of which is that same slot number. Across consecutive accessors, DecodeString's second
 * argument always rises by exactly the previous accessor's third argument, so the calls form one
 * unbroken chain from 77242 to 84945. No accessor calls another, so callers may use any of them in
 * any order.
 */
namespace App.Resources { 
internal partial class StringTable
{
    /// <summary>
    /// The ?? operator reads StringCache[7433] once; if that entry is non-null it is returned and
    /// DecodeString is never evaluated, and if it is null the call DecodeString(7433, 77242, 5)
    /// runs and its result is returned unchanged, including a null result. This method writes
    /// nothing back into StringCache itself, so whether a later call finds slot 7433 filled depends
    /// entirely on DecodeString.
    /// </summary>
    public static string CachedString7433(){return StringCache[7433] ?? DecodeString(7433, 77242, 5);}

    /// <summary>
    /// Worked chain step: the previous accessor passed 77242 with third argument 5, and 77242 + 5 =
    /// 77247, the second argument used here; every accessor below keeps the same sum rule.
    /// </summary>
    public static string CachedString7434(){return StringCache[7434] ?? DecodeString(7434, 77247, 5);}

    /// <summary>
    /// The slot number appears three times in each accessor (method name suffix, cache index and
    /// first DecodeString argument), and all three match; changing one without the others would
    /// make this method read one slot and decode for another.
    /// </summary>
    public static string CachedString7435(){return StringCache[7435] ?? DecodeString(7435, 77252, 5);}

    public static string CachedString7436(){return StringCache[7436] ?? DecodeString(7436, 77257, 5);}

    public static string CachedString7437(){return StringCache[7437] ?? DecodeString(7437, 77262, 5);}

    public static string CachedString7438(){return StringCache[7438] ?? DecodeString(7438, 77267, 5);}

    public static string CachedString7439(){return StringCache[7439] ?? DecodeString(7439, 77272, 5);}

    public static string CachedString7440(){return StringCache[7440] ?? DecodeString(7440, 77277, 5);}

    public static string CachedString7441(){return StringCache[7441] ?? DecodeString(7441, 77282, 5);}

    public static string CachedString7442(){return StringCache[7442] ?? DecodeString(7442, 77287, 5);}

    public static string CachedString7443(){return StringCache[7443] ?? DecodeString(7443, 77292, 5);}

    public static string CachedString7444(){return StringCache[7444] ?? DecodeString(7444, 77297, 5);}

    public static string CachedString7445(){return StringCache[7445] ?? DecodeString(7445, 77302, 5);}

    public static string CachedString7446(){return StringCache[7446] ?? DecodeString(7446, 77307, 5);}

    public static string CachedString7447(){return StringCache[7447] ?? DecodeString(7447, 77312, 5);}

    public static string CachedString7448(){return StringCache[7448] ?? DecodeString(7448, 77317, 5);}

    public static string CachedString7449(){return StringCache[7449] ?? DecodeString(7449, 77322, 5);}

    public static string CachedString7450(){return StringCache[7450] ?? DecodeString(7450, 77327, 5);}

    /// <summary>
    /// While the third argument stays at 5, the second argument follows a closed form, 77242 + 5 ×
    /// (slot − 7433); for slot 7451 that is 77242 + 5 × 18 = 77332, as used here.
    /// </summary>
    public static string CachedString7451(){return StringCache[7451] ?? DecodeString(7451, 77332, 5);}

    public static string CachedString7452(){return StringCache[7452] ?? DecodeString(7452, 77337, 5);}

    public static string CachedString7453(){return StringCache[7453] ?? DecodeString(7453, 77342, 5);}

    public static string CachedString7454(){return StringCache[7454] ?? DecodeString(7454, 77347, 5);}

    public static string CachedString7455(){return StringCache[7455] ?? DecodeString(7455, 77352, 5);}

    public static string CachedString7456(){return StringCache[7456] ?? DecodeString(7456, 77357, 5);}

    public static string CachedString7457(){return StringCache[7457] ?? DecodeString(7457, 77362, 5);}

    public static string CachedString7458(){return StringCache[7458] ?? DecodeString(7458, 77367, 5);}

    public static string CachedString7459(){return StringCache[7459] ?? DecodeString(7459, 77372, 5);}

    public static string CachedString7460(){return StringCache[7460] ?? DecodeString(7460, 77377, 5);}

    public static string CachedString7461(){return StringCache[7461] ?? DecodeString(7461, 77382, 5);}

    public static string CachedString7462(){return StringCache[7462] ?? DecodeString(7462, 77387, 5);}

    public static string CachedString7463(){return StringCache[7463] ?? DecodeString(7463, 77392, 5);}

    public static string CachedString7464(){return StringCache[7464] ?? DecodeString(7464, 77397, 5);}

    public static string CachedString7465(){return StringCache[7465] ?? DecodeString(7465, 77402, 5);}

    public static string CachedString7466(){return StringCache[7466] ?? DecodeString(7466, 77407, 5);}

    public static string CachedString7467(){return StringCache[7467] ?? DecodeString(7467, 77412, 5);}

    public static string CachedString7468(){return StringCache[7468] ?? DecodeString(7468, 77417, 5);}

    public static string CachedString7469(){return StringCache[7469] ?? DecodeString(7469, 77422, 5);}

    public static string CachedString7470(){return StringCache[7470] ?? DecodeString(7470, 77427, 5);}

    public static string CachedString7471(){return StringCache[7471] ?? DecodeString(7471, 77432, 5);}

    public static string CachedString7472(){return StringCache[7472] ?? DecodeString(7472, 77437, 5);}

    public static string CachedString7473(){return StringCache[7473] ?? DecodeString(7473, 77442, 5);}

    public static string CachedString7474(){return StringCache[7474] ?? DecodeString(7474, 77447, 5);}

    public static string CachedString7475(){return StringCache[7475] ?? DecodeString(7475, 77452, 5);}

    public static string CachedString7476(){return StringCache[7476] ?? DecodeString(7476, 77457, 5);}

    public static string CachedString7477(){return StringCache[7477] ?? DecodeString(7477, 77462, 5);}

    public static string CachedString7478(){return StringCache[7478] ?? DecodeString(7478, 77467, 5);}

    public static string CachedString7479(){return StringCache[7479] ?? DecodeString(7479, 77472, 5);}

    public static string CachedString7480(){return StringCache[7480] ?? DecodeString(7480, 77477, 5);}

    public static string CachedString7481(){return StringCache[7481] ?? DecodeString(7481, 77482, 5);}

    public static string CachedString7482(){return StringCache[7482] ?? DecodeString(7482, 77487, 5);}

    public static string CachedString7483(){return StringCache[7483] ?? DecodeString(7483, 77492, 5);}

    public static string CachedString7484(){return StringCache[7484] ?? DecodeString(7484, 77497, 5);}

    public static string CachedString7485(){return StringCache[7485] ?? DecodeString(7485, 77502, 5);}

    public static string CachedString7486(){return StringCache[7486] ?? DecodeString(7486, 77507, 5);}

    public static string CachedString7487(){return StringCache[7487] ?? DecodeString(7487, 77512, 5);}

    public static string CachedString7488(){return StringCache[7488] ?? DecodeString(7488, 77517, 5);}

    public static string CachedString7489(){return StringCache[7489] ?? DecodeString(7489, 77522, 5);}

    public static string CachedString7490(){return StringCache[7490] ?? DecodeString(7490, 77527, 5);}

    public static string CachedString7491(){return StringCache[7491] ?? DecodeString(7491, 77532, 5);}

    public static string CachedString7492(){return StringCache[7492] ?? DecodeString(7492, 77537, 5);}

    public static string CachedString7493(){return StringCache[7493] ?? DecodeString(7493, 77542, 5);}

    public static string CachedString7494(){return StringCache[7494] ?? DecodeString(7494, 77547, 5);}

    public static string CachedString7495(){return StringCache[7495] ?? DecodeString(7495, 77552, 5);}

    public static string CachedString7496(){return StringCache[7496] ?? DecodeString(7496, 77557, 5);}

    public static string CachedString7497(){return StringCache[7497] ?? DecodeString(7497, 77562, 5);}

    public static string CachedString7498(){return StringCache[7498] ?? DecodeString(7498, 77567, 5);}

    /// <summary>
    /// Same closed form checked midway through the run of fives: 77242 + 5 × (7499 − 7433) = 77242
    /// + 330 = 77572.
    /// </summary>
    public static string CachedString7499(){return StringCache[7499] ?? DecodeString(7499, 77572, 5);}

    public static string CachedString7500(){return StringCache[7500] ?? DecodeString(7500, 77577, 5);}

    public static string CachedString7501(){return StringCache[7501] ?? DecodeString(7501, 77582, 5);}

    public static string CachedString7502(){return StringCache[7502] ?? DecodeString(7502, 77587, 5);}

    public static string CachedString7503(){return StringCache[7503] ?? DecodeString(7503, 77592, 5);}

    public static string CachedString7504(){return StringCache[7504] ?? DecodeString(7504, 77597, 5);}

    public static string CachedString7505(){return StringCache[7505] ?? DecodeString(7505, 77602, 5);}

    public static string CachedString7506(){return StringCache[7506] ?? DecodeString(7506, 77607, 5);}

    public static string CachedString7507(){return StringCache[7507] ?? DecodeString(7507, 77612, 5);}

    public static string CachedString7508(){return StringCache[7508] ?? DecodeString(7508, 77617, 5);}

    public static string CachedString7509(){return StringCache[7509] ?? DecodeString(7509, 77622, 5);}

    public static string CachedString7510(){return StringCache[7510] ?? DecodeString(7510, 77627, 5);}

    public static string CachedString7511(){return StringCache[7511] ?? DecodeString(7511, 77632, 5);}

    public static string CachedString7512(){return StringCache[7512] ?? DecodeString(7512, 77637, 5);}

    public static string CachedString7513(){return StringCache[7513] ?? DecodeString(7513, 77642, 5);}

    public static string CachedString7514(){return StringCache[7514] ?? DecodeString(7514, 77647, 5);}

    public static string CachedString7515(){return StringCache[7515] ?? DecodeString(7515, 77652, 5);}

    public static string CachedString7516(){return StringCache[7516] ?? DecodeString(7516, 77657, 5);}

    public static string CachedString7517(){return StringCache[7517] ?? DecodeString(7517, 77662, 5);}

    public static string CachedString7518(){return StringCache[7518] ?? DecodeString(7518, 77667, 5);}

    public static string CachedString7519(){return StringCache[7519] ?? DecodeString(7519, 77672, 5);}

    public static string CachedString7520(){return StringCache[7520] ?? DecodeString(7520, 77677, 5);}

    public static string CachedString7521(){return StringCache[7521] ?? DecodeString(7521, 77682, 5);}

    public static string CachedString7522(){return StringCache[7522] ?? DecodeString(7522, 77687, 5);}

    public static string CachedString7523(){return StringCache[7523] ?? DecodeString(7523, 77692, 5);}

    public static string CachedString7524(){return StringCache[7524] ?? DecodeString(7524, 77697, 5);}

    public static string CachedString7525(){return StringCache[7525] ?? DecodeString(7525, 77702, 5);}

    public static string CachedString7526(){return StringCache[7526] ?? DecodeString(7526, 77707, 5);}

    public static string CachedString7527(){return StringCache[7527] ?? DecodeString(7527, 77712, 5);}

    public static string CachedString7528(){return StringCache[7528] ?? DecodeString(7528, 77717, 5);}

    public static string CachedString7529(){return StringCache[7529] ?? DecodeString(7529, 77722, 5);}

    public static string CachedString7530(){return StringCache[7530] ?? DecodeString(7530, 77727, 5);}

    public static string CachedString7531(){return StringCache[7531] ?? DecodeString(7531, 77732, 5);}

    public static string CachedString7532(){return StringCache[7532] ?? DecodeString(7532, 77737, 5);}

    public static string CachedString7533(){return StringCache[7533] ?? DecodeString(7533, 77742, 5);}

    public static string CachedString7534(){return StringCache[7534] ?? DecodeString(7534, 77747, 5);}

    public static string CachedString7535(){return StringCache[7535] ?? DecodeString(7535, 77752, 5);}

    public static string CachedString7536(){return StringCache[7536] ?? DecodeString(7536, 77757, 5);}

    public static string CachedString7537(){return StringCache[7537] ?? DecodeString(7537, 77762, 5);}

    public static string CachedString7538(){return StringCache[7538] ?? DecodeString(7538, 77767, 5);}

    public static string CachedString7539(){return StringCache[7539] ?? DecodeString(7539, 77772, 5);}

    public static string CachedString7540(){return StringCache[7540] ?? DecodeString(7540, 77777, 5);}

    public static string CachedString7541(){return StringCache[7541] ?? DecodeString(7541, 77782, 5);}

    public static string CachedString7542(){return StringCache[7542] ?? DecodeString(7542, 77787, 5);}

    public static string CachedString7543(){return StringCache[7543] ?? DecodeString(7543, 77792, 5);}

    public static string CachedString7544(){return StringCache[7544] ?? DecodeString(7544, 77797, 5);}

    public static string CachedString7545(){return StringCache[7545] ?? DecodeString(7545, 77802, 5);}

    public static string CachedString7546(){return StringCache[7546] ?? DecodeString(7546, 77807, 5);}

    public static string CachedString7547(){return StringCache[7547] ?? DecodeString(7547, 77812, 5);}

    public static string CachedString7548(){return StringCache[7548] ?? DecodeString(7548, 77817, 5);}

    public static string CachedString7549(){return StringCache[7549] ?? DecodeString(7549, 77822, 5);}

    public static string CachedString7550(){return StringCache[7550] ?? DecodeString(7550, 77827, 5);}

    public static string CachedString7551(){return StringCache[7551] ?? DecodeString(7551, 77832, 5);}

    public static string CachedString7552(){return StringCache[7552] ?? DecodeString(7552, 77837, 5);}

    public static string CachedString7553(){return StringCache[7553] ?? DecodeString(7553, 77842, 5);}

    public static string CachedString7554(){return StringCache[7554] ?? DecodeString(7554, 77847, 5);}

    /// <summary>
    /// A cached non-null entry short-circuits the call, so for slot 7555 the arguments 77852 and 5
    /// only matter on the path where StringCache[7555] is null.
    /// </summary>
    public static string CachedString7555(){return StringCache[7555] ?? DecodeString(7555, 77852, 5);}

    public static string CachedString7556(){return StringCache[7556] ?? DecodeString(7556, 77857, 5);}

    public static string CachedString7557(){return StringCache[7557] ?? DecodeString(7557, 77862, 5);}

    public static string CachedString7558(){return StringCache[7558] ?? DecodeString(7558, 77867, 5);}

    public static string CachedString7559(){return StringCache[7559] ?? DecodeString(7559, 77872, 5);}

    public static string CachedString7560(){return StringCache[7560] ?? DecodeString(7560, 77877, 5);}

    public static string CachedString7561(){return StringCache[7561] ?? DecodeString(7561, 77882, 5);}

    public static string CachedString7562(){return StringCache[7562] ?? DecodeString(7562, 77887, 5);}

    public static string CachedString7563(){return StringCache[7563] ?? DecodeString(7563, 77892, 5);}

    public static string CachedString7564(){return StringCache[7564] ?? DecodeString(7564, 77897, 5);}

    public static string CachedString7565(){return StringCache[7565] ?? DecodeString(7565, 77902, 5);}

    public static string CachedString7566(){return StringCache[7566] ?? DecodeString(7566, 77907, 5);}

    public static string CachedString7567(){return StringCache[7567] ?? DecodeString(7567, 77912, 5);}

    public static string CachedString7568(){return StringCache[7568] ?? DecodeString(7568, 77917, 5);}

    public static string CachedString7569(){return StringCache[7569] ?? DecodeString(7569, 77922, 5);}

    public static string CachedString7570(){return StringCache[7570] ?? DecodeString(7570, 77927, 5);}

    public static string CachedString7571(){return StringCache[7571] ?? DecodeString(7571, 77932, 5);}

    public static string CachedString7572(){return StringCache[7572] ?? DecodeString(7572, 77937, 5);}

    public static string CachedString7573(){return StringCache[7573] ?? DecodeString(7573, 77942, 5);}

    public static string CachedString7574(){return StringCache[7574] ?? DecodeString(7574, 77947, 5);}

    public static string CachedString7575(){return StringCache[7575] ?? DecodeString(7575, 77952, 5);}

    public static string CachedString7576(){return StringCache[7576] ?? DecodeString(7576, 77957, 5);}

    public static string CachedString7577(){return StringCache[7577] ?? DecodeString(7577, 77962, 5);}

    public static string CachedString7578(){return StringCache[7578] ?? DecodeString(7578, 77967, 5);}

    public static string CachedString7579(){return StringCache[7579] ?? DecodeString(7579, 77972, 5);}

    public static string CachedString7580(){return StringCache[7580] ?? DecodeString(7580, 77977, 5);}

    public static string CachedString7581(){return StringCache[7581] ?? DecodeString(7581, 77982, 5);}

    public static string CachedString7582(){return StringCache[7582] ?? DecodeString(7582, 77987, 5);}

    public static string CachedString7583(){return StringCache[7583] ?? DecodeString(7583, 77992, 5);}

    public static string CachedString7584(){return StringCache[7584] ?? DecodeString(7584, 77997, 5);}

    public static string CachedString7585(){return StringCache[7585] ?? DecodeString(7585, 78002, 5);}

    public static string CachedString7586(){return StringCache[7586] ?? DecodeString(7586, 78007, 5);}

    public static string CachedString7587(){return StringCache[7587] ?? DecodeString(7587, 78012, 5);}

    public static string CachedString7588(){return StringCache[7588] ?? DecodeString(7588, 78017, 5);}

    public static string CachedString7589(){return StringCache[7589] ?? DecodeString(7589, 78022, 5);}

    /// <summary>
    /// Last accessor of the uniform run of fives: 77242 + 5 × (7590 − 7433) = 77242 + 785 = 78027;
    /// from the next accessor onward the third argument varies, so the closed form no longer
    /// applies and each second argument must be obtained by summing.
    /// </summary>
    public static string CachedString7590(){return StringCache[7590] ?? DecodeString(7590, 78027, 5);}

    /// <summary>
    /// First break in the run: 78027 + 5 = 78032 gives this second argument, but the third argument
    /// is now 8, so the following accessor starts at 78032 + 8 = 78040 rather than 78037.
    /// </summary>
    public static string CachedString7591(){return StringCache[7591] ?? DecodeString(7591, 78032, 8);}

    public static string CachedString7592(){return StringCache[7592] ?? DecodeString(7592, 78040, 9);}

    /// <summary>
    /// Chain through mixed third arguments: 78040 + 9 = 78049 here, then 78049 + 10 = 78059 for
    /// slot 7594.
    /// </summary>
    public static string CachedString7593(){return StringCache[7593] ?? DecodeString(7593, 78049, 10);}

    public static string CachedString7594(){return StringCache[7594] ?? DecodeString(7594, 78059, 9);}

    public static string CachedString7595(){return StringCache[7595] ?? DecodeString(7595, 78068, 8);}

    public static string CachedString7596(){return StringCache[7596] ?? DecodeString(7596, 78076, 9);}

    public static string CachedString7597(){return StringCache[7597] ?? DecodeString(7597, 78085, 10);}

    public static string CachedString7598(){return StringCache[7598] ?? DecodeString(7598, 78095, 10);}

    /// <summary>
    /// First accessor with third argument 44: 78095 + 10 = 78105, and the next accessor starts at
    /// 78105 + 44 = 78149.
    /// </summary>
    public static string CachedString7599(){return StringCache[7599] ?? DecodeString(7599, 78105, 44);}

    public static string CachedString7600(){return StringCache[7600] ?? DecodeString(7600, 78149, 44);}

    /// <summary>
    /// Two consecutive accessors pass the same third argument 14 (78193 then 78207 = 78193 + 14);
    /// equal third arguments say nothing about the returned strings being equal, because each call
    /// has its own slot and its own second argument.
    /// </summary>
    public static string CachedString7601(){return StringCache[7601] ?? DecodeString(7601, 78193, 14);}

    public static string CachedString7602(){return StringCache[7602] ?? DecodeString(7602, 78207, 14);}

    public static string CachedString7603(){return StringCache[7603] ?? DecodeString(7603, 78221, 10);}

    public static string CachedString7604(){return StringCache[7604] ?? DecodeString(7604, 78231, 5);}

    public static string CachedString7605(){return StringCache[7605] ?? DecodeString(7605, 78236, 8);}

    public static string CachedString7606(){return StringCache[7606] ?? DecodeString(7606, 78244, 15);}

    public static string CachedString7607(){return StringCache[7607] ?? DecodeString(7607, 78259, 8);}

    public static string CachedString7608(){return StringCache[7608] ?? DecodeString(7608, 78267, 8);}

    public static string CachedString7609(){return StringCache[7609] ?? DecodeString(7609, 78275, 9);}

    public static string CachedString7610(){return StringCache[7610] ?? DecodeString(7610, 78284, 8);}

    /// <summary>
    /// Here the third argument is 43, one less than the surrounding 44s, so the chain advances
    /// 78292 + 43 = 78335 and every later second argument is shifted by that smaller step.
    /// </summary>
    public static string CachedString7611(){return StringCache[7611] ?? DecodeString(7611, 78292, 43);}

    public static string CachedString7612(){return StringCache[7612] ?? DecodeString(7612, 78335, 14);}

    /// <summary>
    /// Third argument 54, the largest so far: 78349 + 54 = 78403 is the second argument of slot
    /// 7614.
    /// </summary>
    public static string CachedString7613(){return StringCache[7613] ?? DecodeString(7613, 78349, 54);}

    public static string CachedString7614(){return StringCache[7614] ?? DecodeString(7614, 78403, 14);}

    public static string CachedString7615(){return StringCache[7615] ?? DecodeString(7615, 78417, 6);}

    public static string CachedString7616(){return StringCache[7616] ?? DecodeString(7616, 78423, 44);}

    public static string CachedString7617(){return StringCache[7617] ?? DecodeString(7617, 78467, 44);}

    public static string CachedString7618(){return StringCache[7618] ?? DecodeString(7618, 78511, 10);}

    public static string CachedString7619(){return StringCache[7619] ?? DecodeString(7619, 78521, 44);}

    public static string CachedString7620(){return StringCache[7620] ?? DecodeString(7620, 78565, 44);}

    public static string CachedString7621(){return StringCache[7621] ?? DecodeString(7621, 78609, 44);}

    public static string CachedString7622(){return StringCache[7622] ?? DecodeString(7622, 78653, 36);}

    /// <summary>
    /// Third argument 1, the smallest value in the table: 78653 + 36 = 78689 leads here, and the
    /// next accessor starts only one higher, at 78690.
    /// </summary>
    public static string CachedString7623(){return StringCache[7623] ?? DecodeString(7623, 78689, 1);}

    public static string CachedString7624(){return StringCache[7624] ?? DecodeString(7624, 78690, 44);}

    public static string CachedString7625(){return StringCache[7625] ?? DecodeString(7625, 78734, 44);}

    public static string CachedString7626(){return StringCache[7626] ?? DecodeString(7626, 78778, 44);}

    public static string CachedString7627(){return StringCache[7627] ?? DecodeString(7627, 78822, 44);}

    public static string CachedString7628(){return StringCache[7628] ?? DecodeString(7628, 78866, 44);}

    public static string CachedString7629(){return StringCache[7629] ?? DecodeString(7629, 78910, 44);}

    public static string CachedString7630(){return StringCache[7630] ?? DecodeString(7630, 78954, 44);}

    public static string CachedString7631(){return StringCache[7631] ?? DecodeString(7631, 78998, 44);}

    public static string CachedString7632(){return StringCache[7632] ?? DecodeString(7632, 79042, 44);}

    public static string CachedString7633(){return StringCache[7633] ?? DecodeString(7633, 79086, 44);}

    public static string CachedString7634(){return StringCache[7634] ?? DecodeString(7634, 79130, 44);}

    public static string CachedString7635(){return StringCache[7635] ?? DecodeString(7635, 79174, 44);}

    /// <summary>
    /// A shorter step breaks a long run of 44s: 79174 + 44 = 79218 leads here, and with third
    /// argument 18 the next accessor starts at 79236 instead of 79262.
    /// </summary>
    public static string CachedString7636(){return StringCache[7636] ?? DecodeString(7636, 79218, 18);}

    public static string CachedString7637(){return StringCache[7637] ?? DecodeString(7637, 79236, 44);}

    public static string CachedString7638(){return StringCache[7638] ?? DecodeString(7638, 79280, 44);}

    public static string CachedString7639(){return StringCache[7639] ?? DecodeString(7639, 79324, 44);}

    public static string CachedString7640(){return StringCache[7640] ?? DecodeString(7640, 79368, 44);}

    public static string CachedString7641(){return StringCache[7641] ?? DecodeString(7641, 79412, 44);}

    public static string CachedString7642(){return StringCache[7642] ?? DecodeString(7642, 79456, 44);}

    public static string CachedString7643(){return StringCache[7643] ?? DecodeString(7643, 79500, 44);}

    public static string CachedString7644(){return StringCache[7644] ?? DecodeString(7644, 79544, 44);}

    public static string CachedString7645(){return StringCache[7645] ?? DecodeString(7645, 79588, 44);}

    public static string CachedString7646(){return StringCache[7646] ?? DecodeString(7646, 79632, 44);}

    public static string CachedString7647(){return StringCache[7647] ?? DecodeString(7647, 79676, 44);}

    public static string CachedString7648(){return StringCache[7648] ?? DecodeString(7648, 79720, 44);}

    public static string CachedString7649(){return StringCache[7649] ?? DecodeString(7649, 79764, 44);}

    public static string CachedString7650(){return StringCache[7650] ?? DecodeString(7650, 79808, 44);}

    public static string CachedString7651(){return StringCache[7651] ?? DecodeString(7651, 79852, 44);}

    public static string CachedString7652(){return StringCache[7652] ?? DecodeString(7652, 79896, 44);}

    public static string CachedString7653(){return StringCache[7653] ?? DecodeString(7653, 79940, 44);}

    public static string CachedString7654(){return StringCache[7654] ?? DecodeString(7654, 79984, 44);}

    public static string CachedString7655(){return StringCache[7655] ?? DecodeString(7655, 80028, 44);}

    public static string CachedString7656(){return StringCache[7656] ?? DecodeString(7656, 80072, 44);}

    public static string CachedString7657(){return StringCache[7657] ?? DecodeString(7657, 80116, 44);}

    public static string CachedString7658(){return StringCache[7658] ?? DecodeString(7658, 80160, 44);}

    public static string CachedString7659(){return StringCache[7659] ?? DecodeString(7659, 80204, 44);}

    public static string CachedString7660(){return StringCache[7660] ?? DecodeString(7660, 80248, 44);}

    public static string CachedString7661(){return StringCache[7661] ?? DecodeString(7661, 80292, 44);}

    public static string CachedString7662(){return StringCache[7662] ?? DecodeString(7662, 80336, 44);}

    public static string CachedString7663(){return StringCache[7663] ?? DecodeString(7663, 80380, 44);}

    public static string CachedString7664(){return StringCache[7664] ?? DecodeString(7664, 80424, 44);}

    public static string CachedString7665(){return StringCache[7665] ?? DecodeString(7665, 80468, 44);}

    public static string CachedString7666(){return StringCache[7666] ?? DecodeString(7666, 80512, 44);}

    public static string CachedString7667(){return StringCache[7667] ?? DecodeString(7667, 80556, 44);}

    public static string CachedString7668(){return StringCache[7668] ?? DecodeString(7668, 80600, 44);}

    public static string CachedString7669(){return StringCache[7669] ?? DecodeString(7669, 80644, 44);}

    public static string CachedString7670(){return StringCache[7670] ?? DecodeString(7670, 80688, 44);}

    public static string CachedString7671(){return StringCache[7671] ?? DecodeString(7671, 80732, 44);}

    public static string CachedString7672(){return StringCache[7672] ?? DecodeString(7672, 80776, 44);}

    public static string CachedString7673(){return StringCache[7673] ?? DecodeString(7673, 80820, 44);}

    public static string CachedString7674(){return StringCache[7674] ?? DecodeString(7674, 80864, 44);}

    public static string CachedString7675(){return StringCache[7675] ?? DecodeString(7675, 80908, 44);}

    public static string CachedString7676(){return StringCache[7676] ?? DecodeString(7676, 80952, 44);}

    public static string CachedString7677(){return StringCache[7677] ?? DecodeString(7677, 80996, 44);}

    public static string CachedString7678(){return StringCache[7678] ?? DecodeString(7678, 81040, 44);}

    public static string CachedString7679(){return StringCache[7679] ?? DecodeString(7679, 81084, 44);}

    public static string CachedString7680(){return StringCache[7680] ?? DecodeString(7680, 81128, 44);}

    public static string CachedString7681(){return StringCache[7681] ?? DecodeString(7681, 81172, 44);}

    public static string CachedString7682(){return StringCache[7682] ?? DecodeString(7682, 81216, 44);}

    public static string CachedString7683(){return StringCache[7683] ?? DecodeString(7683, 81260, 44);}

    public static string CachedString7684(){return StringCache[7684] ?? DecodeString(7684, 81304, 44);}

    public static string CachedString7685(){return StringCache[7685] ?? DecodeString(7685, 81348, 44);}

    public static string CachedString7686(){return StringCache[7686] ?? DecodeString(7686, 81392, 44);}

    public static string CachedString7687(){return StringCache[7687] ?? DecodeString(7687, 81436, 44);}

    public static string CachedString7688(){return StringCache[7688] ?? DecodeString(7688, 81480, 44);}

    public static string CachedString7689(){return StringCache[7689] ?? DecodeString(7689, 81524, 44);}

    /// <summary>
    /// The long run of 44s ends at slot 7689 (81524 + 44 = 81568); this and the next three
    /// accessors step by 11, 30, 8 and 19, reaching 81636 for slot 7694.
    /// </summary>
    public static string CachedString7690(){return StringCache[7690] ?? DecodeString(7690, 81568, 11);}

    public static string CachedString7691(){return StringCache[7691] ?? DecodeString(7691, 81579, 30);}

    public static string CachedString7692(){return StringCache[7692] ?? DecodeString(7692, 81609, 8);}

    public static string CachedString7693(){return StringCache[7693] ?? DecodeString(7693, 81617, 19);}

    public static string CachedString7694(){return StringCache[7694] ?? DecodeString(7694, 81636, 44);}

    public static string CachedString7695(){return StringCache[7695] ?? DecodeString(7695, 81680, 44);}

    public static string CachedString7696(){return StringCache[7696] ?? DecodeString(7696, 81724, 44);}

    public static string CachedString7697(){return StringCache[7697] ?? DecodeString(7697, 81768, 44);}

    public static string CachedString7698(){return StringCache[7698] ?? DecodeString(7698, 81812, 44);}

    public static string CachedString7699(){return StringCache[7699] ?? DecodeString(7699, 81856, 44);}

    public static string CachedString7700(){return StringCache[7700] ?? DecodeString(7700, 81900, 44);}

    public static string CachedString7701(){return StringCache[7701] ?? DecodeString(7701, 81944, 44);}

    public static string CachedString7702(){return StringCache[7702] ?? DecodeString(7702, 81988, 44);}

    public static string CachedString7703(){return StringCache[7703] ?? DecodeString(7703, 82032, 44);}

    public static string CachedString7704(){return StringCache[7704] ?? DecodeString(7704, 82076, 44);}

    /// <summary>
    /// Inside a uniform run of 44s the second argument grows linearly: slot 7705 is 11 accessors
    /// after slot 7694, so 81636 + 11 × 44 = 82120.
    /// </summary>
    public static string CachedString7705(){return StringCache[7705] ?? DecodeString(7705, 82120, 44);}

    public static string CachedString7706(){return StringCache[7706] ?? DecodeString(7706, 82164, 44);}

    public static string CachedString7707(){return StringCache[7707] ?? DecodeString(7707, 82208, 44);}

    public static string CachedString7708(){return StringCache[7708] ?? DecodeString(7708, 82252, 44);}

    public static string CachedString7709(){return StringCache[7709] ?? DecodeString(7709, 82296, 44);}

    public static string CachedString7710(){return StringCache[7710] ?? DecodeString(7710, 82340, 44);}

    public static string CachedString7711(){return StringCache[7711] ?? DecodeString(7711, 82384, 44);}

    public static string CachedString7712(){return StringCache[7712] ?? DecodeString(7712, 82428, 44);}

    public static string CachedString7713(){return StringCache[7713] ?? DecodeString(7713, 82472, 44);}

    public static string CachedString7714(){return StringCache[7714] ?? DecodeString(7714, 82516, 44);}

    public static string CachedString7715(){return StringCache[7715] ?? DecodeString(7715, 82560, 44);}

    public static string CachedString7716(){return StringCache[7716] ?? DecodeString(7716, 82604, 44);}

    public static string CachedString7717(){return StringCache[7717] ?? DecodeString(7717, 82648, 44);}

    public static string CachedString7718(){return StringCache[7718] ?? DecodeString(7718, 82692, 44);}

    public static string CachedString7719(){return StringCache[7719] ?? DecodeString(7719, 82736, 44);}

    public static string CachedString7720(){return StringCache[7720] ?? DecodeString(7720, 82780, 44);}

    public static string CachedString7721(){return StringCache[7721] ?? DecodeString(7721, 82824, 44);}

    public static string CachedString7722(){return StringCache[7722] ?? DecodeString(7722, 82868, 44);}

    public static string CachedString7723(){return StringCache[7723] ?? DecodeString(7723, 82912, 44);}

    public static string CachedString7724(){return StringCache[7724] ?? DecodeString(7724, 82956, 44);}

    public static string CachedString7725(){return StringCache[7725] ?? DecodeString(7725, 83000, 44);}

    public static string CachedString7726(){return StringCache[7726] ?? DecodeString(7726, 83044, 44);}

    public static string CachedString7727(){return StringCache[7727] ?? DecodeString(7727, 83088, 44);}

    public static string CachedString7728(){return StringCache[7728] ?? DecodeString(7728, 83132, 44);}

    public static string CachedString7729(){return StringCache[7729] ?? DecodeString(7729, 83176, 44);}

    public static string CachedString7730(){return StringCache[7730] ?? DecodeString(7730, 83220, 44);}

    public static string CachedString7731(){return StringCache[7731] ?? DecodeString(7731, 83264, 44);}

    /// <summary>
    /// Third argument 25 ends the run of 44s begun at slot 7694: 83264 + 44 = 83308 leads here.
    /// </summary>
    public static string CachedString7732(){return StringCache[7732] ?? DecodeString(7732, 83308, 25);}

    /// <summary>
    /// Third argument 106: 83308 + 25 = 83333 leads here, and the next accessor starts at 83333 +
    /// 106 = 83439.
    /// </summary>
    public static string CachedString7733(){return StringCache[7733] ?? DecodeString(7733, 83333, 106);}

    /// <summary>
    /// Another single-step entry: 83439 + 1 = 83440 is the next second argument.
    /// </summary>
    public static string CachedString7734(){return StringCache[7734] ?? DecodeString(7734, 83439, 1);}

    public static string CachedString7735(){return StringCache[7735] ?? DecodeString(7735, 83440, 9);}

    public static string CachedString7736(){return StringCache[7736] ?? DecodeString(7736, 83449, 10);}

    public static string CachedString7737(){return StringCache[7737] ?? DecodeString(7737, 83459, 6);}

    public static string CachedString7738(){return StringCache[7738] ?? DecodeString(7738, 83465, 10);}

    /// <summary>
    /// A single 44 between short steps: 83465 + 10 = 83475 leads here, and the next accessor starts
    /// at 83519.
    /// </summary>
    public static string CachedString7739(){return StringCache[7739] ?? DecodeString(7739, 83475, 44);}

    public static string CachedString7740(){return StringCache[7740] ?? DecodeString(7740, 83519, 9);}

    public static string CachedString7741(){return StringCache[7741] ?? DecodeString(7741, 83528, 19);}

    /// <summary>
    /// Third argument 126, the largest in the table: 83528 + 19 = 83547 leads here, and the next
    /// accessor starts at 83547 + 126 = 83673.
    /// </summary>
    public static string CachedString7742(){return StringCache[7742] ?? DecodeString(7742, 83547, 126);}

    public static string CachedString7743(){return StringCache[7743] ?? DecodeString(7743, 83673, 19);}

    public static string CachedString7744(){return StringCache[7744] ?? DecodeString(7744, 83692, 38);}

    public static string CachedString7745(){return StringCache[7745] ?? DecodeString(7745, 83730, 6);}

    /// <summary>
    /// Third argument 1 again: 83730 + 6 = 83736 leads here, then 83737 follows.
    /// </summary>
    public static string CachedString7746(){return StringCache[7746] ?? DecodeString(7746, 83736, 1);}

    public static string CachedString7747(){return StringCache[7747] ?? DecodeString(7747, 83737, 30);}

    public static string CachedString7748(){return StringCache[7748] ?? DecodeString(7748, 83767, 9);}

    public static string CachedString7749(){return StringCache[7749] ?? DecodeString(7749, 83776, 37);}

    public static string CachedString7750(){return StringCache[7750] ?? DecodeString(7750, 83813, 20);}

    public static string CachedString7751(){return StringCache[7751] ?? DecodeString(7751, 83833, 26);}

    /// <summary>
    /// A further single step: 83833 + 26 = 83859 leads here, then 83859 + 1 = 83860 for slot 7753.
    /// </summary>
    public static string CachedString7752(){return StringCache[7752] ?? DecodeString(7752, 83859, 1);}

    public static string CachedString7753(){return StringCache[7753] ?? DecodeString(7753, 83860, 6);}

    public static string CachedString7754(){return StringCache[7754] ?? DecodeString(7754, 83866, 13);}

    public static string CachedString7755(){return StringCache[7755] ?? DecodeString(7755, 83879, 15);}

    /// <summary>
    /// A new run of four 44s begins: 83879 + 15 = 83894 leads here, and the run ends at slot 7759
    /// with 83894 + 3 × 44 = 84026.
    /// </summary>
    public static string CachedString7756(){return StringCache[7756] ?? DecodeString(7756, 83894, 44);}

    public static string CachedString7757(){return StringCache[7757] ?? DecodeString(7757, 83938, 44);}

    public static string CachedString7758(){return StringCache[7758] ?? DecodeString(7758, 83982, 44);}

    public static string CachedString7759(){return StringCache[7759] ?? DecodeString(7759, 84026, 44);}

    public static string CachedString7760(){return StringCache[7760] ?? DecodeString(7760, 84070, 9);}

    public static string CachedString7761(){return StringCache[7761] ?? DecodeString(7761, 84079, 22);}

    /// <summary>
    /// Short steps between runs of 44s: 84079 + 22 = 84101 leads here, and 84101 + 27 = 84128 feeds
    /// slot 7763.
    /// </summary>
    public static string CachedString7762(){return StringCache[7762] ?? DecodeString(7762, 84101, 27);}

    public static string CachedString7763(){return StringCache[7763] ?? DecodeString(7763, 84128, 7);}

    /// <summary>
    /// Two consecutive steps of 31: 84135 + 31 = 84166 for slot 7765, then 84166 + 31 = 84197 where
    /// the final run of 44s begins.
    /// </summary>
    public static string CachedString7764(){return StringCache[7764] ?? DecodeString(7764, 84135, 31);}

    public static string CachedString7765(){return StringCache[7765] ?? DecodeString(7765, 84166, 31);}

    public static string CachedString7766(){return StringCache[7766] ?? DecodeString(7766, 84197, 44);}

    public static string CachedString7767(){return StringCache[7767] ?? DecodeString(7767, 84241, 44);}

    public static string CachedString7768(){return StringCache[7768] ?? DecodeString(7768, 84285, 44);}

    public static string CachedString7769(){return StringCache[7769] ?? DecodeString(7769, 84329, 44);}

    public static string CachedString7770(){return StringCache[7770] ?? DecodeString(7770, 84373, 44);}

    public static string CachedString7771(){return StringCache[7771] ?? DecodeString(7771, 84417, 44);}

    public static string CachedString7772(){return StringCache[7772] ?? DecodeString(7772, 84461, 44);}

    public static string CachedString7773(){return StringCache[7773] ?? DecodeString(7773, 84505, 44);}

    /// <summary>
    /// In the final run of 44s, slot 7774 is 8 accessors after slot 7766, so 84197 + 8 × 44 =
    /// 84549.
    /// </summary>
    public static string CachedString7774(){return StringCache[7774] ?? DecodeString(7774, 84549, 44);}

    public static string CachedString7775(){return StringCache[7775] ?? DecodeString(7775, 84593, 44);}

    public static string CachedString7776(){return StringCache[7776] ?? DecodeString(7776, 84637, 44);}

    public static string CachedString7777(){return StringCache[7777] ?? DecodeString(7777, 84681, 44);}

    public static string CachedString7778(){return StringCache[7778] ?? DecodeString(7778, 84725, 44);}

    public static string CachedString7779(){return StringCache[7779] ?? DecodeString(7779, 84769, 44);}

    public static string CachedString7780(){return StringCache[7780] ?? DecodeString(7780, 84813, 44);}

    public static string CachedString7781(){return StringCache[7781] ?? DecodeString(7781, 84857, 44);}

    public static string CachedString7782(){return StringCache[7782] ?? DecodeString(7782, 84901, 44);}

    /// <summary>
    /// Last accessor: 84901 + 44 = 84945 leads here, so the second arguments used by these
    /// accessors span from 77242 up to 84945, with this call's third argument carrying the chain to
    /// 84945 + 44 = 84989.
    /// </summary>
    public static string CachedString7783(){return StringCache[7783] ?? DecodeString(7783, 84945, 44);}
}
}
