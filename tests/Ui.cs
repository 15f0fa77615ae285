using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Test helpers: answers the modal dialogs an action opens, reaches a form's private parts and
/// copies the stand-in controller.
/// </summary>
static class Ui
{
    /// <summary>
    /// Runs the action on this thread and answers each modal dialog it opens with the next answer,
    /// in order. Fails when a dialog comes that has no answer, or an answer is left over.
    /// </summary>
    public static void Answering(Action action, params Action<Form>[] answers)
    {
        var queue = new Queue<Action<Form>>(answers);
        var handled = new HashSet<Form>();
        var unexpected = new List<string>();
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !handled.Contains(f));
            if (modal == null)
                return;
            handled.Add(modal);
            if (queue.Count == 0)
            {
                unexpected.Add(modal.Text);
                modal.Close();
                return;
            }
            // Answered after this tick: the timer does not tick again inside its own handler,
            // and the answer may open a dialog of its own.
            Action<Form> answer = queue.Dequeue();
            modal.BeginInvoke((Action)(() => answer(modal)));
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Stop();
        }
        Assert.Empty(unexpected);
        Assert.Empty(queue);
    }

    public static Action<Form> Click(string buttonText)
    {
        return form => Find<Button>(form).First(b => b.Text.Replace("&", "") == buttonText).PerformClick();
    }

    /// <summary>
    /// Types the texts into the dialog's text boxes in order, then clicks the button.
    /// </summary>
    public static Action<Form> Type(string buttonText, params string[] texts)
    {
        return form =>
        {
            List<TextBox> boxes = Find<TextBox>(form).ToList();
            for (int i = 0; i < texts.Length; i++)
                boxes[i].Text = texts[i];
            Click(buttonText)(form);
        };
    }

    /// <summary>
    /// Runs several answers on the same dialog, one after the other.
    /// </summary>
    public static Action<Form> Steps(params Action<Form>[] steps)
    {
        return form =>
        {
            foreach (Action<Form> step in steps)
                step(form);
        };
    }

    /// <summary>
    /// Fills the file name of a file dialog and accepts it.
    /// </summary>
    public static Action<Form> File(string path)
    {
        return form =>
        {
            Label label = Find<Label>(form).First(l => l.Text == "File name:");
            Find<ComboBox>(form).First(c => c.Top == label.Top).Text = path;
            Find<Button>(form).First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
        };
    }

    /// <summary>
    /// Notes the message box's text, then closes it with the button.
    /// </summary>
    public static Action<Form> Message(List<string> messages, string buttonText)
    {
        return form =>
        {
            messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
            Click(buttonText)(form);
        };
    }

    public static IEnumerable<T> Find<T>(Control parent) where T : Control
    {
        foreach (Control child in parent.Controls)
        {
            if (child is T)
                yield return (T)child;
            foreach (T inner in Find<T>(child))
                yield return inner;
        }
    }

    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    public static readonly string Controller = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "controller");

    /// <summary>
    /// A fresh copy of the stand-in controller folder, in a folder of its own.
    /// </summary>
    public static string CopyController()
    {
        string folder = Path.Combine(Path.GetTempPath(), "uas-" + Guid.NewGuid().ToString("N"), "controller");
        Directory.CreateDirectory(folder);
        foreach (string file in Directory.GetFiles(Controller))
            System.IO.File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
        return folder;
    }
}
