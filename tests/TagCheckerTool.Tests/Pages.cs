using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BeaconRCM;
using NUnit.Framework;

namespace TagCheckerTool.Tests
{
    /// <summary>
    /// Driving the program's pages as a user would: the program started in the test folder, a page shown
    /// in a form, its handlers called as a click calls them, and the message boxes and dialogs they open
    /// answered (Dialogs, which reads Mono's message box form).
    /// </summary>
    internal static class Pages
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>Beacon.exe.config and CompanyProfile.xml are read from the working folder.</summary>
        public static void UseProgramFolder()
        {
            Environment.CurrentDirectory = TestContext.CurrentContext.TestDirectory;
        }

        /// <summary>The program's start as far as the pages need it; with signIn, the user as LoginForm identifies it.</summary>
        public static void StartProgram(bool signIn)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
            {
                Assert.Ignore("needs a display: run under xvfb-run");
            }
            UseProgramFolder();
            Program.initializeBeacon();
            if (signIn)
            {
                typeof(LoginForm).GetField("currentUser", BindingFlags.NonPublic | BindingFlags.Static)
                    .SetValue(null, LoginForm.IdentifyUser(Environment.UserName));
            }
        }

        /// <summary>A shown form to hold the page under test.</summary>
        public static Form NewHost()
        {
            Form host = new Form();
            host.Size = new System.Drawing.Size(1200, 900);
            host.Show();
            return host;
        }

        /// <summary>The page, alone in the host form.</summary>
        public static T Show<T>(Form host, T page) where T : Control
        {
            host.Controls.Clear();
            host.Controls.Add(page);
            Application.DoEvents();
            return page;
        }

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, Members).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static void Click(object target, string handler)
        {
            Call(target, handler, null, EventArgs.Empty);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Members).GetValue(target);
        }

        /// <summary>Pumps messages (the pages' search timers) until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!condition())
            {
                Assert.Less(DateTime.Now, end, "timed out waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Answers the modal windows a handler opens, from a timer that runs in their message loop:
        /// message boxes are noted (Shown) and answered Yes or OK; any other dialog goes to Next.
        /// </summary>
        public sealed class Dialogs : IDisposable
        {
            public readonly List<string> Shown = new List<string>();
            public Action<Form> Next;
            private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

            public Dialogs()
            {
                timer.Interval = 100;
                timer.Tick += Answer;
                timer.Start();
            }

            private void Answer(object sender, EventArgs e)
            {
                foreach (Form form in new ArrayList(Application.OpenForms))
                {
                    if (!form.Modal || !form.Visible)
                        continue;
                    Type type = form.GetType();
                    if (type.Name == "MessageBoxForm")
                    {
                        Shown.Add(Field<string>(form, "msgbox_text"));
                        MessageBoxButtons buttons = Field<MessageBoxButtons>(form, "msgbox_buttons");
                        form.DialogResult = buttons == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
                    }
                    else if (Next != null)
                    {
                        Action<Form> next = Next;
                        Next = null;
                        next(form);
                    }
                }
            }

            public void Dispose()
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        /// <summary>Fills the file name of a file dialog and presses its button (Open or Save).</summary>
        public static Action<Form> ChooseFile(string path, string button)
        {
            return delegate(Form dialog)
            {
                Button press = null;
                foreach (Control control in dialog.Controls)
                {
                    if (control.GetType() == typeof(ComboBox) && ((ComboBox)control).DropDownStyle == ComboBoxStyle.DropDown)
                        control.Text = path;
                    if (control is Button && control.Text.Replace("&", "") == button)
                        press = (Button)control;
                }
                press.PerformClick();
            };
        }
    }
}
