// Stand-in for OpusAida, the bar the schedule tool windows (AlabamaJournal) dock at their bottom;
// the first commit does not hold it: a plain panel.
namespace Lib
{
    public class OpusAida : System.Windows.Forms.Panel
    {
    }
}
