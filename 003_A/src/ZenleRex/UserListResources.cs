// Stand-ins for the resources of the user list control (UserControlUserList), which the first commit
// does not hold: its grid column names, its expiry labels, its search button, and its translated
// texts (the translation table is absent: each text gives its own name).
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ZenleRex
{
    /// <summary>Names (and headers) of the user grid's columns.</summary>
    public static class resUserCol
    {
        public const string colNmName = "User Name";
        public const string coleMailName = "Email";
        public const string colPvalName = "ID";
        public const string colExpName = "Expire Date";
    }

    /// <summary>What the expiry column shows: a user with an expiry date, or one that never expires.</summary>
    public static class BasConst
    {
        public const string date = "Date";
        public const string neverExpire = "Never";
    }

    public static class StrRes
    {
        private static string Get([CallerMemberName] string name = "")
        {
            return name;
        }

        public static string LblFilter { get { return Get(); } }
        public static string BtnSearch { get { return Get(); } }
        public static string LblFindOptions { get { return Get(); } }
        public static string LblMatch { get { return Get(); } }
        public static string LblKeyWord { get { return Get(); } }
        public static string CmbFilterOutUsers { get { return Get(); } }
        public static string CmbNotEqual { get { return Get(); } }
        public static string CmbFilterIn { get { return Get(); } }
        public static string CmbNotFilterIn { get { return Get(); } }
        public static string CmbStartWith { get { return Get(); } }
        public static string CmbEndWith { get { return Get(); } }
        public static string CmbUsername { get { return Get(); } }
        public static string CmbEmail { get { return Get(); } }
        public static string CmbStatus { get { return Get(); } }
        public static string CmbID { get { return Get(); } }
        public static string CmbExpireDate { get { return Get(); } }
    }

    /// <summary>A coloured flat button: face StartColor (EndColor is kept for the gradient the
    /// original draws), HighlightColor under the mouse.</summary>
    public class ColorButton : Button
    {
        public ColorButton()
        {
            FlatStyle = FlatStyle.Flat;
        }

        public Color StartColor { get { return BackColor; } set { BackColor = value; } }

        public Color EndColor { get; set; }

        public Color TextColor { get { return ForeColor; } set { ForeColor = value; } }

        public Color HighlightColor { get { return FlatAppearance.MouseOverBackColor; } set { FlatAppearance.MouseOverBackColor = value; } }
    }
}
