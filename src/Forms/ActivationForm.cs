/*
 * Builds a fixed-size dialog whose two buttons both route through Finish. Activate rejects a blank
 * key, then calls LicenseManager.ActivateLicense and turns any exception into a failed result. The
 * trial button calls TrialManager.StartTrial. Finish shows the message and, only on success, sets
 * Activated and an OK DialogResult. Closing any other way leaves Activated false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SinKey.Core;

namespace SinKey.Forms;

/// <summary>
/// Plain activation dialog, used when the WebView2 splash cannot be created: a licence key and the
/// email used at purchase, or (unless the trial has expired) the free trial.
/// </summary>
public class ActivationForm : Form
{
    private readonly TextBox _keyTextBox;
    private readonly TextBox _emailTextBox;

    public bool Activated { get; private set; }

    public ActivationForm(bool trialExpired)
    {
        Text = "SinKey - Activate";
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterScreen;
        // Sized to fit the absolutely positioned controls; the button row ends at y 202.
        ClientSize = new Size(420, 218);

        var infoLabel = new Label
        {
            Location = new Point(16, 12),
            Size = new Size(388, 36),
            Text = trialExpired
                ? "Your free trial has expired. Enter your license key to continue using SinKey."
                : "Enter your license key, or start a " + TrialManager.TrialPeriodDays + "-day free trial."
        };
        var keyLabel = new Label { Text = "License key", Location = new Point(16, 56), AutoSize = true };
        _keyTextBox = new TextBox { Location = new Point(16, 76), Width = 388 };
        var emailLabel = new Label { Text = "Email used at purchase", Location = new Point(16, 108), AutoSize = true };
        _emailTextBox = new TextBox { Location = new Point(16, 128), Width = 388 };

        var activateButton = new Button { Text = "Activate", Location = new Point(16, 172), Size = new Size(120, 30) };
        activateButton.Click += (s, e) => ActivateLicense();
        // Hidden once the trial has expired, so StartTrial is reachable only while a trial is
        // still allowed.
        var trialButton = new Button { Text = "Start free trial", Location = new Point(150, 172), Size = new Size(120, 30), Visible = !trialExpired };
        trialButton.Click += (s, e) => StartTrial();
        // A Cancel DialogResult closes a modal dialog with no handler, leaving Activated false.
        var closeButton = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(314, 172), Size = new Size(90, 30) };

        Controls.AddRange(new Control[] { infoLabel, keyLabel, _keyTextBox, emailLabel, _emailTextBox, activateButton, trialButton, closeButton });
        // Enter runs ActivateLicense and Escape acts as Close.
        AcceptButton = activateButton;
        CancelButton = closeButton;
    }

    private void ActivateLicense()
    {
        // Only the key is checked here; the email is passed on as typed, even if blank.
        if (string.IsNullOrWhiteSpace(_keyTextBox.Text))
        {
            MessageBox.Show("Please enter a license key.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        LicenseActivationResult result;
        try
        {
            result = LicenseManager.ActivateLicense(_keyTextBox.Text, _emailTextBox.Text);
        }
        catch (Exception ex)
        {
            // Catching here keeps the dialog open and shows the error through the same path as any
            // other failure.
            result = LicenseActivationResult.Fail("Activation failed: " + ex.Message);
        }

        Finish(result.Success, result.Message);
    }

    private void StartTrial()
    {
        bool started = TrialManager.StartTrial(out string message);
        Finish(started, message);
    }

    private void Finish(bool success, string message)
    {
        // Shown whatever the outcome, with an Information icon on success and a Warning icon on
        // failure.
        MessageBox.Show(message, Text, MessageBoxButtons.OK, success ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
        if (success)
        {
            Activated = true;
            // Setting DialogResult closes the modal dialog; on failure it stays open so the user
            // can retry.
            DialogResult = DialogResult.OK;
        }
    }
}
