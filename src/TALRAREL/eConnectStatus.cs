/*
 * Three-way connection role: None (0), Server (1) or Client (2).
 */
using System.Net.Sockets;
using Newtonsoft.Json.Linq;

namespace TALRAREL
{
    public enum eConnectStatus
    {
        None,
        Server,
        Client,
    }

}
