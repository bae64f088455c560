// Written from its callers (LicenseCheck.cs): the first commit shows this dialog with
// new InternetWaitForm(licenseCheck).ShowDialog() but does not contain it (it was in CoreTransaction).
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace GaltaTec
{
  /// <summary>
  /// Waits while the licence is retrieved; a retrieved key is saved, and Cancel abandons the wait.
  /// </summary>
  public class InternetWaitForm : Form
  {
    LicenseCheck _licenseCheck;
    Label _label = new Label();
    Button _cancel = new Button();

    public InternetWaitForm(LicenseCheck licenseCheck)
    {
      _licenseCheck = licenseCheck;
      Text = "GaltaTec";
      ClientSize = new Size(320, 90);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterScreen;
      MaximizeBox = false;
      MinimizeBox = false;
      _label.Text = "Checking the license, please wait...";
      _label.SetBounds(12, 12, 296, 30);
      _cancel.Text = "Cancel";
      _cancel.SetBounds(233, 55, 75, 23);
      _cancel.Click += new EventHandler(CancelClick);
      CancelButton = _cancel;
      Controls.Add(_label);
      Controls.Add(_cancel);
      Shown += new EventHandler(FormShown);
    }

    private void FormShown(object sender, EventArgs e)
    {
      Thread thread = new Thread(new ThreadStart(Retrieve));
      thread.IsBackground = true;
      thread.Start();
    }

    private void Retrieve()
    {
      bool result = false;
      try
      {
        result = _licenseCheck.SendRetrieveTransaction();
      }
      catch (Exception)
      {
      }
      try
      {
        BeginInvoke(new MethodInvoker(delegate { Retrieved(result); }));
      }
      catch (Exception)
      {
        // The form was closed (cancelled) meanwhile.
      }
    }

    private void Retrieved(bool result)
    {
      if (IsDisposed || DialogResult == DialogResult.Cancel)
      {
        return;
      }
      if (result)
      {
        bool isOkay = false;
        string status = String.Empty;
        _licenseCheck.Save(_licenseCheck.KeyCode, ref isOkay, ref status);
      }
      DialogResult = result ? DialogResult.OK : DialogResult.Abort;
      Close();
    }

    private void CancelClick(object sender, EventArgs e)
    {
      _licenseCheck.Cancel();
      DialogResult = DialogResult.Cancel;
      Close();
    }
  }
}
