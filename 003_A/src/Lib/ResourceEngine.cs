// Stand-in for ResourceEngine, the translated texts of the schedule tool windows (AlabamaJournal):
// the resource tables are not in the first commit, so each key gives itself.
namespace Lib
{
    public static class ResourceEngine
    {
        public static string getString(string key)
        {
            return key;
        }
    }
}
