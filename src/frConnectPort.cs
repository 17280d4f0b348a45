using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Окно подключения к порту. frmMain only creates it.
    /// </summary>
    public class frConnectPort : Form
    {
    }
}
