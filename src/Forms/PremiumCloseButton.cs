using System.Windows.Forms;

namespace SinKey.Forms;

// PLACEHOLDER (issue 5 replaces it)
public class PremiumCloseButton : Control
{
    public PremiumCloseButton(float dpiScale) { }
}
