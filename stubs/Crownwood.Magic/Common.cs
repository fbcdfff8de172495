// Stand-in for the Crownwood.Magic control library (not served by any registry): the style names
// the 003_A front end passes to the docking manager.
namespace Crownwood.Magic.Common
{
    /// <summary>Drawing style of the docking windows.</summary>
    public enum VisualStyle
    {
        IDE,
        Plain
    }
}
