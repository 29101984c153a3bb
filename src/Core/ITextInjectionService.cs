/*
 * Contract with three text operations: insert text, backspace a given count of characters, and
 * replace earlier text with new text.
 */
using System.Windows.Forms;

namespace SinKey.Core;

public interface ITextInjectionService
{
    void InjectText(string text, bool legacyMode);
    void BackspaceCharacters(int count);
    void ReplaceText(string previousText, string newText, bool legacyMode);
}
