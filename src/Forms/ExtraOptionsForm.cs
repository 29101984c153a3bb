using System.Windows.Forms;
using SinKey.Core;

namespace SinKey.Forms;

// PLACEHOLDER (issue 5 replaces it)
public class ExtraOptionsForm : Form
{
    public ExtraOptionsForm(SinhalaTransliterator transliterator, AppSettings settings, ApplicationController controller) { }
}
