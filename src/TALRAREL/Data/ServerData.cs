/*
 * Server address entries with kind, name, domain and port, and app version data with a maintenance
 * flag.
 */
namespace TALRAREL.Data
{
    public class ServerData
    {
        public int Idx;
        public int Kind;
        public string Name;
        public string Domain;
        public int Port;
    }

    public class VersionData
    {
        public string ver;
        public string minver;
        public int ismaintenance;
        public string joinmsg;
    }
}
