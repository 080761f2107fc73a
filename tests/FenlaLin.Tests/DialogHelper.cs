using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace FenlaLin.Tests
{
    // drives the dialogs as a user does: private members by name, message boxes answered
    internal static class DialogHelper
    {
        private const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        private static FieldInfo Field(object obj, string name)
        {
            // GetField never returns private fields declared on a base class, so each type up the
            // chain is searched with DeclaredOnly.
            for (Type type = obj.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (field != null)
                    return field;
            }
            // A renamed control fails here with the type and the field named.
            throw new MissingFieldException(obj.GetType().Name, name);
        }

        public static T Get<T>(object obj, string name)
        {
            return (T)Field(obj, name).GetValue(obj);
        }

        public static void Set(object obj, string name, object value)
        {
            Field(obj, name).SetValue(obj, value);
        }

        public static void Call(object obj, string name, params object[] args)
        {
            // The name must not be overloaded, or GetMethod throws AmbiguousMatchException.
            obj.GetType().GetMethod(name, Members).Invoke(obj, args);
        }

        // runs the action on this thread, answering every message box that it opens; gives their texts
        public static List<string> Answering(DialogResult answer, Action action)
        {
            List<string> texts = new List<string>();
            // A Windows Forms timer ticks on this thread's message loop, so it fires only while
            // the action sits in a modal loop such as a message box's.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // Copied first, since answering a box closes it and changes OpenForms.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                    {
                        texts.Add(Get<string>(box, "msgbox_text"));
                        box.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        // the loader dialog run by its ThreadProc on its own thread, as FileSelectDialog starts it, under a culture
        // with a decimal comma (as a German desktop has it; the SQL that the loaders write takes a decimal point): the counts
        // it shows on opening, Load pressed loads times (after beforeLoad), the messages and the records done it shows then
        public static List<string> OpenAndLoad(EgDbMgrCommon.cDbMgrLoader loader, ThreadStart threadProc, string file, string ds, int loads, Action beforeLoad = null)
        {
            List<string> shown = new List<string>();
            loader.ThreadWithState(Db.Login[0], Db.Login[1], Db.Login[2], file, ds);
            using (ManualResetEvent opened = new ManualResetEvent(false))
            {
                // Hooked before the thread starts so an early Shown is not missed.
                loader.Shown += (s, e) => opened.Set();
                Thread thread = new Thread(threadProc);
                thread.Start();
                opened.WaitOne(TimeSpan.FromSeconds(30));
                try
                {
                    // The controls belong to the loader's thread, so the reads, the culture and
                    // the clicks all run there, and its message boxes are answered by a timer made
                    // on that thread.
                    loader.Invoke((MethodInvoker)delegate
                    {
                        Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                        shown.Add(Get<TextBox>(loader, "tbRecords").Text);
                        shown.Add(Get<TextBox>(loader, "tbField").Text);
                        beforeLoad?.Invoke();
                        shown.AddRange(Answering(DialogResult.OK, () =>
                        {
                            for (int i = 0; i < loads; i++)
                                Get<Button>(loader, "buLoad").PerformClick();
                        }));
                        shown.Add(Get<TextBox>(loader, "tbRecordDone").Text);
                    });
                }
                finally
                {
                    // Mono may miss a Close that comes just as the modal loop starts: ask until it ends
                    do
                    {
                        // BeginInvoke doesn't wait on the loader; the InvalidOperationException
                        // once its handle is gone is ignored, and the loop ends on Join.
                        try { loader.BeginInvoke((MethodInvoker)loader.Close); }
                        catch (InvalidOperationException) { }
                    }
                    while (!thread.Join(500));
                }
            }
            return shown;
        }
    }
}
