using System.Windows.Forms;

namespace AchatOC
{
    /// <summary>
    /// An MDI child whose toolbar the main window merges into its own while the child is active.
    /// </summary>
    public interface IChildForm
    {
        ToolStrip ChildToolStrip { get; set; }
    }
}
