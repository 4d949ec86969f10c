/*
 * Lists request result codes with explicit values: SUCCESS is 0, small positive codes run from 1
 * to 23, larger ones start at 1998, and three negative codes sit apart.
 */
namespace TALRAREL.Data
{
    public enum eErrorSymbol
    {
        SUCCESS = 0,
        PARAMETERERROR = 1,
        DBERROR = 2,
        NOUSERIDX = 3,
        DUPLICATE = 4,
        NOTOKENINSERVER = 5,
        NOGUESTUSER = 6,
        ALREADYUSERID = 7,
        OTHERLOGIN = 9,
        INAPPINVALIDATE = 10,
        NOCOUPON = 11,
        ALREADYUSE = 12,
        OVERTIME = 13,
        NOSHOPIDX = 14,

        ALREADYSHOPIDX = 15,
        OVERCHANGEMAX = 16,
        NOPRIZEINFO = 17,
        OVERTODAYLIMIT = 18,
        DUPLICATEINAPP = 19,
        NOTOURNAMENT = 20,
        OVERMMONTHLY = 21,
        NOTYETATTERM = 23,

        /// <summary>
        /// Values 8 and 22 have no member. From here the codes jump to 1998, then to the 7000s and
        /// the 9990s.
        /// </summary>
        DUPLICATENICK = 1998,
        OVERLICK = 1999,
        SWEARNICK = 2000,
        PLAYINGOTHERGAME = 2001,
        ALREADYATTENDANCE = 2008,
        NOGEM = 7312,
        NOGEMSHIOP = 7313,
        REGTOUR = 7314,
        OVERGOLD = 7315,
        OVERFREECHAGECNT = 7316,
        LESSDATE = 7317,
        OVERMONEY = 7318,
        FALSEPASSWORD = 7319,
        NOPASSWORD = 7320,
        ISPASSWORD = 7321,
        NONICK = 7322,
        NOONLINE = 7323,
        FALSESIZEPWD = 7234,
        BLOCKIP = 9996,
        IAPPURCHASEFAIL = 9995,
        MAINTENANCE = 9997,
        NOURL = 9998,
        UNKNOWN = 9999,

        /// <summary>
        /// Codes -1 to -3 name HTTP, network and JSON-parse failures. Because they are below zero,
        /// they never coincide with any positive code.
        /// </summary>
        HTTPERROR = -1,        
        NETWORKERROR = -2,
        JSONPARSEERROR = -3,
    }
}
