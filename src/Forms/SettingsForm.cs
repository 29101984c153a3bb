using System.Windows.Forms;
using SinKey.Core;

namespace SinKey.Forms;

// PLACEHOLDER (issue 5 replaces it)
public class SettingsForm : Form
{
    public SettingsForm(AppSettings settings, ApplicationController controller) { }
}
