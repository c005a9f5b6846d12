using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// Drives the windows' own handlers as a user would: reads and sets their private controls, calls
/// their handlers, answers the modal dialogs they open (Mono's file dialogs and message boxes are
/// managed forms, answered from a timer inside their modal loop) and pumps messages while their
/// workers run, so worker progress and completion reach the window on this thread.
/// </summary>
public static class FormDriver
{
    private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

    public static T Get<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, All).GetValue(owner);
    }

    public static void Set(object owner, string name, object value)
    {
        owner.GetType().GetField(name, All).SetValue(owner, value);
    }

    public static object Call(object owner, string name, params object[] args)
    {
        try
        {
            return owner.GetType().GetMethods(All).First(x => x.Name == name && x.GetParameters().Length == args.Length).Invoke(owner, args);
        }
        catch (TargetInvocationException ex)
        {
            throw ex.InnerException;
        }
    }

    /// <summary>Runs a Click-style handler.</summary>
    public static void Click(object owner, string handler, params object[] answers)
    {
        Run(() => Call(owner, handler, null, EventArgs.Empty), null, answers);
    }

    /// <summary>
    /// Runs action, then pumps messages until done (if given) holds. The modal dialogs opened
    /// meanwhile are answered in order: a string is typed into a file dialog and confirmed, a
    /// DialogResult closes a message box or window with that result, a string naming a button clicks it
    /// (posted, so the boxes it opens are answered too). Returns the captions of the
    /// boxes answered; an unexpected dialog is cancelled and fails the test.
    /// </summary>
    public static List<string> Run(Action action, Func<bool> done, params object[] answers)
    {
        if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }
        Queue<object> queue = new Queue<object>(answers);
        List<string> captions = new List<string>();
        List<string> unexpected = new List<string>();
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 30 };
        timer.Tick += (s, e) =>
        {
            Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible && !x.IsDisposed);
            if (modal == null)
            {
                return;
            }
            object answer = queue.Count > 0 ? queue.Dequeue() : null;
            FieldInfo owner = modal.GetType().DeclaringType == typeof(CommonDialog) ? modal.GetType().GetField("owner", All) : null;
            FileDialog fileDialog = owner == null ? null : owner.GetValue(modal) as FileDialog;
            if (fileDialog != null && answer is string)
            {
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", All).GetValue(fileDialog)).Text = (string)answer;
                typeof(FileDialog).GetMethod("OnClickOpenSaveButton", All).Invoke(fileDialog, new object[] { null, EventArgs.Empty });
            }
            else if (fileDialog == null && answer is string)
            {
                captions.Add(modal.Text);
                modal.BeginInvoke(new Action(((Button)modal.Controls.Find((string)answer, true)[0]).PerformClick));
            }
            else if (fileDialog == null && answer is DialogResult)
            {
                captions.Add(modal.Text);
                modal.DialogResult = (DialogResult)answer;
            }
            else
            {
                unexpected.Add(modal.GetType().Name + " " + modal.Text);
                modal.DialogResult = DialogResult.Cancel;
            }
        };
        timer.Start();
        try
        {
            action();
            DateTime end = DateTime.Now.AddSeconds(30);
            while (done != null && !done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
        finally
        {
            timer.Dispose();
        }
        Assert.Empty(unexpected);
        Assert.Empty(queue);
        Assert.True(done == null || done(), "the window's work did not end in time");
        return captions;
    }
}
