using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

/// <summary>Reflection on a form's own fields and handlers, as the tests of the forms reach them.</summary>
public static class FormHelp
{
    public static T Get<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    /// <summary>Calls a private method (an event handler) of o; its exception is rethrown as it is.</summary>
    public static void Do(object o, string method, params object[] args)
    {
        try { o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args); }
        catch (TargetInvocationException e) { throw e.InnerException; }
    }
}

/// <summary>
/// Answers what is shown modally (on any thread), looked for every 100 ms: Mono's message box gets
/// Reply (Yes unless set), its text, caption and thread recorded; any other dialog is given once
/// to Dialog (when set), then closed.
/// </summary>
public sealed class Boxes : IDisposable
{
    public readonly List<string> Texts = new List<string>(), Captions = new List<string>();
    public readonly List<int> Threads = new List<int>();
    public DialogResult Reply = DialogResult.Yes;
    public Action<Form> Dialog;
    private readonly HashSet<Form> _seen = new HashSet<Form>();
    private readonly System.Threading.Timer _timer;

    public Boxes() { _timer = new System.Threading.Timer(Watch, null, 100, 100); }

    public void Dispose() { _timer.Dispose(); }

    private void Watch(object state)
    {
        lock (_seen) try
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (!f.IsHandleCreated || !f.Visible || !f.Modal || _seen.Contains(f)) continue;
                if (f.GetType().Name == "MessageBoxForm")
                {
                    _seen.Add(f);
                    lock (Texts) { Texts.Add(FormHelp.Get<string>(f, "msgbox_text")); Captions.Add(f.Text); }
                    DialogResult r = Reply;
                    f.BeginInvoke(new MethodInvoker(() => { lock (Texts) Threads.Add(System.Threading.Thread.CurrentThread.ManagedThreadId); f.DialogResult = r; }));
                }
                else if (Dialog != null)
                {
                    _seen.Add(f);
                    Action<Form> act = Dialog;
                    Dialog = null;
                    f.BeginInvoke(new MethodInvoker(() => { act(f); if (f.Visible) f.Close(); }));
                }
            }
        }
        catch (InvalidOperationException) { }
    }
}
