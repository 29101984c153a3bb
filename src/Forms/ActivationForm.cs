using System.Windows.Forms;

namespace SinKey.Forms;

// PLACEHOLDER (issue 3 replaces it)
public class ActivationForm : Form
{
    public ActivationForm(bool trialExpired) { }
    public bool Activated { get; private set; }
}
