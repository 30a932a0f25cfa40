using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QuataLia.AdPlayListEditor;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace QuataLia.Tests
{
    /// <summary>
    /// The main window as Program builds it, running on its own UI thread; tests run their steps
    /// there and answer the dialogs that the editor's code opens.
    /// </summary>
    internal static class EditorHost
    {
        private static MainForm s_Main;
        private static Exception s_Fault;
        private static readonly object s_Lock = new object();

        internal static MainForm Main
        {
            get
            {
                lock (s_Lock)
                {
                    if (s_Main == null)
                    {
                        ManualResetEvent shown = new ManualResetEvent(false);
                        Thread thread = new Thread(delegate ()
                        {
                            // A fault in the editor's code closes its dialogs and fails the test.
                            Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e)
                            {
                                s_Fault = e.Exception;
                                foreach (Form form in new System.Collections.Generic.List<Form>(Application.OpenForms.Cast<Form>()))
                                {
                                    if (form != s_Main)
                                    {
                                        form.Close();
                                    }
                                }
                            };
                            s_Main = new MainForm();
                            s_Main.Shown += delegate { shown.Set(); };
                            Application.Run(s_Main);
                        });
                        thread.IsBackground = true;
                        thread.SetApartmentState(ApartmentState.STA);
                        thread.Start();
                        shown.WaitOne();
                        // The window goes and its thread ends before the process does: still
                        // running while Mono finalizes what is left at exit, it now and then
                        // crashed the runner after every test had passed.
                        AppDomain.CurrentDomain.ProcessExit += delegate
                        {
                            s_Main.Invoke((MethodInvoker)s_Main.Dispose);
                            thread.Join(5000);
                        };
                    }
                    return s_Main;
                }
            }
        }

        internal static EditorUserControl Editor
        {
            get { return UserControlCollection.GetControl<EditorUserControl>(MainForm.EDITOR_VIEW); }
        }

        internal static void Run(Action action)
        {
            s_Fault = null;
            Main.Invoke(action);
            if (s_Fault != null)
            {
                throw new InvalidOperationException("The editor failed on its UI thread.", s_Fault);
            }
        }

        /// <summary>Once a TForm is open, answers it with answer (on the UI thread).</summary>
        internal static System.Windows.Forms.Timer Answer<TForm>(Action<TForm> answer) where TForm : Form
        {
            return Answer<TForm>(typeof(TForm).Name, answer);
        }

        /// <summary>The same for a form known by its type's name (the message box).</summary>
        internal static System.Windows.Forms.Timer Answer<TForm>(string typeName, Action<TForm> answer) where TForm : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is TForm && form.GetType().Name == typeName && form.Visible)
                    {
                        timer.Stop();
                        timer.Dispose();
                        answer((TForm)form);
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        internal static object Call(object target, string method, params object[] arguments)
        {
            foreach (MethodInfo info in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                ParameterInfo[] parameters = info.GetParameters();
                if (info.Name != method || parameters.Length != arguments.Length)
                {
                    continue;
                }
                bool fits = true;
                for (int i = 0; i < parameters.Length; i++)
                {
                    fits &= parameters[i].ParameterType.IsInstanceOfType(arguments[i]);
                }
                if (fits)
                {
                    try
                    {
                        return info.Invoke(target, arguments);
                    }
                    catch (TargetInvocationException e)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                        throw;
                    }
                }
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        internal static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        internal static void Click(object form, string buttonField)
        {
            Field<Button>(form, buttonField).PerformClick();
        }
    }
}
