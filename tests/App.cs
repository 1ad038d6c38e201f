using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace AchatOC.Tests
{
    /// <summary>
    /// Runs AchatOC's Program.Main on the UI thread, with the port setting pointed at strPort, and
    /// lets a test act on its windows and answer its modal dialogs. All runs share one UI thread:
    /// Mono's WinForms synchronization context (BackgroundWorker) serves only the first one.
    /// </summary>
    public sealed class App : IDisposable
    {
        private static readonly BlockingCollection<Action> m_uiQueue = StartUiThread();
        private readonly ManualResetEvent m_ended = new ManualResetEvent(false);
        public readonly Form1 Main;

        /// <summary>
        /// The warning the start showed, when bStartWarning.
        /// </summary>
        public readonly string StartMessage;

        public App(string strPort, bool bStartWarning = false)
        {
            Properties.Settings.Default.strLastCOMPort = strPort;
            m_uiQueue.Add(() =>
            {
                try
                {
                    typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
                }
                finally
                {
                    m_ended.Set();
                }
            });
            if (bStartWarning)
            {
                StartMessage = CloseMessageBox();
            }
            Main = (Form1)WaitFor(f => f is Form1 && f.Visible);
        }

        /// <summary>
        /// Runs WinForms code outside the program on the shared UI thread, so that no other thread
        /// becomes Mono's first UI thread; waits for it and throws what it throws.
        /// </summary>
        public static void OnUiThread(Action action)
        {
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            m_uiQueue.Add(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                done.Set();
            });
            done.WaitOne();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// Clicks the item on the UI thread without waiting, as a user does.
        /// </summary>
        public void Click(Func<Form1, ToolStripItem> item)
        {
            Main.BeginInvoke((Action)(() => item(Main).PerformClick()));
        }

        public T Ui<T>(Func<T> func)
        {
            return (T)Main.Invoke(func);
        }

        public void Ui(Action action)
        {
            Main.Invoke(action);
        }

        /// <summary>
        /// Waits for an open, visible form that matches.
        /// </summary>
        public Form WaitFor(Func<Form, bool> match, int nTimeout_s = 30)
        {
            Form form = null;
            if (!Until(() => (form = OpenForms().FirstOrDefault(f => f.Visible && match(f))) != null, nTimeout_s))
            {
                throw new TimeoutException("no such window: " + string.Join(", ", OpenForms().Select(f => f.GetType().Name + " " + f.Text)));
            }
            return form;
        }

        /// <summary>
        /// Polls done until it holds or nTimeout_s pass; returns whether it held.
        /// </summary>
        public static bool Until(Func<bool> done, int nTimeout_s = 10)
        {
            for (int i = 0; i < nTimeout_s * 20; i++)
            {
                if (done())
                {
                    return true;
                }
                Thread.Sleep(50);
            }
            return done();
        }

        public static ToolStripItem MenuItem(Form1 main, int nMenu, string strName)
        {
            return ((ToolStripMenuItem)main.MainMenuStrip.Items[nMenu]).DropDownItems[strName];
        }

        public static ToolStrip ToolBar(Form1 main)
        {
            return main.Controls.OfType<ToolStrip>().Single(t => !(t is MenuStrip));
        }

        public static ToolStripItem ToolItem(Form1 main, string strName)
        {
            return ToolBar(main).Items[strName];
        }

        /// <summary>
        /// File, Open sample file with strFile; returns the measured values window it opens.
        /// </summary>
        public Form OpenSampleFile(string strFile)
        {
            Form[] before = OpenForms();
            Click(m => MenuItem(m, 0, "mtsMenuOpen"));
            AnswerFileDialog(strFile);
            return WaitFor(f => f is FormDocMeasVals && !before.Contains(f));
        }

        /// <summary>
        /// Moves the pointer to pt in the control and hands on the window messages that Mono's X11
        /// driver makes of mouse buttons (each message with its wParam) as X does: to the innermost
        /// control under the pointer, with its client point, or the screen point for the
        /// non-client messages (below 0x200).
        /// </summary>
        public void Mouse(Control control, Point pt, params int[] msgsAndWParams)
        {
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            Point screen = Ui(() => Cursor.Position = control.PointToScreen(pt));
            for (int i = 0; i < msgsAndWParams.Length; i += 2)
            {
                int nMsg = msgsAndWParams[i], nWParam = msgsAndWParams[i + 1];
                Ui(() =>
                {
                    Control target = control, child;
                    while ((child = target.GetChildAtPoint(target.PointToClient(screen), GetChildAtPointSkip.Invisible)) != null)
                    {
                        target = child;
                    }
                    Point at = nMsg < 0x200 ? screen : target.PointToClient(screen);
                    wndProc.Invoke(target, new object[] { Message.Create(target.Handle, nMsg, (IntPtr)nWParam, (IntPtr)((at.Y << 16) | at.X)) });
                });
            }
        }

        public string CloseMessageBox()
        {
            Form box = WaitFor(f => f.GetType().Name == "MessageBoxForm");
            string strText = box.Text + ": " + Field<string>(box, "msgbox_text");
            box.Invoke((Action)(() => Field<Button[]>(box, "buttons").First(b => b != null).PerformClick()));
            return strText;
        }

        /// <summary>
        /// Types strPath into a file dialog and presses its Open or Save button.
        /// </summary>
        public void AnswerFileDialog(string strPath)
        {
            Form dlg = WaitFor(f => f.AcceptButton != null && Controls(f).OfType<ComboBox>().Any());
            Ui(() =>
            {
                Controls(dlg).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = strPath;
                ((Button)dlg.AcceptButton).PerformClick();
            });
        }

        public static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in Controls(c))
                {
                    yield return child;
                }
            }
        }

        public static T Field<T>(object obj, string strName)
        {
            return (T)obj.GetType().GetField(strName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
        }

        private static Form[] OpenForms()
        {
            try
            {
                return Application.OpenForms.Cast<Form>().ToArray();
            }
            catch (InvalidOperationException)
            {
                return new Form[0];
            }
        }

        /// <summary>
        /// Closes the main window as File, Exit does and waits for Program.Main to return.
        /// </summary>
        private static BlockingCollection<Action> StartUiThread()
        {
            BlockingCollection<Action> queue = new BlockingCollection<Action>();
            Thread thread = new Thread(() =>
            {
                foreach (Action run in queue.GetConsumingEnumerable())
                {
                    run();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            return queue;
        }

        public bool Ended()
        {
            return m_ended.WaitOne(30000);
        }

        public void Dispose()
        {
            if (!m_ended.WaitOne(0))
            {
                // A dialog's loop still running would swallow the end of the program, so its
                // ShowDialog is given time to return.
                Until(() => !OpenForms().Any(f => f.Modal));
                Thread.Sleep(500);
                Main.BeginInvoke((Action)(() => Main.Close()));
                Assert.True(Ended(), "the program did not end: " + string.Join(", ", OpenForms().Select(f => f.GetType().Name + " " + f.Text)));
            }
        }
    }
}
